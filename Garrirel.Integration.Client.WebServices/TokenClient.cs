using System;
using Garrirel.Integration.Framework.Interfaces;
using Microsoft.Web.Services2;
using Microsoft.Web.Services2.Security;
using Microsoft.Web.Services2.Security.Tokens;

namespace Garrirel.Integration.Common.Security.WebServices
{
    /// <summary>
    /// Client of the security token service (security.ashx beside a web service) that
    /// <see cref="Garrirel.Integration.Client.WebServices.WebServiceProxyManager"/> uses for
    /// <c>EncryptionOption.TokenService</c>: gets a security context token for the user name and
    /// password and sends it with the proxy's requests.
    /// </summary>
    public class TokenClient : ISecureConversationClient
    {
        private readonly Uri _securityUri;
        private SecurityContextToken _token;

        public TokenClient(Uri securityUri)
        {
            _securityUri = securityUri;
        }

        public string Username { private get; set; }

        public string Password { private get; set; }

        public bool GetSecurityToken()
        {
            _token = new SecurityContextTokenClient(_securityUri).RequestToken(new UsernameToken(Username, Password, PasswordOption.SendPlainText));
            return _token != null;
        }

        public void ConfigureProxy(object proxy)
        {
            ((WebServicesClientProtocol)proxy).RequestSoapContext.Security.Tokens.Clear();
            ((WebServicesClientProtocol)proxy).RequestSoapContext.Security.Tokens.Add(_token);
        }
    }
}
