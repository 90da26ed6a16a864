/*
 * Reads and writes system configuration through an in-process server. Each call goes through
 * _invoke, which creates the server, calls it and disposes it, and failures come back on the
 * message rather than as exceptions.
 */
using Garrirel.Integration.Common.Messages;
using Garrirel.Integration.Framework.Base;
using Garrirel.Integration.Framework.Base.Messages;
using Garrirel.Integration.Framework.Interfaces.Services;

namespace Garrirel.Integration.Client.InProc
{
	/// <summary>
	/// A null message asks for the configuration with a new, empty message.
	/// </summary>
	public class SystemConfigurationProxyManager : InProcProxyManager, ISystemConfigurationService
	{
		public SystemConfigurationProxyManager(ProviderServiceBase providerService) : base(providerService)
		{
		}

		#region ISystemConfigurationService Members
		public SystemConfigurationMessageBase GetSystemConfigurationSettings(SystemConfigurationMessageBase message)
		{
			return _invoke("GetSystemConfigurationSettings", message ?? new SystemConfigurationMessage(), (proxy, m) => ((ISystemConfigurationService)proxy).GetSystemConfigurationSettings(m));
		}

		/// <summary>
		/// As with the getter, a null message is replaced by a new SystemConfigurationMessage and
		/// sent on; the server decides what to do with it.
		/// </summary>
		public SystemConfigurationMessageBase SetSystemConfigurationSettings(SystemConfigurationMessageBase message)
		{
			return _invoke("SetSystemConfigurationSettings", message ?? new SystemConfigurationMessage(), (proxy, m) => ((ISystemConfigurationService)proxy).SetSystemConfigurationSettings(m));
		}
		#endregion
	}
}
