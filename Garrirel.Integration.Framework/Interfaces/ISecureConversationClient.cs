namespace Garrirel.Integration.Framework.Interfaces
{
    /// <summary>
    /// Client of a security token service: gets a token for the credentials and puts it on a proxy.
    /// </summary>
    public interface ISecureConversationClient
    {
        string Username { set; }
        string Password { set; }

        /// <summary>
        /// Asks the token service for a token; false when it refuses the credentials.
        /// </summary>
        bool GetSecurityToken();

        /// <summary>
        /// Sets the token on the web service proxy.
        /// </summary>
        void ConfigureProxy(object proxy);
    }
}
