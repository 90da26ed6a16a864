/*
 * Wraps a CompanyOfficer row that links a company, or a financial institution acting as one, to
 * the legal entity serving it as officer, with an office type, role flags, a description, a
 * cessation reason and a period. Company and Officer are stored as DataSetID strings. Each is
 * resolved by trying typed parent relations in a fixed order and wrapping the first match in a new
 * entity. FinancialInstitution's Officers and Officerships collections are bound to the same
 * relations read here.
 */
namespace Garrirel.Integration.Common.Xps.DomainModel.Activity.BodyCorporate.Company
{
    using DataSetFramework.BO;
    using DataSetFramework.Utility;
    using DataSets;
    using People;
    using Activity.BodyCorporate.Company.FinancialInstitution;

    public class Officership : EntityBase, IOfficership
    {
        #region " Constructor: "

        public Officership(PracticeDomain practiceDomain)
            : this(practiceDomain.DomainDataSet.CompanyOfficer.NewCompanyOfficerRow())
        {
        }

        public Officership(PracticeDataSet.CompanyOfficerRow companyOfficerRow)
            : base(companyOfficerRow)
        {
        }

        #endregion

        #region " Properties: "

        #region native

        /// <summary>
        /// Cast of the base row; it throws if that row does not come from the CompanyOfficer table.
        /// </summary>
        internal PracticeDataSet.CompanyOfficerRow EntityRow
        {
            get
            {
                return (PracticeDataSet.CompanyOfficerRow)(base.EntityRow);
            }
            set
            {
                base.EntityRow = value;
            }
        }

        /// <summary>
        /// A null column reads as the enum's default value, and OfficerType_ValueStatus then
        /// reports Default.
        /// </summary>
        public OfficerType OfficerType
        {
            get
            {
                return this.EntityRow.IsOfficerTypeNull() ? new OfficerType() : (OfficerType)Enums.StringToEnum(typeof(OfficerType), this.EntityRow.OfficerType);
            }
            set
            {
                this.EntityRow.OfficerType = value.ToString();
            }
        }

        /// <summary>
        /// Checks only that the column is non-null, so a value written through the OfficerType
        /// setter also reports SetByImport.
        /// </summary>
        public ValueStatus OfficerType_ValueStatus
        {
            get
            {
                if (!this.EntityRow.IsOfficerTypeNull())
                {
                    return ValueStatus.SetByImport;
                }
                return ValueStatus.Default;
            }
        }

        #endregion native
        #region native

        /// <summary>
        /// A null column reads as false, as it does for IsChiefExecutive and IsExecutive. The three
        /// flags are independent columns, so any combination can be stored.
        /// </summary>
        public bool IsChair
        {
            get
            {
                return !this.EntityRow.IsIsChairNull() && this.EntityRow.IsChair;
            }
            set
            {
                this.EntityRow.IsChair = value;
            }
        }

        public bool IsChiefExecutive
        {
            get
            {
                return !this.EntityRow.IsIsChiefExecutiveNull() && this.EntityRow.IsChiefExecutive;
            }
            set
            {
                this.EntityRow.IsChiefExecutive = value;
            }
        }

        public bool IsExecutive
        {
            get
            {
                return !this.EntityRow.IsIsExecutiveNull() && this.EntityRow.IsExecutive;
            }
            set
            {
                this.EntityRow.IsExecutive = value;
            }
        }

        /// <summary>
        /// Tries company, then financial institution, then person, the reverse of
        /// Guarantor.Entity's person-first order; the first match wins. An ID that matches none of
        /// these throws an Exception naming it.
        /// </summary>
        public Garrirel.Integration.Common.Xps.DomainModel.ILegalEntity Officer
        {
            get
            {
                if (EntityRow.IsOfficerNull()) return null;
                if (EntityRow.CompanyRowByCompany_Officership != null) return new Company(this.EntityRow.CompanyRowByCompany_Officership);
                if (EntityRow.FinancialInstitutionRowByFinancialInstitution_Officership != null) return new FinancialInstitution.FinancialInstitution(EntityRow.FinancialInstitutionRowByFinancialInstitution_Officership);
                if (EntityRow.PersonRow != null) return new Person(this.EntityRow.PersonRow);

                throw new System.Exception("Unknown Officer type, DataSetID: " + EntityRow.Officer);
            }
            set
            {
                // A null officer clears the column; otherwise only the officer's DataSetID is
                // kept.
                if (value != null) EntityRow.Officer = value.DataSetID; else EntityRow.SetOfficerNull();
            }
        }

        public string CessationReason
        {
            get
            {
                if (!this.EntityRow.IsCessationReasonNull())
                {
                    return this.EntityRow.CessationReason;
                }
                return string.Empty;
            }
            set
            {
                this.EntityRow.CessationReason = value;
            }
        }

        /// <summary>
        /// Like CessationReason, a null column reads as an empty string.
        /// </summary>
        public string Description
        {
            get
            {
                if (!this.EntityRow.IsDescriptionNull())
                {
                    return this.EntityRow.Description;
                }
                return string.Empty;
            }
            set
            {
                this.EntityRow.Description = value;
            }
        }

        #endregion native 

        #region " Interface Properties: "

        #region " Proposed ICompanyMembership: "

        /// <summary>
        /// Unlike Officer and Guarantor.Company, an ID that matches neither relation returns null
        /// instead of throwing, so callers get the same result as for a null column.
        /// </summary>
        public ICompany Company
        {
            get
            {
                if (EntityRow.IsCompanyNull()) return null;
                if (EntityRow.CompanyRowByCompany_Officer != null) return new Company(this.EntityRow.CompanyRowByCompany_Officer);
                if (EntityRow.FinancialInstitutionRowByFinancialInstitution_Officer != null) return new FinancialInstitution.FinancialInstitution(EntityRow.FinancialInstitutionRowByFinancialInstitution_Officer);

                return null;
            }
            set
            {
                if (value != null) EntityRow.Company = value.DataSetID; else EntityRow.SetCompanyNull();
            }
        }

        /// <summary>
        /// A null end reads as MaxValue and a null start as MinValue, leaving an unset period open
        /// at both ends.
        /// </summary>
        public System.DateTime EndDate
        {
            get
            {
                if (!this.EntityRow.IsEndDateNull())
                {
                    return this.EntityRow.EndDate;
                }
                return System.DateTime.MaxValue;
            }
            set
            {
                this.EntityRow.EndDate = value;
            }
        }

        public System.DateTime StartDate
        {
            get
            {
                if (!this.EntityRow.IsStartDateNull())
                {
                    return this.EntityRow.StartDate;
                }
                return System.DateTime.MinValue;
            }
            set
            {
                this.EntityRow.StartDate = value;
            }
        }

        #endregion " Proposed ICompanyMembership: "

        #endregion " Interface Properties: "

        #endregion " Properties "

        #region " ToString: "

        /// <summary>
        /// Resolves Officer on each call and reads its LegalName, so the Officer column must be
        /// set. For a FinancialInstitution officer whose LegalName is null, this yields its
        /// ActivityName.
        /// </summary>
        public override string ToString()
        {
            return Officer.LegalName;
        }

        #endregion
    }
}
