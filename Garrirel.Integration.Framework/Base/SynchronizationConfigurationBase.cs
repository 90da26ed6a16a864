using System.Xml.Serialization;

namespace Garrirel.Integration.Framework.Base
{
    /// <summary>
    /// Synchronization configuration
    /// </summary>
    public abstract class SynchronizationConfigurationBase
    {
        /// <summary>
        /// Both Behaviour and SynchronizationMasters must be set before this object is assigned to
        /// SystemConfigurationBase.Synchronization, which links both back to their owner.
        /// </summary>
        protected SynchronizationBehaviourConfigurationBase _behaviour;
        protected SynchronizationMasterConfigurationBase _synchronizationMasters;

        /// <summary>
        /// Configuration for service subscription behaviour
        /// </summary>
        public SynchronizationBehaviourConfigurationBase Behaviour
        {
            get { return _behaviour; }
            set { _behaviour = value; }
        }

        /// <summary>
        /// Configuration for standard and other service providers
        /// </summary>
        public SynchronizationMasterConfigurationBase SynchronizationMasters
        {
            get { return _synchronizationMasters; }
            set { _synchronizationMasters = value; }
        }
    }
}
