/*
 * Holds one level of client configuration and links it to the level it wraps. Its Synchronization
 * and General parts read these links to decide whether to take values from here or from the
 * wrapped configuration.
 */
using System;
using System.Xml.Serialization;

namespace Garrirel.Integration.Framework.Base
{
    /// <summary>
    /// Base for system configuration
    /// </summary>
    /// <remarks>
    /// This is a generic base class for system wide client
    /// configuration structures.
    /// </remarks>
    [Serializable]
    [XmlInclude(typeof(ProviderListBase))]
    [XmlInclude(typeof(SynchronizationEventListBase))]
    public abstract class SystemConfigurationBase
    {
        protected SystemConfigurationBase _wrappedSystemConfiguration;

        protected SynchronizationConfigurationBase _synchronization;
        protected GeneralConfigurationBase _general;
        protected bool _isolated;
        /// <summary>
        /// A synchronization part counts as wrapping only when this Provider and
        /// WrappedSystemConfiguration are both non-null and Isolated is false.
        /// </summary>
        protected ConfigurationProviderBase _provider;

        public ConfigurationProviderBase Provider
        {
            get
            {
                return _provider;
            }
            set
            {
                if (this._provider == null)
                {
                    _provider = value;
                }
                else
                {
                    _provider = value;
                }
            }
        }

        /// <summary>
        /// If true, configuration wrapping is disabled
        /// </summary>
        public bool Isolated
        {
            get
            {
                return _isolated;
            }
            set
            {
                // When true, the synchronization parts use their own values and ignore Provider
                // and WrappedSystemConfiguration.
                _isolated = value;
            }
        }

        /// <summary>
        /// Wrapped system configuration
        /// </summary>
        [XmlIgnore]
        public SystemConfigurationBase WrappedSystemConfiguration
        {
            get { return _wrappedSystemConfiguration; }
            // Excluded from XML serialization, so a loaded configuration has no wrapped level
            // until one is assigned again.
            set { _wrappedSystemConfiguration = value; }
        }

        /// <summary>
        /// Synchronization configuration
        /// </summary>
        public SynchronizationConfigurationBase Synchronization
        {
            get
            {
                return _synchronization;
            }
            set
            {
                _synchronization = value;
                // Assigning the section back-links both Behaviour and SynchronizationMasters to
                // this configuration, so both must be non-null when it is set; without the link
                // they report themselves isolated.
                _synchronization.Behaviour.SystemConfiguration = this;
                _synchronization.SynchronizationMasters.SystemConfiguration = this;
            }
        }

        /// <summary>
        /// General configuration
        /// </summary>
        public GeneralConfigurationBase General
        {
            get
            {
                return _general;
            }
            set
            {
                _general = value;
                // General gets the same back-link, so a null value cannot be assigned here.
                _general.SystemConfiguration = this;
            }
        }

        protected SystemConfigurationBase() 
        {
            _isolated = false;
        }
    }
}
