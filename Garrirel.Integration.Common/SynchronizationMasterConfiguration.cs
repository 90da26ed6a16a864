/*
 * Serialisable master section of the synchronization settings, holding a primary provider list
 * that each constructor creates anew, optionally linked to its owning system configuration.
 */
using System;
using Garrirel.Integration.Framework.Base;
using Garrirel.Integration.Framework;
using System.Xml.Serialization;

namespace Garrirel.Integration.Common
{
    /// <summary>
    /// Provider is registered because the primary list's entries are Provider objects.
    /// </summary>
    [Serializable]
    [XmlInclude(typeof(Provider))]
    public class SynchronizationMasterConfiguration : SynchronizationMasterConfigurationBase
    {
        #region Constructors

        public SynchronizationMasterConfiguration()
            : base()
        {
            _primaryProviderList = new ProviderList();
        }

        public SynchronizationMasterConfiguration(SystemConfigurationBase systemConfiguration)
            : base(systemConfiguration)
        {
            _primaryProviderList = new ProviderList();
            _systemConfiguration = systemConfiguration;
        }

        #endregion

    }
}
