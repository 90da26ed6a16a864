using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

using Garrirel.Integration.Framework.Base.Messages;
using Garrirel.Integration.Framework.Functions;
using Garrirel.Integration.Framework.Interfaces;
using Garrirel.Integration.Framework.Interfaces.Services;
using Garrirel.Integration.Framework.Storage;

namespace Garrirel.Integration.Framework.Base
{
    /// <summary>
    /// Base for IntegrationManager class
    /// </summary>
    public abstract class IntegrationManagerBase
    {
        /// <summary>
        /// Holds IProxyManager instances only. GetProxyManager casts every entry to IProxyManager,
        /// so any other type placed here throws InvalidCastException during lookup.
        /// </summary>
        protected ArrayList _proxyManagerCache;
        protected Hashtable _providerCache;

        protected static readonly object padlock = new object();

        protected IUserContextProvider _userContextProvider;
        protected ConfigurationProviderBase _configurationProvider;
        protected IStorage _userSettingsFile;
        protected SerializableDictionary _userSettings;

        /// <summary>
        /// The base class never assigns this, so Instance stays null until a derived class sets it.
        /// ProxyManagerBase calls Instance.CreateMessage, so it must be set before proxy managers
        /// are used.
        /// </summary>
        protected static IntegrationManagerBase instance;

        protected IntegrationManagerBase()
        {
            _proxyManagerCache = new ArrayList();
            _providerCache = new Hashtable();

            // The path is combined once, here, at construction. A product name set later through
            // SetUserContextProvider does not move this file.
            _userSettingsFile = new StorageFile(Path.Combine(StorageLocations.LocalUserConfiguration, "UserSettings"), typeof(SerializableDictionary));
            // A missing file and content of another type both come back as null through the "as"
            // cast, and either way an empty dictionary is used instead.
            _userSettings = _userSettingsFile.Get() as SerializableDictionary;
            if (_userSettings == null)
            {
                _userSettings = new SerializableDictionary();
            }

            // Registered so the storage file is disposed along with the other shared objects.
            DisposableObjects.Add(_userSettingsFile);
        }

        /// <summary>
        /// Property to get singleton instance of this class
        /// </summary>
        public static IntegrationManagerBase Instance
        {
            get
            {
                return instance;
            }
        }

        /// <summary>
        /// Create message
        /// </summary>
        /// <returns></returns>
        public abstract MessageBase CreateMessage();

        /// <summary>
        /// Get proxy manager object from cache
        /// </summary>
        /// <param name="provider"></param>
        /// <returns></returns>
        public virtual object GetProxyManager(ProviderServiceBase providerService)
        {
            // Creates a proxy manager on a cache miss.
            return GetProxyManager(providerService, true);
        }

        /// <summary>
        /// Get proxy manager instance. Optionally, dont create anything, if create is set to false
        /// </summary>
        /// <param name="providerService"></param>
        /// <param name="create"></param>
        /// <returns></returns>
        public virtual object GetProxyManager(ProviderServiceBase providerService, bool create)
        {
            // Linear search where the first match wins. ProviderServiceBase.Equals compares
            // domain, identifier, name, service, location and transport, and it dereferences its
            // argument, so providerService must not be null once the cache holds entries.
            foreach (IProxyManager proxyManager in _proxyManagerCache)
            {
                if (proxyManager.ProviderService.Equals(providerService))
                {
                    return proxyManager;
                }
            }

            if (create)
            {
                // This method never adds the new manager to _proxyManagerCache; whether it is
                // cached is left to CreateProxyManager.
                return CreateProxyManager(providerService);
            }

            return null;
        }

        /// <summary>
        /// Get proxy manager by service
        /// </summary>
        /// <param name="service"></param>
        /// <returns></returns>
        public virtual object GetProxyManager(IntegrationService service)
        {
            // No default provider for the service gives null, and no manager is created.
            ProviderServiceBase provider = GetDefaultProvider(service);
            if (provider != null)
            {
                return GetProxyManager(provider);
            }
            return null;
        }

        /// <summary>
        /// Get proxy manager by service and instance identifier
        /// </summary>
        /// <param name="service"></param>
        /// <param name="instanceIdentifier"></param>
        /// <returns></returns>
        public virtual object GetProxyManager(IntegrationService service, string instanceIdentifier)
        {
            // Overload resolution picks the ProviderServiceBase overload, because that is the
            // argument's static type. When nothing matches, null is passed on.
            return GetProxyManager(GetProviderService(service, instanceIdentifier));
        }

