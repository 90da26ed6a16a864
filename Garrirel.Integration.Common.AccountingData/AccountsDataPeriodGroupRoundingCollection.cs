/*
 * Holds the rounding levels of one group, told apart by their Rounding value. The typed Add keeps
 * those values unique and lets only one entry carry the Default flag, while GetFinest, GetRounding
 * and GetDefault pick entries out by value or flag. Insert, IList.Add and the untyped indexer
 * setter store entries without those checks. Every method and property locks the static PADLOCK
 * shared by all instances; Monitor locks are re-entrant, so Add can call the other locked lookups
 * on the same thread.
 */
using System;
using System.Xml.Serialization;
using System.Collections;

namespace Garrirel.Integration.Common.AccountingData
{
	/// <summary>
	/// Summary description for AccountsDataPeriodGroupRoundingCollection.
	/// </summary>
	[Serializable()]
	[XmlInclude(typeof(AccountsDataPeriodGroupRounding))]
	public sealed class AccountsDataPeriodGroupRoundingCollection : Interfaces.IAccountsDataPeriodGroupRoundingCollection, IList, ICollection, IEnumerable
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

		public AccountsDataPeriodGroupRoundingCollection()
		{
			this._list = new ArrayList();
		}

		/// <summary>
		/// Returns the entry with the smallest Rounding value, the finest step; with 1000, 1 and
		/// 0.01 it returns 0.01. Ties keep the earliest entry, and an empty list gives null.
		/// </summary>
		public Interfaces.IAccountsDataPeriodGroupRounding GetFinest()
		{
			lock (PADLOCK)
			{
				Interfaces.IAccountsDataPeriodGroupRounding finest = null;
				foreach (Interfaces.IAccountsDataPeriodGroupRounding rounding in this._list)
				{
					if (finest == null)
					{
						finest = rounding;
					}
					else if (rounding.Rounding < finest.Rounding)
					{
						finest = rounding;
					}
				}

				return finest;
			}
		}

		/// <summary>
		/// Exact decimal equality, which ignores trailing zeros, so 1.00 finds an entry of 1.
		/// </summary>
		public Interfaces.IAccountsDataPeriodGroupRounding GetRounding(Decimal rounding)
		{
			lock(PADLOCK)
			{
				foreach (Interfaces.IAccountsDataPeriodGroupRounding r in this._list)
				{
					if (r.Rounding == rounding)
					{
						return r;
					}
				}
				return null;
			}
		}

		/// <summary>
		/// First entry flagged Default in list order, or null; only the typed Add prevents a second
		/// flagged entry.
		/// </summary>
		public Interfaces.IAccountsDataPeriodGroupRounding GetDefault()
		{
			lock (PADLOCK)
			{
				foreach (Interfaces.IAccountsDataPeriodGroupRounding r in this._list)
				{
					if (r.Default)
					{
						return r;
					}
				}
				return null;
			}
		}

		public int Add(Interfaces.IAccountsDataPeriodGroupRounding item)
		{
			lock (PADLOCK)
			{
				// A value already present is not added again: the caller's item is dropped and the
				// index of the existing entry is returned, so adding 1 to [1, 1000] returns 0.
				if (GetRounding(item.Rounding) == null)
				{
					if (item.Default && GetDefault() != null)
					{
						// Changes the caller's object: adding 1000 with Default true when 1 is
						// already the default stores 1000 with Default false.
						item.Default = false;
					}
					return this._list.Add(item);
				}
				else
				{
					return IndexOf(GetRounding(item.Rounding));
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

		public void Insert(int index, Interfaces.IAccountsDataPeriodGroupRounding item)
		{
			lock (PADLOCK)
			{
				// Unlike Add, this stores the item without checking for a repeated Rounding or a
				// second default.
				if (index >= 0 && index <= this._list.Count)
				{
					this._list.Insert(index, item);
				}
			}
		}

		public void Remove(Interfaces.IAccountsDataPeriodGroupRounding item)
		{
			lock (PADLOCK)
			{
				if (this._list.Contains(item))
				{
					this._list.Remove(item);
				}
			}
		}

		public bool Contains(Interfaces.IAccountsDataPeriodGroupRounding item)
		{
			lock (PADLOCK)
			{
				return this._list.Contains(item);
			}
		}

		public int IndexOf(Interfaces.IAccountsDataPeriodGroupRounding item)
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
				// Skips copying without error when Count entries would not fit from index onward.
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
				// Enumerates a snapshot, so the lock is not held while the caller iterates.
				return new ArrayList(this._list).GetEnumerator();
			}
		}

		[XmlIgnore]
		Interfaces.IAccountsDataPeriodGroupRounding Interfaces.IAccountsDataPeriodGroupRoundingCollection.this[int index]
		{
			get
			{
				lock (PADLOCK)
				{
					if (_list[index] != null && _list[index] is Interfaces.IAccountsDataPeriodGroupRounding)
					{
						return (Interfaces.IAccountsDataPeriodGroupRounding)_list[index];
					}
					else
					{
						return null;
					}
				}
			}
		}

		public AccountsDataPeriodGroupRounding this[int index]
		{
			get
			{
				lock (PADLOCK)
				{
					// Other implementations of the rounding interface read as null here but not
					// through the interface indexer.
					if (_list[index] != null && _list[index] is AccountsDataPeriodGroupRounding)
					{
						return (AccountsDataPeriodGroupRounding)_list[index];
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
