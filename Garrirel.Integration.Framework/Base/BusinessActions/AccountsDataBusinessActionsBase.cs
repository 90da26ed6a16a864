/*
 * Abstract accounts-data service that implements IAccountsDataService by passing each request
 * message to the facade given to the constructor and returning the facade's reply as is. Both
 * methods are virtual, so a subclass can add work around either call.
 */
using Garrirel.Integration.Framework.Interfaces;
using Garrirel.Integration.Framework.Interfaces.Facades;
using Garrirel.Integration.Framework.Interfaces.Services;
using Garrirel.Integration.Framework.Base.BusinessActions;
using Garrirel.Integration.Framework.Base.Messages;

namespace Garrirel.Integration.Framework.Base.BusinessActions
{
    public abstract class AccountsDataBusinessActionsBase : IAccountsDataService
    {
        /// <summary>
        /// Protected and not read-only, so a subclass may swap the facade after construction;
        /// nothing checks it for null before use.
        /// </summary>
        protected IAccountsDataFacade _accountsDataFacade;

        protected AccountsDataBusinessActionsBase(IAccountsDataFacade facade)
        {
            _accountsDataFacade = facade;
        }

        public virtual AccountsDataMessageBase GetAccountsData(AccountsDataMessageBase message)
        {
            return _accountsDataFacade.GetAccountsData(message);
        }

        public virtual AccountsDataMessageBase GetAccountingPeriods(AccountsDataMessageBase message)
        {
            return _accountsDataFacade.GetAccountingPeriods(message);
        }
    }
}
