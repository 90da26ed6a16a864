using Garrirel.Integration.Framework.Base;
using Garrirel.Integration.Framework.Base.Messages;

namespace Garrirel.Integration.Common.Messages
{
	/// <summary>
	/// Tracker message formatter.
	/// </summary>
	public class Formatters
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		public Formatters() { }

		/// <summary>
		/// A system configuration holding the message's synchronization and general settings (the
		/// same objects, now linked to the new configuration). Null for a null message.
		/// </summary>
		public static SystemConfigurationBase ToSystemConfiguration(SystemConfigurationMessage message)
		{
			if (message == null) return null;
			SystemConfiguration configuration = new SystemConfiguration();
			configuration.Synchronization = message.Synchronization;
			configuration.General = message.General;
			return configuration;
		}

		/// <summary>
		/// A message carrying the configuration's synchronization and general settings, marked
		/// Success so that a configuration provider accepts it when it is read back.
		/// </summary>
		public static SystemConfigurationMessageBase ToSystemConfigurationMessage(SystemConfiguration systemConfiguration)
		{
			SystemConfigurationMessage message = new SystemConfigurationMessage();
			message.Synchronization = systemConfiguration.Synchronization;
			message.General = systemConfiguration.General;
			message.Result = Framework.MessageResult.Success;
			return message;
		}
	}
}
