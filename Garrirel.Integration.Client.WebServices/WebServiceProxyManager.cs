/*
 * Shared base for the web-service proxy managers, supplying the _configureProxy step that each
 * operation calls before invoking its SOAP proxy. If no proxy exists, each call first creates one
 * and fetches the service capabilities. It falls back to guest credentials when no user is set and
 * authentication is turned off. It then attaches credentials in the way Encryption selects: a
 * WS-Security username token on the proxy's request context, or a token obtained from a token
 * service. It returns false and writes an Error result with ResultData "Authentication" onto the
 * message when no credentials exist, or when the token service does not issue a token or throws.
 */
using System.Web.Services.Protocols;
using Microsoft.Web.Services2;
using Microsoft.Web.Services2.Security.Tokens;
using Garrirel.Integration.Common;
using Garrirel.Integration.Common.Messages;
using Garrirel.Integration.Common.Security.WebServices;
using Garrirel.Integration.Framework;
using Garrirel.Integration.Framework.Base;
using Garrirel.Integration.Framework.Base.Messages;
using Garrirel.Integration.Framework.Interfaces;
using Garrirel.Integration.Framework.Interfaces.Services;
using System;
using System.Xml.Serialization;
using Localization = Garrirel.Integration.Framework.Localization;


namespace Garrirel.Integration.Client.WebServices
{
    /// <summary>
    /// Derived managers supply _createProxy; the object they return must be a
    /// WebServicesClientProtocol, because _configureProxy casts to it to attach username tokens.
    /// </summary>
    public abstract class WebServiceProxyManager : WebServiceProxyManagerBase
    {
        // Holds the security token if security tokens are in use.
        protected SecurityToken _securityToken;

        public SecurityToken SecurityToken
        {
            get { return _securityToken; }
            set { _securityToken = value; }
        }

        protected WebServiceProxyManager(ProviderServiceBase providerService) : base (providerService)
        {            
            // Credentials travel as a WS-Security username token unless another option is set.
            _encryption = EncryptionOption.Username;
        }

        protected override bool _configureProxy(ref MessageBase message)
        {
            // The capabilities are asked first, because whether a guest may call depends on them.
            if (_proxy == null)
            {
                _proxy = _createProxy();
                // Capabilities are fetched only when a proxy is created, so they are not refreshed
                // while that proxy is kept.
                _serviceCapabilities = GetCapabilities(new IntegrationMessage());
            }
            if (UserCredentials == null)
            {
                // The field, not the property: setting the property would drop the proxy just made.
                if (_noAuthentication)
                    _userCredentials = new UserToken(null, null, true, false); 
            }
            // Still null here when no user was set and authentication is required.
            if (_userCredentials == null)
            {
                message.Result = MessageResult.Error;
                message.ResultData = "Authentication";
                message.ResultDetails = Localization.Language.GetLocalizedMessageString(Localization.MessageBoxText.AuthenticationFailed);
                return false;
            }
            switch (Encryption)
            {
                case EncryptionOption.Username:
                    // Guest credentials add no token. Clearing first keeps the reused proxy from
                    // piling up one token per call.
                    if (!UserCredentials.IsGuest)
                    {
                        ((WebServicesClientProtocol)_proxy).RequestSoapContext.Security.Tokens.Clear();
                        ((WebServicesClientProtocol)_proxy).RequestSoapContext.Security.Tokens.Add(_toUsernameToken(_userCredentials));
                    }
                    break;
                case EncryptionOption.TokenService:
                    if (_security == null)
                    {
                        // The token client is created once and kept; only the user name and
                        // password are refreshed on each call.
                        _security = new TokenClient(SecurityUri);                        
                    }                    
                    _security.Username = UserCredentials.UserName;
                    _security.Password = UserCredentials.Password;
                    try
                    {
                        // A false result is reported as an authentication failure; on true the
                        // token client configures the proxy itself.
                        if (_security.GetSecurityToken())
                        {
                            _security.ConfigureProxy(_proxy);
                        }
                        else
                        {
                            message.Result = MessageResult.Error;
                            message.ResultData = "Authentication";
                            message.ResultDetails = Localization.Language.GetLocalizedMessageString(Localization.MessageBoxText.AuthenticationFailed);                               
                            return false;
                        }
                    }
                    catch (Exception e)
                    {
                        Log.Exception(this, "_configureProxy",
                            EventType.Error,
                            "Token issuer service did not return a valid response.",
                            e,
                            SecurityUri, UserCredentials);
                        // Unlike the false-result path, the details carry the exception text
                        // rather than the localized message.
                        message.Result = MessageResult.Error;
                        message.ResultData = "Authentication";
                        message.ResultDetails = e.Message;
                        return false;
                    }
                    break;
            }
            // Any other Encryption value passes through the switch and reports success without
            // attaching credentials.
            return true;
        }

        /// <summary>
        /// Converts the authentication token to the correct class (UsernameToken).
        /// </summary>
        protected UsernameToken _toUsernameToken(UserTokenBase token)
        {
            // PasswordOption.SendPlainText puts the password in the token as clear text rather
            // than as a digest.
            return new UsernameToken(token.UserName, token.Password, PasswordOption.SendPlainText);
        }
    }
}
