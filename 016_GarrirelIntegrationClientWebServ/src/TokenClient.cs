using System;
using Garrirel.Integration.Framework.Interfaces;

namespace Garrirel.Integration.Common.Security.WebServices
{
    /// <summary>
    /// Client of the security token service (security.ashx beside a web service) that
    /// <see cref="Garrirel.Integration.Client.WebServices.WebServiceProxyManager"/> uses for
    /// <c>EncryptionOption.TokenService</c>. No token service is part of this build, so asking for a
    /// token fails with <see cref="NotSupportedException"/>, which the proxy manager reports as an
    /// authentication error.
    /// </summary>
    public class TokenClient : ISecureConversationClient
    {
        private readonly Uri _securityUri;

        public TokenClient(Uri securityUri)
        {
            _securityUri = securityUri;
        }

        public string Username { private get; set; }

        public string Password { private get; set; }

        public bool GetSecurityToken()
        {
            throw new NotSupportedException("No security token service is available at " + _securityUri + ".");
        }

        public void ConfigureProxy(object proxy)
        {
            throw new NotSupportedException("No security token service is available at " + _securityUri + ".");
        }
    }
}
