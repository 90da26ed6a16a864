/*
 * Base for child collections whose entities carry StartDate and EndDate. It adds a lookup of the
 * entities whose period covers a given day.
 */
using System;
using System.Data;
using Garrirel.Integration.Common.Xps.DomainModel;
using Garrirel.Integration.Common.Xps.DataSetFramework.BO;

namespace Garrirel.Integration.Common.Xps.DomainModel
{
	/// <summary>
	/// Summary description for PeriodChildEntityCollection.
	/// </summary>
    public abstract class PeriodChildEntityCollection : Garrirel.Integration.Common.Xps.DataSetFramework.BO.EntityChildCollectionBase, IPeriodEntityCollection
	{
		/// <summary>
		/// An empty relation name is passed on here; subclasses supply theirs by overriding
		/// ChildEntityTableRelationName.
		/// </summary>
		public PeriodChildEntityCollection(EntityBase parentEntity, DataTable entityCollectionTable) 
			: this(parentEntity, entityCollectionTable, String.Empty)
		{
		}

		public PeriodChildEntityCollection(EntityBase parentEntity, DataTable entityCollectionTable, String childEntityTableRelationName) 
			: base(parentEntity, entityCollectionTable, childEntityTableRelationName)
		{
		}

		public IPeriod[] GetIntersection(DateTime date)
		{
			// Keeps rows that start on or before the date and end on or after it, treating a null
			// start or end as open. Both bounds are inclusive, so a period ending on the given
			// date still matches.
			String filter = "(StartDate <= '" + date.ToShortDateString() + "' OR StartDate is null) AND (EndDate >= '" + date.ToShortDateString() + "' OR EndDate is null)";
			// The matches come back sorted by EndDate.
			return (IPeriod[])this.Select(filter, "EndDate");
		}
	}
}
