/*
 * Typed front over a period entity collection on the Trustee table. Queries delegate to the base
 * and cast the result to Trustee[], and EntityType names the entity class for the base.
 */
using System;
using System.Data;
using Garrirel.Integration.Common.Xps.DataSets;
using Garrirel.Integration.Common.Xps.DomainModel;

namespace Garrirel.Integration.Common.Xps.DomainModel.Activity.UnincorporatedBody.Trust
{
	public class TrusteeDomainCollection : PeriodEntityCollection
	{
		#region Constructor

		/// <summary>
		/// Binds to the table of a new, empty PracticeDataSet.
		/// </summary>
		public TrusteeDomainCollection() : this(new PracticeDataSet().Trustee) { }
		public TrusteeDomainCollection(PracticeDataSet.TrusteeDataTable trusteeDataTable)
			: base(trusteeDataTable)
		{ }

		#endregion // Constructor

		#region Public Properties

		public override string DefaultSortOrder
		{
			get
			{
				return "Owner";
			}
		}
		#endregion // Public Properties

		#region Query Methods

		public Trustee[] Select(string whereClause)
		{
			// The cast throws InvalidCastException unless the base returns an array typed as
			// Trustee[].
			return (Trustee[])base.Select(whereClause);
		}

		public Trustee[] Select(string whereClause, string orderBy)
		{
			return (Trustee[])base.Select(whereClause, orderBy);
		}

		public Trustee[] XQuery(string xpath)
		{
			return (Trustee[])base.XQuery(xpath);
		}

		protected override Type EntityType
		{
			get { return typeof(Trustee); }
		}

		public new Trustee[] GetIntersection(DateTime date)
		{
			return (Trustee[])base.GetIntersection(date);
		}
		#endregion // Query Methods
	}
}
