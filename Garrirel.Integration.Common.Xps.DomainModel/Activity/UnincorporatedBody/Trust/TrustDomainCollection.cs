/*
 * Typed front over a period domain entity collection on the Trust table. Lookups and queries
 * delegate to the base and cast the results to Trust or Trust[], and EntityType names the entity
 * class for the base.
 */
using System;
using System.Data;
using Garrirel.Integration.Common.Xps;
using Garrirel.Integration.Common.Xps.DataSets;
using Garrirel.Integration.Common.Xps.DomainModel;

namespace Garrirel.Integration.Common.Xps.DomainModel.Activity.UnincorporatedBody.Trust
{
	public class TrustDomainCollection : PeriodDomainEntityCollection
	{
		#region Constructor

		public TrustDomainCollection() : this(new PracticeDataSet().Trust) { }
		public TrustDomainCollection(PracticeDataSet.TrustDataTable trustDataTable)
			: base(trustDataTable)
		{ }

		#endregion // Constructor

		#region Public Properties

		public new Trust[] GetDomainEntity(String entityID)
		{
			return (Trust[])base.GetDomainEntity(entityID);
		}
		
		/// <summary>
		/// Hides the base indexer to return a Trust looked up by DataSetID. The cast throws
		/// InvalidCastException if the base returns a different entity type.
		/// </summary>
		public new Trust this[String DataSetID]
		{
			get { return (Trust)base[DataSetID]; }
		}

		public override string DefaultSortOrder
		{
			get
			{
				// Default ordering is by the ActivityName column, the trust's name.
				return "ActivityName";
			}
		}
		#endregion // Public Properties

		#region Query Methods

		public Trust[] Select(string whereClause)
		{
			return (Trust[])base.Select(whereClause);
		}

		public Trust[] Select(string whereClause, string orderBy)
		{
			return (Trust[])base.Select(whereClause, orderBy);
		}

		public Trust[] XQuery(string xpath)
		{
			return (Trust[])base.XQuery(xpath);
		}

		protected override Type EntityType
		{
			get { return typeof(Trust); }
		}

		public new Trust[] GetIntersection(DateTime date)
		{
			return (Trust[])base.GetIntersection(date);
		}
		#endregion // Query Methods
	}
}