        /// <summary>
        /// Get proxy manager by provider
        /// </summary>
        /// <param name="provider"></param>
        /// <returns></returns>
        public virtual object GetProxyManager(ProviderBase provider)
        {
            // Maps a ProviderBase onto the registered provider service with the same service and
            // instance identifier. Its instance name and target domain take no part in the lookup.
            return GetProxyManager(GetProviderService(provider.Service, provider.InstanceIdentifier));
        }

        /// <summary>
        /// Get proxy manager instance
        /// </summary>
        /// <param name="provider">ProviderBase</param>
        /// <param name="create">Boolean</param>
        /// <returns></returns>
        public virtual object GetProxyManager(ProviderBase provider, bool create)
        {
            return GetProxyManager(GetProviderService(provider.Service, provider.InstanceIdentifier), create);
        }

        /// <summary>
        /// Create a proxy manager instance
        /// </summary>
        /// <param name="providerService"></param>
        /// <returns></returns>
        public abstract object CreateProxyManager(ProviderServiceBase providerService);

        #region Methods to deal with proxy manager cache

        /// <summary>
        /// Remove all proxy managers from cache
        /// </summary>
        public abstract void CleanUpAllProxyManagers();

        /// <summary>
        /// Remove proxy manager from cache given a provider
        /// </summary>
        /// <param name="provider"></param>
        public abstract void CleanUpProxyManager(ProviderServiceBase provider);
        #endregion

        #region Service providers

        /// <summary>
        /// Register service provider
        /// </summary>
        /// <param name="providerService"></param>
        public virtual void RegisterProviderService(ProviderServiceBase providerService)
        {
            // SetConfigurationProvider must have been called first. A null argument is ignored,
            // and an already registered provider is not added again.
            ProviderServiceListBase providerServices = _configurationProvider.GetProviderServices();
            if (providerService != null && !providerServices.Contains(providerService))
            {
                // GetProviderServices returns a copy, so the extended list is stored back.
                providerServices.Add(providerService);
                _configurationProvider.SetProviderServices(providerServices);

                // re-discover providers if we added a ProviderServices provider..
                if (providerService.Service == IntegrationService.ProviderServices)
                {
                    _discoverProviderServices(providerService);
                }
            }
        }

        protected virtual void _discoverProviderServices(ProviderServiceBase providerService)
        {
            // The cast throws if the proxy manager does not implement IProviderServicesService.
            IProviderServicesService providerServices = (IProviderServicesService)GetProxyManager(providerService);

            // Each discovered provider is registered in turn, so any ProviderServices provider
            // among them starts its own discovery.
            foreach (ProviderServiceBase discoveredProvider in providerServices.GetProviderServices(null).Providers)
            {
                RegisterProviderService(discoveredProvider);
            }
        }

        /// <summary>
        /// Register several service providers
        /// </summary>
        /// <param name="providerServices"></param>
        public virtual void RegisterProviderServices(ProviderServiceBase[] providerServices)
        {
            // A null array throws. Null elements are skipped by RegisterProviderService.
            foreach (ProviderServiceBase providerService in providerServices)
            {
                RegisterProviderService(providerService);
            }
        }

        /// <summary>
        /// Set configuration provider
        /// </summary>
        /// <param name="configurationProvider"></param>
        public virtual void SetConfigurationProvider(ConfigurationProviderBase configurationProvider)
        {
            _configurationProvider = configurationProvider;
        }

        /// <summary>
        /// Get configuration provider with provider services
        /// </summary>
        /// <returns></returns>
        public virtual ConfigurationProviderBase GetConfigurationProvider()
        {
            return _configurationProvider;
        }

        /// <summary>
        /// Get provider services by type and instance identifier
        /// </summary>
        /// <param name="service"></param>
        /// <param name="instanceIdentifier"></param>
        /// <returns></returns>
        public virtual ProviderServiceBase[] GetProviderServices(IntegrationService service, string instanceIdentifier)
        {
            ArrayList providers = new ArrayList();

            foreach (ProviderServiceBase provider in _configurationProvider.GetProviderServices())
            {
                // Both fields must match exactly. String == is ordinal and case-sensitive, and a
                // null identifier matches only null.
                if (provider.Service == service && provider.InstanceIdentifier == instanceIdentifier)
                {
                    providers.Add(provider);
                }
            }

            // Returns an empty array, never null, when nothing matches.
            return (ProviderServiceBase[])providers.ToArray(typeof(ProviderServiceBase));
        }


