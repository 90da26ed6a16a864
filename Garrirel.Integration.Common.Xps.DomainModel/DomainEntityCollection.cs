using System;
using System.Collections;
using System.Data;
using System.Globalization;
using Garrirel.Integration.Common.Xps.DataSetFramework.BO;

namespace Garrirel.Integration.Common.Xps.DomainModel
{
	/// <summary>
	/// A table of domain entities, searchable by their external EntityID as well as by DataSetID.
	/// </summary>
	public abstract class DomainEntityCollection : DataSetEntityCollection, IDomainEntityCollection
	{
		public DomainEntityCollection(DataTable entityDataTable)
			: base(entityDataTable)
		{
		}

		/// <summary>
		/// Several rows may share an EntityID, hence the array. Its element type is EntityType, so
		/// the typed collections can cast it to their own entity array.
		/// </summary>
		public IDomainEntity[] GetDomainEntity(string entityID)
		{
			String escapedEntityID = (entityID == null) ? null : entityID.Replace("'", "''");
			return (IDomainEntity[])this.Select("EntityID = '" + escapedEntityID + "'", "");
		}

		public IDomainEntity[] GetDomainEntity(string[] entityIDs)
		{
			ArrayList entities = new ArrayList();
			foreach (string entityID in entityIDs)
			{
				entities.AddRange(GetDomainEntity(entityID));
			}
			return (IDomainEntity[])entities.ToArray(this.EntityType);
		}
	}

	/// <summary>
	/// A table of entities with StartDate and EndDate columns.
	/// </summary>
	public abstract class PeriodEntityCollection : EntityCollectionBase, IPeriodEntityCollection
	{
		public PeriodEntityCollection(DataTable entityDataTable)
			: base(entityDataTable)
		{
		}

		/// <summary>
		/// Like PeriodChildEntityCollection: bounds are inclusive by day, a null StartDate or
		/// EndDate counts as open-ended, and matches are ordered by EndDate. The array's element
		/// type is EntityType, which need not be an IPeriod.
		/// </summary>
		public EntityBase[] GetIntersection(DateTime date)
		{
			String day = "#" + date.ToString("MM/dd/yyyy", CultureInfo.InvariantCulture) + "#";
			return (EntityBase[])this.Select("(StartDate <= " + day + " OR StartDate is null) AND (EndDate >= " + day + " OR EndDate is null)", "EndDate");
		}

		IPeriod[] IPeriodEntityCollection.GetIntersection(DateTime date)
		{
			return (IPeriod[])(object)GetIntersection(date);
		}
	}

	/// <summary>
	/// A table of domain entities that are periods: trades and activities.
	/// </summary>
	public abstract class PeriodDomainEntityCollection : DomainEntityCollection, IPeriodEntityCollection
	{
		public PeriodDomainEntityCollection(DataTable entityDataTable)
			: base(entityDataTable)
		{
		}

		/// <summary>
		/// Compares the entities' own StartDate and EndDate, inclusive by day, so an activity with
		/// no stored dates is judged by the span of its trades. Matches are ordered by the stored
		/// EndDate.
		/// </summary>
		public IPeriod[] GetIntersection(DateTime date)
		{
			ArrayList entities = new ArrayList();
			foreach (IPeriod period in this.Select("", "EndDate"))
			{
				if (period.StartDate.Date <= date.Date && date.Date <= period.EndDate.Date)
				{
					entities.Add(period);
				}
			}
			return (IPeriod[])entities.ToArray(this.EntityType);
		}
	}
}
