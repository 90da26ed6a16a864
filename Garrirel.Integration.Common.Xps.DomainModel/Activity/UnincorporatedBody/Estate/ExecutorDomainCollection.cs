/*
 * Typed view over the whole Executor table. Each query passes to PeriodEntityCollection and casts
 * its result to Executor[]. The parameterless constructor binds to a new, empty PracticeDataSet.
 */
using System;
using System.Data;
using Garrirel.Integration.Common.Xps.DomainModel;
using Garrirel.Integration.Common.Xps.DomainModel.Contacts;
using Garrirel.Integration.Common.Xps.DomainModel.Activity;
using Garrirel.Integration.Common.Xps.DomainModel.Activity.BodyCorporate.Company;
using Garrirel.Integration.Common.Xps.DomainModel.People;
using Garrirel.Integration.Common.Xps.DataSets;

namespace Garrirel.Integration.Common.Xps.DomainModel.Activity.UnincorporatedBody.Estate
{
    public class ExecutorDomainCollection: PeriodEntityCollection
    {
        public ExecutorDomainCollection() 
            : this(new PracticeDataSet().Executor)
		{
		}

        public ExecutorDomainCollection(PracticeDataSet.ExecutorDataTable executorDataTable)
            : base(executorDataTable)
		{}

         /// <summary>
         /// Defines the default sort order for the collection
         /// </summary>
        public override string DefaultSortOrder
        {
            // Results are sorted by the Owner column. That column holds the owner's DataSetID, so
            // the order follows ids, not names.
            get { return "Owner"; }
        }

         public new Executor [] Select(string whereClause)
         {
             return (Executor[])base.Select(whereClause);        
         }
         public new Executor[] Select(string whereClause, string orderBy)
         {
             return (Executor[])base.Select(whereClause, orderBy);
         }

         public Executor[] XQuery(string xpath)
         {
             return (Executor[])base.XQuery(xpath);
         }

        /// <summary>
        /// Defines the collections entity Type
        /// </summary>
        protected override Type EntityType
        {
            // The base wraps each row in this type. It must match the Executor[] casts.
            get { return typeof(Executor); }
        }
        #region IPeriodCollection Methods
        public Executor[] GetIntersection(DateTime date) 
        {
            return (Executor[])base.GetIntersection(date);
        }
        #endregion
    }
}
