/*
 * Holds the general section of a system configuration, serialisable and linked back to its owning
 * system configuration when built with one.
 */
using System;
using Garrirel.Integration.Framework.Base;
using Garrirel.Integration.Framework;
using System.Xml.Serialization;

namespace Garrirel.Integration.Common
{
    [Serializable]
    public class GeneralConfiguration : GeneralConfigurationBase
    {
        #region Constructors

        public GeneralConfiguration()
            : base()
        {
        }

        public GeneralConfiguration(SystemConfigurationBase systemConfiguration)
            : base(systemConfiguration)
        {
            // Keeps the owner in the inherited field.
            _systemConfiguration = systemConfiguration;
        }

        #endregion

    }
}
