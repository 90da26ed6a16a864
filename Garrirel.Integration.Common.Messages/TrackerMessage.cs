using System;
using System.Xml.Serialization;
using Garrirel.Integration.Common.TrackerData;
using Garrirel.Integration.Framework;
using Garrirel.Integration.Framework.Base.Messages;

namespace Garrirel.Integration.Common.Messages
{
	/// <summary>
	/// A Common message with Tracker Request and Return Properties.
	/// </summary>
	[Serializable]
	[XmlRoot(Namespace="http://www.garrirel.com/Integration/")]
	public class TrackerMessage : TrackerMessageBase
	{
		/// <summary>
		/// EntityId of the request.
		/// </summary>
		[XmlIgnore]
		public override string EntityId
		{
			get
			{
				// EntityId, TaskID, TemplateID and InsertAfterTaskID have no default and return
				// null when unset.
				return Get("EntityId") as string;
			}
			set
			{
				Set("EntityId", value);
			}
		}

		/// <summary>
		/// EntityType of the request.
		/// </summary>
		[XmlIgnore]
		public override EntityType EntityType
		{
			get
			{
				// A missing EntityType is stored as EntityType.Null on first read.
				object v = Get("EntityType");
				if (v == null)
				{
					v = EntityType.Null;
					Set("EntityType", v);
				}
				return (EntityType) v;
			}
			set
			{
				Set("EntityType", value);
			}
		}

		/// <summary>
		/// TaskID of request.
		/// </summary>
		[XmlIgnore]
		public override string TaskID 
		{
			get
			{
				return Get("TaskID") as string;
			}
			set
			{
				Set("TaskID", value);
			}
		}

		/// <summary>
		/// TemplateID of request.
		/// </summary>
		[XmlIgnore]
		public override string TemplateID 
		{
			get
			{
				return Get("TemplateID") as string;
			}
			set
			{
				Set("TemplateID", value);
			}
		}

		/// <summary>
		/// InsertAfterTaskID of request.
		/// </summary>
		[XmlIgnore]
		public override string InsertAfterTaskID 
		{
			get
			{
				return Get("InsertAfterTaskID") as string;
			}
			set
			{
				Set("InsertAfterTaskID", value);
			}
		}

		/// <summary>
		/// Tax year of request.
		/// </summary>
		[XmlIgnore]
		public override int TaxYear
		{
			get
			{
				// An unset TaxYear reads as 0, and that 0 is then stored.
				object v = Get("TaxYear");
				if (v == null)
				{
					v = 0;
					Set("TaxYear", v);
				}
				return (int) v;
			}
			set
			{
				Set("TaxYear", value);
			}
		}

		/// <summary>
		/// TrackerData of request.
		/// </summary>
		[XmlIgnore]
		public override Garrirel.Integration.Common.TrackerData.TrackerData TrackerData
		{
			get
			{
				// A missing TrackerData is created empty and stored, so changes made to the
				// returned object stay in the message.
				object v = Get("TrackerData");
				if (v == null)
				{
					v = new Garrirel.Integration.Common.TrackerData.TrackerData();
					Set("TrackerData", v);
				}
				return (Garrirel.Integration.Common.TrackerData.TrackerData) v;
			}
			set
			{
				Set("TrackerData", value);
			}
		}

		/// <summary>
		/// Empty constructor for serialization.
		/// </summary>
		public TrackerMessage() {}
	}
}
