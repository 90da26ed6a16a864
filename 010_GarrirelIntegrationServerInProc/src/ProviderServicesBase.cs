using Garrirel.Integration.Framework.Interfaces.Services;

namespace Garrirel.Integration.Server.InProc
{
	/// <summary>
	/// A class wrapping the Provider Services business actions
	/// layer for the in-proc impl of IProviderServicesService.
	/// </summary>
	public abstract class ProviderServicesBase : InProcBase, IProviderServicesService
	{
		
	}
}
