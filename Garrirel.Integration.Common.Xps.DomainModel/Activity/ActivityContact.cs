/*
 * Wraps one ActivityContact row and exposes its columns as typed properties, turning the
 * foreign-key ID columns into domain objects. The Activity, Person and Contact setters store the
 * target's DataSetID, and the getters rebuild an object from whichever related row the typed
 * dataset finds. Null columns read back as defaults: an empty string, zero, the enum default or
 * null. ContactType_ValueStatus tells a stored contact type apart from that default. Extended
 * property calls are forwarded to EntityBase.
 */
using System;
using Garrirel.Integration.Common.Xps.DataSets;
using Garrirel.Integration.Common.Xps.DomainModel.People;
using Garrirel.Integration.Common.Xps.DomainModel.Contacts;
using Garrirel.Integration.Common.Xps.DataSetFramework.BO;
using Garrirel.Integration.Common.Xps.DataSetFramework.Utility;
using Garrirel.Integration.Common.Xps.DomainModel;

namespace Garrirel.Integration.Common.Xps.DomainModel.Activity
{
	/// <summary>
	/// Summary description for ActivityContact.
	/// </summary>
	public class ActivityContact : EntityBase, IActivityContact
	{
		/// <summary>
		/// Makes a fresh row from the domain's ActivityContact table and gives it a new GUID as its
		/// DataSetID. NewActivityContactRow creates the row but does not add it to the table.
		/// </summary>
		public ActivityContact(PracticeDomain practiceDomain)
            : this(practiceDomain.DomainDataSet.ActivityContact.NewActivityContactRow())
        {
            DataSetID = Guid.NewGuid().ToString();
        }

		public ActivityContact(Garrirel.Integration.Common.Xps.DataSets.PracticeDataSet.ActivityContactRow activityContactRow)
			: base(activityContactRow)
		{
		}

		/// <summary>
		/// Hides the base row with the typed ActivityContactRow so the properties below can use its
		/// generated accessors.
		/// </summary>
		internal Garrirel.Integration.Common.Xps.DataSets.PracticeDataSet.ActivityContactRow EntityRow
		{
			get
			{
				return (Garrirel.Integration.Common.Xps.DataSets.PracticeDataSet.ActivityContactRow)base.EntityRow;
			}
			set
			{
				base.EntityRow = value;
			}
		}

		public override bool HasProperties
		{
			get
			{
				return true;
			}
		}

		public IActivity Activity
		{
			get
			{
				// A null Activity column means there is no parent. Otherwise the stored ID is
				// matched against each activity table's relation in turn, and the first related
				// row found decides the type.
				if (EntityRow.IsActivityNull())
				{
					return null;
				}
				if (EntityRow.SoleTradeRow != null)
				{
					return new UnincorporatedBody.SoleTrade.SoleTrade(EntityRow.SoleTradeRow);
				}
				if (EntityRow.CompanyRow != null)
				{
					return new BodyCorporate.Company.Company(EntityRow.CompanyRow);
				}
				if (EntityRow.FinancialInstitutionRow != null)
				{
					return new BodyCorporate.Company.FinancialInstitution.FinancialInstitution(EntityRow.FinancialInstitutionRow);
				}
				if (EntityRow.UnincorporatedPartnershipRow != null)
				{
					return new UnincorporatedBody.Partnership.Partnership(EntityRow.UnincorporatedPartnershipRow);
				}
				if (EntityRow.EstateRow != null)
				{
					return new UnincorporatedBody.Estate.Estate(EntityRow.EstateRow);
				}
				if (EntityRow.TrustRow != null)
				{
					return new UnincorporatedBody.Trust.Trust(EntityRow.TrustRow);
				}
				// Reached when the ID matches none of the six activity tables, for example when
				// the parent row is not in this dataset.
				throw new InvalidOperationException("Unhandled activity type, DataSetID: " + EntityRow.Activity);
			}
			set
			{
                // Stores only the activity's DataSetID. Passing null clears the link.
                if (value != null)
				    EntityRow.Activity = value.DataSetID;
                else
                    EntityRow.SetActivityNull();
			}
		}
		
