using System;
using System.Collections;
using System.Xml.Serialization;

using Garrirel.Integration.Common.TrackerData.Interfaces;


namespace Garrirel.Integration.Common.TrackerData
{
	/// <summary>
	/// Collection of template items.
	/// </summary>
	/// <remarks>
	/// all of these methods are thread safe.
	/// NOTE: Requires a sync object
	/// </remarks>
	[Serializable()]
	[XmlInclude(typeof(TrackerDataTemplate))]
	public sealed class TrackerDataTemplateCollection : ITrackerDataTemplateCollection
	{
		#region Constants

		/// <summary>
		/// This lock is static, so all template collections share it. GetTemplatesByType relies on
		/// it being reentrant when it adds to the new collection while already holding it.
		/// </summary>
		private static readonly object PADLOCK  = new Object();

		#endregion


		#region Data Members

		private ArrayList _list;

		#endregion


		#region IList Methods

		/// <summary>
		/// Determines whether [is read only].
		/// </summary>
		/// <returns><c>true</c> if [is read only]; otherwise, <c>false</c>.</returns>
		public bool IsReadOnly
		{
			get { lock(PADLOCK) { return _list.IsReadOnly; } }
		}


		/// <summary>
		/// Determines whether [is fixed size].
		/// </summary>
		/// <returns><c>true</c> if [is fixed size]; otherwise, <c>false</c>.</returns>
		public bool IsFixedSize
		{
			get { lock(PADLOCK) { return _list.IsFixedSize; } }
		}


		/// <summary>
		/// Determines whether [is synchronized].
		/// </summary>
		/// <returns><c>true</c> if [is synchronized]; otherwise, <c>false</c>.</returns>
		public bool IsSynchronized
		{
			get { lock(PADLOCK) { return _list.IsSynchronized; } }
		}


		/// <summary>
		/// Returns the count of elements in the collection.
		/// </summary>
		public int Count
		{
			get { lock(PADLOCK) { return _list.Count; } }
		}


		/// <summary>
		/// Gets the TrackerDataTemplate object located at the specified index.
		/// </summary>
		[XmlIgnore()]
		ITrackerDataTemplate ITrackerDataTemplateCollection.this[int index]
		{
			// Returns null for null or non-template slots. An out-of-range index still throws.
			get { lock(PADLOCK) { return (_list[index] != null && _list[index] is ITrackerDataTemplate) ? (ITrackerDataTemplate) _list[index] : null; } }
		}


		/// <summary>
		/// Gets the TrackerDataTemplate object located at the specified index.
		/// </summary>
		public TrackerDataTemplate this[int index]
		{
			// This indexer also returns null for an ITrackerDataTemplate that is not a
			// TrackerDataTemplate.
			get { lock(PADLOCK) { return (_list[index] != null && _list[index] is TrackerDataTemplate) ? (TrackerDataTemplate) _list[index] : null; } }
		}


		/// <summary>
		/// Gets the object located at the specified index.
		/// </summary>
		object IList.this[int index]
		{
			get { lock(PADLOCK) { return _list[index]; } }
			// Writes through IList store any object without a type check.
			set { lock(PADLOCK) { _list[index] = value; } }
		}


        /// <summary>
		/// Gets an object that can be used to synchonize access to the collection.
		/// </summary>
		public object SyncRoot
		{
			// This is the inner ArrayList's SyncRoot, not PADLOCK.
			get { lock(PADLOCK) { return _list.SyncRoot; } }
		}


		/// <summary>
		/// Initializes a new instance of the <see cref="TrackerDataTemplateCollection"/> class.
		/// </summary>
		public TrackerDataTemplateCollection() 
		{ 
			_list = new ArrayList(); 
		} 

		#endregion


		/// <summary>
		/// Gets the template by ID.
		/// </summary>
		public ITrackerDataTemplate GetTemplateByID(string templateID)
		{
			// A null ID never matches, even a template whose TemplateID is null.
			if (templateID == null) return null;

			lock(PADLOCK)
			{
				// Every element must be a non-null ITrackerDataTemplate, or the foreach cast or
				// the property access throws.
				foreach (ITrackerDataTemplate obj in _list)
				{
					// Uses ordinal, case-sensitive comparison, and the first match in list order
					// wins.
					if(obj.TemplateID == templateID)
						return obj;
				}
			} //lock

			return null;
		}


