using System;
using Garrirel.Integration.Common.Xps.DataSetFramework.BO;
using Garrirel.Integration.Common.Xps.DataSets;

namespace Garrirel.Integration.Common.Xps.DomainModel.Activity
{
	/// <summary>
	/// The trades of one activity.
	/// </summary>
	public class ActivityTradeCollection : EntityChildCollectionBase, IActivityTradeCollection
	{
		/// <summary>
		/// The parent must be an EntityBase whose row belongs to a PracticeDataSet, because the
		/// Trade table is taken from it.
		/// </summary>
		public ActivityTradeCollection(IActivity parentActivity)
			: this(parentActivity, ((PracticeDataSet)((EntityBase)parentActivity).EntityRow.Table.DataSet).Trade)
		{
		}

		public ActivityTradeCollection(IActivity parentActivity, PracticeDataSet.TradeDataTable tradeDataTable)
			: base((EntityBase)parentActivity, tradeDataTable)
		{
		}

		protected override Type EntityType { get { return typeof(Trade); } }

		/// <summary>
		/// The relation is chosen by the parent's runtime type; any other parent throws.
		/// </summary>
		public override String ChildEntityTableRelationName
		{
			get
			{
				if (ParentEntity is BodyCorporate.Company.Company)
					return "Company_Trade";
				else if (ParentEntity is BodyCorporate.Company.FinancialInstitution.FinancialInstitution)
					return "FinancialInstitution_Trade";
				else if (ParentEntity is UnincorporatedBody.SoleTrade.SoleTrade)
					return "SoleTrade_Trade";
				else if (ParentEntity is UnincorporatedBody.Partnership.Partnership)
					return "UnincorporatedPartnership_Trade";
				else if (ParentEntity is UnincorporatedBody.Trust.Trust)
					return "Trust_Trade";
				else if (ParentEntity is UnincorporatedBody.Estate.Estate)
					return "Estate_Trade";

				throw new Exception("Unhandled relation for IActivity type: " + ParentEntity.GetType().ToString());
			}
		}
	}
}
