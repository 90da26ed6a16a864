/*
 * Holds the client's synchronization and general configuration in the base message's keyed store.
 * The first read of each creates a default object and stores it, so later reads return that same
 * instance. The XmlInclude attributes tell the XML serializer about the concrete configuration and
 * event list types.
 */
using System;
using System.Xml.Serialization;
using Garrirel.Integration.Framework.Base.Messages;
using Garrirel.Integration.Framework.Base;

namespace Garrirel.Integration.Common.Messages
{
	/// <summary>
	/// Message containing configuration information for the client.
	/// </summary>
	[Serializable]
	[XmlRoot(Namespace = MESSAGE_NAMESPACE)]
	[XmlInclude(typeof(SynchronizationConfiguration))]
	[XmlInclude(typeof(SynchronizationEventList))]
    [XmlInclude(typeof(GeneralConfiguration))]
	public class SystemConfigurationMessage : SystemConfigurationMessageBase
	{
        /// <summary>
        /// Synchronization configuration.
        /// </summary>
        [XmlIgnore()]
        public override SynchronizationConfigurationBase Synchronization
        {
            get
            {
                object value = Get("Synchronization");
                if (value == null)
                {
                    value = new SynchronizationConfiguration();
                    Set("Synchronization", value);
                }

                // The cast to the concrete SynchronizationConfiguration throws
                // InvalidCastException if another SynchronizationConfigurationBase subtype was
                // set, so only that class may be stored here.
                return (SynchronizationConfiguration)value;
            }
            set
            {
                Set("Synchronization", value);
            }
        }

        /// <summary>
        /// General configuration.
        /// </summary>
        [XmlIgnore()]
        public override GeneralConfigurationBase General
        {
            get
            {
                object value = Get("General");
                if (value == null)
                {
                    value = new GeneralConfiguration();
                    Set("General", value);
                }

                // In the same way, only a GeneralConfiguration may be stored under this key, or
                // this cast throws.
                return (GeneralConfiguration)value;
            }
            set
            {
                Set("General", value);
            }
        }
	}
}
