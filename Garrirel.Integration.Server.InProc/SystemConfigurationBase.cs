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
	/// A class wrapping the System Configuration business actions
	/// layer for the in-proc impl of ISystemConfigurationService.
	/// </summary>
	public abstract class SystemConfigurationBase : InProcBase, ISystemConfigurationService
	{
		/// <summary>
		/// Gets the system configuration from the product.
		/// </summary>
		/// <param name="message">the message defining the request</param>
		/// <returns>the reply of the product, or the request with any not-logged-in result</returns>
		public SystemConfigurationMessageBase GetSystemConfigurationSettings(SystemConfigurationMessageBase message)
		{
			RequestContext.Message = message;

			_provider = GetProviderInstance(message);

			if(_provider != null && Authenticated(_provider.AuthenticationProvider))
			{
				SystemConfigurationBusinessActionsBase scba = new SystemConfigurationBusinessActions((ISystemConfigurationFacade)_provider.BusinessFacade);
				return scba.GetSystemConfigurationSettings(message);
			}

			message.ServerTimeStamp = DateTime.Now;
			return message;
		}

		/// <summary>
		/// Stores the system configuration in the product.
		/// </summary>
		/// <param name="message">the message defining the request</param>
		/// <returns>the reply of the product, or the request with any not-logged-in result</returns>
		public SystemConfigurationMessageBase SetSystemConfigurationSettings(SystemConfigurationMessageBase message)
		{
			RequestContext.Message = message;

			_provider = GetProviderInstance(message);

			if(_provider != null && Authenticated(_provider.AuthenticationProvider))
			{
				SystemConfigurationBusinessActionsBase scba = new SystemConfigurationBusinessActions((ISystemConfigurationFacade)_provider.BusinessFacade);
				return scba.SetSystemConfigurationSettings(message);
			}

			message.ServerTimeStamp = DateTime.Now;
			return message;
		}
	}
}
