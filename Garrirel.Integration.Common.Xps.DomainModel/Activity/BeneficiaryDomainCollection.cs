/*
 * Typed front over a period entity collection on the Beneficiary table. Each query calls the base
 * method and casts its result to Beneficiary[], and EntityType names the entity class for the
 * base.
 */
using System;
using System.Data;
using Garrirel.Integration.Common.Xps.DataSets;
using Garrirel.Integration.Common.Xps.DomainModel;

namespace Garrirel.Integration.Common.Xps.DomainModel.Activity
{
	public class BeneficiaryDomainCollection : PeriodEntityCollection
	{
		#region Constructor

		/// <summary>
		/// Binds to the table of a new, empty PracticeDataSet.
		/// </summary>
		public BeneficiaryDomainCollection() : this(new PracticeDataSet().Beneficiary) { }
		public BeneficiaryDomainCollection(PracticeDataSet.BeneficiaryDataTable beneficiaryDataTable)
			: base(beneficiaryDataTable)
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

		public Beneficiary[] Select(string whereClause)
		{
			// The cast throws InvalidCastException unless the base returns an array whose runtime
			// element type is Beneficiary.
			return (Beneficiary[])base.Select(whereClause);
		}

		public Beneficiary[] Select(string whereClause, string orderBy)
		{
			return (Beneficiary[])base.Select(whereClause, orderBy);
		}

		public Beneficiary[] XQuery(string xpath)
		{
			return (Beneficiary[])base.XQuery(xpath);
		}

		protected override Type EntityType
		{
			get { return typeof(Beneficiary); }
		}

		public new Beneficiary[] GetIntersection(DateTime date)
		{
			return (Beneficiary[])base.GetIntersection(date);
		}
		#endregion // Query Methods
	}
}
