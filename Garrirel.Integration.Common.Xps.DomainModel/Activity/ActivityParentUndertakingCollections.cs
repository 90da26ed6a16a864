/*
 * Holds two entity collections over the ActivityParentUndertaking table. One wraps a whole data
 * table; the other holds a parent entity's rows through a relation name that the caller passes in,
 * where ActivityTradeCollection instead picks the relation from its parent's type.
 */
using System;
using Garrirel.Integration.Common.Xps.DataSetFramework.BO;
using Garrirel.Integration.Common.Xps.DataSets;

namespace Garrirel.Integration.Common.Xps.DomainModel.Activity
{
	public class ActivityParentUndertakingDomainCollection : EntityCollectionBase
	{
		public ActivityParentUndertakingDomainCollection(PracticeDataSet.ActivityParentUndertakingDataTable undertakingDataTable) : base(undertakingDataTable) { }

		public override string DefaultSortOrder { get { return "Activity"; } }
		protected override Type EntityType { get { return typeof(ActivityParentUndertaking); } }
	}

	/// <summary>
	/// The undertakings that one legal entity owns, through the named relation.
	/// </summary>
	public class ActivityParentUndertakingChildCollection : EntityChildCollectionBase, IActivityParentUndertakingCollection
	{
		/// <summary>
		/// The owner must be an EntityBase whose row sits in a PracticeDataSet, because the table
		/// is taken from that data set; any other owner makes the casts throw.
		/// </summary>
		public ActivityParentUndertakingChildCollection(ILegalEntity parentOwner, string childEntityTableRelationName)
			: base((EntityBase)parentOwner, ((PracticeDataSet)((EntityBase)parentOwner).EntityRow.Table.DataSet).ActivityParentUndertaking, childEntityTableRelationName)
		{
		}

		protected override Type EntityType { get { return typeof(ActivityParentUndertaking); } }
	}
}
