/*
 * Client side of the tracker SOAP calls for reading tasks and templates and for creating, editing
 * and inserting tasks. TrackerProxy maps each operation to one Invoke of the same name and casts
 * the first returned value to TrackerMessage, or to IntegrationMessage for GetCapabilities and
 * Ping. TrackerProxyManager exposes the five tracker operations, and each follows the same order.
 * A null message is rejected with an OperationFailed result and nothing goes over the network.
 * Otherwise it runs _setupMessage, lets _configureProxy create the proxy on first use and attach
 * credentials, and then calls the proxy inside a try block. Authentication failures and exceptions
 * from the remote call are reported through Result, ResultData and ResultDetails on the returned
 * message.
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
using Localization = Garrirel.Integration.Framework.Localization;

namespace Garrirel.Integration.Client.WebServices
{
    using System.Diagnostics;

    /// <summary>
    /// XmlInclude registers TrackerMessage and IntegrationMessage so the XML serializer can handle
    /// them where the method signatures name only base message types.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="IntegrationSoap", Namespace="http://www.garrirel.com/Integration/")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Garrirel.Integration.Common.Messages.TrackerMessage))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Garrirel.Integration.Common.Messages.IntegrationMessage))]
    public class TrackerProxy : Microsoft.Web.Services2.WebServicesClientProtocol, ITrackerService, IIntegrationService
    {
        public TrackerProxy(Uri uri)
        {
            // The Url comes from the absolute form of the Uri; a relative Uri throws here.
            Url = uri.AbsoluteUri;
        }

        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.garrirel.com/Integration/GetCapabilities", RequestNamespace="http://www.garrirel.com/Integration/", ResponseNamespace="http://www.garrirel.com/Integration/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public MessageBase GetCapabilities(MessageBase message)
        {
            // GetCapabilities and Ping also appear on the provider-services and
            // system-configuration proxies; their replies must deserialize to IntegrationMessage
            // or the cast throws.
            return ((IntegrationMessage)(this.Invoke("GetCapabilities", new object[] {
                        message})[0]));
        }

        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.garrirel.com/Integration/Ping", RequestNamespace="http://www.garrirel.com/Integration/", ResponseNamespace="http://www.garrirel.com/Integration/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public MessageBase Ping(MessageBase message)
        {
            return ((IntegrationMessage)(this.Invoke("Ping", new object[] {
                        message})[0]));
        }

        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.garrirel.com/Integration/GetTasks", RequestNamespace="http://www.garrirel.com/Integration/", ResponseNamespace="http://www.garrirel.com/Integration/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public TrackerMessageBase GetTasks(TrackerMessageBase message)
        {
            // The name passed to Invoke must match the SOAP method this attribute describes,
            // because Invoke looks up the call's metadata by that name on this class.
            return ((TrackerMessage)(this.Invoke("GetTasks", new object[] {
                        message})[0]));
        }

        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.garrirel.com/Integration/GetTemplates", RequestNamespace="http://www.garrirel.com/Integration/", ResponseNamespace="http://www.garrirel.com/Integration/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public TrackerMessageBase GetTemplates(TrackerMessageBase message)
        {
            // Index 0 is the return value; a reply of any type other than TrackerMessage makes the
            // cast throw InvalidCastException.
            return ((TrackerMessage)(this.Invoke("GetTemplates", new object[] {
                        message})[0]));
        }

        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.garrirel.com/Integration/CreateTask", RequestNamespace="http://www.garrirel.com/Integration/", ResponseNamespace="http://www.garrirel.com/Integration/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public TrackerMessageBase CreateTask(TrackerMessageBase message)
        {
            return ((TrackerMessage)(this.Invoke("CreateTask", new object[] {
                        message})[0]));
        }

        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.garrirel.com/Integration/EditTask", RequestNamespace="http://www.garrirel.com/Integration/", ResponseNamespace="http://www.garrirel.com/Integration/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]        
        public TrackerMessageBase EditTask(TrackerMessageBase message)
        {
            // Same request and reply shape as CreateTask, but sent under its own SOAP action.
            return ((TrackerMessage)(this.Invoke("EditTask", new object[] {
                        message })[0]));
        }

        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.garrirel.com/Integration/InsertTask", RequestNamespace="http://www.garrirel.com/Integration/", ResponseNamespace="http://www.garrirel.com/Integration/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public TrackerMessageBase InsertTask(TrackerMessageBase message)
        {
            return ((TrackerMessage)(this.Invoke("InsertTask", new object[] {
                        message})[0]));
        }
    }

    /// <summary>
    /// Adds null checks, authentication and error capture around TrackerProxy, and reuses the proxy
    /// and credential handling of WebServiceProxyManager.
    /// </summary>
    public class TrackerProxyManager : WebServiceProxyManager, ITrackerService
    {
        public TrackerProxyManager(ProviderServiceBase providerService) : base (providerService)
        {        
        }

        protected override object _createProxy()
        {
            // Only reached while _proxy is null, so the tracker proxy is built once and reused for
            // later calls.
            return new TrackerProxy(ServiceUri);
        }

        #region ITrackerService Members        
        public TrackerMessageBase GetTasks(TrackerMessageBase message)
        {
            // Unlike the provider-services and configuration managers, this manager never sends a
            // null request: a fresh TrackerMessage is returned marked OperationFailed, with
            // ResultData "Null" and a localized text.
            if (message == null)
            {
                message = new TrackerMessage();
                // The warning names the operation, so the log shows which call received the null
                // message.
                Log.Warning(this, 
                    "GetTasks", 
                    EventType.ServiceProvider, 
                    "Cannot send a null message");
                message.Result = MessageResult.OperationFailed;
                message.ResultData = "Null";
                message.ResultDetails = Localization.Language.GetLocalizedMessageString("NullMessage");
                return message;
            }            
            // Widened to MessageBase only for the ref parameters; both variables refer to one
            // object, so results written by _configureProxy reach the caller through message.
            MessageBase baseMessage = message;
            _setupMessage(ref baseMessage);
            // When this returns false, no SOAP request is made and message is returned with the
            // authentication error already set.
            if (_configureProxy(ref baseMessage))
            {
                try
                {
                    // Success replaces message with the service's reply.
                    message = ((TrackerProxy)_proxy).GetTasks(message);
                }
                catch(Exception e)
                {
                    Log.Exception(this, "GetTasks",
                        EventType.Error, "Service encountered an unexpected exception.",
                        e,
                        ServiceUri, _providerService, _userCredentials);
                    // The assignment above did not complete, so the caller's request object
                    // carries the failure back.
                    message.Result = MessageResult.OperationFailed;
                    message.ResultData = "Invoke";
                    message.ResultDetails = e.Message;
                }
            }            
            return message;
        }

        public TrackerMessageBase GetTemplates(TrackerMessageBase message)
        {
            // Rejects null the same way as GetTasks, with "GetTemplates" in the warning.
            if (message == null)
            {
                message = new TrackerMessage();
                Log.Warning(this, 
                    "GetTemplates", 
                    EventType.ServiceProvider, 
                    "Cannot send a null message");
                message.Result = MessageResult.OperationFailed;
                message.ResultData = "Null";
                message.ResultDetails = Localization.Language.GetLocalizedMessageString("NullMessage");
                return message;
            }            
            MessageBase baseMessage = message;
            _setupMessage(ref baseMessage);
            // _configureProxy creates the proxy and fetches capabilities on the first call made
            // through this manager, whichever tracker method that call is.
            if (_configureProxy(ref baseMessage))
            {
                try
                {
                    message = ((TrackerProxy)_proxy).GetTemplates(message);
                }
                catch(Exception e)
                {
                    Log.Exception(this, "GetTemplates",
                        EventType.Error, "Service encountered an unexpected exception.",
                        e,
                        ServiceUri, _providerService, _userCredentials);
                    // ResultData "Invoke" marks a failed remote call, as opposed to "Null" from
                    // the guard or "Authentication" from _configureProxy.
                    message.Result = MessageResult.OperationFailed;
                    message.ResultData = "Invoke";
                    message.ResultDetails = e.Message;
                }
            }            
            return message;
        }

        public TrackerMessageBase CreateTask(TrackerMessageBase message)
        {
            // No remote call is attempted for a null create request.
            if (message == null)
            {
                message = new TrackerMessage();
                Log.Warning(this, 
                    "CreateTask", 
                    EventType.ServiceProvider, 
                    "Cannot send a null message");
                message.Result = MessageResult.OperationFailed;
                message.ResultData = "Null";
                message.ResultDetails = Localization.Language.GetLocalizedMessageString("NullMessage");
                return message;
            }            
            MessageBase baseMessage = message;
            _setupMessage(ref baseMessage);
            // Credentials are attached again on every call, so a change of UserCredentials between
            // calls takes effect here.
            if (_configureProxy(ref baseMessage))
            {
                try
                {
                    message = ((TrackerProxy)_proxy).CreateTask(message);
                }
                catch(Exception e)
                {
                    // The exception is logged with the service address, provider service and
                    // credentials, then folded into the returned message instead of being
                    // rethrown.
                    Log.Exception(this, "CreateTask",
                        EventType.Error, "Service encountered an unexpected exception.",
                        e,
                        ServiceUri, _providerService, _userCredentials);
                    message.Result = MessageResult.OperationFailed;
                    message.ResultData = "Invoke";
                    message.ResultDetails = e.Message;
                }
            }            
            return message;
        }

        public TrackerMessageBase EditTask(TrackerMessageBase message)
        {
            if (message == null)
            {
                // The failure is set on a new TrackerMessage, which is returned at once, so
                // EditTask never reaches the service.
                message = new TrackerMessage();
                Log.Warning(this, 
                    "EditTask", 
                    EventType.ServiceProvider, 
                    "Cannot send a null message");
                message.Result = MessageResult.OperationFailed;
                message.ResultData = "Null";
                message.ResultDetails = Localization.Language.GetLocalizedMessageString("NullMessage");
                return message;
            }            
            MessageBase baseMessage = message;
            _setupMessage(ref baseMessage);
            if (_configureProxy(ref baseMessage))
            {
                try
                {
                    // A reply of any type other than TrackerMessage makes the proxy's cast throw,
                    // and the catch below handles it.
                    message = ((TrackerProxy)_proxy).EditTask(message);
                }
                catch(Exception e)
                {
                    Log.Exception(this, "EditTask",
                        EventType.Error, "Service encountered an unexpected exception.",
                        e,
                        ServiceUri, _providerService, _userCredentials);
                    message.Result = MessageResult.OperationFailed;
                    message.ResultData = "Invoke";
                    message.ResultDetails = e.Message;
                }
            }            
            return message;
        }

        public TrackerMessageBase InsertTask(TrackerMessageBase message)
        {
            if (message == null)
            {
                // A null insert request gets the same immediate "Null" failure as the other
                // tracker operations.
                message = new TrackerMessage();
                Log.Warning(this, 
                    "InsertTask", 
                    EventType.ServiceProvider, 
                    "Cannot send a null message");
                message.Result = MessageResult.OperationFailed;
                message.ResultData = "Null";
                message.ResultDetails = Localization.Language.GetLocalizedMessageString("NullMessage");
                return message;
            }            
            MessageBase baseMessage = message;
            _setupMessage(ref baseMessage);
            if (_configureProxy(ref baseMessage))
            {
                try
                {
                    // InsertTask has its own SOAP action, distinct from CreateTask, and goes
                    // through the same guard and error path.
                    message = ((TrackerProxy)_proxy).InsertTask(message);
                }
                catch(Exception e)
                {
                    Log.Exception(this, "InsertTask",
                        EventType.Error, "Service encountered an unexpected exception.",
                        e,
                        ServiceUri, _providerService, _userCredentials);
                    // Only exceptions from the proxy call reach this point; authentication
                    // failures return earlier through _configureProxy.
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
