/*
 * Holds an ordered list of accounting periods in a private ArrayList and exposes it through the
 * period interface and as a plain IList, so typed and untyped callers share one store. Most
 * members lock the static PADLOCK, which is one object for every instance of this class, so
 * operations on two separate collections also wait for each other. Lookups by date return the
 * first match in list order, or null. Typed Insert and RemoveAt ignore out-of-range indexes, while
 * the untyped Insert passes them to ArrayList.
 */
using System;
using System.Collections;
using System.Xml.Serialization;

namespace Garrirel.Integration.Common.AccountingData
{
	/// <summary>
	/// Summary description for AccountsDataPeriodCollection.
	/// </summary>
	[Serializable()]
	[XmlInclude(typeof(AccountsDataPeriod))]
	public sealed class AccountsDataPeriodCollection : Interfaces.IAccountsDataPeriodCollection, IList, ICollection, IEnumerable
	{
		/// <summary>
		/// Private list
		/// </summary>
		private ArrayList _list;

		/// <summary>
		/// Padlock object
		/// </summary>
		private static readonly object PADLOCK = new object();

		//members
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

		/// <summary>
		/// Returns the inner ArrayList's SyncRoot, not PADLOCK, so a caller locking this object
		/// does not block the methods here.
		/// </summary>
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

		//constructors
		public AccountsDataPeriodCollection()
		{
			this._list = new ArrayList();
		}

		/// <summary>
		/// DateTime equality compares ticks, so the time of day must match too: a period ending 30
		/// June 1991 00:00 is not found with 30 June 1991 12:00.
		/// </summary>
		public Interfaces.IAccountsDataPeriod GetPeriod(DateTime startDate, DateTime endDate)
		{
			foreach (Interfaces.IAccountsDataPeriod t in this._list)
			{
				if (t.StartDate == startDate && t.EndDate == endDate)
				{
					return t;
				}
			}
			return null;
		}

		public Interfaces.IAccountsDataPeriod GetPeriodEnding(DateTime endDate)
		{
			foreach (Interfaces.IAccountsDataPeriod t in this._list)
			{
				if (t.EndDate == endDate)
				{
					return t;
				}
			}
			return null;
		}

		public Interfaces.IAccountsDataPeriod GetPeriodStarting(DateTime startDate)
		{
			foreach (Interfaces.IAccountsDataPeriod t in this._list)
			{
				if (t.StartDate == startDate)
				{
					return t;
				}
			}
			return null;
		}

		//methods
		public int Add(Interfaces.IAccountsDataPeriod item)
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

		public void Insert(int index, Interfaces.IAccountsDataPeriod item)
		{
			lock (PADLOCK)
			{
				// Count itself is allowed and appends; with 3 periods, index 3 inserts at the end
				// and index 4 does nothing.
				if (index >= 0 && index <= this._list.Count)
				{
					this._list.Insert(index, item);
				}
			}
		}

		public void Remove(Interfaces.IAccountsDataPeriod item)
		{
			lock (PADLOCK)
			{
				if (this._list.Contains(item))
				{
					this._list.Remove(item);
				}
			}
		}

		public bool Contains(Interfaces.IAccountsDataPeriod item)
		{
			lock (PADLOCK)
			{
				return this._list.Contains(item);
			}
		}

		public int IndexOf(Interfaces.IAccountsDataPeriod item)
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
				// Copies only if the whole list fits; with 3 periods and an array of length 5,
				// index 2 fills slots 2 to 4 and index 3 copies nothing.
				if (index >= 0 && index + this._list.Count <= array.Length)
				{
					this._list.CopyTo(array, index);
				}
			}
		}

		public IEnumerator GetEnumerator()
		{
			lock (PADLOCK)
			{
				// Enumerates a snapshot copy, so the lock is released before iteration and later
				// adds or removes do not disturb a running foreach.
				return new ArrayList(this._list).GetEnumerator();
			}
		}

		[XmlIgnore]
		Interfaces.IAccountsDataPeriod Interfaces.IAccountsDataPeriodCollection.this[int index]
		{
			get
			{
				lock (PADLOCK)
				{
					if (_list[index] != null && _list[index] is Interfaces.IAccountsDataPeriod)
					{
						return (Interfaces.IAccountsDataPeriod)_list[index];
					}
					else
					{
						return null;
					}
				}
			}
		}

		/// <summary>
		/// Needs the concrete AccountsDataPeriod: another implementation of the interface, or any
		/// other object added through the untyped IList members, reads as null here though the
		/// interface indexer may return it. An index out of range still throws from ArrayList.
		/// </summary>
		public AccountsDataPeriod this[int index]
		{
			get
			{
				lock (PADLOCK)
				{
					if (_list[index] != null && _list[index] is AccountsDataPeriod)
					{
						return (AccountsDataPeriod)_list[index];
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
