/*
 * Passes the two accounts-data requests to an in-process server through the shared _invoke path.
 * That path creates the server named by the provider service's location, sets its credentials,
 * calls it and then disposes it, so no server outlives a call.
 */
using Garrirel.Integration.Common.Messages;
using Garrirel.Integration.Framework.Base;
using Garrirel.Integration.Framework.Base.Messages;
using Garrirel.Integration.Framework.Interfaces.Services;

namespace Garrirel.Integration.Client.InProc
{
	public class AccountsDataProxyManager : InProcProxyManager, IAccountsDataService
	{
		public AccountsDataProxyManager(ProviderServiceBase providerService) : base(providerService)
		{
		}

		#region IAccountsDataService Members
		public AccountsDataMessageBase GetAccountsData(AccountsDataMessageBase message)
		{
			// A null message never reaches the server; the caller gets back a new
			// AccountsDataMessage marked OperationFailed.
			if (message == null) return _nullMessage("GetAccountsData", new AccountsDataMessage());
			return _invoke("GetAccountsData", message, (proxy, m) => ((IAccountsDataService)proxy).GetAccountsData(m));
		}

		public AccountsDataMessageBase GetAccountingPeriods(AccountsDataMessageBase message)
		{
			if (message == null) return _nullMessage("GetAccountingPeriods", new AccountsDataMessage());
			return _invoke("GetAccountingPeriods", message, (proxy, m) => ((IAccountsDataService)proxy).GetAccountingPeriods(m));
		}
		#endregion
	}
}
