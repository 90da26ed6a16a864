using Garrirel.Integration.Common.Messages;
using Garrirel.Integration.Framework;
using Garrirel.Integration.Framework.Base;
using Garrirel.Integration.Framework.Base.BusinessActions;
using Garrirel.Integration.Framework.Base.Messages;
using Garrirel.Integration.Framework.Interfaces.Facades;
using Garrirel.Integration.Framework.Interfaces.Services;
using Garrirel.Integration.Server.Core;

namespace Garrirel.Integration.Server.InProc
{
	/// <summary>
	/// A class wrapping the Accounts Data business actions
	/// layer for the in-proc impl of IAccountsDataService.
	/// </summary>
	public abstract class AccountsDataBase : InProcBase, IAccountsDataService
	{
	}
}
