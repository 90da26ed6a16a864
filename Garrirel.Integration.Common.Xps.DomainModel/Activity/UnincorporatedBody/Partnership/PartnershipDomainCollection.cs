using System;
using Garrirel.Integration.Common.Xps.DataSetFramework.BO;
using Garrirel.Integration.Common.Xps.DomainModel.Activity;
using Garrirel.Integration.Common.Xps.DomainModel.Contacts;
using Garrirel.Integration.Common.Xps.DomainModel.Activity.UnincorporatedBody;
using Garrirel.Integration.Common.Xps.DataSets;

namespace Garrirel.Integration.Common.Xps.DomainModel.Activity.UnincorporatedBody.Partnership
{
    /// <summary>
    /// Strongly typed domain collection of Partnerships
    /// </summary>
    /// 	
    public class PartnershipDomainCollection : Garrirel.Integration.Common.Xps.DomainModel.PeriodDomainEntityCollection
    {
		/// <summary>
		/// Initializes a new instance of the <see cref="PartnershipDomainCollection"/> class.
		/// </summary>
        public PartnershipDomainCollection() : this(new PracticeDataSet().UnincorporatedPartnership)
        {
        }
        
		/// <summary>
		/// Initializes a new instance of the <see cref="PartnershipDomainCollection"/> class.
		/// </summary>
		/// <param name="unincorporatedPartnershipDataTable">The partnership data table.</param>
        public PartnershipDomainCollection(PracticeDataSet.UnincorporatedPartnershipDataTable unincorporatedPartnershipDataTable) : base(unincorporatedPartnershipDataTable)
        {
        }
        
		/// <summary>
		/// Gets domain entities specified by the ID.
		/// </summary>
		/// <param name="entityID">The entity ID.</param>
		/// <returns>An array of matching Partnership entities</returns>
        public new Partnership[] GetDomainEntity(string entityID)
        {
            // The entity ID can match several rows, so an array comes back and callers must handle
            // zero or several entries. The cast needs the base array to be created as
            // Partnership[].
            return (Partnership[])(base.GetDomainEntity(entityID));
        }        
        
        /// <summary>
        /// Gets the Partnership for the supplied DataSetID
        /// </summary>
        /// <value></value>        
        new public Partnership this[ string DataSetID ] 
        {
            get 
            { 
                // This is keyed by DataSetID, the GUID set at creation, not by EntityID.
                return (Partnership)(base[DataSetID]);
            }
        }
        
        /// <summary>
        /// Gets the default sort order.
        /// </summary>
        /// <value>Partnership.EntityID.</value>
        public override string DefaultSortOrder
        {
            get
            {
                // This is a column name on the partnership table. Sole trades sort by ActivityName
                // instead.
                return "EntityID";
            }
        }
        
        /// <summary>
        /// Selects the specified where clause.
        /// </summary>
        /// <param name="whereClause">The where clause.</param>
        /// <returns>An array of matching entities</returns>
        public new Partnership[] Select(string whereClause)
		{
			// The cast succeeds only when the base result array was created as Partnership[] or a
			// derived type. The same holds for the other typed wrappers here.
			return (Partnership[])(base.Select(whereClause));
		}   

        /// <summary>
        /// Selects the specified where clause and sorts the results.
        /// </summary>
        /// <param name="whereClause">The where clause.</param>
        /// <param name="orderBy">The order by.</param>
        /// <returns>An array of matching entities</returns>
        public new Partnership[] Select(string whereClause, string orderBy)
		{
			return (Partnership[])(base.Select(whereClause, orderBy));
		}   

        /// <summary>
        /// XPaths the query.
        /// </summary>
        /// <param name="xpath">The xpath.</param>
        /// <returns>An array of matching entities</returns>
        public new Partnership[] XQuery(string xpath)
		{
			return (Partnership[])(base.XQuery(xpath));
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
                return typeof(Partnership);
            }
        }
        
        /// <summary>
        /// Gets all collection items with durations that cover a date.
        /// </summary>
        /// <param name="date">The date in question.</param>
        /// <returns>An array of strongly typed entities.</returns>
        public new Partnership[] GetIntersection(DateTime date)
        {
            // For a partnership with no stored dates, StartDate and EndDate fall back to its
            // trades, or to DateTime.MinValue and DateTime.MaxValue when it has none.
            return (Partnership[])base.GetIntersection(date);
        }
	}
	
}
