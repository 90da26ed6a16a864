using System.Xml.Serialization;


namespace Garrirel.Integration.Common.TrackerData.Interfaces
{
	/// <summary>
	/// Represents the tracker templates and tasks.
	/// </summary>
	/// <remarks></remarks>
	public interface ITrackerData
	{
		/// <summary>
		/// Gets or sets the templates.
		/// </summary>
		/// <value>The templates.</value>
		[XmlIgnore()]
		ITrackerDataTemplateCollection Templates { get; set; }


		/// <summary>
		/// Gets or sets the tasks.
		/// </summary>
		/// <value>The tasks.</value>
		[XmlIgnore()]
		ITrackerDataTaskCollection Tasks { get; set; }
	} //interface
} //ns
