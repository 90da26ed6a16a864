/*
 * Root configuration that builds its synchronization and general sections on construction, passing
 * itself to each as owner; a second constructor also keeps a reference to a wrapped system
 * configuration.
 */
using Garrirel.Integration.Framework.Base;
using Garrirel.Integration.Common;
using System.Xml.Serialization;

namespace Garrirel.Integration.Common
{
    /// <summary>
    /// Registers the concrete section types for XmlSerializer when reading or writing from the
    /// root.
    /// </summary>
    [XmlInclude(typeof(GeneralConfiguration))]
    [XmlInclude(typeof(SynchronizationConfiguration))]
    [XmlInclude(typeof(SynchronizationBehaviourConfiguration))]
    [XmlInclude(typeof(SynchronizationEvent))]
    [XmlInclude(typeof(SynchronizationMasterConfiguration))]
    [XmlInclude(typeof(Provider))]
    public class SystemConfiguration : SystemConfigurationBase
    {
        #region Constructors

        public SystemConfiguration()
            : base()
        {
        	  _synchronization = new SynchronizationConfiguration(this);
            // Behaviour and masters are then reassigned through the properties, again owned by
            // this instance.
            _synchronization.Behaviour = new SynchronizationBehaviourConfiguration(this);
            _synchronization.SynchronizationMasters = new SynchronizationMasterConfiguration(this);
            _general = new GeneralConfiguration(this);
        }

        /// <summary>
        /// Non-serializable constructor. Used for creating run-time instances that adds a reference to
        /// the design-time system configuration instance.
        /// </summary>
        public SystemConfiguration(SystemConfiguration wrappedSystemConfiguration)
            : this()
        {
            // this() has built all sections before this runs.
            _wrappedSystemConfiguration = wrappedSystemConfiguration;
        }

        #endregion

    }
}
