/*
 * Typed collection over an Entitlement table, built on PeriodEntityCollection and sorted by the
 * Beneficiary column by default. Each typed method only casts the base result to Entitlement[],
 * which holds while EntityType returns Entitlement.
 */
using Garrirel.Integration.Common.Xps.DataSets;
using System;

namespace Garrirel.Integration.Common.Xps.DomainModel.Activity
{
	public class EntitlementDomainCollection : PeriodEntityCollection
	{
		public EntitlementDomainCollection() : this( new PracticeDataSet().Entitlement ) {}	
		public EntitlementDomainCollection( PracticeDataSet.EntitlementDataTable entitlementDataTable) : base(entitlementDataTable) {}

		public override string DefaultSortOrder { get { return "Beneficiary"; } }
		new  public Entitlement[] Select( string whereClause){return (Entitlement[]) base.Select( whereClause );}
		new  public Entitlement[] Select( string whereClause, string orderBy ){return (Entitlement[]) base.Select( whereClause, orderBy );}
		new  public Entitlement[] XQuery( string xpath ) { return ( Entitlement[] ) base.XQuery( xpath ); }
		
		protected override Type EntityType
		{
			get { return typeof(Entitlement); }
		}
		/// <summary>
		/// Narrows the result of the base date query to Entitlement[]; the base class decides which
		/// rows match.
		/// </summary>
		public new Entitlement[] GetIntersection( DateTime date )
		{
			return (Entitlement[])base.GetIntersection(date);
		}
	}
}
