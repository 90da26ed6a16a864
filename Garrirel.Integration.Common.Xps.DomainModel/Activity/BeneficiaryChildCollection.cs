/*
 * Exposes a Person's Beneficiary rows as a child collection of Beneficiary entities, found through
 * a named table relation. The shorter constructor takes the Beneficiary table from the parent's
 * own PracticeDataSet, so it throws InvalidCastException unless the parent is an EntityBase whose
 * row sits in a PracticeDataSet.
 */
using System;
using System.Data;
using Garrirel.Integration.Common.Xps.DataSetFramework.BO;
using Garrirel.Integration.Common.Xps.DataSets;
using Garrirel.Integration.Common.Xps.DomainModel.People;

namespace Garrirel.Integration.Common.Xps.DomainModel.Activity
{
	public class BeneficiaryChildCollection : EntityChildCollectionBase, IBeneficiaryChildCollection
	{
		public BeneficiaryChildCollection( IPerson parentPerson, string childEntityTableRelationName )
			: this( parentPerson, childEntityTableRelationName, ((PracticeDataSet)((EntityBase)parentPerson).EntityRow.Table.DataSet).Beneficiary )
		{
		}
		public BeneficiaryChildCollection( IPerson parentPerson, string childEntityTableRelationName, PracticeDataSet.BeneficiaryDataTable beneficiaryDataTable )
			: base( (EntityBase)parentPerson, beneficiaryDataTable, childEntityTableRelationName ) { }

		protected override Type EntityType
		{
			get { return typeof( Beneficiary ); }
		}
	}
}
