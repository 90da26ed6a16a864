using System;
using System.Xml.Serialization;

using Garrirel.Integration.Framework.Interfaces;
using Garrirel.Integration.Framework.Base;

namespace Garrirel.Integration.Framework.Base
{
    /// <summary>
    /// Implementation of ProxyManagerBase for web service proxies. Has security related stuff specific to web services.
    /// </summary>
    public abstract class WebServiceProxyManagerBase : ProxyManagerBase
    {
        /// <summary>
        /// Field providing the Property <see cref="ServiceUri"/>.
        /// </summary>
        protected Uri _serviceUri;
        /// <summary>
        /// Field providing the Property <see cref="SecurityUri"/>.
        /// </summary>
        protected Uri _securityUri;
        /// <summary>
        /// Field providing the Property <see cref="Encryption"/>.
        /// </summary>
        protected EncryptionOption _encryption;
        /// <summary>
        /// Field holding the secure conversation client.
        /// </summary>
        protected Interfaces.ISecureConversationClient _security;
        /// <summary>
        /// Field providing the Property <see cref="UserCredentials"/>.
        /// </summary>
        protected UserTokenBase _userCredentials;

        /// <summary>
        /// WebServiceProxyManagerBase constructor, calls base constructor.
        /// </summary>
        /// <param name="providerService">the service provider containing the proxy manager.</param>
        protected WebServiceProxyManagerBase(ProviderServiceBase providerService)
            : base(providerService)
        { }

        /// <summary>
        /// Property providing the <see cref="UserTokenBase">Usercredentials</see> instance for this service provider.
        /// </summary>
        public override UserTokenBase UserCredentials
        {
            get { return _userCredentials; }
            // Replacing the credentials disposes the current proxy, so the next proxy is built
            // with the new token.
            set { _userCredentials = value; ClearProxy(); }
        }

        /// <summary>
        /// Property providing the <see cref="Uri">Uri</see> of the service provider. Only used for web services.
        /// </summary>
        public Uri ServiceUri
        {
            // Built on first read from the provider service's Location. A null or malformed
            // Location makes the Uri constructor throw here, not when the value is set.
            get
            {
                if (_serviceUri == null)
                {
                    _serviceUri = new Uri(_providerService.Location);
                }
                return _serviceUri;
            }
            set
            {
                // Uri compares by value, so assigning an equal address keeps the live proxy. Any
                // real change disposes it.
                if (_serviceUri != value)
                {
                    _serviceUri = value;
                    ClearProxy();
                }
            }

        }

        /// <summary>
        /// Property providing the <see cref="Uri">Uri</see> for the security proxy of the service provider. Only used for web services.
        /// </summary>
        public Uri SecurityUri
        {
            get 
            {
                // Unless set explicitly, the security address sits beside the service address,
                // with the last path segment replaced. It is derived on each read, so it follows
                // a change of the service address.
                if (_securityUri == null)
                {
                    return _deriveUriFrom(ServiceUri, "security.ashx");
                }
                return _securityUri; 
            }
            set    
            {
                if (_securityUri != value)
                {
                    _securityUri = value;
                    ClearProxy();
                }
            }
        }

        /// <summary>
        /// Property providing the <see cref="EncryptionOption">security option</see> to use when communicating with the service provider. Only used for web services.
        /// </summary>
        public EncryptionOption Encryption
        {
            get { return _encryption; }
            set
            {
                if (_encryption != value)
                {
                    _encryption = value;
                    ClearProxy();
                }
            }
        }

        public override bool IsLoaded
        {
            // Loaded means only that a proxy instance currently exists. Every setter above clears
            // it.
            get { return _proxy != null; }
        }


        /// <summary>
        /// Method to dispose of a proxy.
        /// </summary>
        public override void ClearProxy()
        {
            // The proxy must implement IDisposable, or the cast throws. The field is nulled
            // afterwards either way, so calling this twice is harmless. The token client is
            // dropped too, so the next one is made for the current security address.
            if (_proxy != null)
            {
                ((IDisposable)_proxy).Dispose();
            }
            _proxy = null;
            _security = null;
        }

        protected Uri _deriveUriFrom(Uri fromUri, string alternativeFile)
        {
            if (fromUri == null)
            {
                Log.Exception(this, "", EventType.Error, "Cannot derive a uri from a null uri.");
                return null;
            }
            string derivedPath = fromUri.Scheme + "://" + fromUri.Authority;
            for (int i = 0; i < fromUri.Segments.Length - 1; i++)
            {
                derivedPath += fromUri.Segments[i];
            }
            derivedPath += alternativeFile;
            return new Uri(derivedPath);
        }
    }
}
