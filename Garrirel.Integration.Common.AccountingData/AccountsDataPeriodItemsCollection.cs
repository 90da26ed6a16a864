/*
 * Keeps item trees for one rounding level in a private ArrayList and finds items by code, either
 * at this level only or depth-first through sub items. The typed Add uses the recursive search to
 * refuse codes already present at or below this collection and reports that with -1; Insert and
 * the untyped IList members store without that check. Most members lock the static PADLOCK shared
 * by every instance, and since Monitor is re-entrant, a sub collection of this class can take it
 * again during a recursive search on the same thread.
 */
using System;
using System.Xml.Serialization;
using System.Collections;

namespace Garrirel.Integration.Common.AccountingData
{
	/// <summary>
	/// Summary description for AccountsDataPeriodItemsCollection.
	/// </summary>
	[Serializable()]
	[XmlInclude(typeof(AccountsDataPeriodItem))]
	public sealed class AccountsDataPeriodItemsCollection : Interfaces.IAccountsDataPeriodItemsCollection, IList, ICollection, IEnumerable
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

		public AccountsDataPeriodItemsCollection()
		{
			this._list = new ArrayList();
		}

		/// <summary>
		/// Searches only this level, comparing with ordinal string ==; a child item with a matching
		/// code is not found.
		/// </summary>
		public Interfaces.IAccountsDataPeriodItem GetItemByCode(string code)
		{
			lock (PADLOCK)
			{
				foreach (Interfaces.IAccountsDataPeriodItem item in this._list)
				{
					if (item.Code == code)
					{
						return item;
					}
				}
				return null;
			}
		}

		/// <summary>
		/// Uses the enum member's name, matching the codes set by the enum constructors of
		/// AccountsDataPeriodItem.
		/// </summary>
		public Interfaces.IAccountsDataPeriodItem GetItemByCode(System.Enum code)
		{
			return GetItemByCode(code.ToString());
		}

		public Interfaces.IAccountsDataPeriodItem GetItemByCode(string code, bool recurse)
		{
			lock (PADLOCK)
			{
				// Pre-order walk: each item is tested before its sub items and the first hit wins.
				// For top items A and B where A has child C, looking for C's code visits A, then
				// C, and returns before B.
				foreach (Interfaces.IAccountsDataPeriodItem item in this._list)
				{
					if (item.Code == code)
					{
						return item;
					}
					if (recurse)
					{
						Interfaces.IAccountsDataPeriodItem subItem = item.SubItems.GetItemByCode(code, recurse);
						if (subItem != null)
						{
							return subItem;
						}
					}
				}
				return null;
			}
		}

		public Interfaces.IAccountsDataPeriodItem GetItemByCode(System.Enum code, bool recurse)
		{
			return GetItemByCode(code.ToString(), recurse);
		}

		public int Add(Interfaces.IAccountsDataPeriodItem item)
		{
			lock (PADLOCK)
			{
				// The check covers this level and all nested sub items but not parent collections,
				// so the same code can still appear in a sibling or ancestor collection.
				if (GetItemByCode(item.Code, true) == null)
				{
					return this._list.Add(item);
				}
				else
				{
					// -1 reports a duplicate code; nothing is added and the existing item is left
					// unchanged.
					return -1;
				}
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

		public void Insert(int index, Interfaces.IAccountsDataPeriodItem item)
		{
			lock (PADLOCK)
			{
				if (index >= 0 && index <= this._list.Count)
				{
					this._list.Insert(index, item);
				}
			}
		}

		public void Remove(Interfaces.IAccountsDataPeriodItem item)
		{
			lock (PADLOCK)
			{
				if (this._list.Contains(item))
				{
					this._list.Remove(item);
				}
			}
		}

		public bool Contains(Interfaces.IAccountsDataPeriodItem item)
		{
			lock (PADLOCK)
			{
				return this._list.Contains(item);
			}
		}

		public int IndexOf(Interfaces.IAccountsDataPeriodItem item)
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
				// Returns an enumerator over a copy made under the lock, so the list can be edited
				// during a foreach without invalidating it.
				return new ArrayList(this._list).GetEnumerator();
			}
		}

		[XmlIgnore]
		Interfaces.IAccountsDataPeriodItem Interfaces.IAccountsDataPeriodItemsCollection.this[int index]
		{
			get
			{
				lock (PADLOCK)
				{
					if (_list[index] != null && _list[index] is Interfaces.IAccountsDataPeriodItem)
					{
						return (Interfaces.IAccountsDataPeriodItem)_list[index];
					}
					else
					{
						return null;
					}
				}
			}
		}

		public AccountsDataPeriodItem this[int index]
		{
			get
			{
				lock (PADLOCK)
				{
					// Elements that are not AccountsDataPeriodItem, for example other interface
					// implementations, read as null; an index outside the list throws from
					// ArrayList.
					if (_list[index] != null && _list[index] is AccountsDataPeriodItem)
					{
						return (AccountsDataPeriodItem)_list[index];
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
				// Stores any object without the duplicate-code check of the typed Add.
				return this._list.Add(value);
			}
		}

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
