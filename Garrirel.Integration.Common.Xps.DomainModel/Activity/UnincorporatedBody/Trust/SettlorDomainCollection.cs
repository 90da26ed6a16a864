/*
 * Typed front over a period entity collection on the Settlor table. Queries delegate to the base
 * and cast the result to Settlor[], and EntityType names the entity class for the base.
 */
using System;
using System.Data;
using Garrirel.Integration.Common.Xps.DataSets;
using Garrirel.Integration.Common.Xps.DomainModel;

namespace Garrirel.Integration.Common.Xps.DomainModel.Activity.UnincorporatedBody.Trust
{
	public class SettlorDomainCollection : PeriodEntityCollection
	{
		#region Constructor

		public SettlorDomainCollection() : this(new PracticeDataSet().Settlor) { }
		public SettlorDomainCollection(PracticeDataSet.SettlorDataTable settlorDataTable)
			: base(settlorDataTable)
		{ }

		#endregion // Constructor

		#region Public Properties

		public override string DefaultSortOrder
		{
			get
			{
				// Names the Owner column, which holds the owner's DataSetID text rather than a
				// name.
				return "Owner";
			}
		}
		#endregion // Public Properties

		#region Query Methods

		public Settlor[] Select(string whereClause)
		{
			// The cast throws InvalidCastException unless the base returns an array typed as
			// Settlor[].
			return (Settlor[])base.Select(whereClause);
		}

		public Settlor[] Select(string whereClause, string orderBy)
		{
			return (Settlor[])base.Select(whereClause, orderBy);
		}

		public Settlor[] XQuery(string xpath)
		{
			return (Settlor[])base.XQuery(xpath);
		}

		protected override Type EntityType
		{
			get { return typeof(Settlor); }
		}

		public new Settlor[] GetIntersection(DateTime date)
		{
			return (Settlor[])base.GetIntersection(date);
		}
		#endregion // Query Methods
	}
}
