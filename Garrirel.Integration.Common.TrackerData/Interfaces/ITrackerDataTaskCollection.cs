using System.Collections;
using System.Xml.Serialization;


namespace Garrirel.Integration.Common.TrackerData.Interfaces
{
	/// <summary>
	/// A collection of tracker tasks.
	/// </summary>
	public interface ITrackerDataTaskCollection : IList
	{
		/// <summary>
		/// Gets the <see cref="ITrackerDataTask"/> by ID.
		/// </summary>
		/// <param name="id">The id.</param>
		/// <returns><see cref="ITrackerDataTask"/></returns>
		ITrackerDataTask GetTaskByID(string id);


		/// <summary>
		/// Gets the <see cref="ITrackerDataTask"/> by ID.
		/// </summary>
		/// <param name="id">The id.</param>
		/// <param name="recurse">if set to <c>true</c> [recurse].</param>
		/// <returns>
		/// <see cref="ITrackerDataTask"/>
		/// </returns>
		ITrackerDataTask GetTaskByID(string id, bool recurse);


		/// <summary>
		/// Gets the <see cref="ITrackerDataTask"/> by code.
		/// </summary>
		/// <param name="code">The code.</param>
		/// <returns><see cref="ITrackerDataTask"/></returns>
		ITrackerDataTask GetTaskByCode(string code);


		/// <summary>
		/// Gets the <see cref="ITrackerDataTask"/> by code.
		/// </summary>
		/// <param name="code">The code.</param>
		/// <param name="recurse">if set to <c>true</c> [recurse].</param>
		/// <returns></returns>
		ITrackerDataTask GetTaskByCode(string code, bool recurse);


		/// <summary>
		/// TrackerDataTaskCollection returns the new index. It returns -1 without adding when the
		/// code already exists in the collection or any of its subtasks.
		/// </summary>
		int Add(ITrackerDataTask item);
		void Remove(ITrackerDataTask item);
		void Insert(int index, ITrackerDataTask item);
		bool Contains(ITrackerDataTask item);
		int IndexOf(ITrackerDataTask item);
		/// <summary>
		/// Read-only here, though the inherited IList indexer still allows setting. It is hidden
		/// from XML, so serialization uses the concrete indexer.
		/// </summary>
		[XmlIgnore()] ITrackerDataTask this[int index] { get; }

	} //interface
} //ns
