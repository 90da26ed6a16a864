/*
 * Exposes a SOAP operation that returns provider services. It stores the request in the per-thread
 * RequestContext, asks the subclass for a provider, and logs on through that provider. Only after
 * a successful logon does it pass the message to ProviderServicesBusinessActions. Every path
 * stamps the server time on the returned message.
 */
namespace Garrirel.Integration.Server.WebServices
{
    using System.Security.Cryptography.X509Certificates;

    using System.Web.Services;
    using System.Xml.Serialization;

    using Garrirel.Integration.Common.Messages;

    using Garrirel.Integration.Framework;
    using Garrirel.Integration.Framework.Base.BusinessActions;
    using Garrirel.Integration.Framework.Base.Messages;
    using Garrirel.Integration.Framework.Interfaces.Facades;
    using Garrirel.Integration.Framework.Interfaces.Services;

    /// <summary>
    /// This service provides provider services operations.
    /// </summary>
    [WebService(Namespace = "http://www.garrirel.com/Integration/")]
    public abstract class ProviderServicesServiceBase : WebServiceBase, IProviderServicesService
    {
        /// <summary>
        /// Get the provider services
        /// </summary>
        /// <param name="message">ProviderServicesMessageBase</param>
        /// <returns>ProviderServicesMessageBase</returns>
        [WebMethod]
        [XmlInclude(typeof(ProviderServicesMessage))]
        public ProviderServicesMessageBase GetProviderServices(ProviderServicesMessageBase message)
        {
            // Same flow as TrackerBase.GetTasks.
            RequestContext.Message = message;

            // GetProviderInstance is abstract; the using block disposes the provider on every
            // exit, including an exception thrown by the SOAP header checks inside Authenticated.
            using (var provider = this.GetProviderInstance(message))
            {
                if (provider != null)
                {
                    if (Authenticated(provider.AuthenticationProvider))
                    {
                        // The provider's facade must implement IProviderServicesFacade, or this
                        // cast throws.
                        var businessActions = new ProviderServicesBusinessActions((IProviderServicesFacade)provider.BusinessFacade);
                        message = businessActions.GetProviderServices(message);
                    }
                }

                // The business actions may return a different message object, so the stamp goes on
                // the reassigned variable.
                message.ServerTimeStamp = System.DateTime.Now;
                return message;
            }
        }
	}
}
