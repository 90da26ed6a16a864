/*
 * Typed view over the whole GeneralPartner table. Each query passes to PeriodEntityCollection and
 * casts its result to GeneralPartner[]. The parameterless constructor binds to the GeneralPartner
 * table of a new, empty PracticeDataSet.
 */
using System;
using System.Data;
using Garrirel.Integration.Common.Xps.DomainModel;
using Garrirel.Integration.Common.Xps.DomainModel.People;
using Garrirel.Integration.Common.Xps.DomainModel.Contacts;
using Garrirel.Integration.Common.Xps.DomainModel.Activity;
using Garrirel.Integration.Common.Xps.DomainModel.Activity.BodyCorporate.Company;
using Garrirel.Integration.Common.Xps.DomainModel.Activity.BodyCorporate.Company.FinancialInstitution;
using Garrirel.Integration.Common.Xps.DomainModel.Activity.UnincorporatedBody.Trust;
using Garrirel.Integration.Common.Xps.DataSets;

namespace Garrirel.Integration.Common.Xps.DomainModel.Activity.UnincorporatedBody.Partnership
{
    public class GeneralPartnerDomainCollection: PeriodEntityCollection
    {
        public GeneralPartnerDomainCollection() 
            : this(new PracticeDataSet().GeneralPartner)
        {
        }

        public GeneralPartnerDomainCollection(PracticeDataSet.GeneralPartnerDataTable generalPartnerDataTable)
            : base(generalPartnerDataTable)
        {}

        /// <summary>
        /// Defines the default sort order for the collection
        /// </summary>
        public override string DefaultSortOrder
        {
            // Results are sorted by the LegalEntity id. Partners recorded only through
            // NonLegalEntity have no value in this column.
            get { return "LegalEntity"; }
        }

        public new GeneralPartner [] Select(string whereClause)
        {
            return (GeneralPartner[])base.Select(whereClause);        
        }

        public new GeneralPartner[] Select(string whereClause, string orderBy)
        {
            return (GeneralPartner[])base.Select(whereClause, orderBy);
        }

        public GeneralPartner[] XQuery(string xpath)
        {
            return (GeneralPartner[])base.XQuery(xpath);
        }
        /// <summary>
        /// Defines the collections entity Type
        /// </summary>
        protected override Type EntityType
        {
            // The base wraps each row in this type. It must match the GeneralPartner[] casts
            // above.
            get { return typeof(GeneralPartner); }
        }
        #region IPeriodCollection Methods
        /// <summary>
        /// The date query is answered by the base. This method only casts the result to
        /// GeneralPartner[].
        /// </summary>
        public GeneralPartner[] GetIntersection(DateTime date) 
        {
            return (GeneralPartner[])base.GetIntersection(date);
        }
        #endregion
    }
}
