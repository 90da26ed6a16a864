/*
 * Exposes SOAP operations to get and set system configuration settings. Both store the request in
 * the thread-static RequestContext, so Authenticated can write a not-logged-in result onto it.
 * They then resolve a provider through the subclass and log on. Only after a successful logon do
 * they pass the message to SystemConfigurationBusinessActions. A missing provider or a failed
 * logon skips the business call, and the request itself comes back with a new server timestamp.
 */
namespace Garrirel.Integration.Server.WebServices
{
    using Garrirel.Integration.Common.Messages;
    using Garrirel.Integration.Framework;
	using Garrirel.Integration.Framework.Base.BusinessActions;
	using Garrirel.Integration.Framework.Base.Messages;
	using Garrirel.Integration.Framework.Interfaces.Facades;
	using Garrirel.Integration.Framework.Interfaces.Services;
	using System.Web.Services;
	using System.Xml.Serialization;

    /// <summary>
    /// Base implementation of the SystemConfiguration service.
    /// </summary>
    [WebService(Namespace = "http://www.garrirel.com/Integration/")]
    public abstract class SystemConfigurationServiceBase : WebServiceBase, ISystemConfigurationService
    {
        /// <summary>
        /// Get the system configuration settings
        /// </summary>
        /// <param name="message">SystemConfigurationMessageBase</param>
        /// <returns>SystemConfigurationMessageBase</returns>
        [WebMethod]
        [XmlInclude(typeof(SystemConfigurationMessage))]
        public SystemConfigurationMessageBase GetSystemConfigurationSettings(SystemConfigurationMessageBase message)
        {
            // Same flow as TrackerBase.GetTasks.
            RequestContext.Message = message;

            // The using block disposes the provider on every exit, including the
            // ApplicationException that CheckSOAPMessage raises for a non-SOAP request or missing
            // addressing or timestamp headers.
            using (var provider = this.GetProviderInstance(message))
            {
                if (provider != null)
                {
                    if (Authenticated(provider.AuthenticationProvider))
                    {
                        // The provider's facade must implement ISystemConfigurationFacade, or this
                        // cast throws.
                        var businessActions = new SystemConfigurationBusinessActions((ISystemConfigurationFacade)provider.BusinessFacade);
                        message = businessActions.GetSystemConfigurationSettings(message);
                    }
                }

                message.ServerTimeStamp = System.DateTime.Now;
                return message;
            }
        }

        /// <summary>
        /// Set the system configuration settings
        /// </summary>
        /// <param name="message">SystemConfigurationMessageBase</param>
        /// <returns>SystemConfigurationMessageBase</returns>
        [WebMethod]
        [XmlInclude(typeof(SystemConfigurationMessage))]
        public SystemConfigurationMessageBase SetSystemConfigurationSettings(SystemConfigurationMessageBase message)
        {
            // This must come first: Authenticated writes its failure result to
            // RequestContext.Message, not to the parameter.
            RequestContext.Message = message;

            using (var provider = this.GetProviderInstance(message))
            {
                if (provider != null)
                {
                    if (Authenticated(provider.AuthenticationProvider))
                    {
                        var businessActions = new SystemConfigurationBusinessActions((ISystemConfigurationFacade)provider.BusinessFacade);
                        message = businessActions.SetSystemConfigurationSettings(message);
                    }
                }

                // The stamp goes on the message the business actions returned, which need not be
                // the request object.
                message.ServerTimeStamp = System.DateTime.Now;
                return message;
            }
        }
	}
}
