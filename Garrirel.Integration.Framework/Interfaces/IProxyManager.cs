using Garrirel.Integration.Framework.Base;

namespace Garrirel.Integration.Framework.Interfaces
{
    /// <summary>
    /// A client-side manager of the proxy to one provider service.
    /// </summary>
    public interface IProxyManager
    {
        /// <summary>
        /// The provider service the manager talks to; the manager cache is searched by it.
        /// </summary>
        ProviderServiceBase ProviderService { get; }

        IUserContextProvider UserContextProvider { get; set; }

        /// <summary>
        /// True when the service accepts a user name and password.
        /// </summary>
        bool ApplicationAuthentication { get; }

        UserTokenBase UserCredentials { get; set; }
    }
}
