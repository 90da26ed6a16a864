/*
 * Gives an activity's advisors as a child collection over the Advisor table of the parent's
 * dataset. An advisor is added by setting its Activity to the parent. An activity contact can
 * first be turned into an advisor through PracticeDomain.CreateAdvisor and then linked the same
 * way. GetAdvisors filters the children by the advisor type's name.
 */
using System;
using System.Data;
using Garrirel.Integration.Common.Xps.DomainModel;
using Garrirel.Integration.Common.Xps.DataSets;
using Garrirel.Integration.Common.Xps.DataSetFramework.BO;

namespace Garrirel.Integration.Common.Xps.DomainModel.Activity
{
	/// <summary>
	/// Summary description for ActivityAdvisorCollection.
	/// </summary>
	public class ActivityAdvisorCollection : Garrirel.Integration.Common.Xps.DataSetFramework.BO.EntityChildCollectionBase, IActivityAdvisorCollection
	{
		public ActivityAdvisorCollection(IActivity parentActivity) 
			: this(parentActivity, ((PracticeDataSet)((EntityBase)parentActivity).EntityRow.Table.DataSet).Advisor)
		{
		}

		public ActivityAdvisorCollection(IActivity parentActivity, PracticeDataSet.AdvisorDataTable advisorDataTable) 
			: base((EntityBase)parentActivity, advisorDataTable)
		{
		}

		protected override System.Type EntityType
		{
			get
			{
				return typeof(Advisor);
			}
		}

		public override String ChildEntityTableRelationName
		{
			get
			{
				// Six activity kinds map to a relation, checked in order with the first match
				// winning. Any other parent type throws.
				if (ParentEntity is BodyCorporate.Company.Company)
					return "Company_Advisor";
				else if (ParentEntity is BodyCorporate.Company.FinancialInstitution.FinancialInstitution)
					return "FinancialInstitution_Advisor";
				else if (ParentEntity is UnincorporatedBody.SoleTrade.SoleTrade)
					return "SoleTrade_Advisor";
				else if (ParentEntity is UnincorporatedBody.Partnership.Partnership)
					return "UnincorporatedPartnership_Advisor";
				else if (ParentEntity is UnincorporatedBody.Trust.Trust)
					return "Trust_Advisor";
				else if (ParentEntity is UnincorporatedBody.Estate.Estate)
					return "Estate_Advisor";

				throw new Exception("Unhandled relation for IActivity type: " + ParentEntity.GetType().ToString());
			}
		}

		public void Add(IAdvisor advisor) 
		{
			advisor.Activity = (Activity.IActivity)ParentEntity;
		}

		public void Add(IActivityContact activityContact) 
		{
			// Falls back to the default AdvisorType value when the caller gives none.
			this.Add(activityContact, new AdvisorType());
		}

		public void Add(IActivityContact activityContact, AdvisorType advisorType) 
		{
            // The domain is built over the parent row's dataset, so the created advisor lives in
            // the same dataset before the Add call links it to the parent.
            PracticeDomain practiceDomain = new PracticeDomain((PracticeDataSet)this.ParentEntity.EntityRow.Table.DataSet);
			this.Add(practiceDomain.CreateAdvisor(activityContact, advisorType));
		}

		public IAdvisor[] ToArray()
		{
			return (IAdvisor[])base.ToArray();
		}

		public IAdvisor[] GetAdvisors(AdvisorType advisorType)
		{
			// Filters on the enum member's name as text, so an advisor type named X gives the
			// filter AdvisorType = 'X'. The empty second argument is the sort order.
			return (IAdvisor[])base.Select(	String.Format("AdvisorType = '{0}'", advisorType.ToString()), "");
		}
	}
}
