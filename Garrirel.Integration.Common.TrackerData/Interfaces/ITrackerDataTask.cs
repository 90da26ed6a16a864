using System;
using System.Xml.Serialization;

using Garrirel.Integration.Common.TrackerData;


namespace Garrirel.Integration.Common.TrackerData.Interfaces
{
	/// <summary>
	/// Represents a Tracker item 
	/// </summary>
	/// <remarks></remarks>
	public interface ITrackerDataTask
	{
		/// <summary>
		/// Gets or sets the task ID.
		/// </summary>
		/// <value>String.</value>
		string TaskID { get; set; }		


		/// <summary>
		/// Gets or sets the tax year.
		/// </summary>
		/// <value>Numeric.</value>
		int TaxYear { get; set; }
		

		/// <summary>
		/// Gets or sets the template ID.
		/// </summary>
		/// <value>String.</value>
		string TemplateID { get; set; }		


		/// <summary>
		/// Gets or sets the code.
		/// </summary>
		/// <value>String.</value>
		string Code { get; set; }

	
		/// <summary>
		/// Gets or sets the name.
		/// </summary>
		/// <value>The name.</value>
		string Name { get; set; }		


		/// <summary>
		/// Gets or sets the note.
		/// </summary>
		/// <value>String.</value>
		string Note { get; set; }		


		/// <summary>
		/// Gets or sets the start date.
		/// </summary>
		/// <value>DateTime.</value>
		DateTime StartDate { get; set; }	
	
	
		/// <summary>
		/// Gets or sets the completed date.
		/// </summary>
		/// <value>DateTime.</value>
		DateTime CompletedDate { get; set; }
	
	
		/// <summary>
		/// Gets or sets the obsoleted date.
		/// </summary>
		/// <value>DateTime.</value>
		DateTime ObsoletedDate { get; set; }


		/// <summary>
		/// Gets or sets the due date.
		/// </summary>
		/// <value>DateTime.</value>
		DateTime DueDate { get; set; }


		/// <summary>
		/// Gets or sets the warning date.
		/// </summary>
		/// <value>DateTime.</value>
		DateTime WarningDate { get; set; }


		/// <summary>
		/// Gets or sets the reminder date.
		/// </summary>
		/// <value>DateTime.</value>
		DateTime ReminderDate { get; set; }


		/// <summary>
		/// Gets or sets the tasks.
		/// </summary>
		/// <value><see cref="ITrackerDataTaskCollection"/>.</value>
		[XmlIgnore()]
		ITrackerDataTaskCollection Tasks { get; set; }

	} //interface
} //ns
