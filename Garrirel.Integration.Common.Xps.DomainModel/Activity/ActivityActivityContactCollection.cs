/*
 * Gives an activity's contacts as a child collection over the ActivityContact table of the
 * parent's own PracticeDataSet. Each Add overload ends by setting a contact's Activity to the
 * parent. The simpler overloads funnel into the four-argument one, which creates the row through
 * PracticeDomain and fills in contact, type, and an optional person and position. The relation
 * that ties children to the parent is picked from the parent's runtime type, so only the six
 * activity kinds listed in ChildEntityTableRelationName are supported.
 */
using System;
using Garrirel.Integration.Common.Xps.DomainModel.People;
using Garrirel.Integration.Common.Xps.DomainModel.Contacts;
using Garrirel.Integration.Common.Xps.DataSets;
using Garrirel.Integration.Common.Xps.DomainModel;
using Garrirel.Integration.Common.Xps.DataSetFramework.BO;
using Garrirel.Integration.Common.Xps.DataSetFramework.Utility;

namespace Garrirel.Integration.Common.Xps.DomainModel.Activity
{
	/// <summary>
	/// Summary description for ActivityActivityContactCollection.
	/// </summary>
	public class ActivityActivityContactCollection : Garrirel.Integration.Common.Xps.DataSetFramework.BO.EntityChildCollectionBase, IActivityActivityContactCollection
	{
		/// <summary>
		/// Finds the ActivityContact table in the same PracticeDataSet as the parent's row, so
		/// parent and children share one dataset. The casts throw if the parent is not an
		/// EntityBase whose row belongs to a PracticeDataSet.
		/// </summary>
		public ActivityActivityContactCollection(IActivity parentActivity) 
			: this(parentActivity, ((PracticeDataSet)((EntityBase)parentActivity).EntityRow.Table.DataSet).ActivityContact)
		{
		}

		public ActivityActivityContactCollection(IActivity parentActivity, PracticeDataSet.ActivityContactDataTable activityContactDataTable)
			:base((EntityBase)parentActivity, activityContactDataTable)
		{
		}

		protected override System.Type EntityType
		{
			get
			{
				return typeof(ActivityContact);
			}
		}

		public override String ChildEntityTableRelationName
		{
			get
			{
				// The type tests run in order and the first match wins. Any other parent type
				// falls through to the exception below.
				if (ParentEntity is BodyCorporate.Company.Company)
					return "Company_Contact";
				else if (ParentEntity is BodyCorporate.Company.FinancialInstitution.FinancialInstitution)
					return "FinancialInstitution_Contact";
				else if (ParentEntity is UnincorporatedBody.SoleTrade.SoleTrade)
					return "SoleTrade_Contact";
				else if (ParentEntity is UnincorporatedBody.Partnership.Partnership)
					return "UnincorporatedPartnership_Contact";
				else if (ParentEntity is UnincorporatedBody.Trust.Trust)
					return "Trust_Contact";
				else if (ParentEntity is UnincorporatedBody.Estate.Estate)
					return "Estate_Contact";

				throw new Exception("Unhandled relation for IActivity type: " + ParentEntity.GetType().ToString());
			}
		}

		/// <summary>
		/// Only links an existing contact to the parent by setting its Activity. Nothing else about
		/// the contact changes.
		/// </summary>
		public void Add(IActivityContact activityContact) 
		{
			activityContact.Activity = (IActivity)ParentEntity;
		}

		public void Add(IContact contact) 
		{
			// new ContactType() gives the type's default value, used when the caller names no
			// type.
			this.Add(contact, new ContactType());
		}

		public void Add(IContact contact, ContactType contactType) 
		{
            this.Add(contact, contactType, null, null);
		}

		public void Add(IContact contact, ContactType contactType, IPerson person) 
		{
            this.Add(contact, contactType, person, null);
		}

		public void Add(IPersonContact personContact) 
		{
			// The person contact's Description is passed on as the position.
			this.Add(personContact.Contact, personContact.ContactType, personContact.Person, personContact.Description);
		}

        public void Add(IPersonContact personContact, String position) 
        {
            this.Add(personContact.Contact, personContact.ContactType, personContact.Person, position);
        }

        public void Add(IContact contact, ContactType contactType, IPerson person, String position) 
		{ 
			// The domain wraps the collection table's dataset, so the new row is made in the same
			// dataset as the parent.
			PracticeDomain practiceDomain = new PracticeDomain((PracticeDataSet)EntityCollectionTable.DataSet);

			IActivityContact activityContact = practiceDomain.CreateActivityContact();
			activityContact.Activity = (IActivity)ParentEntity;
			activityContact.Contact = contact;
			activityContact.ContactType = contactType;
			
			if (person != null)
				activityContact.Person = person;
			
			// Both empty and null leave Position unset on the new row.
			if (position != String.Empty && position != null)
				activityContact.Position = position;
		}

		public ActivityContact[] ToArray()
		{
			return (ActivityContact[])base.ToArray();
		}
	}
}
