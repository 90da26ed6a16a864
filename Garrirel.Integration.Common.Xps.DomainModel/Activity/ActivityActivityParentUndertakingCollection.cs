/*
 * Gives an activity's parent undertakings as a period-aware child collection over the
 * ActivityParentUndertaking table of the parent's dataset. Only company, financial institution,
 * sole trade and partnership parents map to a relation, and any other parent throws when the
 * relation name is read. GetIntersection narrows the children to those whose start and end dates
 * span a given day, using the filter built in PeriodChildEntityCollection.
 */
using System;
using System.Data;
using Garrirel.Integration.Common.Xps.DataSets;
using Garrirel.Integration.Common.Xps.DataSetFramework.BO;

namespace Garrirel.Integration.Common.Xps.DomainModel.Activity
{
	/// <summary>
	/// Summary description for ActivityActivityParentUndertaking.
	/// </summary>
	public class ActivityActivityParentUndertakingCollection : PeriodChildEntityCollection, IActivityActivityParentUndertakingCollection
	{
		public ActivityActivityParentUndertakingCollection(IActivity parentActivity) 
			:this(parentActivity, ((PracticeDataSet)((EntityBase)parentActivity).EntityRow.Table.DataSet).ActivityParentUndertaking)
		{
		}

		public ActivityActivityParentUndertakingCollection(IActivity parentActivity, PracticeDataSet.ActivityParentUndertakingDataTable activityParentUndertakingDataTable) 
			:base((EntityBase)parentActivity, activityParentUndertakingDataTable)
		{
		}

		protected override System.Type EntityType
		{
			get
			{
				return typeof(ActivityParentUndertaking);
			}
		}

		public override String ChildEntityTableRelationName
		{
			get
			{
				// The first match wins. Trusts and estates have no relation here, so those parents
				// throw below.
				if (ParentEntity is BodyCorporate.Company.Company)
					return "Company_ParentUndertaking";
				else if (ParentEntity is BodyCorporate.Company.FinancialInstitution.FinancialInstitution)
					return "FinancialInstitution_ParentUndertaking";
				else if (ParentEntity is UnincorporatedBody.SoleTrade.SoleTrade)
					return "SoleTrade_ParentUndertaking";
				else if (ParentEntity is UnincorporatedBody.Partnership.Partnership)
					return "UnincorporatedPartnership_ParentUndertaking";

				throw new Exception("Unhandled relation for IActivity type: " + ParentEntity.GetType().ToString());
			}
		}

		public void Add(IActivityParentUndertaking activityParentUndertaking)
		{
			// Adds by pointing the child's Activity at this collection's parent.
			activityParentUndertaking.Activity = (IActivity)this.ParentEntity;
		}

		public ActivityParentUndertaking[] ToArray()
		{
			return (ActivityParentUndertaking[])base.ToArray();
		}

		/// <summary>
		/// Casts the base result, which is sorted by EndDate, to the undertaking interface type.
		/// </summary>
		public IActivityParentUndertaking[] GetIntersection(DateTime date)
		{
			return (IActivityParentUndertaking[])base.GetIntersection(date);
		}
	}
}
