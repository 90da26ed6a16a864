/*
 * Serialisable behaviour section of the synchronization settings; each instance gets a new event
 * list of its own, optionally linked to its owning system configuration.
 */
using System;
using Garrirel.Integration.Framework.Base;
using Garrirel.Integration.Framework;
using System.Xml.Serialization;

namespace Garrirel.Integration.Common
{
    [Serializable]
    [XmlInclude(typeof(SynchronizationEvent))]
    public class SynchronizationBehaviourConfiguration : SynchronizationBehaviourConfigurationBase
    {
        #region Constructors

        public SynchronizationBehaviourConfiguration()
            : base()
        {
            // Both constructors create the list, so the field is set right after construction
            // whichever one is used.
            _synchronizationEvents = new SynchronizationEventList();
        }

        public SynchronizationBehaviourConfiguration(SystemConfigurationBase systemConfiguration)
            : base(systemConfiguration)
        {
            _systemConfiguration = systemConfiguration;
            _synchronizationEvents = new SynchronizationEventList();
        }

        #endregion

    }
}
