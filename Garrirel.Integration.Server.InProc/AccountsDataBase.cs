using System;
using Garrirel.Integration.Common.Messages;
using Garrirel.Integration.Framework;
using Garrirel.Integration.Framework.Base;
using Garrirel.Integration.Framework.Base.BusinessActions;
using Garrirel.Integration.Framework.Base.Messages;
using Garrirel.Integration.Framework.Interfaces.Facades;
using Garrirel.Integration.Framework.Interfaces.Services;

namespace Garrirel.Integration.Server.InProc
{
	/// <summary>
	/// A class wrapping the Accounts Data business actions
	/// layer for the in-proc impl of IAccountsDataService.
	/// </summary>
	public abstract class AccountsDataBase : InProcBase, IAccountsDataService
	{
		/// <summary>
		/// Gets the accounts data from the product.
		/// </summary>
		/// <param name="message">the message defining the request</param>
		/// <returns>the reply of the product, or the request with any not-logged-in result</returns>
		public AccountsDataMessageBase GetAccountsData(AccountsDataMessageBase message)
		{
			RequestContext.Message = message;

			_provider = GetProviderInstance(message);

			if(_provider != null && Authenticated(_provider.AuthenticationProvider))
			{
				AccountsDataBusinessActionsBase adba = new AccountsDataBusinessActions((IAccountsDataFacade)_provider.BusinessFacade);
				return adba.GetAccountsData(message);
			}

			message.ServerTimeStamp = DateTime.Now;
			return message;
		}

		/// <summary>
		/// Gets the accounting periods from the product.
		/// </summary>
		/// <param name="message">the message defining the request</param>
		/// <returns>the reply of the product, or the request with any not-logged-in result</returns>
		public AccountsDataMessageBase GetAccountingPeriods(AccountsDataMessageBase message)
		{
			RequestContext.Message = message;

			_provider = GetProviderInstance(message);

			if(_provider != null && Authenticated(_provider.AuthenticationProvider))
			{
				AccountsDataBusinessActionsBase adba = new AccountsDataBusinessActions((IAccountsDataFacade)_provider.BusinessFacade);
				return adba.GetAccountingPeriods(message);
			}

			message.ServerTimeStamp = DateTime.Now;
			return message;
		}
	}
}
