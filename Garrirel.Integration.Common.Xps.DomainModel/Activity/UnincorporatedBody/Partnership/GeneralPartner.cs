/*
 * Wraps a GeneralPartner row. The row links a partnership (the Activity column) to the party that
 * holds a share in it. The partner is named in one of two columns: LegalEntity holds persons,
 * companies, financial institutions and trusts, and NonLegalEntity holds partnerships and estates.
 * Owner and NonLegalOwner each read one column and return null for trust and estate partners.
 * OwnerAllTypes can return every kind. Null numbers read as zero and null dates as open-ended.
 */
using System;
using Garrirel.Integration.Common.Xps.DataSetFramework.BO;
using Garrirel.Integration.Common.Xps.DomainModel;
using Garrirel.Integration.Common.Xps.DomainModel.Activity;
using Garrirel.Integration.Common.Xps.DomainModel.Activity.BodyCorporate.Company;
using Garrirel.Integration.Common.Xps.DomainModel.People;
using Garrirel.Integration.Common.Xps.DomainModel.Contacts;
using Garrirel.Integration.Common.Xps.DomainModel.Activity.UnincorporatedBody.Trust;
using Garrirel.Integration.Common.Xps.DomainModel.Activity.BodyCorporate.Company.FinancialInstitution;
using Garrirel.Integration.Common.Xps.DomainModel.Activity.UnincorporatedBody.Estate;
using Garrirel.Integration.Common.Xps.DataSets;

namespace Garrirel.Integration.Common.Xps.DomainModel.Activity.UnincorporatedBody.Partnership
{
    /// <summary>
    /// A general partner in a partnership.
    /// </summary>
    public class GeneralPartner : EntityBase, IGeneralPartner
    {
        public GeneralPartner(PracticeDomain practiceDomain) 
            : this(practiceDomain.DomainDataSet.GeneralPartner.NewGeneralPartnerRow())
        {
            
        }

        public GeneralPartner(PracticeDataSet.GeneralPartnerRow generalPartnerRow) : base(generalPartnerRow) {}
        internal PracticeDataSet.GeneralPartnerRow EntityRow
        {
            get
            {
                return (PracticeDataSet.GeneralPartnerRow) base.EntityRow;
            }
            set
            {
                base.EntityRow = value;
            }
        }
        #region IGeneralPartner Members

        /// <summary>
        /// Lookup order: a null column gives null, then person, company and financial institution
        /// rows are tried. An id that matches none of these throws.
        /// </summary>
        public ILegalEntity Owner
        {
            get 
            {
                if (EntityRow.IsLegalEntityNull())
                    return null;
                if (EntityRow.PersonRow != null)
                    return new Person(EntityRow.PersonRow);
                if (EntityRow.CompanyRow != null)
                    return new BodyCorporate.Company.Company(EntityRow.CompanyRow);
                if (EntityRow.FinancialInstitutionRow != null)
                    return new FinancialInstitution(EntityRow.FinancialInstitutionRow);
                // A trust partner reads as null here, not as an error. Only OwnerAllTypes returns
                // the trust.
                if (EntityRow.TrustRow != null)
                    return null;
                throw new ArgumentException("Unknown LegalEntity type, DataSetID: " + EntityRow.LegalEntity);
                
            }
            set 
            {
                // Null clears the column. Otherwise only the owner's id is stored.
                if (value == null)
                    EntityRow.SetLegalEntityNull();
                else
                    EntityRow.LegalEntity = value.DataSetID;
            }
        }


        public INonLegalEntity NonLegalOwner
        {
            get 
            {
                if (EntityRow.IsNonLegalEntityNull())
                    return null;
                // This relation is the partnership acting as a partner. It is not the partnership
                // being owned, which the Partnership property reads.
                if (EntityRow.UnincorporatedPartnershipRowByUnincorporatedPartnershipIsPartner_GeneralPartner != null)
                    return new Partnership(EntityRow.UnincorporatedPartnershipRowByUnincorporatedPartnershipIsPartner_GeneralPartner);
                // An estate partner reads as null here. OwnerAllTypes builds the Estate.
                if (EntityRow.EstateRow != null)
                    return null;
                throw new ArgumentException("Unknown NonLegalEntity type, DataSetID: " + EntityRow.NonLegalEntity);
            }
            set 
            {
                if (value == null)
                    EntityRow.SetNonLegalEntityNull();
                else
                    EntityRow.NonLegalEntity = value.DataSetID;
            }
        }

