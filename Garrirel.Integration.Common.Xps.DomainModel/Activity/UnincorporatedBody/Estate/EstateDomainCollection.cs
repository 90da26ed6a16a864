/*
 * Typed entry point over the whole Estate data table, as opposed to the children of one parent.
 * Each query passes to PeriodDomainEntityCollection and casts the result to Estate or Estate[].
 * EntityType tells the base which wrapper to build for each row. The parameterless constructor
 * binds to the Estate table of a new, empty PracticeDataSet.
 */
using System;
using System.Data;
using Garrirel.Integration.Common.Xps.DomainModel;
using Garrirel.Integration.Common.Xps.DomainModel.Activity;
using Garrirel.Integration.Common.Xps.DataSets;

namespace Garrirel.Integration.Common.Xps.DomainModel.Activity.UnincorporatedBody.Estate
{
    public class EstateDomainCollection: PeriodDomainEntityCollection
    {
        public EstateDomainCollection() 
            : this(new PracticeDataSet().Estate)
		{
		}

        public EstateDomainCollection(PracticeDataSet.EstateDataTable estateDataTable)
            : base(estateDataTable)
		{}


		/// <summary>
        /// Returns the entity(s) with a matching entityID
        /// </summary>
        /// <param name="entityID">ClientID of the activity</param>
        /// <returns>Array of Estate objects</returns>
        public Estate[] GetDomainEntity(string entityID)
        {
            // The cast to Estate[] depends on the base building an array of EntityType. Changing
            // EntityType would break every cast in this class.
            return (Estate[]) base.GetDomainEntity(entityID);
        }

        /// <summary>
        /// The index is the DataSetID string, not a position.
        /// </summary>
        public Estate this[string DataSetID] 
        {
            get
            {
                return (Estate) base[DataSetID];
            }
        }
         /// <summary>
         /// Defines the default sort order for the collection
         /// </summary>
        public override string DefaultSortOrder
        {
            // The column used to order results when a query gives no order.
            get { return "EntityID"; }
        }

         public new Estate [] Select(string whereClause)
         {
             return (Estate[])base.Select(whereClause);        
         }
         public new Estate[] Select(string whereClause, string orderBy)
         {
             return (Estate[])base.Select(whereClause, orderBy);
         }

         public Estate[] XQuery(string xpath)
         {
             return (Estate[])base.XQuery(xpath);
         }

        /// <summary>
        /// Defines the collections entity Type
        /// </summary>
        protected override Type EntityType
        {
            // The base uses this type to wrap each matching row. It must match the Estate[] casts
            // above.
            get { return typeof(Estate); }
        }
        #region IPeriodCollection Methods
        public Estate[] GetIntersection(DateTime date) 
        {
            return (Estate[])base.GetIntersection(date);
        }
        #endregion
    }
}
