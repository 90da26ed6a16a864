/*
 * Gives an activity's branches as a child collection over the Branch table of the parent's own
 * dataset. Adding only sets a branch's Activity to the parent, and the relation tying branches to
 * the parent is chosen from the parent's runtime type.
 */
using System;
using System.Data;
using Garrirel.Integration.Common.Xps.DataSetFramework.BO;
using Garrirel.Integration.Common.Xps.DomainModel;
using Garrirel.Integration.Common.Xps.DataSets;

namespace Garrirel.Integration.Common.Xps.DomainModel.Activity
{
	/// <summary>
	/// Summary description for ActivityBranchCollection.
	/// </summary>
	public class ActivityBranchCollection : Garrirel.Integration.Common.Xps.DataSetFramework.BO.EntityChildCollectionBase, IActivityBranchCollection
	{
		public ActivityBranchCollection(IActivity parentActivity) 
			: this(parentActivity, ((PracticeDataSet)((EntityBase)parentActivity).EntityRow.Table.DataSet).Branch)
		{
		}

		public ActivityBranchCollection(IActivity parentActivity, PracticeDataSet.BranchDataTable branchDataTable) 
			: base((EntityBase)parentActivity, branchDataTable)
		{
		}

		protected override System.Type EntityType
		{
			get
			{
				return typeof(Branch);
			}
		}

		public override String ChildEntityTableRelationName
		{
			get
			{
				// Only companies, financial institutions, sole trades and partnerships have a
				// branch relation. The first match wins, and any other parent type throws.
				if (ParentEntity is BodyCorporate.Company.Company)
					return "Company_Branch";
				else if (ParentEntity is BodyCorporate.Company.FinancialInstitution.FinancialInstitution)
					return "FinancialInstitution_Branch";
				else if (ParentEntity is UnincorporatedBody.SoleTrade.SoleTrade)
					return "SoleTrade_Branch";
				else if (ParentEntity is UnincorporatedBody.Partnership.Partnership)
					return "UnincorporatedPartnership_Branch";
				
				throw new Exception("Unhandled relation for IActivity type: " + ParentEntity.GetType().ToString());
			}
		}

		public void Add(IBranch branch) 
		{
			// The branch must already exist; this call only re-points its Activity to the parent.
			branch.Activity = (Activity.IActivity)base.ParentEntity;
		}

		public Garrirel.Integration.Common.Xps.DomainModel.Activity.Branch[] ToArray()
		{
			return (Branch[])base.ToArray();
		}
	}
}
