namespace Garrirel.Integration.Framework.Base
{
    /// <summary>
    /// Server-side log on of the caller of a service provider. A provider supplies one through
    /// IServiceProviderInstance.AuthenticationProvider.
    /// </summary>
    public abstract class AuthenticationProviderBase
    {
        public abstract bool IsLoggedIn { get; }

        public abstract bool Login(string userName, string password);

        public abstract bool LoginAsGuest();

        /// <summary>
        /// Logs on with the Windows account of the caller.
        /// </summary>
        public abstract bool WindowsIntegratedLogin();

        public abstract void Logout();
    }
}
