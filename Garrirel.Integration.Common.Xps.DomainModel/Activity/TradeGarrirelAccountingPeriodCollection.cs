/*
 * Lists the accounting periods of one Trade through the fixed Trade_GarrirelAccountingPeriod
 * relation. The shorter constructor takes the period table from the Trade's own PracticeDataSet.
 * Adding a period only sets its Trade to the parent.
 */
using System;
using System.Data;
using Garrirel.Integration.Common.Xps.DataSetFramework.BO;
using Garrirel.Integration.Common.Xps.DataSets;
using Garrirel.Integration.Common.Xps.DomainModel.Activity.BodyCorporate.Company;
using Garrirel.Integration.Common.Xps.DomainModel.Activity.UnincorporatedBody.Partnership;
using Garrirel.Integration.Common.Xps.DomainModel.Activity.UnincorporatedBody.SoleTrade;

namespace Garrirel.Integration.Common.Xps.DomainModel.Activity
{
	public class TradeGarrirelAccountingPeriodCollection : EntityChildCollectionBase, IGarrirelAccountingPeriodCollection
	{
		public TradeGarrirelAccountingPeriodCollection( Trade parentTrade ): this( parentTrade, ( ( PracticeDataSet ) ( parentTrade.EntityRow.Table.DataSet ) ).GarrirelAccountingPeriod ) { }
		public TradeGarrirelAccountingPeriodCollection( Trade parentTrade, PracticeDataSet.GarrirelAccountingPeriodDataTable garrirelAccountingPeriodTable ) : base( parentTrade, garrirelAccountingPeriodTable ) { }

		protected override Type EntityType{ get { return typeof( GarrirelAccountingPeriod ); } }
		/// <summary>
		/// Unlike the other child collections, this one fixes the relation name here instead of
		/// taking it as an argument, so both constructors use it.
		/// </summary>
		public override string ChildEntityTableRelationName { get { return "Trade_GarrirelAccountingPeriod"; } }

		/// <summary>
		/// The cast of ParentEntity to ITrade holds because both constructors accept only a Trade.
		/// </summary>
		void IGarrirelAccountingPeriodCollection.Add( IGarrirelAccountingPeriod garrirelAccountingPeriod ) { garrirelAccountingPeriod.Trade = ( ITrade ) base.ParentEntity; }

		new public GarrirelAccountingPeriod[] ToArray()
		{
			return (GarrirelAccountingPeriod[])base.ToArray();
		}
	}
}
