/*
 * Wraps one ActivityParentUndertaking row: which activity is owned, by which legal entity, what
 * share, and over which period. Owner and Activity store DataSetIDs and rebuild a domain object
 * from whichever related row the typed dataset finds. The row reaches the company and financial
 * institution tables through two separate relations, one for each role. Null columns read back as
 * defaults, and null dates widen to DateTime.MinValue and DateTime.MaxValue so that an open period
 * spans every date.
 */
using System;

using Garrirel.Integration.Common.Xps.DomainModel;
using Garrirel.Integration.Common.Xps.DataSets;

namespace Garrirel.Integration.Common.Xps.DomainModel.Activity
{
	/// <summary>
	/// Summary description for ActivityParentUndertaking.
	/// </summary>
	public class ActivityParentUndertaking : Garrirel.Integration.Common.Xps.DataSetFramework.BO.EntityBase, IActivityParentUndertaking
	{
		/// <summary>
		/// Creates a new row from the domain's ActivityParentUndertaking table. The row is made but
		/// not added to the table here.
		/// </summary>
		public ActivityParentUndertaking(PracticeDomain practiceDomain)
			: this(practiceDomain.DomainDataSet.ActivityParentUndertaking.NewActivityParentUndertakingRow())
		{
		}

		public ActivityParentUndertaking(Garrirel.Integration.Common.Xps.DataSets.PracticeDataSet.ActivityParentUndertakingRow activityParentUndertakingRow)
			: base(activityParentUndertakingRow)
		{
		}

		internal Garrirel.Integration.Common.Xps.DataSets.PracticeDataSet.ActivityParentUndertakingRow EntityRow
		{
			get
			{
				return (Garrirel.Integration.Common.Xps.DataSets.PracticeDataSet.ActivityParentUndertakingRow)base.EntityRow;
			}
			set
			{
				base.EntityRow = value;
			}
		}

		public Garrirel.Integration.Common.Xps.DomainModel.Activity.ActivityParentUndertakingType UndertakingType
		{
			get
			{
                // The column holds the enum member's name. Null gives the default
                // ActivityParentUndertakingType value, which UndertakingType_ValueStatus reports
                // as Inactive.
                if (!EntityRow.IsUndertakingTypeNull())
                    return (ActivityParentUndertakingType)Garrirel.Integration.Common.Xps.DataSetFramework.Utility.Enums.StringToEnum(typeof(ActivityParentUndertakingType), EntityRow.UndertakingType);
                
                else
                    return new ActivityParentUndertakingType();
                
			}
			set
			{
				EntityRow.UndertakingType = value.ToString();
			}
		}

		public ValueStatus UndertakingType_ValueStatus
		{
			get
			{
                if (!EntityRow.IsUndertakingTypeNull())
                    return ValueStatus.Active;
                else
                    return ValueStatus.Inactive;
			}
		}

		public Garrirel.Integration.Common.Xps.DomainModel.ILegalEntity Owner 
		{
			get 
			{ 
				// The owner ID is tried as a person, then as a company, then as a financial
				// institution, using the ParentOwner relations that hang off the LegalEntity
				// column. An ID found in none of these throws ArgumentException.
				if (!EntityRow.IsLegalEntityNull()) 
				{
					if(EntityRow.PersonRow != null)
						return new Garrirel.Integration.Common.Xps.DomainModel.People.Person(EntityRow.PersonRow);
					else
						if(EntityRow.CompanyRowByCompany_ParentOwner != null)
						return new BodyCorporate.Company.Company(EntityRow.CompanyRowByCompany_ParentOwner);
					else
						if(EntityRow.FinancialInstitutionRowByFinancialInstitution_ParentOwner != null)
						return new BodyCorporate.Company.FinancialInstitution.FinancialInstitution(EntityRow.FinancialInstitutionRowByFinancialInstitution_ParentOwner);
					else
						throw new ArgumentException("Unknown LegalEntity type, DataSetID: " + EntityRow.LegalEntity);
						
				} 
				else 
					return null; 
			}
			set 
			{ 
				if (value != null) 
					EntityRow.LegalEntity = value.DataSetID;
				else 
					EntityRow.SetLegalEntityNull();
			} 
		}

		/// <summary>
		/// An undertaking has no non-legal owner: reading always gives null, and setting always
		/// throws NotImplementedException.
		/// </summary>
		public Garrirel.Integration.Common.Xps.DomainModel.INonLegalEntity NonLegalOwner { get{return null;} set{throw new NotImplementedException("ActivityParentUndertaking cannot have a non-legal owner.");} }

		public Decimal PercentageOwned
		{
			get
			{
				// A null percentage reads as 0.
				if (!EntityRow.IsPercentageOwnedNull())
					return EntityRow.PercentageOwned;
				else
					return (Decimal)0;
			}
			set
			{
				EntityRow.PercentageOwned = value;
			}
		}

		public IActivity Activity 
		{
			get 
			{
				if (EntityRow.IsActivityNull())
				{
					return null;
				}
				// Resolved as a company, financial institution, partnership or sole trade through
				// the ParentUndertaking relations. Trusts and estates are not handled, and an ID
				// found in none of these throws ArgumentException.
				if (EntityRow.CompanyRowByCompany_ParentUndertaking != null)
				{
					return new Garrirel.Integration.Common.Xps.DomainModel.Activity.BodyCorporate.Company.Company(EntityRow.CompanyRowByCompany_ParentUndertaking);
				}
				if (EntityRow.FinancialInstitutionRowByFinancialInstitution_ParentUndertaking != null)
				{
					return new Garrirel.Integration.Common.Xps.DomainModel.Activity.BodyCorporate.Company.FinancialInstitution.FinancialInstitution(EntityRow.FinancialInstitutionRowByFinancialInstitution_ParentUndertaking);
				}
				if (EntityRow.UnincorporatedPartnershipRow != null)
				{
					return new Garrirel.Integration.Common.Xps.DomainModel.Activity.UnincorporatedBody.Partnership.Partnership(EntityRow.UnincorporatedPartnershipRow);
				}
				if (EntityRow.SoleTradeRow != null)
				{
					return new Garrirel.Integration.Common.Xps.DomainModel.Activity.UnincorporatedBody.SoleTrade.SoleTrade(EntityRow.SoleTradeRow);
				}
				throw new System.ArgumentException("Unknown Activity type, DataSetID: " + EntityRow.Activity);
			}
			set
			{
				if (value != null)
				{
					EntityRow.Activity = value.DataSetID;
					// Returns after storing the ID, so the null-clearing call below runs only for
					// a null value.
					return;
				}
				EntityRow.SetActivityNull();
			}
		}

		public System.DateTime EndDate
		{
			get
			{
				// A null end reads as DateTime.MaxValue, so an unset end lies after any real date.
				if (!EntityRow.IsEndDateNull())
					return EntityRow.EndDate;
				else
					return System.DateTime.MaxValue;
			}
			set
			{
				EntityRow.EndDate = value;
			}
		}
		
		public System.DateTime StartDate
		{
			get
			{
				// A null start reads as DateTime.MinValue, so an unset start lies before any real
				// date.
				if (!EntityRow.IsStartDateNull())
					return EntityRow.StartDate;
				else
					return System.DateTime.MinValue;
			}
			set
			{
				EntityRow.StartDate = value;
			}
		}

		public override String ToString()
		{			
			// The text comes from the owner.
			return Owner.ToString();
		}
	}
}