        /// <summary>
        /// Get provider service by type and instance identifier. If several exist,
        /// the first InProc provider is returned, then the first Internal provider,
        /// otherwise the first one found.
        /// </summary>
        /// <param name="service"></param>
        /// <param name="instanceIdentifier"></param>
        /// <returns></returns>
        public virtual ProviderServiceBase GetProviderService(IntegrationService service, string instanceIdentifier)
        {
            ProviderServiceBase[] serviceProviderArray = GetProviderServices(service, instanceIdentifier);

            // Preference order is InProc, then Internal, then configuration order. For example, [A
            // Internal, B InProc] gives B, and [A Internal, C Internal] gives A.
            switch (serviceProviderArray.Length)
            {
                case 0:
                    {
                        return null;
                    }
                case 1:
                    {
                        return serviceProviderArray[0];
                    }
                default:
                    {
                        foreach (ProviderServiceBase provider in serviceProviderArray)
                        {
                            if (provider.Transport == Transport.InProc)
                            {
                                return provider;
                            }
                        }

                        foreach (ProviderServiceBase provider in serviceProviderArray)
                        {
                            if (provider.Transport == Transport.Internal)
                            {
                                return provider;
                            }
                        }


                        // Neither InProc nor Internal is present, so the first registered one is
                        // used.
                        return serviceProviderArray[0];
                    }
            }
        }

        /// <summary>
        /// Get all provider services
        /// </summary>
        /// <returns></returns>
        public abstract ProviderServiceBase[] GetProviderServices();

        /// <summary>
        /// Get all providers by type
        /// </summary>
        /// <param name="service"></param>
        /// <returns></returns>
        public abstract ProviderServiceBase[] GetProviderServices(IntegrationService service);

        /// <summary>
        /// Get default provider by type
        /// </summary>
        /// <param name="service"></param>
        /// <returns></returns>
        public abstract ProviderServiceBase GetDefaultProvider(IntegrationService service);

        #endregion

        #region UserContextProvider
        /// <summary>
        /// Set user context provider
        /// </summary>
        /// <param name="userContextProvider"></param>
        public void SetUserContextProvider(IUserContextProvider userContextProvider)
        {
            // userContextProvider must not be null. The field is assigned before ProductName is
            // read, so a null argument throws after the field has been set.
            _userContextProvider = userContextProvider;

            // the product name of the provider will also be used as part of the local user configuration path
            StorageLocations.ProductName = userContextProvider.ProductName;

            // notify existing proxy managers
            foreach (IProxyManager proxyManager in _proxyManagerCache)
            {
                // Managers already cached receive the new provider here.
                proxyManager.UserContextProvider = _userContextProvider;
            }
        }

        /// <summary>
        /// Get user context provider
        /// </summary>
        /// <returns></returns>
        public IUserContextProvider GetUserContextProvider()
        {
            return _userContextProvider;
        }

        /// <summary>
        /// Clear user context provider for this instance of the integration manager
        /// </summary>
        public void ClearUserContext()
        {
            // Requires a user context provider. Proxy managers that share it see the null context
            // on their next CheckUserContext and drop their proxy.
            _userContextProvider.CurrentUserContext = null;
        }
        #endregion

        #region UserSettings
        /// <summary>
        /// Get user setting
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public object GetUserSetting(string key)
        {
            return _userSettings.Get(key);
        }

        /// <summary>
        /// Set user setting
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        public void SetUserSetting(string key, object value)
        {
            // Adds the key or replaces its value.
            _userSettings[key] = value;

            // The whole dictionary is written on every call, so each change is persisted at once.
            _userSettingsFile.Set(_userSettings);
        }
        #endregion

        #region Version
        public string GetVersion()
        {
            Version v = Assembly.GetExecutingAssembly().GetName().Version;
            return "Version " + v.Major.ToString() + "." + v.Minor.ToString();
        }
        #endregion

        #region Manager
        /// <summary>
        /// Process message received from service
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        public abstract DialogResult ProcessMessage(ref MessageBase message, IWin32Window owner);
        #endregion

        #region Messages

        /// <summary>
        /// Get application name from message
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        public abstract string GetServiceApplicationName(MessageBase message);

        /// <summary>
        /// Format message result details
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        public abstract string FormatResultDetails(MessageBase message);

        /// <summary>
        /// Format string with escape characters specified in code base
        /// </summary>
        /// <param name="text">String to format</param>
        /// <param name="message">Message</param>
        /// <returns></returns>
        public abstract string FormatString(string text, MessageBase message);
        #endregion

    }
}
