/*
 * Typed collection over a Trade table, sorted by StartDate and then TradingName by default, with
 * lookups by DataSetID, by entity ID and by date. Each member casts the base result to Trade or
 * Trade[], which holds while EntityType returns Trade.
 */
using System;
using Garrirel.Integration.Common.Xps.DataSets;

namespace Garrirel.Integration.Common.Xps.DomainModel.Activity
{
	public class TradeDomainCollection : PeriodDomainEntityCollection
	{
		public TradeDomainCollection() : this( new PracticeDataSet().Trade ) {}
		public TradeDomainCollection( PracticeDataSet.TradeDataTable tradeDataTable ) : base( tradeDataTable ) {}

		/// <summary>
		/// Returns an array, so callers must handle no match or several Trades sharing one entity
		/// ID.
		/// </summary>
		new public Trade[] GetDomainEntity( string entityID )
		{
			return ( Trade[] ) base.GetDomainEntity( entityID );
		}

		new public Trade this[string DataSetID] { get { return ( Trade ) base[DataSetID]; } }

		public override string DefaultSortOrder { get { return "StartDate, TradingName"; } }
		new public Trade[] Select(string whereClause){return (Trade[]) base.Select( whereClause );}
		new public Trade[] Select(string whereClause , string orderBy ){return (Trade[]) base.Select( whereClause, orderBy );}
		new public Trade[] XQuery( string xpath ) { return ( Trade[] ) base.XQuery( xpath ); }
		
		protected override Type EntityType
		{
			get { return typeof(Trade); }
		}

		public new Trade[] GetIntersection( DateTime date )
		{
			return (Trade[])base.GetIntersection(date);
		}
	}
}
