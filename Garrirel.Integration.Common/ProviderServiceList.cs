/*
 * Serialisable list of provider services whose factory override builds ProviderService entries,
 * keeping the six values in the same order as the ProviderService constructor.
 */
using System;
using System.Linq;
using Garrirel.Integration.Framework.Base;
using Garrirel.Integration.Framework;
using System.Xml.Serialization;

namespace Garrirel.Integration.Common
{
    /// <summary>
    /// XmlInclude registers ProviderService so XmlSerializer can handle entries typed as
    /// ProviderServiceBase.
    /// </summary>
    [Serializable]
    [XmlInclude(typeof(ProviderService))]
    public class ProviderServiceList : ProviderServiceListBase
    {
        #region Constructors

        public ProviderServiceList()
            : base()
        {
        }

        #endregion

        #region BaseClass Method overrides (from ProviderServiceListBase)

        protected override ProviderServiceBase Create(string targetApplicationDomain, string instanceIdentifier, string instanceName, IntegrationService service, Transport transport, string location)
        {
            return new ProviderService(targetApplicationDomain, instanceIdentifier, instanceName, service, transport, location);
        }

        #endregion

    }
}
