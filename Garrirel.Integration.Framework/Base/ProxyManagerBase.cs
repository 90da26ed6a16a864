/*
 * Wraps one provider service behind a service proxy: subclasses create and configure the proxy,
 * while this base prepares outgoing messages, tracks which user the proxy was set up for, and
 * reads authentication capabilities from the service's reply. A call such as Ping first stamps the
 * message with _setupMessage, then hands it to _configureProxy, then invokes the proxy. Failures
 * are logged and come back as a Failure message rather than as exceptions. CheckUserContext clears
 * the proxy whenever the current user changes.
 */
using System;

using System.Windows.Forms;

using Garrirel.Integration.Framework.Base;
using Garrirel.Integration.Framework.Base.Messages;
using Garrirel.Integration.Framework.Functions;
using Garrirel.Integration.Framework.Interfaces;

namespace Garrirel.Integration.Framework.Base
{
    /// <summary>
    /// Proxy manager base
    /// </summary>
    public abstract class ProxyManagerBase : IProxyManager, Garrirel.Integration.Framework.Interfaces.Services.IIntegrationService, IDisposable
    {
        /// <summary>
        /// Source of the current user; IntegrationManagerBase.SetUserContextProvider pushes its
        /// provider into every cached proxy manager through the UserContextProvider property.
        /// </summary>
        protected IUserContextProvider _userContextProvider;
        /// <summary>
        /// User the proxy was last set up for; CheckUserContext compares its Username with the
        /// provider's current user.
        /// </summary>
        protected IUserContext _currentUserContext;
        /// <summary>
        /// These three flags stay false until GetCapabilities succeeds, and keep their last values
        /// when it fails.
        /// </summary>
        protected bool _noAuthentication;
        protected bool _applicationAuthentication;
        protected bool _windowsIntegratedAuthentication;
        protected ProviderServiceBase _providerService;
        /// <summary>
        /// Service proxy built by subclasses; it is cast to IIntegrationService for GetCapabilities
        /// and Ping, and Can tests it for null.
        /// </summary>
        protected object _proxy;
        /// <summary>
        /// Capabilities message read by Can; this base class never assigns it, so Can reports false
        /// for every capability until a subclass sets it.
        /// </summary>
        protected MessageBase _serviceCapabilities;
        public abstract UserTokenBase UserCredentials { get; set; }

        protected ProxyManagerBase(ProviderServiceBase providerService)
        {
            _providerService = providerService;
            // Registers each new proxy manager with DisposableObjects, as IntegrationManagerBase
            // does with its settings file.
            DisposableObjects.Add(this);
        }

        public bool NoAuthentication
        {
            get { return _noAuthentication; }
        }

        public bool ApplicationAuthentication
        {
            get { return _applicationAuthentication; }
        }

        public bool WindowsIntegratedAuthentication
        {
            get { return _windowsIntegratedAuthentication; }
        }

        /// <summary>
        /// Set user context provider
        /// </summary>
        public IUserContextProvider UserContextProvider
        {
            get
            {
                return _userContextProvider;
            }
            set
            {
                _userContextProvider = value;
            }
        }

        /// <summary>
        /// Get provider service metadata
        /// </summary>
        public ProviderServiceBase ProviderService
        {
            get
            {
                return _providerService;
            }
        }

        /// <summary>
        /// Check user context
        /// </summary>
        public void CheckUserContext()
        {
            IUserContext userContext = null;

            if (UserContextProvider != null)
            {
                userContext = UserContextProvider.CurrentUserContext;
            }

            // Any null side counts as a change, so the proxy is cleared on the first call and on
            // every call while no user is current; cached alice with current bob clears it, cached
            // alice with current alice keeps it.
            if (userContext == null || _currentUserContext == null || userContext.Username != _currentUserContext.Username)
            {
                ClearUserContext();
                _currentUserContext = userContext;
            }
        }

        /// <summary>
        /// Clear user context and proxy
        /// </summary>
        public void ClearUserContext() 
        { 
            _currentUserContext = null; 
            ClearProxy(); 
        }

        /// <summary>
        /// Clean proxy
        /// </summary>
        public abstract void ClearProxy();


