/*
 * Wraps a CompanyGuarantor row that links a guaranteed company to the legal entity guaranteeing
 * it, together with the amount and period of the guarantee. Both ends are stored as DataSetID
 * strings. The getters resolve each end by trying typed parent relations in a fixed order, wrap
 * the first row found, and throw when the ID matches none. Null dates read as an open period from
 * MinValue to MaxValue.
 */
namespace Garrirel.Integration.Common.Xps.DomainModel.Activity.BodyCorporate.Company
{
    using DataSetFramework.BO;
    using DataSets;
    using DomainModel.Activity.BodyCorporate.Company.FinancialInstitution;

    public class Guarantor : EntityBase, IGuarantor
    {
        #region " Constructor: "

        public Guarantor( Garrirel.Integration.Common.Xps.DomainModel.PracticeDomain practiceDomain )
            : this( practiceDomain.DomainDataSet.CompanyGuarantor.NewCompanyGuarantorRow() )
        {
        }

        public Guarantor( PracticeDataSet.CompanyGuarantorRow companyGuarantorRow )
            : base( companyGuarantorRow )
        {
        }

        #endregion

        #region " Properties: "

        #region native

        internal PracticeDataSet.CompanyGuarantorRow EntityRow
        {
            get
            {
                return ( PracticeDataSet.CompanyGuarantorRow )( base.EntityRow );
            }
            set
            {
                base.EntityRow = value;
            }
        }

        /// <summary>
        /// The Entity column may name a person, a company or a financial institution; each relation
        /// yields a parent row only when its table holds that ID. Person is tried first, so it wins
        /// if more than one table matches. An ID that matches none throws ArgumentException naming
        /// it.
        /// </summary>
        public Garrirel.Integration.Common.Xps.DomainModel.ILegalEntity Entity
        {
            get
            {
                if (EntityRow.IsEntityNull()) return null;
                if (EntityRow.PersonRow != null) return new Garrirel.Integration.Common.Xps.DomainModel.People.Person(this.EntityRow.PersonRow);
                if (EntityRow.CompanyRowByCompany_Guarantor != null) return new Company(this.EntityRow.CompanyRowByCompany_Guarantor);
                if (EntityRow.FinancialInstitutionRowByFinancialInstitution_Guarantor != null) return new FinancialInstitution.FinancialInstitution(EntityRow.FinancialInstitutionRowByFinancialInstitution_Guarantor);
                
                throw new System.ArgumentException("Unknown LegalEntity type, DataSetID: " + EntityRow.Entity);
            }
            set
            {
                // Only the DataSetID is stored, so the entity's own row has to be present for the
                // getter to resolve it later.
                if (value != null) EntityRow.Entity = value.DataSetID; else EntityRow.SetEntityNull();
            }
        }

        /// <summary>
        /// A null column reads as 0, the same as a zero guarantee.
        /// </summary>
        public decimal Guarantee
        {
            get
            {
                if (!this.EntityRow.IsGuaranteeNull())
                {
                    return this.EntityRow.Guarantee;
                }
                return 0;
            }
            set
            {
                this.EntityRow.Guarantee = value;
            }
        }
        #endregion

        #region " Interface Properties: "

        #region " Proposed ICompanyMembership: "

        /// <summary>
        /// Follows the _Guarantee relations, which are separate from the _Guarantor ones Entity
        /// uses, and throws a plain Exception rather than ArgumentException for an unmatched ID.
        /// </summary>
        public ICompany Company
        {
            get
            {
                if (EntityRow.IsCompanyNull()) return null;
                if (EntityRow.CompanyRowByCompany_Guarantee != null) return new Company(this.EntityRow.CompanyRowByCompany_Guarantee);
                if (EntityRow.FinancialInstitutionRowByFinancialInstitution_Guarantee != null) return new FinancialInstitution.FinancialInstitution(EntityRow.FinancialInstitutionRowByFinancialInstitution_Guarantee);

                throw new System.Exception("Unknown Company type, DataSetID: " + EntityRow.Company);
            }
            set
            {
                if (value != null) EntityRow.Company = value.DataSetID; else EntityRow.SetCompanyNull();
            }
        }

        /// <summary>
        /// A null end reads as DateTime.MaxValue, and a null start below reads as MinValue, so an
        /// unset period is unbounded at both ends.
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
        /// Resolves Entity on every call, so the Entity column must hold an ID the getter can
        /// match.
        /// </summary>
        public override string ToString()
        {
            return Entity.LegalName; 
        }
        #endregion
    }
}
