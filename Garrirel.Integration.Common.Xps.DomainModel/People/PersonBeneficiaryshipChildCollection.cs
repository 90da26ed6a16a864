/*
 * Gives a parent owner a child collection of beneficiary entities, drawn from the Beneficiary
 * table of its dataset and linked through a relation name that the caller supplies.
 */
using System;
using Garrirel.Integration.Common.Xps.DomainModel;
using Garrirel.Integration.Common.Xps.DataSetFramework.BO;
using Garrirel.Integration.Common.Xps.DataSets;
using ACT = Garrirel.Integration.Common.Xps.DomainModel.Activity;

namespace Garrirel.Integration.Common.Xps.DomainModel.People
{
	public class PersonBeneficiaryshipChildCollection : EntityChildCollectionBase, ACT.IBeneficiaryChildCollection
    {
		/// <summary>
		/// Finds the table through the parent's own row, so the parent must be an EntityBase whose
		/// row belongs to a PracticeDataSet; otherwise one of the casts throws.
		/// </summary>
		public PersonBeneficiaryshipChildCollection( IOwner parentOwner, string childEntityTableRelationName )
			: this( parentOwner, childEntityTableRelationName, ((PracticeDataSet) ((EntityBase) parentOwner).EntityRow.Table.DataSet).Beneficiary )
		{}

		public PersonBeneficiaryshipChildCollection( IOwner parentOwner, string childEntityTableRelationName, PracticeDataSet.BeneficiaryDataTable beneficiaryDataTable )
			: base( (EntityBase) parentOwner, beneficiaryDataTable, childEntityTableRelationName )
		{}

		protected override Type EntityType
		{
			get{ return typeof( ACT.Beneficiary ); }
		}

    }
}
