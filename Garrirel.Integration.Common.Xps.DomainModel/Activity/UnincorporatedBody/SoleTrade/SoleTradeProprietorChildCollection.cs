using Garrirel.Integration.Common.Xps.DataSetFramework.BO;
using Garrirel.Integration.Common.Xps.DataSets;
using Garrirel.Integration.Common.Xps.DomainModel.Activity;
using Garrirel.Integration.Common.Xps.DomainModel.Activity.UnincorporatedBody;

namespace Garrirel.Integration.Common.Xps.DomainModel.Activity.UnincorporatedBody.SoleTrade
{
	/// <summary>
	/// Strongly typed child collection of SoleTrades
	/// </summary>
	/// 	
	public class SoleTradeProprietorChildCollection : EntityChildCollectionBase, ISoleTradeCollection
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="SoleTradeProprietorChildCollection"/> class.
		/// </summary>
		/// <param name="parentOwner">The parent owner.</param>
		/// <param name="childEntityTableRelationName">The name of the child entity to parent entity table relation.</param>
		public SoleTradeProprietorChildCollection(Garrirel.Integration.Common.Xps.DomainModel.IOwner parentOwner, string childEntityTableRelationName) : this(parentOwner, childEntityTableRelationName, ((PracticeDataSet)(((EntityBase)(parentOwner)).EntityRow.Table.DataSet)).SoleTrade)
		{
		}
        /// <summary>
        /// Initializes a new instance of the <see cref="SoleTradeProprietorChildCollection"/> class.
        /// </summary>
        /// <param name="parentOwner">Parent owner.</param>
        /// <param name="childEntityTableRelationName">Name of the child entity to parent entity table relation.</param>
        /// <param name="soleTradeDataTable">The sole trade data table.</param>
		public SoleTradeProprietorChildCollection(Garrirel.Integration.Common.Xps.DomainModel.IOwner parentOwner, string childEntityTableRelationName, PracticeDataSet.SoleTradeDataTable soleTradeDataTable) : base((EntityBase)parentOwner, soleTradeDataTable, childEntityTableRelationName)
		{
		}
		
		/// <summary>
		/// Demonstrate entity type.
		/// </summary>
		protected override System.Type EntityType
		{
			get
			{
				// Kept the same as the element type that ToArray casts the base array to.
				return typeof(Garrirel.Integration.Common.Xps.DomainModel.Activity.UnincorporatedBody.SoleTrade.SoleTrade);
			}
		}
		
		#region ISoleTradeCollection Members
		
		#region Add ISoleTrade
		/// <summary>
		/// Adds the specified sole trade.
		/// </summary>
		/// <param name="soleTrade">The sole trade.</param>
		public void Add(ISoleTrade soleTrade)
		{
			// here we automatically set the Proprietor attribute of the sole trade
			soleTrade.Proprietor = base.ParentEntity as Garrirel.Integration.Common.Xps.DomainModel.People.IPerson;
			
			// here we set the ProprietorAllTypes attribute of the sole trade
			soleTrade.ProprietorAllTypes = base.ParentEntity as Garrirel.Integration.Common.Xps.DomainModel.IOwner;
		}
		
		#endregion
		#endregion
		
		/// <summary>
		/// Converts the collection to a strongly typed array.
		/// </summary>
		/// <returns>Array of strongly typed SoleTrade</returns>
		public new SoleTrade[] ToArray()
		{
			// The cast succeeds only if the base array was created as SoleTrade[] or a derived
			// type. An object[] of sole trades would throw InvalidCastException.
			return (SoleTrade[])(base.ToArray());
		}
	}
}
