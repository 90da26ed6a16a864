/*
 * Presents the Entitlements of one Beneficiary as a child collection found through a named
 * relation. An entitlement is added by pointing its Beneficiary at the parent, not by inserting a
 * row in this class.
 */
using System;
using System.Data;
using Garrirel.Integration.Common.Xps.DataSetFramework.BO;
using Garrirel.Integration.Common.Xps.DataSets;

namespace Garrirel.Integration.Common.Xps.DomainModel.Activity
{
	public class EntitlementCollection : EntityChildCollectionBase, IEntitlementCollection
	{
		/// <summary>
		/// Finds the Entitlement table in the parent's PracticeDataSet; it throws
		/// InvalidCastException if the parent is not an EntityBase.
		/// </summary>
		public EntitlementCollection( IBeneficiary parentBeneficiary, string childEntityTableRelationName )
			: this( parentBeneficiary, childEntityTableRelationName, ((PracticeDataSet)((EntityBase)parentBeneficiary).EntityRow.Table.DataSet).Entitlement )
		{
		}
		public EntitlementCollection( IBeneficiary parentBeneficiary, string childEntityTableRelationName, PracticeDataSet.EntitlementDataTable entitlementDataTable )
			: base( (EntityBase)parentBeneficiary, entitlementDataTable, childEntityTableRelationName ) { }

		protected override Type EntityType
		{
			get { return typeof( Entitlement ); }
		}

		public void Add(IEntitlement entitlement)
		{
			entitlement.Beneficiary = (IBeneficiary)base.ParentEntity;
		}

		/// <summary>
		/// Wraps this collection's data set in a PracticeDomain to create the entitlement, then
		/// links the new entitlement to the parent beneficiary.
		/// </summary>
		private IEntitlement CreateNewEntitlement()
		{
			PracticeDomain practiceDomain = new PracticeDomain( ( PracticeDataSet ) this.EntityCollectionTable.DataSet );
			IEntitlement newEntitlement = practiceDomain.CreateEntitlement();
			newEntitlement.Beneficiary = ( IBeneficiary ) base.ParentEntity;
			return newEntitlement;
		}

		new public Entitlement[] ToArray()
		{
			return (Entitlement[])base.ToArray();
		}
	}
}
