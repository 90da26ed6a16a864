/*
 * Client side of the system-configuration SOAP calls for reading and writing settings.
 * SystemConfigurationProxy sends each request through the WSE 2 Invoke and casts the first
 * returned value to SystemConfigurationMessage, or to IntegrationMessage for the shared
 * GetCapabilities and Ping. SystemConfigurationProxyManager guards both settings calls in the same
 * order. It replaces a null message with a default one and runs _setupMessage. It then lets
 * _configureProxy build the proxy on first use and attach credentials, and calls the service only
 * when that returns true. An exception from the remote call is logged and turned into an
 * OperationFailed result on the request object, so callers read success or failure from the
 * returned message.
 */
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Serialization;
using Microsoft.Web.Services2;
using Microsoft.Web.Services2.Security.Tokens;
using Garrirel.Integration.Common.Messages;
using Garrirel.Integration.Framework;
using Garrirel.Integration.Framework.Base.Messages;
using Garrirel.Integration.Framework.Interfaces;
using System;
using Garrirel.Integration.Framework.Interfaces.Services;
using Garrirel.Integration.Framework.Base;

namespace Garrirel.Integration.Client.WebServices
{
    using System.Diagnostics;

    /// <summary>
    /// The binding name and namespace match the other proxies in this namespace; XmlInclude lists
    /// the concrete message types the serializer must accept where only base types are declared.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="IntegrationSoap", Namespace="http://www.garrirel.com/Integration/")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Garrirel.Integration.Common.Messages.SystemConfigurationMessage))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Garrirel.Integration.Common.Messages.IntegrationMessage))]
    public class SystemConfigurationProxy : Microsoft.Web.Services2.WebServicesClientProtocol, ISystemConfigurationService, IIntegrationService
    {
        public SystemConfigurationProxy(Uri uri)
        {
            // A relative Uri makes AbsoluteUri throw, so only an absolute service address can be
            // used.
            Url = uri.AbsoluteUri;
        }

        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.garrirel.com/Integration/GetCapabilities", RequestNamespace="http://www.garrirel.com/Integration/", ResponseNamespace="http://www.garrirel.com/Integration/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public MessageBase GetCapabilities(MessageBase message)
        {
            return ((IntegrationMessage)(this.Invoke("GetCapabilities", new object[] {
                        message})[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.garrirel.com/Integration/Ping", RequestNamespace="http://www.garrirel.com/Integration/", ResponseNamespace="http://www.garrirel.com/Integration/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public MessageBase Ping(MessageBase message)
        {
            return ((IntegrationMessage)(this.Invoke("Ping", new object[] {
                        message})[0]));
        }

        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.garrirel.com/Integration/GetSystemConfigurationSettings", RequestNamespace="http://www.garrirel.com/Integration/", ResponseNamespace="http://www.garrirel.com/Integration/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public SystemConfigurationMessageBase GetSystemConfigurationSettings(SystemConfigurationMessageBase message)
        {
            // Element 0 of Invoke's result is the return value; the cast requires a
            // SystemConfigurationMessage and throws InvalidCastException on any other type.
            return ((SystemConfigurationMessage)(this.Invoke("GetSystemConfigurationSettings", new object[] {
                        message})[0]));
        }

        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.garrirel.com/Integration/SetSystemConfigurationSettings", RequestNamespace="http://www.garrirel.com/Integration/", ResponseNamespace="http://www.garrirel.com/Integration/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public SystemConfigurationMessageBase SetSystemConfigurationSettings(SystemConfigurationMessageBase message)
        {
            // The set call uses the same round trip as the get call: the service's reply, not the
            // object that was sent, becomes the return value.
            return ((SystemConfigurationMessage)(this.Invoke("SetSystemConfigurationSettings", new object[] {
                        message})[0]));
        }
    }

    public class SystemConfigurationProxyManager : WebServiceProxyManager, ISystemConfigurationService
    {
        public SystemConfigurationProxyManager(ProviderServiceBase providerService) : base (providerService)
        {
        }

        protected override object _createProxy()
        {
            // Called from _configureProxy while _proxy is null, using the ServiceUri held by the
            // base class.
            return new SystemConfigurationProxy(ServiceUri);
        }

        #region ISystemConfigurationService Members       
        public SystemConfigurationMessageBase GetSystemConfigurationSettings(SystemConfigurationMessageBase message)
        {
            // A null request is not rejected: an empty SystemConfigurationMessage is sent in its
            // place.
            if (message == null)
            {
                message = new SystemConfigurationMessage();
            }
            // The ref parameters need a MessageBase variable; since both variables refer to one
            // object, result fields written during setup or authentication are visible through
            // message.
            MessageBase baseMessage = message;
            _setupMessage(ref baseMessage);
            // A false return means authentication did not succeed; message then already carries an
            // Error result with ResultData "Authentication", and no request is sent.
            if (_configureProxy(ref baseMessage))
            {
                try
                {
                    message = ((SystemConfigurationProxy)_proxy).GetSystemConfigurationSettings(message);
                }
                catch(Exception e)
                {
                    // The log entry records the service address, provider service and credentials
                    // for tracing the failed call.
                    Log.Exception(this, "GetSystemConfigurationSettings",
                        EventType.Error, "WebService encountered an unexpected exception.",
                        e,
                        ServiceUri, _providerService, _userCredentials);
                    // The assignment above never completed, so these fields land on the caller's
                    // request object, or on the default created above.
                    message.Result = MessageResult.OperationFailed;
                    message.ResultData = "Invoke";
                    message.ResultDetails = e.Message;
                }
            }            
            return message;
        }
        public SystemConfigurationMessageBase SetSystemConfigurationSettings(SystemConfigurationMessageBase message)
        {
            if (message == null)
            {
                // When message is null, the service receives a default-constructed settings
                // message rather than an error.
                message = new SystemConfigurationMessage();
            }
            MessageBase baseMessage = message;
            _setupMessage(ref baseMessage);
            if (_configureProxy(ref baseMessage))
            {
                try
                {
                    // On success the service's reply replaces message.
                    message = ((SystemConfigurationProxy)_proxy).SetSystemConfigurationSettings(message);
                }
                catch(Exception e)
                {
                    Log.Exception(this, "SetSystemConfigurationSettings",
                        EventType.Error, "WebService encountered an unexpected exception.",
                        e,
                        ServiceUri, _providerService, _userCredentials);
                    // ResultData "Invoke" separates a failed remote call from the "Authentication"
                    // failures that _configureProxy sets.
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
