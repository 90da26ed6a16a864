/*
 * Exposes a remote common entity broker and document data service to client code over SOAP.
 * CommonEntityBrokerProxy is the raw WSE 2 client: each method sends one wrapped, literal document
 * call named after itself to the IntegrationSoap binding, then casts the first element of the
 * Invoke result to a message type. CommonEntityBrokerProxyManager puts ICommonEntityBrokerService
 * and IDocumentDataService in front of it and repeats one pattern for every operation. It rejects
 * a null request with an error reply, calls _setupMessage then _configureProxy, and only on true
 * forwards the request through the proxy in _proxy. Any exception from that forwarded call is
 * logged together with ServiceUri and _providerService, and is reported on the returned message
 * instead of being thrown.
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
    /// The four XmlInclude attributes register the concrete message classes, so the serializer can
    /// emit and accept them where signatures declare only base types such as MessageBase. One proxy
    /// object serves three interfaces, covering both entity and document calls.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="IntegrationSoap", Namespace="http://www.garrirel.com/Integration/")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CommonEntityBrokerMessage))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(IntegrationMessage))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(EntitySynchronizationMessage))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(EntityUpdateMessage))]
    public class CommonEntityBrokerProxy : Microsoft.Web.Services2.WebServicesClientProtocol, ICommonEntityBrokerService, IDocumentDataService, IIntegrationService {
        /// <summary>
        /// The endpoint is stored as the absolute URI string. A relative Uri makes AbsoluteUri
        /// throw InvalidOperationException.
        /// </summary>
        public CommonEntityBrokerProxy(System.Uri uri) {
            base.Url = uri.AbsoluteUri;
        }

        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.garrirel.com/Integration/GetCapabilities", RequestNamespace="http://www.garrirel.com/Integration/", ResponseNamespace="http://www.garrirel.com/Integration/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public MessageBase GetCapabilities(MessageBase message) {
            // Invoke returns the response parts as an object array whose first element is the
            // return value. A reply of an unexpected type fails at the cast with
            // InvalidCastException.
            object[] results = this.Invoke("GetCapabilities", new object[] {
                        message});
            return ((IntegrationMessage)(results[0]));
        }

        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.garrirel.com/Integration/Ping", RequestNamespace="http://www.garrirel.com/Integration/", ResponseNamespace="http://www.garrirel.com/Integration/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public MessageBase Ping(MessageBase message) {
            object[] results = this.Invoke("Ping", new object[] {
                        message});
            return ((IntegrationMessage)(results[0]));
        }

        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.garrirel.com/Integration/GetEntity", RequestNamespace="http://www.garrirel.com/Integration/", ResponseNamespace="http://www.garrirel.com/Integration/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public CommonEntityBrokerMessageBase GetEntity(CommonEntityBrokerMessageBase message) {
            // GetEntity, GetEntityList, Create and Edit all cast their replies to the concrete
            // CommonEntityBrokerMessage rather than to the declared base type.
            object[] results = this.Invoke("GetEntity", new object[] {
                        message});
            return ((CommonEntityBrokerMessage)(results[0]));
        }

        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.garrirel.com/Integration/GetEntityList", RequestNamespace="http://www.garrirel.com/Integration/", ResponseNamespace="http://www.garrirel.com/Integration/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public CommonEntityBrokerMessageBase GetEntityList(CommonEntityBrokerMessageBase message) {
            object[] results = this.Invoke("GetEntityList", new object[] {
                        message});
            return ((CommonEntityBrokerMessage)(results[0]));
        }

        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.garrirel.com/Integration/GetEntities", RequestNamespace="http://www.garrirel.com/Integration/", ResponseNamespace="http://www.garrirel.com/Integration/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public EntitySynchronizationMessageBase GetEntities(EntitySynchronizationMessageBase message) {
            // Unlike the other calls, this result is cast to the base
            // EntitySynchronizationMessageBase, so any subtype the serializer produces is
            // accepted.
            object[] results = this.Invoke("GetEntities", new object[] {
                        message});
            return ((EntitySynchronizationMessageBase)(results[0]));
        }

        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.garrirel.com/Integration/Create", RequestNamespace="http://www.garrirel.com/Integration/", ResponseNamespace="http://www.garrirel.com/Integration/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public CommonEntityBrokerMessageBase Create(CommonEntityBrokerMessageBase message) {
            object[] results = this.Invoke("Create", new object[] {
                        message});
            return ((CommonEntityBrokerMessage)(results[0]));
        }

        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.garrirel.com/Integration/Edit", RequestNamespace="http://www.garrirel.com/Integration/", ResponseNamespace="http://www.garrirel.com/Integration/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public CommonEntityBrokerMessageBase Edit(CommonEntityBrokerMessageBase message) {
            object[] results = this.Invoke("Edit", new object[] {
                        message});
            return ((CommonEntityBrokerMessage)(results[0]));
        }

        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.garrirel.com/Integration/Update", RequestNamespace="http://www.garrirel.com/Integration/", ResponseNamespace="http://www.garrirel.com/Integration/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public EntityUpdateMessageBase Update(EntityUpdateMessageBase message) {
            // The reply must deserialize as EntityUpdateMessage, the type registered by XmlInclude
            // on the class.
            object[] results = this.Invoke("Update", new object[] {
                        message});
            return ((EntityUpdateMessage)(results[0]));
        }

        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.garrirel.com/Integration/GetDocumentData", RequestNamespace="http://www.garrirel.com/Integration/", ResponseNamespace="http://www.garrirel.com/Integration/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public MessageBase GetDocumentData(MessageBase message) {
            // The signature returns MessageBase, but the reply must still be an IntegrationMessage
            // or the cast throws.
            object[] results = this.Invoke("GetDocumentData", new object[] {
                        message});
            return ((IntegrationMessage)(results[0]));
        }
    }

	/// <summary>
	/// Client-Side WebService Proxy for CommonEntityBroker.
	/// </summary>
	public class CommonEntityBrokerProxyManager : WebServiceProxyManager, ICommonEntityBrokerService, IDocumentDataService {

		/// <summary>
		/// Initializes a new instance of the <see cref="CommonEntityBrokerProxyManager"/> class.
		/// </summary>
		/// <param name="providerService">The provider service.</param>
		public CommonEntityBrokerProxyManager(ProviderServiceBase providerService) : base(providerService) { }

		#region WebServiceProxyManager overrides

		/// <summary>
		/// Creates the proxy.
		/// </summary>
		protected override object _createProxy() {
			// Every manager method casts _proxy to CommonEntityBrokerProxy, so the object built
			// here must stay of that type.
			return new CommonEntityBrokerProxy(ServiceUri);
		}

		#endregion

		#region ICommonEntityBrokerService

		/// <summary>
		/// Gets the specified entity.
		/// </summary>
		/// <returns>An <see cref="CommonEntityBrokerMessageBase"/> message containing a Common Entity from the destination system.</returns>
		public CommonEntityBrokerMessageBase GetEntity(CommonEntityBrokerMessageBase message) {
			// A null request is answered locally. A new CommonEntityBrokerMessage comes back with
			// Result Error, ResultData "Null" and the localized NullMessage text, and no setup,
			// configuration or remote call takes place.
			if (message == null) {
				message = new CommonEntityBrokerMessage();
				Log.Warning(this, "GetEntity", EventType.Debug, "Cannot send a null message");
				message.Result = MessageResult.Error;
				message.ResultData = "Null";
				message.ResultDetails = Garrirel.Integration.Framework.Localization.Language.GetLocalizedMessageString("NullMessage");
				return message;
			}

            // _setupMessage and _configureProxy take a MessageBase by ref, so the typed request is
            // first copied into a local of that base type. The call below still sends message
            // itself.
            MessageBase m = message;
			_setupMessage(ref m);
			// _setupMessage always runs before _configureProxy. If _configureProxy returns false,
			// nothing is sent, and the request is returned without an error being set here.
			if (_configureProxy(ref m)) {
				try {
					message = ((CommonEntityBrokerProxy) _proxy).GetEntity(message);
				}
				catch (System.Exception x) {
					Log.Exception(this, "GetEntity", EventType.Error, "WebService encountered an unexpected exception.",
                        x, ServiceUri, _providerService);
					// Because the proxy call threw before its result was assigned, message is
					// still the caller's request. The error fields are set on that same object,
					// and ResultData "Invoke" distinguishes a failed call from the "Null" guard.
					message.Result = MessageResult.Error;
					message.ResultData = "Invoke";
					message.ResultDetails = x.Message;
				}
			}
			return message;
		}

		/// <summary>
		/// Gets a list of entities across multiple types from an object service.
		/// </summary>
		/// <param name="message"><b>EntitySynchronization</b> message containing a list of source and target entity IDs and a list of entity types.</param>
		/// <returns>An <see cref="EntitySynchronizationMessageBase"/> message containing a list of Common Entities of matching the request.</returns>
		public EntitySynchronizationMessageBase GetEntities(EntitySynchronizationMessageBase message) {
			// The null reply here is an EntitySynchronizationMessage, matching the declared return
			// type. Apart from that, the guard, setup order and error handling match GetEntity.
			if (message == null) {
				message = new EntitySynchronizationMessage();
				Log.Warning(this, "GetEntities", EventType.Debug, "Cannot send a null message");
				message.Result = MessageResult.Error;
				message.ResultData = "Null";
				message.ResultDetails = Garrirel.Integration.Framework.Localization.Language.GetLocalizedMessageString("NullMessage");
				return message;
			}

            MessageBase m = message;
			_setupMessage(ref m);
			if (_configureProxy(ref m)) {
				try {
					// A transport fault or a failed reply cast inside the proxy lands in the catch
					// below; neither propagates to the caller.
					message = ((CommonEntityBrokerProxy) _proxy).GetEntities(message);
				}
				catch (System.Exception x) {
					Log.Exception(this, "GetEntities", EventType.Error, "WebService encountered an unexpected exception.",
                        x, ServiceUri, _providerService);
					message.Result = MessageResult.Error;
					message.ResultData = "Invoke";
					message.ResultDetails = x.Message;
				}
			}
			return message;
		}

		/// <summary>
		/// Gets the standard Entity.common list.
		/// </summary>
		/// <param name="message">A <see cref="CommonEntityBrokerMessageBase.EntityType"/> determines what sort of list to return.</param>
		/// <returns>An <see cref="CommonEntityBrokerMessageBase"/> message containing an entity.common from the destination system.</returns>
		public CommonEntityBrokerMessageBase GetEntityList(CommonEntityBrokerMessageBase message) {
			// The null reply is a CommonEntityBrokerMessage, built the same way as in GetEntity.
			if (message == null) {
				message = new CommonEntityBrokerMessage();
				Log.Warning(this, "GetEntityList", EventType.Debug, "Cannot send a null message");
				message.Result = MessageResult.Error;
				message.ResultData = "Null";
				message.ResultDetails = Garrirel.Integration.Framework.Localization.Language.GetLocalizedMessageString("NullMessage");
				return message;
			}

            MessageBase m = message;
			_setupMessage(ref m);
			// The setup and configuration steps run in the same order as in GetEntity, and a false
			// result from _configureProxy skips the remote call.
			if (_configureProxy(ref m)) {
				try {
					message = ((CommonEntityBrokerProxy) _proxy).GetEntityList(message);
				}
				catch (System.Exception x) {
					Log.Exception(this, string.Empty, EventType.Error, "WebService encountered an unexpected exception.",
                        x, ServiceUri, _providerService);
					// The caller's request object is returned with the error fields set, exactly
					// as in the other operations.
					message.Result = MessageResult.Error;
					message.ResultData = "Invoke";
					message.ResultDetails = x.Message;
				}
			}
			return message;
		}

		/// <summary>
		/// Creates the entity.common.
		/// </summary>
		/// <returns>An <see cref="CommonEntityBrokerMessageBase"/> message containing an entity.</returns>
		public CommonEntityBrokerMessageBase Create(CommonEntityBrokerMessageBase message) {
			// Create follows the same guard, setup and error path as GetEntity; only the remote
			// operation name differs.
			if (message == null) {
				message = new CommonEntityBrokerMessage();
				Log.Warning(this, "Create", EventType.Debug, "Cannot send a null message");
				message.Result = MessageResult.Error;
				message.ResultData = "Null";
				message.ResultDetails = Garrirel.Integration.Framework.Localization.Language.GetLocalizedMessageString("NullMessage");
				return message;
			}

            MessageBase m = message;
			_setupMessage(ref m);
			if (_configureProxy(ref m)) {
				try {
					// On success, message is replaced by the server's reply, so the caller
					// receives a new object rather than its request.
					message = ((CommonEntityBrokerProxy) _proxy).Create(message);
				}
				catch (System.Exception x) {
					Log.Exception(this, "Create", EventType.Error, "WebService encountered an unexpected exception.",
                        x, ServiceUri, _providerService);
					message.Result = MessageResult.Error;
					message.ResultData = "Invoke";
					message.ResultDetails = x.Message;
				}
			}
			return message;
		}

		/// <summary>
		/// Edits the entity.common.
		/// </summary>
		/// <returns>A <see cref="CommonEntityBrokerMessageBase"/> message containing an entity.</returns>
		public CommonEntityBrokerMessageBase Edit(CommonEntityBrokerMessageBase message) {
			// Edit repeats the GetEntity pattern unchanged apart from the remote operation.
			if (message == null) {
				message = new CommonEntityBrokerMessage();
				Log.Warning(this, "Edit", EventType.Debug, "Cannot send a null message");
				message.Result = MessageResult.Error;
				message.ResultData = "Null";
				message.ResultDetails = Garrirel.Integration.Framework.Localization.Language.GetLocalizedMessageString("NullMessage");
				return message;
			}

            MessageBase m = message;
			_setupMessage(ref m);
			if (_configureProxy(ref m)) {
				try {
					// A successful reply replaces the request reference; after a failure the
					// request itself carries the error.
					message = ((CommonEntityBrokerProxy) _proxy).Edit(message);
				}
				catch (System.Exception x) {
					Log.Exception(this, "Edit", EventType.Error, "WebService encountered an unexpected exception.",
                        x, ServiceUri, _providerService);
					message.Result = MessageResult.Error;
					message.ResultData = "Invoke";
					message.ResultDetails = x.Message;
				}
			}
			return message;
		}

		/// <summary>
		/// Updates the entities.
		/// </summary>
		/// <param name="message">An EntityUpdateMessage containing entity.common to update.</param>
		/// <returns>A <see cref="EntityUpdateMessageBase"/> message containing an entity.</returns>
		public EntityUpdateMessageBase Update(EntityUpdateMessageBase message) {
			// Update checks for null in the same way, but its null reply is an
			// EntityUpdateMessage, matching the EntityUpdateMessageBase return type.
			if (message == null) {
				message = new EntityUpdateMessage();
				Log.Warning(this, "Update", EventType.Debug, "Cannot send a null message");
				message.Result = MessageResult.Error;
				message.ResultData = "Null";
				message.ResultDetails = Garrirel.Integration.Framework.Localization.Language.GetLocalizedMessageString("NullMessage");
				return message;
			}

            MessageBase m = message;
			_setupMessage(ref m);
			// The proxy is reached only when _configureProxy returns true after _setupMessage has
			// run on the request.
			if (_configureProxy(ref m)) {
				try {
					message = ((CommonEntityBrokerProxy)_proxy).Update(message);
				}
				catch (System.Exception x) {
					Log.Exception(this, "Update", EventType.Error, "WebService encountered an unexpected exception.",
                        x, ServiceUri, _providerService);
					// ResultDetails takes the exception's Message text, and the full exception
					// goes to the log above.
					message.Result = MessageResult.Error;
					message.ResultData = "Invoke";
					message.ResultDetails = x.Message;
				}
			}
			return message;
		}

        #endregion

        #region IDocumentDataService

        /// <summary>
        /// Gets the document data.
        /// </summary>
        public MessageBase GetDocumentData(MessageBase message) {
            // Because the return type is MessageBase, the null reply built here can be an
            // EntityUpdateMessage. It carries the same Error, "Null" and localized NullMessage
            // fields as the other guards.
            if (message == null) {
                message = new EntityUpdateMessage();
                Log.Warning(this, "GetDocumentData", EventType.Debug, "Cannot send a null message");
                message.Result = MessageResult.Error;
                message.ResultData = "Null";
                message.ResultDetails = Garrirel.Integration.Framework.Localization.Language.GetLocalizedMessageString("NullMessage");
                return message;
            }

            MessageBase m = message;
            _setupMessage(ref m);
            // The setup order and the false-means-skip rule for _configureProxy match every other
            // operation in this class.
            if (_configureProxy(ref m)) {
                try {
                    // Any exception raised here, including one from the reply cast inside the
                    // proxy, is caught below and written onto the request.
                    message = (_proxy as CommonEntityBrokerProxy).GetDocumentData(message);
                }
                catch (System.Exception x) {
                    Log.Exception(this, "GetDocumentData", EventType.Error, "WebService encountered an unexpected exception.",
                        x, ServiceUri, _providerService);
                    // The request object receives Result Error and ResultData "Invoke", and is
                    // then returned to the caller.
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
