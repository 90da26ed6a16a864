using System;
using Garrirel.Integration.Framework.Base.BusinessActions;
using Garrirel.Integration.Framework.Base.Messages;
using Garrirel.Integration.Framework.Interfaces.Facades;
using Garrirel.Integration.Framework.Interfaces.Services;

namespace Garrirel.Integration.Server.InProc
{
	/// <summary>
	/// A class wrapping the Provider Services business actions
	/// layer for the in-proc impl of IProviderServicesService.
	/// </summary>
	public abstract class ProviderServicesBase : InProcBase, IProviderServicesService
	{
		/// <summary>
		/// Gets the provider services the product knows of.
		/// </summary>
		/// <param name="message">the message defining the request</param>
		/// <returns>the reply of the product, or the request with any not-logged-in result</returns>
		public ProviderServicesMessageBase GetProviderServices(ProviderServicesMessageBase message)
		{
			RequestContext.Message = message;

			_provider = GetProviderInstance(message);

			if(_provider != null && Authenticated(_provider.AuthenticationProvider))
			{
				ProviderServicesBusinessActionsBase psba = new ProviderServicesBusinessActions((IProviderServicesFacade)_provider.BusinessFacade);
				return psba.GetProviderServices(message);
			}

			message.ServerTimeStamp = DateTime.Now;
			return message;
		}
	}
}
