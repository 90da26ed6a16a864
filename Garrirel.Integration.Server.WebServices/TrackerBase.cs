namespace Garrirel.Integration.Server.WebServices
{
	using System.Web.Services;
	using System.Web.Services.Protocols;
	using System.Xml.Serialization;

    using Garrirel.Integration.Common.Messages;
    using Garrirel.Integration.Framework.Base;
    using Garrirel.Integration.Framework.Base.BusinessActions;
	using Garrirel.Integration.Framework.Base.Messages;
	using Garrirel.Integration.Framework.Interfaces.Facades;
	using Garrirel.Integration.Framework.Interfaces.Services;
	using Garrirel.Integration.Server;

	using Microsoft.Web.Services2;
	using Microsoft.Web.Services2.Security.Tokens;

    /// <summary>
    /// Base implementation of the tracker service
    /// </summary>
    /// <example>An integration platform web service returning this base implementation.
    /// <code>
    /// /// <summary>
    /// /// Replaces the web methods implemented by <see cref="TrackerBase"/>.
    /// /// </summary>
    /// [WebService(Namespace = Garrirel.Integration.Server.AddIns.DataAccessSqlClient.AddIn.SystemNamespace)]
    /// public class TrackerService : TrackerBase
    /// {
    ///     /// <summary>
    /// 	/// Gets the provider instance based on the provided message token
    /// 	/// </summary>
    /// 	/// <param name="message">Message that must contain Token</param>
    /// 	/// <returns>IServiceProviderInstance</returns>
    /// 	public override IServiceProviderInstance GetProviderInstance(MessageBase message)
    /// 	{
    /// 		ServiceDescriptor service = new ServiceDescriptor(this, ToString());
    /// 		return ServiceBrokerManager.ResolveProvider(service, message);
    ///     }
    ///
    ///     // Rest of Implementation goes here
    ///     // ...
    /// }
    /// </code>
    /// </example>
    [WebService(Namespace = "http://www.garrirel.com/Integration/")]
    public abstract class TrackerBase : WebServiceBase, ITrackerService 
	{
        /// <summary>
        /// Get a list of tasks
        /// </summary>
        /// <param name="message">IDataMessage</param>
        /// <returns>IDataMessage</returns>
        [WebMethod]
        [XmlInclude(typeof(TrackerMessage))]
        public TrackerMessageBase GetTasks(TrackerMessageBase message)
        {
            // Each operation follows the same order: set the context, resolve the provider,
            // authenticate, then delegate. The context must be set first so the provider lookup
            // can read the message.
            RequestContext.Message = message;

            // The provider is disposed at the end of the using block, after the response message
            // has been stamped.
            using (var provider = this.GetProviderInstance(message))
            {
                if (provider != null)
                {
                    // This can throw ApplicationException when a required addressing or timestamp
                    // header is missing. A false result only skips the business call.
                    if (Authenticated(provider.AuthenticationProvider))
                    {
                        // The cast throws InvalidCastException when the provider's facade does not
                        // implement ITrackerFacade.
                        var businessActions = new TrackerBusinessActions((ITrackerFacade)provider.BusinessFacade);
                        message = businessActions.GetTasks(message);
                    }
                }

                // This is local server time. It is also set when the provider is null or the login
                // fails, and then the caller gets its own request back.
                message.ServerTimeStamp = System.DateTime.Now;
                return message;
            }
        }

        /// <summary>
        /// Get a list of templates
        /// </summary>
        /// <param name="message">IDataMessage</param>
        /// <returns>IDataMessage</returns>
        [WebMethod]
        [XmlInclude(typeof(TrackerMessage))]
        public TrackerMessageBase GetTemplates(TrackerMessageBase message)
        {
            // Same flow as GetTasks. A missing provider or a failed login returns the request
            // timestamped.
            RequestContext.Message = message;
            
            using (var provider = this.GetProviderInstance(message))
            {
                if (provider != null)
                {
                    if (Authenticated(provider.AuthenticationProvider))
                    {
                        var businessActions = new TrackerBusinessActions((ITrackerFacade)provider.BusinessFacade);
                        message = businessActions.GetTemplates(message);
                    }
                }

                message.ServerTimeStamp = System.DateTime.Now;
                return message;
            }
        }

        /// <summary>
        /// Create a task
        /// </summary>
        /// <param name="message">IDataMessage</param>
        /// <returns>IDataMessage</returns>
        [WebMethod]
        [XmlInclude(typeof(TrackerMessage))]
        public TrackerMessageBase CreateTask(TrackerMessageBase message)
        {
            // Same flow as GetTasks. Without a provider or a successful login, no task is created;
            // only a failed login sets a result (in Authenticated).
            RequestContext.Message = message;

            using (var provider = this.GetProviderInstance(message))
            {
                if (provider != null)
                {
                    if (Authenticated(provider.AuthenticationProvider))
                    {
                        var businessActions = new TrackerBusinessActions((ITrackerFacade)provider.BusinessFacade);
                        message = businessActions.CreateTask(message);
                    }
                }

                message.ServerTimeStamp = System.DateTime.Now;
                return message;
            }
        }

        /// <summary>
        /// Edit a task
        /// </summary>
        /// <param name="message">IDataMessage</param>
        /// <returns>IDataMessage</returns>
        [WebMethod]
        [XmlInclude(typeof(TrackerMessage))]
        public TrackerMessageBase EditTask(TrackerMessageBase message)
        {
            // Same flow as GetTasks. Without a provider or a successful login, the task is left
            // unedited and the request is returned timestamped.
            RequestContext.Message = message;

            using (var provider = this.GetProviderInstance(message))
            {
                if (provider != null)
                {
                    if (Authenticated(provider.AuthenticationProvider))
                    {
                        var businessActions = new TrackerBusinessActions((ITrackerFacade)provider.BusinessFacade);
                        message = businessActions.EditTask(message);
                    }
                }

                message.ServerTimeStamp = System.DateTime.Now;
                return message;
            }
        }

        /// <summary>
        /// Insert a task
        /// </summary>
        /// <param name="message">IDataMessage</param>
        /// <returns>IDataMessage</returns>
        [WebMethod]
        [XmlInclude(typeof(TrackerMessage))]
        public TrackerMessageBase InsertTask(TrackerMessageBase message)
        {
            // Same flow as GetTasks, delegating to InsertTask on the business actions.
            RequestContext.Message = message;
            
            using (var provider = this.GetProviderInstance(message))
            {
                if (provider != null)
                {
                    if (Authenticated(provider.AuthenticationProvider))
                    {
                        var businessActions = new TrackerBusinessActions((ITrackerFacade)provider.BusinessFacade);
                        message = businessActions.InsertTask(message);
                    }
                }

                message.ServerTimeStamp = System.DateTime.Now;
                return message;
            }
        }
	}
}
