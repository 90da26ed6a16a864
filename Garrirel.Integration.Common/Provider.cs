/*
 * Concrete provider entry recording an instance identifier and its integration service.
 */
using Garrirel.Integration.Framework.Base;
using Garrirel.Integration.Framework;
using System.Xml.Serialization;

namespace Garrirel.Integration.Common
{
    public class Provider : ProviderBase
    {
        #region Constructors

        public Provider()
            : base()
        {
        }

        /// <summary>
        /// Chains implicitly to the parameterless base constructor, then sets both inherited fields
        /// directly.
        /// </summary>
        public Provider(string instanceIdentifier, IntegrationService service)
        {
            _instanceIdentifier = instanceIdentifier;
            _service = service;

        }

        #endregion

    }
}
