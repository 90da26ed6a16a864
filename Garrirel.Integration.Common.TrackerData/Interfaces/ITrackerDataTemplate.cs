using System;


namespace Garrirel.Integration.Common.TrackerData.Interfaces
{
	/// <summary>
	/// Represents a tracker template.
	/// </summary>
	/// <remarks></remarks>
	public interface ITrackerDataTemplate
	{
		/// <summary>
		/// Gets or sets the template ID.
		/// </summary>
		/// <value>String.</value>
		string TemplateID { get; set; }


		/// <summary>
		/// Gets or sets the name.
		/// </summary>
		/// <value>String.</value>
		string Name { get; set; }


		/// <summary>
		/// Gets or sets the category.
		/// </summary>
		/// <value>The category.</value>
		string Category { get; set; }


		/// <summary>
		/// Gets or sets the note.
		/// </summary>
		/// <value>String.</value>
		string Note { get; set; }


		/// <summary>
		/// Gets or sets the type.
		/// </summary>
		/// <value><see cref="TrackerType"/>.</value>
		TrackerType Type { get; set; }
	} //interface
} //ns
