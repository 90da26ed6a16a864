/*
 * Gives client code a SOAP route to a remote accounts data service. AccountsDataProxy is the raw
 * WSE 2 client: each method sends one wrapped, literal document call to the IntegrationSoap
 * binding and casts the first result. AccountsDataProxyManager puts IAccountsDataService in front
 * of it. It turns a null request into an error reply, then calls _setupMessage and _configureProxy
 * on the request. Only when _configureProxy returns true does it forward the request through the
 * proxy held in _proxy, which _createProxy builds from ServiceUri. Exceptions from that call are
 * caught, logged and written onto the returned message rather than thrown.
 */
namespace Garrirel.Integration.Client.WebServices {
    using Garrirel.Integration.Framework.Interfaces.Services;
    using System.Xml.Serialization;
    using System.Web.Services.Protocols;
    using System.Web.Services;
    using System.Diagnostics;
    using Garrirel.Integration.Common.Messages;
    using Garrirel.Integration.Framework.Base;
    using Garrirel.Integration.Framework.Base.Messages;
    using Garrirel.Integration.Framework;
    
    
    /// <summary>
    /// The XmlInclude attributes let the serializer write and read the concrete AccountsDataMessage
    /// and IntegrationMessage types where the method signatures name only MessageBase or
    /// AccountsDataMessageBase.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="IntegrationSoap", Namespace="http://www.garrirel.com/Integration/")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AccountsDataMessage))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(IntegrationMessage))]
    public class AccountsDataProxy : Microsoft.Web.Services2.WebServicesClientProtocol, IAccountsDataService, IIntegrationService {
        /// <summary>
        /// The endpoint is stored as the absolute URI string. A relative Uri makes AbsoluteUri
        /// throw InvalidOperationException, so callers must pass an absolute address.
        /// </summary>
        public AccountsDataProxy(System.Uri uri) {
            base.Url = uri.AbsoluteUri;
        }

        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.garrirel.com/Integration/GetCapabilities", RequestNamespace="http://www.garrirel.com/Integration/", ResponseNamespace="http://www.garrirel.com/Integration/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public MessageBase GetCapabilities(MessageBase message) {
            // Invoke returns the response parts as an object array whose first item is the return
            // value. A reply that is not an IntegrationMessage fails here with
            // InvalidCastException.
            return (IntegrationMessage)this.Invoke("GetCapabilities", new object[] {
                        message})[0];
        }
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.garrirel.com/Integration/Ping", RequestNamespace="http://www.garrirel.com/Integration/", ResponseNamespace="http://www.garrirel.com/Integration/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public MessageBase Ping(MessageBase message) {
            return (IntegrationMessage)this.Invoke("Ping", new object[] {
                        message})[0];
        }
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.garrirel.com/Integration/GetAccountsData", RequestNamespace="http://www.garrirel.com/Integration/", ResponseNamespace="http://www.garrirel.com/Integration/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public AccountsDataMessageBase GetAccountsData(AccountsDataMessageBase message) {
            return (AccountsDataMessage)this.Invoke("GetAccountsData", new object[] {
                        message})[0];
        }
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.garrirel.com/Integration/GetAccountingPeriods", RequestNamespace="http://www.garrirel.com/Integration/", ResponseNamespace="http://www.garrirel.com/Integration/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public AccountsDataMessageBase GetAccountingPeriods(AccountsDataMessageBase message) {
            return (AccountsDataMessage)this.Invoke("GetAccountingPeriods", new object[] {
                        message})[0];
        }
    }

    /// <summary>
    /// Client-Side WebService Proxy for accounts data services.
    /// </summary>
    public class AccountsDataProxyManager : WebServiceProxyManager, IAccountsDataService {

        /// <summary>
        /// Initializes a new instance of the <see cref="AccountsDataProxyManager"/> class.
        /// </summary>
        /// <param name="providerService">The provider service.</param>
        public AccountsDataProxyManager(ProviderServiceBase providerService) : base(providerService) { }

        #region WebServiceProxyManager overrides

        /// <summary>
        /// Creates the proxy.
        /// </summary>
        protected override object _createProxy() {
            // The service methods below cast _proxy back to AccountsDataProxy, so the object built
            // here must stay of that type.
            return new AccountsDataProxy(ServiceUri);
        }

        #endregion

        #region IAccountsDataService

        /// <summary>
        /// Gets accounts data.
        /// </summary>
        public AccountsDataMessageBase GetAccountsData(AccountsDataMessageBase message) {
            // A null request never reaches the network. A fresh AccountsDataMessage carries Result
            // Error, ResultData "Null" and the localized NullMessage text back to the caller, and
            // the debug warning is the only trace.
            if (message == null) {
                message = new AccountsDataMessage();
                Log.Warning(this, "GetAccountsData", EventType.Debug, "Cannot send a null message");
                message.Result = MessageResult.Error;
                message.ResultData = "Null";
                message.ResultDetails = Garrirel.Integration.Framework.Localization.Language.GetLocalizedMessageString("NullMessage");
                return message;
            }

            MessageBase m = message;
            _setupMessage(ref m);
            // _setupMessage runs first, then _configureProxy. When _configureProxy returns false
            // no call is made and the request object is returned as it stands, without an error
            // being set here.
            if (_configureProxy(ref m)) {
                try {
                    message = ((AccountsDataProxy)_proxy).GetAccountsData(message);
                }
                catch (System.Exception x) {
                    Log.Exception(this, "GetAccountsData", EventType.Error, "WebService encountered an unexpected exception.",
                        x, ServiceUri, _providerService);
                    // The assignment in the try never completed, so message still refers to the
                    // caller's request, and the error is written onto that object. ResultData
                    // "Invoke" marks a failed call, as against the "Null" case above.
                    message.Result = MessageResult.Error;
                    message.ResultData = "Invoke";
                    message.ResultDetails = x.Message;
                }
            }
            return message;
        }

        /// <summary>
        /// Gets the accounting periods.
        /// </summary>
        public AccountsDataMessageBase GetAccountingPeriods(AccountsDataMessageBase message) {
            // Uses the same null guard, setup order and error reporting as GetAccountsData; only
            // the remote operation differs.
            if (message == null) {
                message = new AccountsDataMessage();
                Log.Warning(this, "GetAccountingPeriods", EventType.Debug, "Cannot send a null message");
                message.Result = MessageResult.Error;
                message.ResultData = "Null";
                message.ResultDetails = Garrirel.Integration.Framework.Localization.Language.GetLocalizedMessageString("NullMessage");
                return message;
            }

            MessageBase m = message;
            _setupMessage(ref m);
            if (_configureProxy(ref m)) {
                try {
                    message = ((AccountsDataProxy)_proxy).GetAccountingPeriods(message);
                }
                catch (System.Exception x) {
                    Log.Exception(this, "GetAccountingPeriods", EventType.Error, "WebService encountered an unexpected exception.",
                        x, ServiceUri, _providerService);
                    message.Result = MessageResult.Error;
                    message.ResultData = "Invoke";
                    message.ResultDetails = x.Message;
                }
            }
            return message;
        }

        #endregion

    }


}
