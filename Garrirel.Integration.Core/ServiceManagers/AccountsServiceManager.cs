/*
 * Sends accounts-data requests to the installed accounts-data providers and returns one answer to
 * the caller. Select opens a SelectAccountingPeriod dialog that loads periods through
 * GetAccountingPeriods, and it returns the user's pick. GetAccountsData and GetAccountingPeriods
 * both run through Get. Get chooses the provider services, sends each one its own copy of the
 * message and merges the replies. The chosen reply is returned, with the other replies stored
 * under "AdditionalResponses". ProcessMessage lets the user pick among such multiple replies;
 * other messages go to MessageUtilities. The class has no fields, and provider lookup goes through
 * IntegrationManager.Instance.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Garrirel.Integration.Common.Messages;
using Garrirel.Integration.Client.UI;
using Garrirel.Integration.Framework;
using Garrirel.Integration.Framework.Base;
using Garrirel.Integration.Framework.Localization;
using Garrirel.Integration.Framework.Base.Messages;
using Garrirel.Integration.Framework.Interfaces;
using Garrirel.Integration.Framework.Interfaces.Services;
using Garrirel.Integration.Framework.Interfaces.ServiceManagers;


namespace Garrirel.Integration.Core.ServiceManagers
{
    /// <summary>
    /// Accounts Service Manager class
    /// </summary>
    public sealed class AccountsServiceManager : IAccountsServiceManager
    {
        #region Keep visibility to Integration Core Light

        /// <summary>
        /// The constructor is internal, so code outside this assembly cannot create an instance
        /// with new.
        /// </summary>
        internal AccountsServiceManager() { }

        #endregion


        #region Public Methods

        /// <summary></summary>
        /// <param name="message"></param>
        /// <returns></returns>
        public IEntityAccountsData Select(AccountsDataMessageBase message)
        {
            // A null owner shows the dialog without a parent window.
            return Select(message, null);
        }

        /// <summary></summary>
        /// <param name="message"></param>
        /// <param name="owner"></param>
        /// <returns></returns>
        public IEntityAccountsData Select(AccountsDataMessageBase message, IWin32Window owner)
        {
            // A null message is logged as an error and then thrown as a NullReferenceException;
            // every entry point in this class uses the same pattern.
            if (message == null)
            {
                NullReferenceException ex = new NullReferenceException("message cannot be null");
                Log.Exception(this, "Select", EventType.Error, "Attempting to use a null message.", ex);
                throw ex;
            }

            // The using block disposes the dialog once its message has been read.
            using (SelectAccountingPeriod accountingperiod = new SelectAccountingPeriod(IntegrationManager.Instance, message)) 
            {
                
                // The dialog loads periods through this delegate, so its requests get the same
                // provider selection and merging as a direct GetAccountingPeriods call.
                accountingperiod.GetAccountingPeriodsDelegate = new ServiceInvokationDelegate<AccountsDataMessageBase, IEntityAccountsData>(GetAccountingPeriods);
                accountingperiod.ShowDialog(owner);
                
                IEntityAccountsData accountsData = accountingperiod.AccountsMessage;

                // A cancelled dialog gives null; any other result, errors included, is returned as
                // the dialog left it.
                if (accountsData.Result == MessageResult.UserCancelation) return null;
                return accountsData;
            }
        }

        /// <summary></summary>
        /// <param name="message"></param>
        /// <returns></returns>
        public IEntityAccountsData GetAccountsData(AccountsDataMessageBase message)
        {
            // The delegate only calls the matching proxy method; Get does the provider selection,
            // copying and merging.
            return Get(message, "GetAccountsData", delegate(IAccountsDataService proxy, AccountsDataMessageBase request) { return proxy.GetAccountsData(request); });
        }

        /// <summary></summary>
        /// <param name="message"></param>
        /// <returns></returns>
        public IEntityAccountsData GetAccountingPeriods(AccountsDataMessageBase message)
        {
            // Same as GetAccountsData, but each proxy is asked for accounting periods.
            return Get(message, "GetAccountingPeriods", delegate(IAccountsDataService proxy, AccountsDataMessageBase request) { return proxy.GetAccountingPeriods(request); });
        }

        #endregion


        #region Private Methods

        /// <summary></summary>
        /// <param name="message"></param>
        /// <param name="method"></param>
        /// <param name="invokationDelegate"></param>
        /// <returns></returns>
        private IEntityAccountsData Get(AccountsDataMessageBase message, string method, ProxyInvokationDelegate<IAccountsDataService, AccountsDataMessageBase> invokationDelegate)
        {
            // Uses the same null guard as the public methods, with the caller's method name in the
            // log.
            if (message == null)
            {
                NullReferenceException ex = new NullReferenceException("message cannot be null");
                Log.Exception(this, method, EventType.Error, "Attempting to use a null message.", ex);
                throw ex;
            }

            // The first non-null ServiceProviderId is saved under "OriginalServiceProviderId" and
            // is not overwritten here, so later calls with this message keep the provider it first
            // named.
            if (message["OriginalServiceProviderId"] == null && message.ServiceProviderId != null) 
                message["OriginalServiceProviderId"] = message.ServiceProviderId;

            ProviderServiceBase[] providerServices;
            // A non-blank saved id limits the call to that one provider; an unknown id gives an
            // array holding one null. A blank id queries every accounts-data provider.
            if (!string.IsNullOrWhiteSpace(message["OriginalServiceProviderId"] as string)) providerServices = new ProviderServiceBase[] { IntegrationManager.Instance.GetProviderService(IntegrationService.AccountsData, message["OriginalServiceProviderId"] as string) };
            else providerServices = IntegrationManager.Instance.GetProviderServices(IntegrationService.AccountsData);

            // An empty list and a lone null entry both end here: the caller's own message is
            // marked ServiceNotSupported, wrapped and returned.
            if (providerServices.Length == 0 || (providerServices.Length == 1 && providerServices[0] == null))
            {
                message.Result = MessageResult.ServiceNotSupported;
                message.ResultData = "ServiceNotInstalled";
                message.ResultDetails = Language.GetLocalizedMessageString(MessageBoxText.AccountsDataServiceNotInstalled);
                return new EntityAccountsDataMessage(message);
            }

            List<IEntityAccountsData> accountsData = new List<IEntityAccountsData>();
            foreach(ProviderServiceBase provider in providerServices)
            {
                // A provider is skipped when a collected reply already carries its
                // InstanceIdentifier as ServiceProviderId, so each provider instance is asked at
                // most once.
                if (accountsData.Find(delegate(IEntityAccountsData x) { return x.ServiceProviderId == provider.InstanceIdentifier; }) == null)
                {
                    // Providers whose proxy is not an IAccountsDataService are skipped without any
                    // result being recorded.
                    IAccountsDataService accountsDataProviderProxy = IntegrationManager.Instance.GetProxyManager(provider) as IAccountsDataService;

                    if (accountsDataProviderProxy != null)
                    {
                        // Each provider gets a fresh Copy with Result set to Pending and
                        // ResultData and ResultDetails cleared, so earlier result values are not
                        // sent on.
                        AccountsDataMessage request = (message.Copy() as AccountsDataMessage);
                        request.Result = MessageResult.Pending;
                        request.ResultData = null;
                        request.ResultDetails = null;

                        // A null reply from a provider is dropped and does not count toward the
                        // totals below.
                        AccountsDataMessageBase response = invokationDelegate(accountsDataProviderProxy, request);
                        if (response != null)
                        {
                            accountsData.Add(new EntityAccountsDataMessage(response));
                        }
                    }
                }
            }

            // Providers existed but none replied: this gives the same ServiceNotSupported reply,
            // but with the "NullMessage" text.
            if (accountsData.Count == 0)
            {
                message.Result = MessageResult.ServiceNotSupported;
                message.ResultData = "ServiceNotInstalled";
                message.ResultDetails = Language.GetLocalizedMessageString("NullMessage");
                return new EntityAccountsDataMessage(message);
            }
            else if (accountsData.Count == 1)
            {
                // A single reply is returned unchanged, with no "AdditionalResponses" entry.
                return accountsData[0];
            }
            else
            {
                // With several replies, the first one marked Selected wins. For example, replies
                // [Success, Selected, Error] return the second, with the other two attached.
                List<IEntityAccountsData> succeedingMessages = accountsData.FindAll(delegate(IEntityAccountsData x) { return x.Result == MessageResult.Selected; });
                if (succeedingMessages.Count > 0)
                {
                    IEntityAccountsData firstMessage = succeedingMessages[0];
                    accountsData.Remove(firstMessage);
                    firstMessage["AdditionalResponses"] = accountsData;
                    return firstMessage;
                }

                // Otherwise, only Success replies with at least one period count as carrying data.
                List<IEntityAccountsData> succeedingMessagesWithData = accountsData.FindAll(delegate(IEntityAccountsData x) { return x.Result == MessageResult.Success && x.AccountsData != null && ((ICollection)x.AccountsData.Periods).Count > 0; });
                if (succeedingMessagesWithData.Count == 0)
                {
                    // When no reply carries data, the first reply is returned with the rest
                    // attached, whatever its result.
                    IEntityAccountsData firstMessage = accountsData[0];
                    accountsData.Remove(firstMessage);
                    firstMessage["AdditionalResponses"] = accountsData;
                    return firstMessage;
                }
                if (succeedingMessagesWithData.Count == 1)
                {
                    // Exactly one reply with data: it wins, and all other replies are attached to
                    // it.
                    accountsData.Remove(succeedingMessagesWithData[0]);
                    succeedingMessagesWithData[0]["AdditionalResponses"] = accountsData;
                    return succeedingMessagesWithData[0];
                }

                // With two or more replies carrying data, the first is the default choice.
                IEntityAccountsData firstMessageWithData = succeedingMessagesWithData[0];

                // If the configured primary providers list one for AccountsData, and that provider
                // returned data, its reply replaces the default.
                ProviderListBase masters = IntegrationManager.Instance.GetConfigurationProvider().GetSystemConfiguration().Synchronization.SynchronizationMasters.PrimaryServiceProviders;
                if (masters.Contains(IntegrationService.AccountsData))
                {
                    IEntityAccountsData masterProviderMessage = succeedingMessagesWithData.Find(delegate(IEntityAccountsData x) { return x.ServiceProviderId == masters[masters.IndexOf(IntegrationService.AccountsData)].InstanceIdentifier; });
                    if (masterProviderMessage != null)
                    {
                        firstMessageWithData = masterProviderMessage;
                    }
                }
                // The chosen reply is taken out of the list, so "AdditionalResponses" holds only
                // the other replies.
                accountsData.Remove(firstMessageWithData);
                firstMessageWithData["AdditionalResponses"] = accountsData;

                // A caller that set "CanHandleAdditionalResponses" to any non-null value gets the
                // chosen reply as it is. Other callers get it marked MultipleResult with
                // ResultData "AdditionalResponses"; ProcessMessage looks for that mark to offer a
                // choice.
                if (message["CanHandleAdditionalResponses"] != null)
                {
                    return firstMessageWithData;
                }
                else
                {
                    ((AccountsDataMessageBase)firstMessageWithData).Result = MessageResult.MultipleResult;
                    ((AccountsDataMessageBase)firstMessageWithData).ResultData = "AdditionalResponses";
                    ((AccountsDataMessageBase)firstMessageWithData).ResultDetails = "There were additional responses available";
                    return firstMessageWithData;
                }
            }
        }


        /// <summary></summary>
        /// <param name="message"></param>
        public DialogResult ProcessMessage(ref IEntityAccountsData message)
        {
            // Passes a null owner window.
            return ProcessMessage(ref message, null);
        }

        /// <summary></summary>
        /// <param name="message"></param>
        /// <param name="owner"></param>
        public DialogResult ProcessMessage(ref IEntityAccountsData message, IWin32Window owner)
        {
            if (message == null)
            {
                NullReferenceException ex = new NullReferenceException("message cannot be null");
                Log.Exception(this, "ProcessMessage", EventType.Error, "Attempting to use a null message.", ex);
                throw ex;
            }

            // The chooser opens only for a MultipleResult message whose "ResultData" is
            // "AdditionalResponses" and that has replies attached. This is the shape Get builds
            // when the caller cannot handle additional replies.
            if (message.Result == MessageResult.MultipleResult && (message["ResultData"] as string == "AdditionalResponses") && message["AdditionalResponses"] != null)
            {
                using (SelectAccountingPeriod accountingperiod = new SelectAccountingPeriod(IntegrationManager.Instance, message as AccountsDataMessageBase))
                {
                    // The chooser is shown over the owner window, when one is given.
                    accountingperiod.ShowDialog(owner);
                    // The ref parameter is replaced by the dialog's message, so the caller now
                    // holds the user's pick.
                    message = accountingperiod.AccountsMessage;

                    // On cancel, the caller's reference is set to null and Cancel is returned.
                    if (message.Result == MessageResult.UserCancelation) {
                        message = null;
                        return DialogResult.Cancel;
                    }

                    // The pick is reset to Success and its result data is cleared, so processing
                    // it again does not reopen the chooser.
                    message["Result"] = MessageResult.Success;
                    message["ResultData"] = null;
                    message["ResultDetails"] = null;

                    return DialogResult.OK;
                }
            }
            else
            {
                // A ref argument must match the parameter type exactly, so the message is passed
                // through a MessageBase local.
                MessageBase msgtemp = (MessageBase)message;
                return MessageUtilities.ProcessMessage(ref msgtemp, owner);
            }
        }


        /// <summary></summary>
        /// <returns></returns>
        public override string ToString()
        {
            // Returns a fixed display name.
            return "AccountsData Service Manager";
        }


        #endregion

    }
}
