/*
 * Manages the contacts attached to one person as entities of the dataset's PersonContact table,
 * reached through a fixed relation name. Adding a contact builds a PracticeDomain over the same
 * dataset, creates a PersonContact link through it, and then points that link at the parent
 * person, the contact and a contact type.
 */
using System;
using System.Linq;
using Garrirel.Integration.Common.Xps.DomainModel;
using Garrirel.Integration.Common.Xps.DataSetFramework.BO;
using Garrirel.Integration.Common.Xps.DataSets;
using DCN=Garrirel.Integration.Common.Xps.DomainModel.Contacts;

namespace Garrirel.Integration.Common.Xps.DomainModel.People
{
    public class PersonPersonContactCollection : EntityChildCollectionBase, IPersonPersonContactCollection
    {
		public PersonPersonContactCollection( Person parentPerson )
			: this( parentPerson, ((PracticeDataSet) parentPerson.EntityRow.Table.DataSet).PersonContact )
		{}

		public PersonPersonContactCollection( Person parentPerson, PracticeDataSet.PersonContactDataTable personContactDataTable )
			: base( parentPerson, personContactDataTable )
		{}


		protected override Type EntityType
		{
			get{ return typeof( PersonContact ); }
		}

		public override string ChildEntityTableRelationName
		{
			get{ return "Person_PersonContact"; }
		}



		/// <summary>
		/// Falls back to ContactType.Unknown when the caller gives no type.
		/// </summary>
		public void Add( DCN.IContact contact )
		{
			Add( contact, DCN.ContactType.Unknown );
		}

		public void Add( DCN.IContact contact, DCN.ContactType contactType )
		{
			// The domain wraps this collection's own DataSet, so CreatePersonContact adds the link
			// to the same dataset that holds the parent person.
			PracticeDomain practiceDomain =  new PracticeDomain( (PracticeDataSet) this.EntityCollectionTable.DataSet );

			IPersonContact personContact =  practiceDomain.CreatePersonContact();

			personContact.Person =  (Person) this.ParentEntity;

			personContact.Contact =  contact;

			personContact.ContactType =  contactType;
		}

		public void Add( IPersonContact personContact )
		{
			PracticeDomain practiceDomain =  new PracticeDomain( (PracticeDataSet) this.EntityCollectionTable.DataSet );

			personContact.Person =  (Person) this.ParentEntity;
		}

		/// <summary>
		/// The cast needs the base array to be a PersonContact[] at run time; otherwise it throws
		/// InvalidCastException.
		/// </summary>
		public new PersonContact[] ToArray()
		{
			return (PersonContact[]) base.ToArray();
		}

    }
}