        public IOwner OwnerAllTypes
        {
            get
            {
                // LegalEntity is checked first. NonLegalEntity is consulted only when LegalEntity
                // is null, so if both columns are set, the legal owner wins.
                if (EntityRow.IsLegalEntityNull())
                {
                    if (EntityRow.IsNonLegalEntityNull())
                        return null;
                    if (EntityRow.UnincorporatedPartnershipRowByUnincorporatedPartnershipIsPartner_GeneralPartner != null)
                        return new Partnership(EntityRow.UnincorporatedPartnershipRowByUnincorporatedPartnershipIsPartner_GeneralPartner);
                    if (EntityRow.EstateRow != null)
                        return new Estate.Estate(EntityRow.EstateRow);
                    throw new ArgumentException("Unknown NonLegalEntity type, DataSetID: " + EntityRow.NonLegalEntity);
                }
                else
                {
                    if (EntityRow.PersonRow != null)
                        return new Person(EntityRow.PersonRow);
                    if (EntityRow.CompanyRow != null)
                        return new BodyCorporate.Company.Company(EntityRow.CompanyRow);
                    if (EntityRow.FinancialInstitutionRow != null)
                        return new FinancialInstitution(EntityRow.FinancialInstitutionRow);
                    if (EntityRow.TrustRow != null)
                        return new Trust.Trust(EntityRow.TrustRow);
                    throw new ArgumentException("Unknown LegalEntity type, DataSetID: " + EntityRow.LegalEntity);
                }
            }
        }

        #endregion

        #region IActivityOwnership Members

        /// <summary>
        /// End date of Activity Owner tenancy
        /// </summary>
        public System.DateTime EndDate
        {
            get { return EntityRow.IsEndDateNull() ? System.DateTime.MaxValue : EntityRow.EndDate; }
            set { EntityRow.EndDate = value; }
        }

        /// <summary>
        /// Start date of Activity Owner tenancy
        /// </summary>
        public System.DateTime StartDate
        {
            get { return EntityRow.IsStartDateNull() ? DateTime.MinValue : EntityRow.StartDate; }
            set { EntityRow.StartDate = value; }
        }
        #endregion

        #region IGeneralPartner Members

        public decimal PercentageOwned
        {
            // A null percentage reads as 0. GeneralPartnerOwnerChildCollection.Add writes the
            // column only for a non-zero percentage.
            get { return EntityRow.IsPercentageOwnedNull() ? new decimal(0) : EntityRow.PercentageOwned; }
            set { EntityRow.PercentageOwned = value;}
        }

        #endregion

        #region IActivityUndertaking Members

       
        public IPartnership Partnership
        {
            get
            {
                if (EntityRow.IsActivityNull())
                    return null;
                // The partnership that is owned, reached through the
                // UnincorporatedPartnership_GeneralPartner relation. An Activity id with no
                // matching row throws.
                if (EntityRow.UnincorporatedPartnershipRowByUnincorporatedPartnership_GeneralPartner != null)
                    return new Partnership(
                        EntityRow.UnincorporatedPartnershipRowByUnincorporatedPartnership_GeneralPartner);

                throw new ArgumentException("Unknown Activity type, DataSetID: " + EntityRow.Activity);
            }
            set
            {
                if (value == null)
                    EntityRow.SetActivityNull();
                else
                    EntityRow.Activity = value.DataSetID;
            }
        }

        #endregion

        #region IGeneralPartner Members


        public string CessationReason
        {
            get { return EntityRow.IsCessationReasonNull() ? string.Empty : EntityRow.CessationReason; }
            set { EntityRow.CessationReason = value; }
        }

        public int Usage
        {
            // A null Usage column reads as 0.
            get { return EntityRow.IsUsageNull() ? 0 : EntityRow.Usage; }
            set { EntityRow.Usage = value; }
        }

        #endregion
        #region Methods
        /// <summary>
        /// returns a string representation, which in this case is the owner's name
        /// </summary>
        public override string ToString()
        {
            // Prefers the legal owner's text, then the non-legal owner's, then the base text.
            // Trust and estate partners fall through to the base text, because both getters return
            // null for them.
            if (Owner != null)
                return Owner.ToString();
            if (NonLegalOwner != null)
                return NonLegalOwner.ToString();
            return base.ToString();
        }
        #endregion
    }
}
