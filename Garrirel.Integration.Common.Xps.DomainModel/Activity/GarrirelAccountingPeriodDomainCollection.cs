/*
 * Typed collection over a GarrirelAccountingPeriod table whose rows sort by EndDate by default.
 * The parameterless constructor starts from the empty table of a new PracticeDataSet, while the
 * other constructor works on a table the caller already holds.
 */
using System;
using Garrirel.Integration.Common.Xps.DataSets;
using Garrirel.Integration.Common.Xps.DomainModel.Activity.BodyCorporate.Company;
using Garrirel.Integration.Common.Xps.DomainModel.Activity.UnincorporatedBody.Partnership;
using Garrirel.Integration.Common.Xps.DomainModel.Activity.UnincorporatedBody.SoleTrade;

namespace Garrirel.Integration.Common.Xps.DomainModel.Activity
{
	public class GarrirelAccountingPeriodDomainCollection : EntityCollectionBase
	{
		public GarrirelAccountingPeriodDomainCollection() : this( new PracticeDataSet().GarrirelAccountingPeriod ) {}	
		public GarrirelAccountingPeriodDomainCollection( PracticeDataSet.GarrirelAccountingPeriodDataTable garrirelAccountingPeriodTable) : base(garrirelAccountingPeriodTable) {}

		public override string DefaultSortOrder { get { return "EndDate"; } }
		/// <summary>
		/// Each cast holds only while EntityType returns GarrirelAccountingPeriod.
		/// </summary>
		new  public GarrirelAccountingPeriod[] Select( string whereClause){return (GarrirelAccountingPeriod[]) base.Select( whereClause );}
		new  public GarrirelAccountingPeriod[] Select( string whereClause, string orderBy ){return (GarrirelAccountingPeriod[]) base.Select( whereClause, orderBy );}
		new  public GarrirelAccountingPeriod[] XQuery( string xpath ) { return ( GarrirelAccountingPeriod[] ) base.XQuery( xpath ); }
		
		protected override Type EntityType
		{
			get { return typeof(GarrirelAccountingPeriod); }
		}
	}
}
