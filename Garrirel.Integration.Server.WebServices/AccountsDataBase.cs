namespace Garrirel.Integration.Server.WebServices
{
    using System.Web.Services;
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
    /// Base implementation of the Accounts Data
    /// </summary>
    [WebService(Namespace = "http://www.garrirel.com/Integration/")]
    public abstract class AccountsDataBase : WebServiceBase, IAccountsDataService
    {
        /// <summary>
        /// Get Account Data
        /// </summary>
        /// <param name="message">IDataMessage</param>
        /// <returns>IDataMessage</returns>
        [WebMethod]
        [XmlInclude(typeof(AccountsDataMessage))]
        public AccountsDataMessageBase GetAccountsData(AccountsDataMessageBase message)
        {
            // The message goes into the per-thread context before the provider is resolved, so
            // code running later on this request thread can read it.
            RequestContext.Message = message;

            // If there is no provider or the login fails, the business call is skipped. The caller
            // gets its own message back with the timestamp changed; a failed login also sets the
            // not-logged-in result (in Authenticated).
            using (var provider = this.GetProviderInstance(message))
            {
                if (provider != null)
                {
                    if (Authenticated(provider.AuthenticationProvider))
                    {
                        // This cast throws InvalidCastException if the provider's facade does not
                        // implement IAccountsDataFacade.
                        var businessActions = new AccountsDataBusinessActions((IAccountsDataFacade)provider.BusinessFacade);
                        message = businessActions.GetAccountsData(message);
                    }
                }

                // This is local server time, not UTC.
                message.ServerTimeStamp = System.DateTime.Now;
                return message;
            }
        }

        /// <summary>
        /// Get Accounting Periods
        /// </summary>
        /// <param name="message">IDataMessage</param>
        /// <returns>IDataMessage</returns>
        [WebMethod]
        [XmlInclude(typeof(AccountsDataMessage))]
        public AccountsDataMessageBase GetAccountingPeriods(AccountsDataMessageBase message)
        {
            RequestContext.Message = message;

            using (var provider = this.GetProviderInstance(message))
            {
                if (provider != null)
                {
                    if (Authenticated(provider.AuthenticationProvider))
                    {
                        // This follows the same flow as GetAccountsData: no provider returns the
                        // request unchanged apart from the timestamp, a failed login adds its result.
                        var businessActions = new AccountsDataBusinessActions((IAccountsDataFacade)provider.BusinessFacade);
                        message = businessActions.GetAccountingPeriods(message);
                    }
                }

                message.ServerTimeStamp = System.DateTime.Now;
                return message;
            }
        }
    }
}
