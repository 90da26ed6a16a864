/*
 * Defines the client side of the provider-services SOAP call. ProviderServicesProxy is a WSE 2
 * client protocol whose methods each send one message through Invoke and cast the first returned
 * value to the concrete message type. ProviderServiceProxyManager wraps that proxy. It builds the
 * proxy through its _createProxy override, which _configureProxy calls when no proxy exists yet.
 * Each GetProviderServices call then runs _setupMessage, then _configureProxy, and makes the
 * remote call only if that succeeds. Authentication failures and exceptions from the remote call
 * come back as result fields on the message rather than as thrown errors.
 */
using Garrirel.Integration.Common.Messages;
using Garrirel.Integration.Framework.Base;
using Garrirel.Integration.Framework.Base.Messages;
using Garrirel.Integration.Framework.Interfaces.Services;
using Garrirel.Integration.Framework;
using Microsoft.Web.Services2.Security.Tokens;
using Microsoft.Web.Services2;
using System.Diagnostics;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Serialization;
using System;

namespace Garrirel.Integration.Client.WebServices
{
    using System.Diagnostics;

    /// <summary>
    /// The XmlInclude attributes let the XML serializer write and read ProviderServicesMessage and
    /// IntegrationMessage where the method signatures name only their base types.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="IntegrationSoap", Namespace="http://www.garrirel.com/Integration/")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Garrirel.Integration.Common.Messages.ProviderServicesMessage))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Garrirel.Integration.Common.Messages.IntegrationMessage))]
    public class ProviderServicesProxy : Microsoft.Web.Services2.WebServicesClientProtocol, IProviderServicesService, IIntegrationService
    {
        public ProviderServicesProxy(Uri uri)
        {
            // AbsoluteUri throws InvalidOperationException for a relative Uri, so the proxy can
            // only be built from an absolute service address.
            Url = uri.AbsoluteUri;
        }

        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.garrirel.com/Integration/GetCapabilities", RequestNamespace="http://www.garrirel.com/Integration/", ResponseNamespace="http://www.garrirel.com/Integration/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public MessageBase GetCapabilities(MessageBase message)
        {
            // Invoke returns the decoded values with the return value at index 0; the cast throws
            // InvalidCastException if the reply deserializes to any type other than
            // IntegrationMessage.
            return ((IntegrationMessage)(this.Invoke("GetCapabilities", new object[] {
                        message})[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.garrirel.com/Integration/Ping", RequestNamespace="http://www.garrirel.com/Integration/", ResponseNamespace="http://www.garrirel.com/Integration/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public MessageBase Ping(MessageBase message)
        {
            return ((IntegrationMessage)(this.Invoke("Ping", new object[] {
                        message})[0]));
        }

        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.garrirel.com/Integration/GetProviderServices", RequestNamespace="http://www.garrirel.com/Integration/", ResponseNamespace="http://www.garrirel.com/Integration/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public ProviderServicesMessageBase GetProviderServices(ProviderServicesMessageBase message)
        {
            // The method name string must match this SOAP method, because Invoke looks up the
            // call's metadata by name on this class.
            return ((ProviderServicesMessage)(this.Invoke("GetProviderServices", new object[] {
                        message})[0]));
        }
    }

    public class ProviderServiceProxyManager : WebServiceProxyManager, IProviderServicesService
    {
        public ProviderServiceProxyManager(ProviderServiceBase providerService) : base (providerService)
        {   
        }

        protected override object _createProxy()
        {
            // Only reached while _proxy is null, so one proxy is kept and reused for as long as
            // _proxy stays set.
            return new ProviderServicesProxy(ServiceUri);
        }

        #region IProviderServicesService Members

        public ProviderServicesMessageBase GetProviderServices(ProviderServicesMessageBase message)
        {
            // A null request is not rejected here: an empty ProviderServicesMessage is sent in its
            // place, unlike the tracker calls, which refuse null.
            if (message == null)
            {
                message = new ProviderServicesMessage();
            }
            // The ref parameters need a MessageBase variable; both names point at one object, so
            // result fields set on it during setup or authentication show up on message too.
            MessageBase baseMessage = message;
            _setupMessage(ref baseMessage);
            // When this returns false, _configureProxy has already written an Error result with
            // ResultData "Authentication", and the message is returned unsent.
            if (_configureProxy(ref baseMessage))
            {
                try
                {
                    // On success message is replaced by the deserialized reply.
                    message = ((ProviderServicesProxy)_proxy).GetProviderServices(message);
                }
                catch(Exception e)
                {
                    Log.Exception(this, "GetProviderServices",
                        EventType.Error, "WebService encountered an unexpected exception.",
                        e,
                        ServiceUri, _providerService, _userCredentials);
                    // The assignment above never completed, so the failure is reported on the
                    // request object itself, with ResultData "Invoke" and the exception text.
                    message.Result = MessageResult.OperationFailed;
                    message.ResultData = "Invoke";
                    message.ResultDetails = e.Message;
                }
            }            
            return message;
        }
        #endregion
    }
}
