/*
 * Exposes a person contact row as the link between one person and one contact, and lists those
 * rows. The row holds only DataSetIDs; each getter follows the data set relations and builds a
 * fresh Person or contact wrapper on every read. The contact type is kept as text and turned back
 * into the enum when read.
 */
using System;
using Garrirel.Integration.Common.Xps.DataSetFramework.BO;
using Garrirel.Integration.Common.Xps.DataSetFramework.Utility;
using Garrirel.Integration.Common.Xps.DataSets;
using Garrirel.Integration.Common.Xps.DomainModel.Contacts;

namespace Garrirel.Integration.Common.Xps.DomainModel.People
{
	/// <summary>
	/// Wraps a PersonContactRow: one contact of one person, with its type and a description.
	/// </summary>
	public class PersonContact : EntityBase, IPersonContact
	{
		public PersonContact(PracticeDomain practiceDomain) : this(practiceDomain.DomainDataSet.PersonContact.NewPersonContactRow())
		{
			DataSetID = Guid.NewGuid().ToString();
		}

		public PersonContact(PracticeDataSet.PersonContactRow personContactRow) : base(personContactRow) { }

		internal new PracticeDataSet.PersonContactRow EntityRow { get { return (PracticeDataSet.PersonContactRow)base.EntityRow; } set { base.EntityRow = value; } }

		public string DataSetID { get { return EntityRow.DataSetID; } set { EntityRow.DataSetID = value; } }

		/// <summary>
		/// Only the person's DataSetID is stored; null clears the link.
		/// </summary>
		public IPerson Person
		{
			// A new Person on each read, so two reads give different objects over the same row.
			get { return EntityRow.IsPersonNull() ? null : new Person(EntityRow.PersonRow); }
			set { EntityRow.Person = (value == null) ? null : value.DataSetID; }
		}

		public IContact Contact
		{
			get
			{
				if (EntityRow.IsContactNull())
					return null;
				// Checked in the order postal, email, telephone, URI; the first related row found
				// decides the wrapper type.
				if (EntityRow.PostalContactRow != null)
					return new PostalContact(EntityRow.PostalContactRow);
				if (EntityRow.EmailContactRow != null)
					return new EmailContact(EntityRow.EmailContactRow);
				if (EntityRow.TelephoneContactRow != null)
					return new TelephoneContact(EntityRow.TelephoneContactRow);
				if (EntityRow.URIContactRow != null)
					return new URIContact(EntityRow.URIContactRow);
				// Reached when the Contact column holds an id that matches no row in any of the
				// four contact tables.
				throw new InvalidOperationException("Unhandled contact type, DataSetID: " + EntityRow.Contact);
			}
			set { EntityRow.Contact = (value == null) ? null : value.DataSetID; }
		}

		/// <summary>
		/// Stored as the enum name; a null column reads as Unknown.
		/// </summary>
		public ContactType ContactType
		{
			get { return EntityRow.IsContactTypeNull() ? ContactType.Unknown : (ContactType)Enums.StringToEnum(typeof(ContactType), EntityRow.ContactType); }
			set { EntityRow.ContactType = value.ToString(); }
		}

		public string Description { get { return EntityRow.IsDescriptionNull() ? string.Empty : EntityRow.Description; } set { EntityRow.Description = value; } }

		public override string ToString()
		{
			// Reads Contact twice, building two wrappers, and throws as that getter does when the
			// id has no matching row.
			return Contact == null ? string.Empty : Contact.ToString();
		}
	}

	public class PersonContactCollection : EntityCollectionBase
	{
		public PersonContactCollection(PracticeDataSet.PersonContactDataTable personContactDataTable) : base(personContactDataTable) { }

		/// <summary>
		/// Sorts by the Person column, the person's DataSetID, so rows are grouped by person rather
		/// than ordered by name.
		/// </summary>
		public override string DefaultSortOrder { get { return "Person"; } }
		protected override Type EntityType { get { return typeof(PersonContact); } }
	}
}
