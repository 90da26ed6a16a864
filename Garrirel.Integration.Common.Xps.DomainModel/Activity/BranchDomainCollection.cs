/*
 * Typed collection over a Branch table whose rows sort by BranchName by default. The parameterless
 * constructor uses the table of a new, empty PracticeDataSet, so that collection starts with no
 * rows.
 */
using Garrirel.Integration.Common.Xps.DataSets;
using System;

namespace Garrirel.Integration.Common.Xps.DomainModel.Activity
{
	public class BranchDomainCollection : EntityCollectionBase
	{
		public BranchDomainCollection() : this( new PracticeDataSet().Branch ) {}	
		public BranchDomainCollection( PracticeDataSet.BranchDataTable branchDataTable) : base(branchDataTable) {}

		public override string DefaultSortOrder { get { return "BranchName"; } }
		/// <summary>
		/// Casts the base result, which holds only while EntityType returns Branch.
		/// </summary>
		new  public Branch[] Select( string whereClause){return (Branch[]) base.Select( whereClause );}
		new  public Branch[] Select( string whereClause, string orderBy ){return (Branch[]) base.Select( whereClause, orderBy );}
		new  public Branch[] XQuery( string xpath ) { return ( Branch[] ) base.XQuery( xpath ); }
		
		protected override Type EntityType
		{
			get { return typeof(Branch); }
		}
	}
}
