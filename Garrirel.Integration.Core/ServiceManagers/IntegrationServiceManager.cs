/*
 * Implements the service manager interface by forwarding user-context calls to the shared
 * IntegrationManager instance, so it keeps no state of its own.
 */
using Garrirel.Integration.Core;
using Garrirel.Integration.Framework.Interfaces;
using Garrirel.Integration.Framework.Interfaces.ServiceManagers;

namespace Garrirel.Integration.Core.ServiceManagers
{
    public sealed class IntegrationServiceManager:IIntegrationServiceManager
    {
        /// <summary>
        /// Internal, so only code in this assembly can create instances.
        /// </summary>
        internal IntegrationServiceManager()
        {
        }

        public void ClearUserContext()
        {
            IntegrationManager.Instance.ClearUserContext();
        }

        public void SetUserContextProvider(IUserContextProvider userContextProvider)
        {
            // Any provider, including null, is passed on unchecked.
            IntegrationManager.Instance.SetUserContextProvider(userContextProvider);
        }

        public override string ToString()
        {
            return "Integration Service Manager";
        }
    }
}
