using System.Collections;
using System.Xml.Serialization;


namespace Garrirel.Integration.Common.TrackerData.Interfaces
{
	/// <summary>
	/// A collection of Template objects.
	/// </summary>
	public interface ITrackerDataTemplateCollection : IList
	{
		/// <summary>
		/// Gets the template by ID.
		/// </summary>
		ITrackerDataTemplate GetTemplateByID(string templateID);


		/// <summary>
		/// Gets the templates of the specified type.
		/// </summary>
		ITrackerDataTemplateCollection GetTemplatesByType(TrackerType type);


		/// <summary>
		/// Adds with no check on TemplateID and returns the new index.
		/// </summary>
		int Add(ITrackerDataTemplate item);
		void Remove(ITrackerDataTemplate item);
		void Insert(int index, ITrackerDataTemplate item);
		bool Contains(ITrackerDataTemplate item);
		int IndexOf(ITrackerDataTemplate item);
		/// <summary>
		/// A read-only typed view, hidden from XML. The inherited IList indexer still allows
		/// setting.
		/// </summary>
		[XmlIgnore()] ITrackerDataTemplate this[int index] { get; }
	} //interface
} //ns
