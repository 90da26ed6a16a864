using System;
using Garrirel.Integration.Common.Xps.DataSetFramework.BO;
using Garrirel.Integration.Common.Xps.DomainModel.Activity;
using Garrirel.Integration.Common.Xps.DomainModel.Contacts;
using Garrirel.Integration.Common.Xps.DomainModel.Activity.UnincorporatedBody;
using Garrirel.Integration.Common.Xps.DataSets;

namespace Garrirel.Integration.Common.Xps.DomainModel.Activity.UnincorporatedBody.SoleTrade
{
    /// <summary>
    /// Strongly typed domain collection of SoleTrades
    /// </summary>
    /// 	
    public class SoleTradeDomainCollection : Garrirel.Integration.Common.Xps.DomainModel.PeriodDomainEntityCollection
    {
		/// <summary>
		/// Initializes a new instance of the <see cref="SoleTradeDomainCollection"/> class.
		/// </summary>
        public SoleTradeDomainCollection() : this(new PracticeDataSet().SoleTrade)
        {
        }
        
		/// <summary>
		/// Initializes a new instance of the <see cref="SoleTradeDomainCollection"/> class.
		/// </summary>
		/// <param name="soleTradeDataTable">The sole trade data table.</param>
        public SoleTradeDomainCollection(PracticeDataSet.SoleTradeDataTable soleTradeDataTable) : base(soleTradeDataTable)
        {
        }
        
		/// <summary>
		/// Gets domain entities specified by the ID.
		/// </summary>
		/// <param name="entityID">The entity ID.</param>
		/// <returns>An array of matching SoleTrade entities</returns>
        public new SoleTrade[] GetDomainEntity(string entityID)
        {
            // An entity ID can match several rows, so callers must handle zero or several entries.
            // The cast needs the base array to be created as SoleTrade[].
            return (SoleTrade[])(base.GetDomainEntity(entityID));
        }        
        
        /// <summary>
        /// Gets the SoleTrade for the supplied DataSetID
        /// </summary>
        /// <value></value>        
        new public SoleTrade this[ string DataSetID ] 
        {
            get 
            { 
                // This is keyed by DataSetID, the GUID set at creation, not by EntityID.
                return (SoleTrade)(base[DataSetID]);
            }
        }
        
        /// <summary>
        /// Gets the default sort order.
        /// </summary>
        /// <value>SoleTrade.ActivityName.</value>
        public override string DefaultSortOrder
        {
            get
            {
                // This is a column name on the sole trade table. Partnerships sort by EntityID
                // instead.
                return "ActivityName";
            }
        }
        
        /// <summary>
        /// Selects the specified where clause.
        /// </summary>
        /// <param name="whereClause">The where clause.</param>
        /// <returns>An array of matching entities</returns>
        public new SoleTrade[] Select(string whereClause)
		{
			// The cast succeeds only when the base result array was created as SoleTrade[] or a
			// derived type. The same holds for the other typed wrappers here.
			return (SoleTrade[])(base.Select(whereClause));
		}   

        /// <summary>
        /// Selects the specified where clause and sorts the results.
        /// </summary>
        /// <param name="whereClause">The where clause.</param>
        /// <param name="orderBy">The order by.</param>
        /// <returns>An array of matching entities</returns>
        public new SoleTrade[] Select(string whereClause, string orderBy)
		{
			return (SoleTrade[])(base.Select(whereClause, orderBy));
		}   

        /// <summary>
        /// XPaths the query.
        /// </summary>
        /// <param name="xpath">The xpath.</param>
        /// <returns>An array of matching entities</returns>
        public new SoleTrade[] XQuery(string xpath)
		{
			return (SoleTrade[])(base.XQuery(xpath));
		}

        /// <summary>
        /// Gets the type of the entity.
        /// </summary>
        /// <value>The type of the entity.</value>
        protected override Type EntityType
        {
            get
            {
                // Must match the element type the typed wrappers above cast their arrays to.
                return typeof(SoleTrade);
            }
        }
        
        /// <summary>
        /// Gets all collection items with durations that cover a date.
        /// </summary>
        /// <param name="date">The date in question.</param>
        /// <returns>An array of strongly typed entities.</returns>
        public new SoleTrade[] GetIntersection(DateTime date)
        {
            // A sole trade with no stored dates takes them from its trades, or from
            // DateTime.MinValue and DateTime.MaxValue when it has none.
            return (SoleTrade[])base.GetIntersection(date);
        }
	}
	
}
