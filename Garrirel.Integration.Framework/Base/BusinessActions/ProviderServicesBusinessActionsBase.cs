/*
 * Abstract provider-services service that hands each request for the provider list to the facade
 * given to the constructor and returns whatever message the facade gives back. The method is
 * virtual, so a subclass can wrap or replace the call.
 */
using Garrirel.Integration.Framework.Interfaces;
using Garrirel.Integration.Framework.Interfaces.Facades;
using Garrirel.Integration.Framework.Interfaces.Services;
using Garrirel.Integration.Framework.Base.BusinessActions;
using Garrirel.Integration.Framework.Base.Messages;

namespace Garrirel.Integration.Framework.Base.BusinessActions
{
    public abstract class ProviderServicesBusinessActionsBase : IProviderServicesService
    {
        protected IProviderServicesFacade _providerServicesFacade;

        protected ProviderServicesBusinessActionsBase(IProviderServicesFacade facade)
        {
            _providerServicesFacade = facade;
        }

        public virtual ProviderServicesMessageBase GetProviderServices(ProviderServicesMessageBase message)
        {
            return _providerServicesFacade.GetProviderServices(message);
        }
    }
}
