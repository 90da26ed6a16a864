/*
 * Sends the provider-services query to an in-process server through _invoke, which creates, calls
 * and disposes a server for each request.
 */
using Garrirel.Integration.Common.Messages;
using Garrirel.Integration.Framework.Base;
using Garrirel.Integration.Framework.Base.Messages;
using Garrirel.Integration.Framework.Interfaces.Services;

namespace Garrirel.Integration.Client.InProc
{
	/// <summary>
	/// A null message asks for every provider service with a new, empty message.
	/// </summary>
	public class ProviderServiceProxyManager : InProcProxyManager, IProviderServicesService
	{
		public ProviderServiceProxyManager(ProviderServiceBase providerService) : base(providerService)
		{
		}

		#region IProviderServicesService Members
		public ProviderServicesMessageBase GetProviderServices(ProviderServicesMessageBase message)
		{
			// Because the substitution happens before _invoke, a null message still reaches the
			// server instead of getting the failed "Null" result that the other managers return.
			return _invoke("GetProviderServices", message ?? new ProviderServicesMessage(), (proxy, m) => ((IProviderServicesService)proxy).GetProviderServices(m));
		}
		#endregion
	}
}