		/// <summary>
		/// Gets the templates of the specified type.
		/// </summary>
		public ITrackerDataTemplateCollection GetTemplatesByType(TrackerType type)
		{
			lock(PADLOCK)
			{
				// The result is a new collection holding the same template references, so edits to
				// a returned template show here too. Removing from the result leaves this list
				// unchanged, and no match gives an empty collection, never null.
				ITrackerDataTemplateCollection list = new TrackerDataTemplateCollection();

				foreach (ITrackerDataTemplate obj in _list)
				{
					if(obj.Type == type)
						list.Add(obj);
				}

				return list;
			} //lock
		}


		/// <summary>
		/// Adds a template to the list.
		/// </summary>
		public int Add(ITrackerDataTemplate item)
		{
			lock(PADLOCK)
			{
				// There is no uniqueness check, so duplicate IDs and the same instance can be
				// added more than once. GetTemplateByID then returns the earliest.
				return _list.Add(item); 
			}
		}


		/// <summary>
		/// Removes the element at the specified index.
		/// </summary>
		/// <param name="index">The index.</param>
		public void RemoveAt(int index)
		{
			lock(PADLOCK)
			{
				// An out-of-range index is ignored instead of throwing.
				if(index >= 0 && index < _list.Count)
					_list.RemoveAt(index);
			}
		}


		/// <summary>
		/// Inserts the specified index.
		/// </summary>
		/// <param name="index">The index.</param>
		/// <param name="item">The item.</param>
		public void Insert(int index, ITrackerDataTemplate item)
		{
			lock(PADLOCK)
			{
				if(index >= 0 && index <= _list.Count)
					_list.Insert(index, item);
			}
		}


		/// <summary>
		/// Removes the specified item.
		/// </summary>
		/// <param name="item">The item.</param>
		public void Remove(ITrackerDataTemplate item)
		{
			lock(PADLOCK)
			{
				if(_list.Contains(item))
					_list.Remove(item);
			}
		}


		/// <summary>
		/// Determines whether the specified item contains item.
		/// </summary>
		/// <param name="item">The item.</param>
		/// <returns></returns>
		public bool Contains(ITrackerDataTemplate item)
		{
			lock(PADLOCK)
			{ 
				return _list.Contains(item); 
			}
		}


		/// <summary>
		/// Indexes the of the specified item.
		/// </summary>
		/// <param name="item">The item.</param>
		/// <returns></returns>
		public int IndexOf(ITrackerDataTemplate item)
		{ 
			lock(PADLOCK)
			{ 
				return _list.IndexOf(item); 
			}
		}


		/// <summary>
		/// Clears this instance.
		/// </summary>
		public void Clear()
		{
			lock(PADLOCK)
			{ 
				_list.Clear(); 
			}
		}


		/// <summary>
		/// Copies the array to.
		/// </summary>
		/// <param name="array">The destination array.</param>
		/// <param name="index">The index.</param>
		public void CopyTo(Array array, int index)
		{
			lock(PADLOCK)
			{
				if(index >= 0 && index + _list.Count <= array.Length)
					_list.CopyTo(array, index);
			}
		}


		/// <summary>
		/// Gets the enumerator.
		/// </summary>
		/// <returns></returns>
		public IEnumerator GetEnumerator()
		{
			lock(PADLOCK)
			{ 
				return new ArrayList(_list).GetEnumerator(); 
			}
		}


		/// <summary>
		/// Inserts the specified index.
		/// </summary>
		/// <param name="index">The index.</param>
		/// <param name="value">The value.</param>
		public void Insert(int index, object value)
		{
			lock(PADLOCK)
			{ 
				_list.Insert(index, value); 
			}
		}


		/// <summary>
		/// Removes the specified value.
		/// </summary>
		/// <param name="value">The value.</param>
		public void Remove(object value)
		{
			lock(PADLOCK)
			{
				if(_list.Contains(value))
					_list.Remove(value);
			}
		}       


		/// <summary>
		/// Determines whether the specified value contains value.
		/// </summary>
		/// <param name="value">The value.</param>
		/// <returns></returns>
		public bool Contains(object value)
		{ 
			lock(PADLOCK) 
			{ 
				return _list.Contains(value); 
			} 
		}


		/// <summary>
		/// Indexes the of the specified value.
		/// </summary>
		/// <param name="value">The value.</param>
		/// <returns></returns>
		public int IndexOf(object value)
		{ 
			lock(PADLOCK) 
			{ 
				return _list.IndexOf(value); 
			} 
		}


		/// <summary>
		/// Adds the specified value.
		/// </summary>
		/// <param name="value">The value.</param>
		/// <returns></returns>
		int IList.Add(object value)
		{ 
			lock(PADLOCK) 
			{ 
				// Accepts any object, including ones the typed lookups and enumeration cannot
				// cast.
				return _list.Add(value); 
			} 
		}

	} //class
} //ns
