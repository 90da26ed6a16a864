using System;
using System.Collections;
using System.Xml.Serialization;

using Garrirel.Integration.Common.TrackerData.Interfaces;


namespace Garrirel.Integration.Common.TrackerData
{
	/// <summary>
	/// Collection of task items.
	/// </summary>
	/// <remarks>
	/// all of these methods are thread safe.
	/// NOTE: Requires a sync object
	/// </remarks>
	[Serializable()]
	[XmlInclude(typeof(TrackerDataTask))]
	public sealed class TrackerDataTaskCollection : ITrackerDataTaskCollection
	{
		/// <summary>
		/// This lock is static, so every collection instance shares it. Monitor is reentrant, which
		/// lets Add and the recursive lookups call back into locked members on the same thread.
		/// </summary>
		private static readonly object PADLOCK  = new Object();
		private ArrayList _list;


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
		/// Gets the TrackerDataTask object located at the specified index.
		/// </summary>
		[XmlIgnore()]
		ITrackerDataTask ITrackerDataTaskCollection.this[int index]
		{
			// Returns null rather than throwing when the slot holds null or a non-task object. An
			// out-of-range index still throws from ArrayList.
			get { lock(PADLOCK) { return (_list[index] != null && _list[index] is ITrackerDataTask) ? (ITrackerDataTask) _list[index] : null; } }
		}


		/// <summary>
		/// Gets the TrackerDataTask object located at the specified index.
		/// </summary>
		public TrackerDataTask this[int index]
		{
			get { lock(PADLOCK) { return (_list[index] != null && _list[index] is ITrackerDataTask) ? (TrackerDataTask) _list[index] : null; } }
		}


		/// <summary>
		/// Gets the object located at the specified index.
		/// </summary>
		object IList.this[int index]
		{
			get { lock(PADLOCK) { return _list[index]; } }
			// Writes through IList skip the code-uniqueness check that Add performs.
			set { lock(PADLOCK) { _list[index] = value; } }
		}


		/// <summary>
		/// Gets an object that can be used to synchonize access to the collection.
		/// </summary>
		public object SyncRoot
		{
			// This is the inner ArrayList's own SyncRoot, which is a different object from
			// PADLOCK.
			get { lock(PADLOCK) { return _list.SyncRoot; } }
		}


		/// <summary>
		/// Initializes a new instance of the <see cref="TrackerDataTaskCollection"/> class.
		/// </summary>
		public TrackerDataTaskCollection() 
		{ 
			_list = new ArrayList(); 
		} 

		#endregion

		#region Implementation of ITrackerDataTaskCollection

		/// <summary>
		/// Gets the task by ID.
		/// </summary>
		public ITrackerDataTask GetTaskByID(string taskID)
		{
			// A null ID never matches, even a task whose TaskID is null.
			if (taskID == null) return null;

			lock(PADLOCK)
			{
				// The foreach cast requires every element to be a non-null ITrackerDataTask.
				// Anything else stored through IList throws here.
				foreach (ITrackerDataTask obj in _list)
				{
					// Uses ordinal, case-sensitive string comparison, and the first match in list
					// order wins.
					if(obj.TaskID == taskID)
						return obj;
				}
			} //lock

			return null;
		}


		/// <summary>
		/// Gets the <see cref="TrackerDataTask"/> by ID.
		/// </summary>
		/// <param name="taskID">The task ID.</param>
		/// <param name="recurse">if set to <c>true</c> [recurse].</param>
		/// <returns></returns>
		public ITrackerDataTask GetTaskByID(string taskID, bool recurse)
		{
			if (taskID == null) return null;

			lock (PADLOCK)
			{
				foreach (ITrackerDataTask obj in _list)
				{
					if (obj.TaskID == taskID)
						return obj;
					else if (recurse)
					{
						// The search is depth-first: each task is tested before its subtasks, then
						// the next sibling. Every task's Tasks must be non-null.
						ITrackerDataTask sub = obj.Tasks.GetTaskByID(taskID, recurse);
						if (sub != null)
							return sub;
					}
				}
			} //lock

			return null;
		}


		/// <summary>
		/// Gets the <see cref="TrackerDataTask"/> by code.
		/// </summary>
		/// <param name="code">The code.</param>
		/// <returns><see cref="TrackerDataTask"/></returns>
		public ITrackerDataTask GetTaskByCode(string code)
		{
			// A null code never matches, so any number of tasks with a null code can be added.
			if (code == null) return null;

			lock(PADLOCK)
			{
				foreach (ITrackerDataTask obj in _list)
				{
					if(obj.Code == code)
						return obj;
				}
			} //lock

			return null;
		}

		/// <summary>
		/// Gets the <see cref="TrackerDataTask"/> by code.
		/// </summary>
		/// <param name="code">The code.</param>
		/// <param name="recurse">if set to <c>true</c> [recurse].</param>
		/// <returns></returns>
		public ITrackerDataTask GetTaskByCode(string code, bool recurse)
		{
			if (code == null) return null;

			lock (PADLOCK)
			{
				foreach (ITrackerDataTask obj in _list)
				{
					if (obj.Code == code)
						return obj;
					else if (recurse)
					{
						ITrackerDataTask sub = obj.Tasks.GetTaskByCode(code, recurse);
						if (sub != null)
							return sub;
					}
				}
			} //lock

			return null;
		}

		#endregion


		/// <summary>
		/// Adds the task to the list ensuring unique codes.
		/// </summary>
		/// <param name="item">The item.</param>
		/// <returns></returns>
		public int Add(ITrackerDataTask item)
		{
			lock(PADLOCK)
			{
				// Checks codes across this collection and all nested subtasks, but not across
				// parent collections. A duplicate returns -1 and leaves the list unchanged, and
				// item must not be null. Example: if top-level task A has a subtask coded "X",
				// adding another "X" here returns -1.
				if (GetTaskByCode(item.Code, true) == null)
					return _list.Add(item);
				else
					return -1;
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
		public void Insert(int index, ITrackerDataTask item)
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
		public void Remove(ITrackerDataTask item)
		{
			lock(PADLOCK)
			{
				// An item not in the list is ignored.
				if(_list.Contains(item))
					_list.Remove(item);
			}
		}


		/// <summary>
		/// Determines whether the specified item contains item.
		/// </summary>
		/// <param name="item">The item.</param>
		/// <returns>A bool indicating the result of the operation.</returns>
		public bool Contains(ITrackerDataTask item)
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
		public int IndexOf(ITrackerDataTask item)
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
		/// <returns>An Enumerator object.</returns>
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
		/// <returns>A bool indicating the result of the operation.</returns>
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
				// Adds without the code check that Add(ITrackerDataTask) performs.
				return _list.Add(value); 
			} 
		}

	} //class
} //ns
