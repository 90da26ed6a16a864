/*
 * Keeps the groups of one accounting period in a private ArrayList, exposed through the group
 * interface and as a plain IList so typed and untyped callers share one store. Lookup is by name,
 * taking the first match in list order and null when nothing matches; nothing here stops two
 * groups sharing a name. Most members lock the static PADLOCK, one object for every instance of
 * this class.
 */
using System;
using System.Xml.Serialization;
using System.Collections;

namespace Garrirel.Integration.Common.AccountingData
{
	/// <summary>
	/// Summary description for AccountsDataPeriodGroupCollection.
	/// </summary>
	[Serializable()]
	[XmlInclude(typeof(AccountsDataPeriodGroup))]
	public sealed class AccountsDataPeriodGroupCollection : Interfaces.IAccountsDataPeriodGroupCollection, IList, ICollection, IEnumerable
	{
		/// <summary>
		/// Private list
		/// </summary>
		private ArrayList _list;

		/// <summary>
		/// Padlock object
		/// </summary>
		private static readonly object PADLOCK = new object();

		public bool IsReadOnly
		{
			get
			{
				lock (PADLOCK)
				{
					return this._list.IsReadOnly;
				}
			}
		}

		public bool IsFixedSize
		{
			get
			{
				lock (PADLOCK)
				{
					return this._list.IsFixedSize;
				}
			}
		}

		public bool IsSynchronized
		{
			get
			{
				lock (PADLOCK)
				{
					return this._list.IsSynchronized;
				}
			}
		}

		public int Count
		{
			get
			{
				lock (PADLOCK)
				{
					return this._list.Count;
				}
			}
		}

		public object SyncRoot
		{
			get
			{
				lock (PADLOCK)
				{
					return this._list.SyncRoot;
				}
			}
		}

		public AccountsDataPeriodGroupCollection()
		{
			this._list = new ArrayList();
		}

		/// <summary>
		/// Uses string ==, an ordinal case-sensitive comparison, so 'Assets' does not match
		/// 'assets'; a null groupName matches only a group whose Name is null.
		/// </summary>
		public Interfaces.IAccountsDataPeriodGroup GetByName(string groupName)
		{
			foreach (Interfaces.IAccountsDataPeriodGroup t in this._list)
			{
				if (t.Name == groupName)
				{
					return t;
				}
			}
			return null;
		}

		/// <summary>
		/// Compares against the enum member's name from ToString, the same text the
		/// AccountsDataPeriodGroup(Group) constructor stores as Name, so groups built from the enum
		/// are found by it.
		/// </summary>
		public Interfaces.IAccountsDataPeriodGroup GetByName(Garrirel.Integration.Common.Accounts.Group groupName)
		{
			foreach (Interfaces.IAccountsDataPeriodGroup t in this._list)
			{
				if (t.Name == groupName.ToString())
				{
					return t;
				}
			}
			return null;
		}

		public int Add(Interfaces.IAccountsDataPeriodGroup item)
		{
			lock (PADLOCK)
			{
				return this._list.Add(item);
			}
		}

		public void RemoveAt(int index)
		{
			lock (PADLOCK)
			{
				if (index >= 0 && index < this._list.Count)
				{
					this._list.RemoveAt(index);
				}
			}
		}

		public void Insert(int index, Interfaces.IAccountsDataPeriodGroup item)
		{
			lock (PADLOCK)
			{
				// An index equal to Count appends; anything outside 0..Count is skipped without
				// error, unlike the untyped Insert, which lets ArrayList throw.
				if (index >= 0 && index <= this._list.Count)
				{
					this._list.Insert(index, item);
				}
			}
		}

		public void Remove(Interfaces.IAccountsDataPeriodGroup item)
		{
			lock (PADLOCK)
			{
				if (this._list.Contains(item))
				{
					this._list.Remove(item);
				}
			}
		}

		public bool Contains(Interfaces.IAccountsDataPeriodGroup item)
		{
			lock (PADLOCK)
			{
				return this._list.Contains(item);
			}
		}

		public int IndexOf(Interfaces.IAccountsDataPeriodGroup item)
		{
			lock (PADLOCK)
			{
				return this._list.IndexOf(item);
			}
		}

		public void Clear()
		{
			lock (PADLOCK)
			{
				this._list.Clear();
			}
		}

		public void CopyTo(Array array, int index)
		{
			lock (PADLOCK)
			{
				// Copies nothing, without an error, when the list would not fit from index onward.
				if (index >= 0 && index + this._list.Count <= array.Length)
				{
					this._list.CopyTo(array, index);
				}
			}
		}

		public System.Collections.IEnumerator GetEnumerator()
		{
			lock (PADLOCK)
			{
				// Returns an enumerator over a copy, so callers can add or remove groups while
				// iterating without an InvalidOperationException.
				return new ArrayList(this._list).GetEnumerator();
			}
		}

		[XmlIgnore]
		Interfaces.IAccountsDataPeriodGroup Interfaces.IAccountsDataPeriodGroupCollection.this[int index]
		{
			get
			{
				lock (PADLOCK)
				{
					if (_list[index] != null && _list[index] is Interfaces.IAccountsDataPeriodGroup)
					{
						return (Interfaces.IAccountsDataPeriodGroup)_list[index];
					}
					else
					{
						return null;
					}
				}
			}
		}

		[XmlIgnore]
		public AccountsDataPeriodGroup this[int index]
		{
			get
			{
				lock (PADLOCK)
				{
					// Requires the concrete AccountsDataPeriodGroup, so elements of any other
					// type, such as objects put in through IList.Add, read as null instead of
					// failing a cast.
					if (_list[index] != null && _list[index] is AccountsDataPeriodGroup)
					{
						return (AccountsDataPeriodGroup)_list[index];
					}
					else
					{
						return null;
					}
				}
			}
		}

		public void Insert(int index, object value)
		{
			lock (PADLOCK)
			{
				this._list.Insert(index, value);
			}
		}

		public void Remove(object value)
		{
			lock (PADLOCK)
			{
				if (this._list.Contains(value))
				{
					this._list.Remove(value);
				}
			}
		}

		public bool Contains(object value)
		{
			lock (PADLOCK)
			{
				return this._list.Contains(value);
			}
		}

		public int IndexOf(object value)
		{
			lock (PADLOCK)
			{
				return this._list.IndexOf(value);
			}
		}

		int IList.Add(object value)
		{
			lock (PADLOCK)
			{
				return this._list.Add(value);
			}
		}

		/// <summary>
		/// The untyped path does no type or range checks of its own; ArrayList throws for a bad
		/// index and any object may be stored.
		/// </summary>
		object IList.this[int index]
		{
			get
			{
				lock (PADLOCK)
				{
					return this._list[index];
				}
			}
			set
			{
				lock (PADLOCK)
				{
					this._list[index] = value;
				}
			}
		}
	}
}
