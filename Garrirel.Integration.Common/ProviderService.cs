/*
 * Concrete provider service holding a target application domain, an instance identifier and name,
 * a service, a transport and a location.
 */
using Garrirel.Integration.Framework.Base;
using System.Xml.Serialization;
using Garrirel.Integration.Framework;

namespace Garrirel.Integration.Common
{
    public class ProviderService : ProviderServiceBase
    {
        #region Constructors
        public ProviderService()
            : base()
        {
        }

        /// <summary>
        /// Copies each argument unchanged into its inherited field, with no checks, so nulls are
        /// stored as given.
        /// </summary>
        public ProviderService(string targetApplicationDomain, string instanceIdentifier, string instanceName, IntegrationService service, Transport transport, string location)
        {
            _targetApplicationDomain = targetApplicationDomain;
            _instanceIdentifier = instanceIdentifier;
            _instanceName = instanceName;
            _service = service;
            _transport = transport;
            _location = location;
        }
        #endregion

    }

}
