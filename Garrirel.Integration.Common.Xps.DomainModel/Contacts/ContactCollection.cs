using System;
using System.Collections;
using Garrirel.Integration.Common.Xps.DomainModel;

namespace Garrirel.Integration.Common.Xps.DomainModel.Contacts
{
	/// <summary>
	/// Server-side collection of contact objects.
	/// When enumerated, will return contacts in the following order:
	/// Postal -> Telephone -> Email -> URI
	/// </summary>
	public class ContactCollection : IEntityCollection
	{
        /// <summary>
        /// The domain is held as given, and every operation below reads or writes its four typed
        /// collections directly.
        /// </summary>
        private PracticeDomain domain;
		public ContactCollection(PracticeDomain domain)
		{
			this.domain = domain;
		}		

        /// <summary>
        /// Built on first use in the order Postal, Telephone, Email, URI. Later adds to the domain
        /// collections do not rebuild it, so Count and enumeration keep the contents from that
        /// moment; Add and Clear here discard it, so it is built again on next use.
        /// </summary>
        private ArrayList contacts;
        private ArrayList Contacts
        {
            get
            {

                if (contacts == null)
                {
                    ArrayList tmpContacts = new ArrayList();
                    foreach (PostalContact pc in domain.PostalContacts) tmpContacts.Add(pc);
                    foreach (TelephoneContact pc in domain.TelephoneContacts) tmpContacts.Add(pc);
                    foreach (EmailContact pc in domain.EmailContacts) tmpContacts.Add(pc);
                    foreach (URIContact pc in domain.URIContacts) tmpContacts.Add(pc);
                    contacts = tmpContacts;
                }
                return contacts;
            }
        }

		#region IEntityCollection Members

		public bool IsSynchronized
		{
            get { return Contacts.IsSynchronized; }
		}

		public int Count
		{
            get { return Contacts.Count; }
		}

		public void CopyTo(Array array, int index)
		{
            Contacts.CopyTo(array,index);
		}

		public object SyncRoot
		{
            get { return Contacts.SyncRoot; }
		}

		public IEnumerator GetEnumerator()
		{
            return Contacts.GetEnumerator();
		}

		/// <summary>
		/// Anything that is not an IContact, including null, returns false rather than throwing.
		/// </summary>
		public bool Contains(object contact)
		{
			return contact is IContact && Contains((IContact)contact);
		}

		/// <summary>
		/// The order here is URI, Telephone, Email, Postal, which differs from the enumeration
		/// order.
		/// </summary>
		public object[] ToArray()
		{
			ArrayList contacts = new ArrayList();
			contacts.AddRange(domain.URIContacts);
			contacts.AddRange(domain.TelephoneContacts);
			contacts.AddRange(domain.EmailContacts);
			contacts.AddRange(domain.PostalContacts);
			return contacts.ToArray();
		}

		/// <summary>
		/// The same clause is passed to all four collections, so it may only use terms each of them
		/// accepts. Results are joined per type in the order URI, Telephone, Email, Postal.
		/// </summary>
		public object[] Select(string whereClause)
		{
			ArrayList contacts = new ArrayList();
			contacts.AddRange(domain.URIContacts.Select(whereClause));
			contacts.AddRange(domain.TelephoneContacts.Select(whereClause));
			contacts.AddRange(domain.EmailContacts.Select(whereClause));
			contacts.AddRange(domain.PostalContacts.Select(whereClause));
			return contacts.ToArray();
		}

		/// <summary>
		/// orderBy sorts within each contact type only; the four result blocks are still joined in
		/// the fixed type order.
		/// </summary>
		public object[] Select(string whereClause, string orderBy)
		{
			ArrayList contacts = new ArrayList();
			contacts.AddRange(domain.URIContacts.Select(whereClause ,orderBy));
			contacts.AddRange(domain.TelephoneContacts.Select(whereClause, orderBy));
			contacts.AddRange(domain.EmailContacts.Select(whereClause, orderBy));
			contacts.AddRange(domain.PostalContacts.Select(whereClause, orderBy));
			return contacts.ToArray();
		}

		#endregion

		/// <summary>
		/// A null contact reaches the last branch, where contact.GetType() throws
		/// NullReferenceException instead of ArgumentOutOfRangeException.
		/// </summary>
		public bool Contains(IContact contact)
		{
			if (contact is URIContact)
				return domain.URIContacts.Contains((URIContact)contact);
			else if (contact is TelephoneContact)
				return domain.TelephoneContacts.Contains((TelephoneContact)contact);
			else if (contact is EmailContact)
				return domain.EmailContacts.Contains((EmailContact)contact);
			else if (contact is PostalContact)
				return domain.PostalContacts.Contains((PostalContact)contact);
			else
				throw new ArgumentOutOfRangeException("contact", contact, "Unsupported contact type: " + contact.GetType());
		}

		/// <summary>
		/// The cached list is discarded, so contacts added later are listed.
		/// </summary>
		public void Clear()
		{
			domain.URIContacts.Clear();
			domain.TelephoneContacts.Clear();
			domain.EmailContacts.Clear();
			domain.PostalContacts.Clear();
            contacts = null;
		}

		/// <summary>
		/// Adds an object of type IContact to the collection,
		/// but silently ignores all other object types.
		/// </summary>
		/// <param name="contact">IContat object</param>
		public void Add(object contact)
		{
			if (contact is IContact)
				Add((IContact)contact);
		}

		/// <summary>
		/// Adds an object of type IContact to the collection.
		/// </summary>
		public void Add(IContact contact)
		{
			if (contact is URIContact)
				domain.URIContacts.Add((URIContact)contact);
			else if (contact is TelephoneContact)
				domain.TelephoneContacts.Add((TelephoneContact)contact);
			else if (contact is EmailContact)
				domain.EmailContacts.Add((EmailContact)contact);
			else if (contact is PostalContact)
				domain.PostalContacts.Add((PostalContact)contact);
			else
				throw new ArgumentOutOfRangeException("contact", contact, "Unsupported contact type: " + contact.GetType());
			contacts = null;
		}

	}
}
