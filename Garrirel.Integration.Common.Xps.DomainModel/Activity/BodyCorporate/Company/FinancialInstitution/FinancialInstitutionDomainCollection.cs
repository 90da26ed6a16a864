/*
 * Exposes the FinancialInstitution table as a queryable collection whose lookups return
 * FinancialInstitution arrays in place of the base type. Each query method forwards to
 * PeriodDomainEntityCollection and casts the array it gets back. EntityType and DefaultSortOrder
 * tell the base which entity type and which sort column apply.
 */
namespace Garrirel.Integration.Common.Xps.DomainModel.Activity.BodyCorporate.Company.FinancialInstitution
{
    using System;
    using DataSets;
    using DomainModel.Tax;

    public class FinancialInstitutionDomainCollection : PeriodDomainEntityCollection
    {
        #region " Constructor: "

        /// <summary>
        /// With no argument, it is built over the table of a new, empty PracticeDataSet, so it
        /// starts detached from any existing domain data.
        /// </summary>
        public FinancialInstitutionDomainCollection()
            : this(new PracticeDataSet().FinancialInstitution)
        {
        }

        public FinancialInstitutionDomainCollection(PracticeDataSet.FinancialInstitutionDataTable financialInstitutionDataTable)
            : base(financialInstitutionDataTable)
        {
        }

        #endregion

        #region " Methods: "

        public override string DefaultSortOrder
        {
            get
            {
                return "ActivityName";
            }
        }

        /// <summary>
        /// The array cast succeeds only if the base returned an array created as
        /// FinancialInstitution[]; an object[] holding the same items would throw
        /// InvalidCastException. The new modifier hides the base method, so calls made through a
        /// base-typed reference bypass this wrapper.
        /// </summary>
        public new FinancialInstitution[] Select(string whereClause)
        {
            return (FinancialInstitution[])(base.Select(whereClause));
        }

        public new FinancialInstitution[] Select(string whereClause, string orderBy)
        {
            return (FinancialInstitution[])(base.Select(whereClause, orderBy));
        }

        public new FinancialInstitution[] XQuery(string xpath)
        {
            return (FinancialInstitution[])(base.XQuery(xpath));
        }

        protected override Type EntityType
        {
            get
            {
                return typeof(FinancialInstitution);
            }
        }

        #endregion

        #region " IDomainEntityCollection Members: "

        public new FinancialInstitution[] GetDomainEntity(string entityID)
        {
            return (FinancialInstitution[])base.GetDomainEntity(entityID);
        }

        public new FinancialInstitution[] GetDomainEntity(string[] entityIDs)
        {
            return (FinancialInstitution[])base.GetDomainEntity(entityIDs);
        }

        #endregion

        public new FinancialInstitution[] GetIntersection(DateTime date)
        {
            return (FinancialInstitution[])base.GetIntersection(date);
        }
    }
}
