using System;
using System.Xml.Serialization;

using Garrirel.Integration.Common.TrackerData.Interfaces;


namespace Garrirel.Integration.Common.TrackerData
{
	/// <summary>
	/// Represents the available templates and tasks.
	/// </summary>
	[Serializable()]
	[XmlInclude(typeof(TrackerDataTemplateCollection))]
	public class TrackerData : ITrackerData
	{
		#region Data Members
		/// <summary>
		/// Serialized through the concrete Templates and Tasks properties, since the interface
		/// properties are hidden from XML.
		/// </summary>
		protected ITrackerDataTemplateCollection	_templates;
		protected ITrackerDataTaskCollection		_tasks;
		#endregion


		#region Public Interface Implementation

		/// <summary>
		/// Gets or sets the templates.
		/// </summary>
		/// <value>The templates.</value>
		[XmlIgnore()]
		ITrackerDataTemplateCollection ITrackerData.Templates
		{
			get { return _templates; }
			set { _templates = value; }
		}


		/// <summary>
		/// Gets or sets the tasks.
		/// </summary>
		/// <value>The tasks.</value>
		[XmlIgnore()]
		ITrackerDataTaskCollection ITrackerData.Tasks
		{
			get { return _tasks; }
			set { _tasks = value; }
		}
		#endregion


		#region Public Properties

		/// <summary>
		/// Gets or sets the templates.
		/// </summary>
		/// <value>The templates.</value>
		public virtual TrackerDataTemplateCollection Templates
		{
			// This casts, so the interface setter may only store a TrackerDataTemplateCollection.
			// Any other implementation throws InvalidCastException here.
			get { return (TrackerDataTemplateCollection) _templates; }
			set { _templates = value; }
		}


		/// <summary>
		/// Gets or sets the tasks.
		/// </summary>
		/// <value>The tasks.</value>
		public virtual TrackerDataTaskCollection Tasks
		{
			get { return (TrackerDataTaskCollection) _tasks; }
			set { _tasks = value; }
		}

		#endregion


		/// <summary>
		/// Initializes a new instance of the <see cref="TrackerData"/> class.
		/// </summary>
		public TrackerData()
		{
			// Both collections start empty and never null, so a freshly constructed instance can
			// be read and added to straight away.
			_templates  = new TrackerDataTemplateCollection();
			_tasks		= new TrackerDataTaskCollection();
		}

	} //class
} //ns
