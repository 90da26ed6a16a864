/*
 * Serialisable provider list whose factory override makes each entry it creates a Provider.
 */
using System;
using System.Linq;
using Garrirel.Integration.Framework.Base;
using Garrirel.Integration.Framework;
using System.Xml.Serialization;

namespace Garrirel.Integration.Common
{
    /// <summary>
    /// XmlInclude lets XmlSerializer write and read Provider objects where the list holds them as
    /// ProviderBase.
    /// </summary>
    [Serializable]
    [XmlInclude(typeof(Provider))]
    public class ProviderList : ProviderListBase
    {
        #region Constructors

        public ProviderList()
            : base()
        {
        }

        #endregion

        #region BaseClass Method overrides (from ProviderListBase)

        protected override ProviderBase Create(string instanceIdentifier, IntegrationService service)
        {
            return new Provider(instanceIdentifier, service);
        }

        #endregion

    }
}
