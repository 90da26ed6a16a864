namespace Garrirel.Integration.Server.WebServices
{
    using System.Web.Services;
    using System.Xml.Serialization;
    using Garrirel.Integration.Common.Messages;
    using Garrirel.Integration.Framework;
    using Garrirel.Integration.Framework.Base.BusinessActions;
    using Garrirel.Integration.Framework.Base.Messages;
    using Garrirel.Integration.Framework.Interfaces.Facades;
    using Garrirel.Integration.Framework.Interfaces.Services;
    using Garrirel.Integration.Framework.Localization;
    using Garrirel.Integration.Server;

    /// <summary>
    /// Provides base functionality to provide entity broker messages to the implementing web services.
    /// </summary>
    [WebService(Namespace = "http://www.garrirel.com/Integration/")]
    public abstract class CommonEntityBrokerBase : WebServiceBase, ICommonEntityBrokerService, IDocumentDataService
    {
        #region Messages

        /// <summary>
        /// Gets the entity matching the specified filter.
        /// </summary>
        /// <param name="message"> Specialized message that must contain commonGetEntity filled in. </param>
        /// <returns> Message containing entity. </returns> 
        /// <exception cref="FaultException{NoBusinessRelationManagementAvailableFault}">No implementation of business relation management</exception>
        /// <exception cref="FaultException{InvalidAuthenticationFault}">Invalid authentication</exception>
        /// <exception cref="FaultException{NoDataFoundFault}">No data found</exception>
        [WebMethod]
        [XmlInclude(typeof(CommonEntityBrokerMessage))]
        public CommonEntityBrokerMessageBase GetEntity(CommonEntityBrokerMessageBase message)
        {
            // Set first so the provider lookup and the business actions can see the request
            // through the per-thread context.
            RequestContext.Message = message;

            // The provider is disposed when the using block ends, including when the business call
            // throws.
            using (var provider = this.GetProviderInstance(message))
            {
                if (provider != null)
                {
                    // Authentication runs the SOAP header checks first. A missing wsa:To,
                    // wsa:Action, wsa:MessageID or wsu:Timestamp header throws rather than
                    // returning false.
                    if (this.Authenticated(provider.AuthenticationProvider))
                    {
                        // The facade is cast without a check, unlike in GetDocumentData. A
                        // provider whose facade lacks ICommonEntityBrokerFacade makes this throw
                        // InvalidCastException.
                        var businessActions = new CommonEntityBrokerBusinessActions((ICommonEntityBrokerFacade)provider.BusinessFacade);
                        // The message returned by the business actions replaces the request, and
                        // the timestamp below goes on the returned one.
                        message = businessActions.GetEntity(message);
                    }
                }

                // This is reached even when no provider was found or the login failed. In that
                // case the request is sent back, with only the not-logged-in result of a failed
                // login set (by Authenticated).
                message.ServerTimeStamp = System.DateTime.Now;
                return message;
            }
        }

        /// <summary>
        /// Gets the collection of entities matching the specified filter.
        /// </summary>
        /// <param name="message"> Specialized message that must contain getEntityList filled in. </param>
        /// <returns> Message containing list of entities. </returns> 
        /// <exception cref="FaultException{NoBusinessRelationManagementAvailableFault}">No implementation of business relation management</exception>
        /// <exception cref="FaultException{InvalidAuthenticationFault}">Invalid authentication</exception>
        /// <exception cref="FaultException{NoDataFoundFault}">No data found</exception>
        [WebMethod]
        [XmlInclude(typeof(CommonEntityBrokerMessage))]
        public CommonEntityBrokerMessageBase GetEntityList(CommonEntityBrokerMessageBase message)
        {
            // Same flow as GetEntity. Only the business action called differs.
            RequestContext.Message = message;
            
            using (var provider = this.GetProviderInstance(message))
            {
                if (provider != null)
                {
                    if (this.Authenticated(provider.AuthenticationProvider))
                    {
                        // The unchecked cast applies here too: a provider facade lacking
                        // ICommonEntityBrokerFacade throws.
                        var businessActions = new CommonEntityBrokerBusinessActions((ICommonEntityBrokerFacade)provider.BusinessFacade);
                        message = businessActions.GetEntityList(message);
                    }
                }

                message.ServerTimeStamp = System.DateTime.Now;
                return message;
            }
        }

        /// <summary>
        /// Creates the entities specified by the users against which the request is made and cascades the changes to 
        /// related entities.
        /// </summary>
        /// <param name="message"> Specialized message that must contain commonCreate filled in. </param>
        /// <returns> Message containing created entity. </returns>
        [WebMethod]
        [XmlInclude(typeof(CommonEntityBrokerMessage))]
        public CommonEntityBrokerMessageBase Create(CommonEntityBrokerMessageBase message)
        {
            // Same flow as GetEntity. If no provider is found or authentication fails, nothing is
            // created and the request comes back timestamped.
            RequestContext.Message = message;

            using (var provider = this.GetProviderInstance(message))
            {
                if (provider != null)
                {
                    if (this.Authenticated(provider.AuthenticationProvider))
                    {
                        var businessActions = new CommonEntityBrokerBusinessActions((ICommonEntityBrokerFacade)provider.BusinessFacade);
                        message = businessActions.Create(message);
                    }
                }

                message.ServerTimeStamp = System.DateTime.Now;
                return message;
            }
        }

        /// <summary>
        /// Edits the entities specified by the user against which the request is made, cascades the changes to related 
        /// entities, and comittes changes to the datastore.
        /// </summary>
        /// <param name="message"> Specialized message that must contain commonEdit filled in. </param>
        /// <returns> Message containing updated entity. </returns>
        [WebMethod]
        [XmlInclude(typeof(CommonEntityBrokerMessage))]
        public CommonEntityBrokerMessageBase Edit(CommonEntityBrokerMessageBase message)
        {
            // Same flow as GetEntity. If no provider is found or authentication fails, no edit is
            // made and the request is returned timestamped.
            RequestContext.Message = message;
            
            using (var provider = this.GetProviderInstance(message))
            {
                if (provider != null)
                {
                    if (this.Authenticated(provider.AuthenticationProvider))
                    {
                        var businessActions = new CommonEntityBrokerBusinessActions((ICommonEntityBrokerFacade)provider.BusinessFacade);
                        message = businessActions.Edit(message);
                    }
                }

                message.ServerTimeStamp = System.DateTime.Now;
                return message;
            }
        }

        /// <summary>
        /// Updates the entity matching the specified filter on a local file.
        /// </summary>
        /// <param name="message"> Specialized message that must contain commonUpdate filled in. </param>
        /// <returns> Message containing updated entity. </returns>
        /// <exception cref="FaultException{NoBusinessRelationManagementAvailableFault}">No implementation of business relation management</exception>
        /// <exception cref="FaultException{InvalidAuthenticationFault}">Invalid authentication</exception>
        /// <exception cref="FaultException{NoDataFoundFault}">No data found</exception>
        [WebMethod]
        [XmlInclude(typeof(EntityUpdateMessage))]
        public EntityUpdateMessageBase Update(EntityUpdateMessageBase message)
        {
            // This uses the EntityUpdateMessageBase type instead of the broker message, but the
            // provider lookup, authentication and timestamping are the same as in GetEntity.
            RequestContext.Message = message;

            using (var provider = this.GetProviderInstance(message))
            {
                if (provider != null)
                {
                    if (this.Authenticated(provider.AuthenticationProvider))
                    {
                        var businessActions = new CommonEntityBrokerBusinessActions((ICommonEntityBrokerFacade)provider.BusinessFacade);
                        message = businessActions.Update(message);
                    }
                }

                message.ServerTimeStamp = System.DateTime.Now;
                return message;
            }
        }

        /// <summary>
        /// Gets the entities matching the specified filter.
        /// </summary>
        /// <remarks>An attempt to create or update the specified entities is made locally and a call is made to the 
        /// target server to attempt to update the remote entities, if this fails and the local update is successful then 
        /// the integrity supplied is updated in the local cache.  If both the local and remote update succeed the 
        /// integrity of both the local cache and the remote cache is updated.</remarks>
        /// <param name="message"> Specialized message that must contain getEntities and return filled in. </param>
        /// <returns> Message containing entity. </returns> 
        /// <exception cref="FaultException{NoBusinessRelationManagementAvailableFault}">No implementation of business relation management</exception>
        /// <exception cref="FaultException{BusinessRelationProviderUnavailableFault}">No available provider for the specified business relation</exception>
        /// <exception cref="FaultException{CacheServiceUnavailableFault}">No cache service detected</exception>
        /// <exception cref="FaultException{InvalidEntityFault}">Invalid entity in a collection of entities</exception>
        /// <exception cref="FaultException{InvalidAuthenticationFault}">Invalid authentication</exception>
        /// <exception cref="FaultException{NoDataFoundFault}">No data found</exception>
        [WebMethod]
        [XmlInclude(typeof(EntitySynchronizationMessage))]
        public EntitySynchronizationMessageBase GetEntities(EntitySynchronizationMessageBase message)
        {
            // This uses the EntitySynchronizationMessageBase type. Otherwise the flow matches
            // GetEntity: no provider or a failed login returns the request with the timestamp
            // (and the not-logged-in result of a failed login).
            RequestContext.Message = message;
            
            using (var provider = this.GetProviderInstance(message))
            {
                if (provider != null)
                {
                    if (this.Authenticated(provider.AuthenticationProvider))
                    {
                        var businessActions = new CommonEntityBrokerBusinessActions((ICommonEntityBrokerFacade)provider.BusinessFacade);
                        message = businessActions.GetEntities(message);
                    }
                }

                message.ServerTimeStamp = System.DateTime.Now;
                return message;
            }
        }

        #endregion

        #region IDocumentDataService Members

        /// <summary>
        /// Gets the document data matching the request object.
        /// </summary>
        /// <param name="message"> The data message.</param>
        /// <returns> Document binary data.</returns>
        [WebMethod]
        public MessageBase GetDocumentData(MessageBase message)
        {
            RequestContext.Message = message;
            using (var provider = this.GetProviderInstance(message))
            {
                if (provider != null)
                {
                    var foundInterface = false;

                    // GetInterfaces also lists the base interfaces of implemented interfaces. So a
                    // facade that implements an interface derived from IDocumentDataFacade still
                    // matches.
                    foreach (var type in provider.BusinessFacade.GetType().GetInterfaces())
                    {
                        if (type == typeof(IDocumentDataFacade))
                        {
                            foundInterface = true;
                            break;
                        }
                    }

                    // The facade check comes before authentication. A provider without document
                    // support therefore gets the not-installed reply without any SOAP header
                    // validation or login.
                    if (foundInterface)
                    {
                        // If authentication fails, the request is returned with the
                        // not-logged-in result and the timestamp.
                        if (this.Authenticated(provider.AuthenticationProvider))
                        {
                            var businessActions = new DocumentDataBusinessActions((IDocumentDataFacade)provider.BusinessFacade);
                            message = businessActions.GetDocumentData(message);
                        }
                    }
                    else
                    {
                        message.Result = MessageResult.Exception;
                        // ResultData carries the fixed key, and ResultDetails carries the text
                        // localized from that same key.
                        message.ResultData = "ServiceNotInstalled";
                        message.ResultDetails = Language.GetLocalizedMessageString("ServiceNotInstalled");                        
                    }
                }

                // This is also reached when the provider is null. In that case neither a result
                // nor an error is set.
                message.ServerTimeStamp = System.DateTime.Now;
                return message;
            }
        }
        #endregion
    }
}
