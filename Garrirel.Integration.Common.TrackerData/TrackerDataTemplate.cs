using System;
using System.Xml.Serialization;

using Garrirel.Integration.Common.TrackerData.Interfaces;


namespace Garrirel.Integration.Common.TrackerData
{
	/// <summary>
	/// Values start at 1, so a template whose Type was never set holds 0. That matches no named
	/// member and is not returned when querying any named type.
	/// </summary>
	public enum TrackerType
	{
		Task = 1,
		List = 2,
		Tracker = 3,
	}

	/// <summary>
	/// Represents an available task template.
	/// </summary>
	[Serializable()]
	public class TrackerDataTemplate : ITrackerDataTemplate
	{
		#region Data Members

		protected string		_templateID;
		protected string		_name;
		protected string		_note;
		protected string		_category;
		/// <summary>
		/// Holds 0 until set; see TrackerType.
		/// </summary>
		protected TrackerType	_type;

		#endregion


		#region Public Properties

		/// <summary>
		/// Gets or sets the template ID.
		/// </summary>
		/// <value>String.</value>
		public virtual string TemplateID
		{
			get { return _templateID; }
			set { _templateID = value; }
		}


		/// <summary>
		/// Gets or sets the name.
		/// </summary>
		/// <value>String.</value>
		public virtual string Name
		{
			get { return _name; }
			set { _name = value; }
		}

		/// <summary>
		/// Gets or sets the category.
		/// </summary>
		/// <value>The category.</value>
		public virtual string Category
		{
			get { return _category; }
			set { _category = value; }
		}


		/// <summary>
		/// Gets or sets the note.
		/// </summary>
		/// <value>String.</value>
		public virtual string Note
		{
			get { return _note; }
			set { _note = value; }
		}


		/// <summary>
		/// Gets or sets the type.
		/// </summary>
		/// <value><see cref="TrackerType"/>.</value>
		public virtual TrackerType Type
		{
			get { return _type; }
			set { _type = value; }
		}

		#endregion


		/// <summary>
		/// Initializes a new instance of the <see cref="TrackerDataTemplate"/> class.
		/// </summary>
		public TrackerDataTemplate()
		{
		}


		/// <summary>
		/// Initializes a new instance of the <see cref="TrackerDataTemplate"/> class.
		/// </summary>
		public TrackerDataTemplate(string templateID)
			:this()
		{
			_templateID = templateID;
		}


		/// <summary>
		/// Returns a <see cref="System.String"/> that represents this instance.
		/// </summary>
		/// <returns>
		/// A <see cref="System.String"/> that represents this instance.
		/// </returns>
		public override string ToString()
		{
			// A null name is formatted as an empty string, giving Tracker Template ''.
			return string.Format("Tracker Template '{0}'", _name);
		}

	} //class
} //ns
