/*
 * Wraps one EntitlementRow, linking it to a Beneficiary by DataSetID and exposing its type text
 * and start date. Null columns read as an empty string or DateTime.MinValue.
 */
using System;
using Garrirel.Integration.Common.Xps.DataSetFramework.BO;
using Garrirel.Integration.Common.Xps.DataSets;

namespace Garrirel.Integration.Common.Xps.DomainModel.Activity
{
	public class Entitlement : EntityBase, IEntitlement
	{
		public Entitlement(PracticeDomain practiceDomain) : this(practiceDomain.DomainDataSet.Entitlement.NewEntitlementRow()){}
		public Entitlement( PracticeDataSet.EntitlementRow entitlementRow ) : base( entitlementRow ) {}

		new  internal  PracticeDataSet.EntitlementRow EntityRow { get { return ( PracticeDataSet.EntitlementRow ) base.EntityRow;} set { base.EntityRow = value;} }

		public IBeneficiary Beneficiary
		{
			get
			{
				// There are three outcomes: with no stored ID the getter returns null, an ID with
				// its related row gives a new Beneficiary wrapper, and an ID with no matching row
				// throws ArgumentException.
				if( EntityRow.IsBeneficiaryNull() )
				{
					return null;
				}
				if( EntityRow.BeneficiaryRow != null)
				{
					return new Beneficiary( EntityRow.BeneficiaryRow );
				}
				throw new ArgumentException("Unknown Entitlement Owner type, DataSetID: " + EntityRow.Beneficiary);
			}
			set
			{
				if( value != null )
				{
					EntityRow.Beneficiary = value.DataSetID;
				}
				else
				{
					EntityRow.SetBeneficiaryNull();
				}
			}
		}

		/// <summary>
		/// EntitlementType reads and writes the Entitlement column.
		/// </summary>
		public string EntitlementType { get {return EntityRow.IsEntitlementNull() ? string.Empty : EntityRow.Entitlement;} set { EntityRow.Entitlement = value; } }

		public DateTime StartDate { get {return EntityRow.IsStartDateNull() ? DateTime.MinValue : EntityRow.StartDate;} set { EntityRow.StartDate = value; } }
	}
}