		public String Position 
		{
			get 
			{
				// Null reads back as an empty string, so callers cannot tell an unset position
				// from an empty one.
				if (!EntityRow.IsPositionNull())
					return EntityRow.Position;
				else
					return String.Empty;
			}
			set 
			{
				EntityRow.Position = value;
			}
		}
		
		public String DataSetID
		{
			get
			{
				return EntityRow.DataSetID;
			}
			set
			{
				EntityRow.DataSetID = value;
			}
		}

		public IPerson Person 
		{
			get 
			{
				// Builds a Person around the related row found through the Person ID.
				if (!EntityRow.IsPersonNull())
					return new Person(EntityRow.PersonRow);
				else
					return null;
			}
			set 
			{
				if(value != null)
					EntityRow.Person = value.DataSetID;
				else
					EntityRow.SetPersonNull();
			}
		}
  
        public virtual String Description
        {
            get
            {
                if (!EntityRow.IsDescriptionNull())
                    return EntityRow.Description;
                else
                    return String.Empty;
            }

            set
            {
                EntityRow.Description = value;
            }
        }

        public virtual ContactType ContactType 
		{
			get 
			{
				if (!EntityRow.IsContactTypeNull())
					return (ContactType)Enums.StringToEnum(typeof(ContactType), EntityRow.ContactType);
				else
					return new ContactType();
			}
			set 
			{
				// Stored as the member name, which the getter parses back.
				EntityRow.ContactType = value.ToString();
			}
 		}

		public ValueStatus ContactType_ValueStatus 
		{
			get 
			{
				if (!EntityRow.IsContactTypeNull())
					return ValueStatus.Active;
				else
					return ValueStatus.Inactive;
			}
		}

		public String Recipient 
		{
			get 
			{
				if (!EntityRow.IsRecipientNull())
					return EntityRow.Recipient;
				else
					return String.Empty;
			}
			set 
			{
				EntityRow.Recipient = value;
			}
		}

		public virtual IContact Contact 
		{
			get 
			{
				if (!EntityRow.IsContactNull())
				{
					// The ID is resolved against postal, email, telephone and URI contacts in that
					// order. An ID found in none of them throws.
					if (EntityRow.PostalContactRow != null)
						return new Contacts.PostalContact(EntityRow.PostalContactRow);
					else if (EntityRow.EmailContactRow != null)
						return new Contacts.EmailContact(EntityRow.EmailContactRow);
					else if (EntityRow.TelephoneContactRow != null)
						return new Contacts.TelephoneContact(EntityRow.TelephoneContactRow);
					else if (EntityRow.URIContactRow != null)
						return new Contacts.URIContact(EntityRow.URIContactRow);
					else
						throw new InvalidOperationException("Unhandled contact type");
				}
				else
					return null;
			}
			set 
			{
				if(value != null)
					EntityRow.Contact = value.DataSetID;
				else
					EntityRow.SetContactNull();
			}
		}

		public int Usage
		{
			get
			{
				// A null usage reads as 0.
				if (!EntityRow.IsUsageNull())
					return EntityRow.Usage;
				else
					return 0;
			}
			set
			{
				EntityRow.Usage = value;
			}
		}

		public override String ToString()
		{
			// The text comes from the linked person.
			return Person.ToString();
		}

        #region IExtendedProperties Members

        /// <summary>
        /// These explicit members forward the extended property calls unchanged to EntityBase.
        /// </summary>
        T IExtendedProperties.GetProperty<T>(string propertyName)
        {
            return base.GetProperty<T>(propertyName);
        }

        void IExtendedProperties.SetProperty<T>(string propertyName, T propertyValue)
        {
            base.SetProperty<T>(propertyName, propertyValue);
        }

        bool IExtendedProperties.HasProperty<T>(string propertyName)
        {
            return base.HasProperty<T>(propertyName);
        }
        #endregion
    }
}
