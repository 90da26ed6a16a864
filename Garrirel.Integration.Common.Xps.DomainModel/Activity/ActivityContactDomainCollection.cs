/*
 * Gives the whole ActivityContact table as one collection, not tied to a parent, with lookup by
 * DataSetID and filters that return typed ActivityContact arrays. Each member hides or wraps the
 * base one and casts its result. Default sorting is by the Activity column.
 */
using System;
using System.Data;
using Garrirel.Integration.Common.Xps.DataSets;
using Garrirel.Integration.Common.Xps.DataSetFramework.BO;
using Garrirel.Integration.Common.Xps.DomainModel;

namespace Garrirel.Integration.Common.Xps.DomainModel.Activity
{
	/// <summary>
	/// Summary description for ActivityContactDomainCollection.
	/// </summary>
	public class ActivityContactDomainCollection : DataSetEntityCollection
	{
		/// <summary>
		/// When no table is given, a new empty PracticeDataSet is created and its ActivityContact
		/// table is used.
		/// </summary>
		public ActivityContactDomainCollection()
			: this(new PracticeDataSet().ActivityContact)
		{
		}

		public ActivityContactDomainCollection(PracticeDataSet.ActivityContactDataTable activityContactDataTable)
			: base(activityContactDataTable)
		{
		}

		public new ActivityContact this[String DataSetID]
		{
			get
			{
				return (ActivityContact)base[DataSetID];
			}
		}

		public override String DefaultSortOrder
		{
			get
			{
				// The single-argument Select passes this as the sort order.
				return "Activity";
			}
		}

		public new ActivityContact[] Select(string whereClause)
		{
			return (ActivityContact[])base.Select(whereClause);
		}

		public new ActivityContact[] Select(string whereClause, string orderBy)
		{
			return (ActivityContact[])base.Select(whereClause, orderBy);
		}

		public new ActivityContact[] XQuery(string xpath)
		{
			return (ActivityContact[])base.XQuery(xpath);
		}

		protected override System.Type EntityType
		{
			get
			{
				return typeof(ActivityContact);
			}
		}
	}
}
