using System;
using Garrirel.Integration.Common.Messages;
using Garrirel.Integration.Framework;
using Garrirel.Integration.Framework.Base;
using Garrirel.Integration.Framework.Interfaces;
using Garrirel.Integration.Framework.Base.Messages;

namespace Garrirel.Integration.Common.Messages
{
	/// <summary>
	/// A Common message with Tracker Request and Return Properties.
	/// </summary>
	public class EntityTrackerMessage : TrackerMessage, IEntityTrackerData
	{
		/// <summary>
		/// Empty constructor for serialization.
		/// </summary>
		public EntityTrackerMessage() {}

		/// <summary>
		/// Initializing constructor
		/// </summary>
		/// <param name="message">TrackerMessageBase</param>
		public EntityTrackerMessage(TrackerMessageBase message)
		{
			//Make sure version is setup correctly.			
			Properties  = message.Properties;
			// Properties and Version both come from the source, so this object carries the same
			// tracker data exposed as IEntityTrackerData.
			Version		= message.Version;
		}
	}
}