        /// <summary>
        /// Prepare message before sending to remote service
        /// </summary>
        /// <param name="message"></param>
        protected virtual void _setupMessage(ref MessageBase message)
		{
            // Result fields are reset so a reused message carries no outcome from an earlier call.
            message.Result = MessageResult.Pending;
            message.ResultData = null;
            message.ResultDetails = null;

            message.ClientTimeStamp = System.DateTime.Now;
            // ServerTimeStamp is reset to DateTime.MinValue, and the client stamp is local time,
            // not UTC.
            message.ServerTimeStamp = System.DateTime.MinValue;
            
            // pass over some always required message parameters
            message.Set("ServiceProviderId", _providerService.InstanceIdentifier);
            message.Set("ClientMachine", System.Environment.MachineName);
            
            //get provider service extended properties
            foreach (string key in ProviderService.Properties.Keys)
            {
                // Provider-specific properties are copied in after the fixed parameters, and
                // Service is written after this loop.
                message[key] = ProviderService.Properties[key];
            }
            
            //set service type for message
            message.Set("Service", ProviderService.Service);
        }

        /// <summary>
        /// Configure service proxy and also push message into it
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        protected abstract bool _configureProxy(ref MessageBase message);

        /// <summary>
        /// Create service proxy
        /// </summary>
        /// <returns></returns>
        protected abstract object _createProxy();

        /// <summary>
        /// Get service capabilities
        /// </summary>
        /// <returns></returns>
        public MessageBase GetCapabilities(MessageBase message)
        {
            try
            {
                // Uses _proxy as it stands, without calling _configureProxy; with a null _proxy
                // the call throws and ends in the catch branch below.
                MessageBase capabilities = ((Garrirel.Integration.Framework.Interfaces.Services.IIntegrationService)_proxy).GetCapabilities(message);

                // patch over error where service has crashed and throws unhandled excpetion
                // backstop, code should still raise exceptions. 
                if (capabilities == null) capabilities = IntegrationManagerBase.Instance.CreateMessage();

                // Each flag is true only when the reply holds the key with a value that parses as
                // boolean true.
                _noAuthentication = _Can("GuestLogon", capabilities);
                _applicationAuthentication = _Can("UserLogon", capabilities);
                _windowsIntegratedAuthentication = _Can("WindowsAuthentication", capabilities);

                return capabilities;
            }
            catch (Exception e)
            {
                Log.Exception(this, "GetCapabilities", EventType.Error, "Could not get capabilities of service", e, ProviderService.Location);

                // The caller's message is returned marked Failure, with ResultData Invoke and the
                // exception text as details.
                message.Result = MessageResult.Failure;
                message.ResultData = "Invoke";
                message.ResultDetails = e.Message;
                return message;
            }
        }

        /// <summary>
        /// Extract capability from message
        /// </summary>
        /// <param name="capability"></param>
        /// <returns></returns>
        protected bool _Can(string capability, MessageBase message)
        {
            // A null message or a missing key yields false without any parsing.
            if (message == null) return false;
            if (message[capability] == null) return false;

            bool returnValue;

            try
            {
                // The value goes through ToString, so both a bool and a string work: true becomes
                // True and parses to true, while yes throws FormatException and yields false.
                returnValue = bool.Parse(message.Get(capability).ToString());
            }
            catch
            {
                returnValue = false;
            }

            return returnValue;
        }

        /// <summary>
        /// Check capability call
        /// </summary>
        /// <param name="capability"></param>
        /// <returns></returns>
        public bool Can(string capability)
        {
            // Without a proxy, a blank message from IntegrationManagerBase.Instance is passed to
            // _configureProxy, and its returned bool is not checked.
            if (this._proxy == null)
            {
                MessageBase message = IntegrationManagerBase.Instance.CreateMessage();
                _configureProxy(ref message);
            }
            return _Can(capability, this._serviceCapabilities);
        }

        #region Common methods
        /// <summary>
        /// Send ping to service
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        public MessageBase Ping(MessageBase message)
        {
            try
            {
                // The message is prepared before _configureProxy, since that call also pushes the
                // message into the proxy.
                _setupMessage(ref message);
                _configureProxy(ref message);

                return ((Garrirel.Integration.Framework.Interfaces.Services.IIntegrationService)_proxy).Ping(message);
            }
            catch (Exception e)
            {
                Log.Exception(this, "Ping", EventType.Error, "Could not ping service", e, ProviderService.Location);

                message.Result = MessageResult.Failure;
                message.ResultData = "Invoke";
                message.ResultDetails = e.Message;
                return message;
            }
        }

        public abstract bool IsLoaded { get; }

        #endregion

        #region IDisposable Members

        public void Dispose()
        {
            // ClearProxy is reached from both Dispose and the finalizer, so subclass
            // implementations must cope with being called more than once.
            ClearProxy();
        }

        ~ProxyManagerBase()
        {
            Dispose();
        }
        #endregion
    }
}
