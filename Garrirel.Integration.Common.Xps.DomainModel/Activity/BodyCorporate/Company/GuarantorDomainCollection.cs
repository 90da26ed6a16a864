/*
 * Typed collection over the CompanyGuarantor table. Each method forwards to PeriodEntityCollection
 * and casts the resulting array to Guarantor[], which succeeds only when the base array was
 * created with that element type.
 */
namespace Garrirel.Integration.Common.Xps.DomainModel.Activity.BodyCorporate.Company
{
    using System;
    using DataSets;

    public class GuarantorDomainCollection : PeriodEntityCollection
    {
        #region " Constructor: "

        /// <summary>
        /// With no argument, it is built over a new, empty PracticeDataSet.
        /// </summary>
        public GuarantorDomainCollection()
            : this(new PracticeDataSet().CompanyGuarantor)
        {
        }

        public GuarantorDomainCollection(PracticeDataSet.CompanyGuarantorDataTable companyGuarantorDataTable)
            : base(companyGuarantorDataTable)
        {
        }

        #endregion

        #region " Methods: "


        /// <summary>
        /// The Company column holds the guaranteed company's DataSetID, so sorting orders by that
        /// ID rather than by name and groups the guarantors of one company together.
        /// </summary>
        public override string DefaultSortOrder
        {
            get
            {
                return "Company";
            }
        }

        public new Guarantor[] Select(string whereClause)
        {
            return (Guarantor[])(base.Select(whereClause));
        }

        public new Guarantor[] Select(string whereClause, string orderBy)
        {
            return (Guarantor[])(base.Select(whereClause, orderBy));
        }

        public new Guarantor[] XQuery(string xpath)
        {
            return (Guarantor[])(base.XQuery(xpath));
        }

        public new Guarantor[] GetIntersection(DateTime date)
        {
            return (Guarantor[])(base.GetIntersection(date));
        }

        #endregion

        override protected Type EntityType
        {
            get
            {
                return typeof(Guarantor);
            }
        }
    }
}
