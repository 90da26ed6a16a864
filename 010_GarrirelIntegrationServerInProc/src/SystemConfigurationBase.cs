using Garrirel.Integration.Common.Messages;
using Garrirel.Integration.Framework;
using Garrirel.Integration.Framework.Base;
using Garrirel.Integration.Framework.Base.BusinessActions;
using Garrirel.Integration.Framework.Base.Messages;
using Garrirel.Integration.Framework.Interfaces.Services;

namespace Garrirel.Integration.Server.InProc
{
	/// <summary>
	/// A class wrapping the System Configuration business actions
	/// layer for the in-proc impl of ISystemConfigurationService.
	/// </summary>
	public abstract class SystemConfigurationBase : InProcBase, ISystemConfigurationService
	{
	}
}
