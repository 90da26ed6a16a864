using System;
using System.Xml.Serialization;

using Garrirel.Integration.Common.TrackerData.Interfaces;


namespace Garrirel.Integration.Common.TrackerData
{
	/// <summary>
	/// Represents a tracker task.
	/// </summary>
	[Serializable()]
	public class TrackerDataTask : ITrackerDataTask
	{
		/// <summary>
		/// Serialized through the public properties below, not these fields. XmlSerializer also
		/// needs the parameterless constructor.
		/// </summary>
		protected string		_taskID;
		protected string		_code;
		protected string		_name;
		protected string		_templateID;
		protected int			_taxYear;
		protected string		_note;

		/// <summary>
		/// Dates that are never set keep DateTime.MinValue, the default for the value type, and are
		/// serialized with that value.
		/// </summary>
		protected DateTime		_startDate;
		protected DateTime		_completedDate;
		protected DateTime		_obsoletedDate;
		protected DateTime		_dueDate;
		protected DateTime		_warningDate;
		protected DateTime		_reminderDate;

		/// <summary>
		/// The constructor sets this to an empty collection. The recursive lookups in
		/// TrackerDataTaskCollection read Tasks without a null check, so it must not be assigned
		/// null.
		/// </summary>
		protected ITrackerDataTaskCollection _tasks;

		#region Public Properties

		/// <summary>
		/// Gets or sets the task ID.
		/// </summary>
		/// <value>String.</value>
		public virtual string TaskID
		{
			get { return _taskID; }
			set { _taskID = value; }
		}


		public virtual string Code
		{
			get { return _code; }
			set { _code = value; }
		}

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
		/// Gets or sets the note.
		/// </summary>
		/// <value>String.</value>
		public virtual string Note
		{
			get { return _note; }
			set { _note = value; }
		}


		/// <summary>
		/// Gets or sets the tax year.
		/// </summary>
		/// <value>Integer.</value>
		public virtual int TaxYear
		{
			get { return _taxYear; }
			set { _taxYear = value; }
		}
 
 
		/// <summary>
		/// Gets or sets the start date.
		/// </summary>
		/// <value>DateTime.</value>
		public virtual DateTime StartDate
		{
			get { return _startDate; }
			set { _startDate = value; }
		}


		/// <summary>
		/// Gets or sets the completed date.
		/// </summary>
		/// <value>DateTime.</value>
		public virtual DateTime CompletedDate
		{
			get { return _completedDate; }
			set { _completedDate = value; }
		}


		/// <summary>
		/// Gets or sets the obsoleted date.
		/// </summary>
		/// <value>DateTime.</value>
		public virtual DateTime ObsoletedDate
		{
			get { return _obsoletedDate; }
			set { _obsoletedDate = value; }
		}


		/// <summary>
		/// Gets or sets the due date.
		/// </summary>
		/// <value>DateTime.</value>
		public virtual DateTime DueDate
		{
			get { return _dueDate; }
			set { _dueDate = value; }
		}


		/// <summary>
		/// Gets or sets the warning date.
		/// </summary>
		/// <value>DateTime.</value>
		public virtual DateTime WarningDate
		{
			get { return _warningDate; }
			set { _warningDate = value; }
		}


		/// <summary>
		/// Gets or sets the reminder date.
		/// </summary>
		/// <value>DateTime.</value>
		public virtual DateTime ReminderDate
		{
			get { return _reminderDate; }
			set { _reminderDate = value; }
		}


		/// <summary>
		/// Gets or sets the sub tasks.
		/// </summary>
		/// <value><see cref="ITrackerDataTaskCollection"/>.</value>
		[XmlIgnore()]
		ITrackerDataTaskCollection ITrackerDataTask.Tasks
		{
			// Hidden from XML. The concrete Tasks property below carries the subtasks when
			// serializing.
			get { return _tasks;  }
			set { _tasks = value;  }
		}


		/// <summary>
		/// Gets or sets the tasks.
		/// </summary>
		/// <value><see cref="TrackerDataTaskCollection"/>.</value>
		public virtual TrackerDataTaskCollection Tasks
		{
			// This casts, so the interface setter may only store a TrackerDataTaskCollection. Any
			// other implementation throws InvalidCastException here.
			get { return (TrackerDataTaskCollection) _tasks; }
			set { _tasks = value; }
		}

		#endregion

		/// <summary>
		/// Initializes a new instance of the <see cref="TrackerDataTask"/> class.
		/// </summary>
		public TrackerDataTask()
		{
			_tasks      = new TrackerDataTaskCollection();
		}


		/// <summary>
		/// Initializes a new instance of the <see cref="TrackerDataTask"/> class.
		/// </summary>
		public TrackerDataTask(string taskID) : this()
		{
			_taskID     = taskID;
		}


		/// <summary>
		/// Returns a <see cref="System.String"/> that represents this instance.
		/// </summary>
		/// <returns>
		/// A <see cref="System.String"/> that represents this instance.
		/// </returns>
		public override string ToString()
		{
			// A null name is formatted as an empty string, giving Tracker Item ''.
			return string.Format("Tracker Item '{0}'", _name);
		}

	} //class
} //ns
