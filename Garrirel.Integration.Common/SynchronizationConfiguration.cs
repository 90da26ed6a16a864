/*
 * Groups the synchronization behaviour and master settings into one serialisable section, creating
 * both children in each constructor so neither starts unset.
 */
using System;
using Garrirel.Integration.Framework.Base;
using Garrirel.Integration.Common;
using System.Xml.Serialization;

namespace Garrirel.Integration.Common
{
    /// <summary>
    /// XmlInclude declares both child types so XmlSerializer can handle them where they are typed
    /// as their base classes.
    /// </summary>
    [Serializable]
    [XmlInclude(typeof(SynchronizationBehaviourConfiguration))]
    [XmlInclude(typeof(SynchronizationMasterConfiguration))]
    public class SynchronizationConfiguration : SynchronizationConfigurationBase
    {
        #region Constructors

        public SynchronizationConfiguration()
            : base()
        {
            _behaviour = new SynchronizationBehaviourConfiguration();
            _synchronizationMasters = new SynchronizationMasterConfiguration();
        }

        /// <summary>
        /// The owner is handed only to the two children here.
        /// </summary>
        public SynchronizationConfiguration(SystemConfigurationBase systemConfiguration)
            : base()
        {
            _behaviour = new SynchronizationBehaviourConfiguration(systemConfiguration);
            _synchronizationMasters = new SynchronizationMasterConfiguration(systemConfiguration);

        }

        #endregion

    }
}
