using System;
using System.Windows.Forms;
using Garrirel.Integration.Client.InProc;
using Garrirel.Integration.Client.UI;
using Garrirel.Integration.Client.WebServices;
using Garrirel.Integration.Common;
using Garrirel.Integration.Common.Messages;
using Garrirel.Integration.Framework;
using Garrirel.Integration.Framework.Base;
using Garrirel.Integration.Framework.Base.Messages;
using Garrirel.Integration.Framework.Functions;
using Garrirel.Integration.Framework.Localization;
using Garrirel.Integration.Framework.Storage;
using System.Security.Cryptography.X509Certificates;
using System.Net.Security;

namespace Garrirel.Integration.Core
{
    /// <summary>
    /// Provides a customized implementation of the Integration Manager.
    /// </summary>
    public class IntegrationManager : IntegrationManagerBase
    {
        #region ..public

        /// <summary>
        /// Parameterless so the Instance getter can create it; setup is left to the base
        /// constructor.
        /// </summary>
        public IntegrationManager()
            : base()
        {
        }

        /// <summary>
        /// Gets the singleton instance of this class.
        /// </summary>
        public static new IntegrationManager Instance
        {
            // Double-checked lock: the outer test skips the lock once an instance exists, and the
            // inner test stops two threads that both passed the outer test from each creating one.
            get
            {
                // uses more of singleton design pattern
                //to allow changing singleton class easily

                if (instance == null)
                {
                    lock (padlock)
                    {
                        if (instance == null)
                        {
                            instance = new IntegrationManager();
                        }
                    }
                }
                // The instance field is shared with the base class, so if it already holds a
                // different IntegrationManagerBase subtype, this cast throws InvalidCastException
                // instead of returning null.
                return (IntegrationManager)instance;
            }
        }

        #endregion

        #region ..overridden implementations

        /// <summary>
        /// Creates a new message instance
        /// </summary>
        /// <returns>Returns a new message instance</returns>
        public override MessageBase CreateMessage()
        {
            return new IntegrationMessage();
        }

        /// <summary>
        /// Creates the proxy manager for specified provider service
        /// </summary>
        /// <param name="providerService">Provider Service for which to create a proxy manager</param>
        /// <returns>The proxy manager</returns>
        public override object CreateProxyManager(ProviderServiceBase providerService)
        {
            // Any exception from building a proxy manager is logged and turned into null, so
            // callers must handle a null result, not an exception.
            try
            {
                // Null comes back in three cases: the transport is unknown (logged as a warning),
                // the service is unknown for a known transport (not logged), or creation failed
                // (logged as an exception).
                switch (providerService.Transport)
                {
                    case Transport.WebService:
                        switch (providerService.Service)
                        {
                            case IntegrationService.Tracker:
                                // UserContextProvider is set before the manager goes into the
                                // cache, so a lookup never finds it half set up. The same order is
                                // kept in every case below.
                                Client.WebServices.TrackerProxyManager tracker = new Client.WebServices.TrackerProxyManager(providerService);
                                tracker.UserContextProvider = _userContextProvider;
                                _proxyManagerCache.Add(tracker);
                                // Returns the cache lookup rather than the local instance. Nothing
                                // here checks whether the cache already has a manager for this
                                // provider.
                                return GetProxyManager(providerService);

                            case IntegrationService.AccountsData:
                                Client.WebServices.AccountsDataProxyManager accounting = new Client.WebServices.AccountsDataProxyManager(providerService);
                                accounting.UserContextProvider = _userContextProvider;
                                _proxyManagerCache.Add(accounting);
                                return GetProxyManager(providerService);
                            case IntegrationService.CommonEntityBroker:
                                Client.WebServices.CommonEntityBrokerProxyManager commonEntity = new Client.WebServices.CommonEntityBrokerProxyManager(providerService);
                                commonEntity.UserContextProvider = _userContextProvider;
                                _proxyManagerCache.Add(commonEntity);
                                return GetProxyManager(providerService);
                            case IntegrationService.SystemConfiguration:
                                Client.WebServices.SystemConfigurationProxyManager sysConfig = new Client.WebServices.SystemConfigurationProxyManager(providerService);
                                sysConfig.UserContextProvider = _userContextProvider;
                                _proxyManagerCache.Add(sysConfig);
                                return GetProxyManager(providerService);
                            case IntegrationService.ProviderServices:
                                Client.WebServices.ProviderServiceProxyManager providerServiceProxyManager = new Client.WebServices.ProviderServiceProxyManager(providerService);
                                providerServiceProxyManager.UserContextProvider = _userContextProvider;
                                _proxyManagerCache.Add(providerServiceProxyManager);
                                return GetProxyManager(providerService);
                        }
                        break;
                    case Transport.InProc:
                        switch (providerService.Service)
                        {
                            case IntegrationService.Tracker:
                                Client.InProc.TrackerProxyManager tracker = new Client.InProc.TrackerProxyManager(providerService);
                                tracker.UserContextProvider = _userContextProvider;
                                _proxyManagerCache.Add(tracker);
                                return GetProxyManager(providerService);

                            case IntegrationService.AccountsData:
                                Client.InProc.AccountsDataProxyManager accounting = new Client.InProc.AccountsDataProxyManager(providerService);
                                accounting.UserContextProvider = _userContextProvider;
                                _proxyManagerCache.Add(accounting);
                                return GetProxyManager(providerService);
                            case IntegrationService.CommonEntityBroker:
                            // XbrlRendering is served by the common entity broker only in-process.
                            // Under web services it matches no case and yields null.
                            case IntegrationService.XbrlRendering:
                                Client.InProc.CommonEntityBrokerProxyManager commonEntity = new Client.InProc.CommonEntityBrokerProxyManager(providerService);
                                commonEntity.UserContextProvider = _userContextProvider;
                                _proxyManagerCache.Add(commonEntity);
                                return GetProxyManager(providerService);
                            case IntegrationService.SystemConfiguration:
                                Client.InProc.SystemConfigurationProxyManager sysConfig = new Client.InProc.SystemConfigurationProxyManager(providerService);
                                sysConfig.UserContextProvider = _userContextProvider;
                                _proxyManagerCache.Add(sysConfig);
                                return GetProxyManager(providerService);
                            case IntegrationService.ProviderServices:
                                Client.InProc.ProviderServiceProxyManager providerServiceProxyManager = new Client.InProc.ProviderServiceProxyManager(providerService);
                                providerServiceProxyManager.UserContextProvider = _userContextProvider;
                                _proxyManagerCache.Add(providerServiceProxyManager);
                                return GetProxyManager(providerService);
                        }
                        break;
                    default:
                        Log.Warning(this, "CreateProxyManager", EventType.Configuration, "Specified transport is not supported", providerService);
                        return null;
                }

                return null;

            }
            catch (Exception exception)
            {
                Log.Exception(this, "CreateProxyManager", EventType.Exception, "Failed to create a proxy manager", exception, providerService);
                return null;
            }
        }


        /// <summary>
        /// Cleans up a proxy manager by removing reference.
        /// Proxy manager cache is not touched.
        /// </summary>
        /// <param name="provider">Provider for which to Clean up the proxy manager</param>
        public override void CleanUpProxyManager(ProviderServiceBase provider)
        {
            // Only ProxyManagerBase instances are cleared. A null or other result is ignored, and
            // the cache entry stays, so later lookups return the same manager with its proxy
            // cleared.
            ProxyManagerBase proxyManager = GetProxyManager(provider, false) as ProxyManagerBase;
            if (proxyManager != null)
            {
                proxyManager.ClearProxy();
            }
        }

        /// <summary>
        /// Cleans up all of proxy managers of the Integration Manager.
        /// Similar to CleanUpProxyManager, but does not remove from cache.
        /// </summary>
        public override void CleanUpAllProxyManagers()
        {
            // Entries stay cached. Each is cast to ProxyManagerBase, so one entry of any other
            // type throws InvalidCastException and stops the loop partway through.
            foreach (object o in _proxyManagerCache)
            {
                ((ProxyManagerBase)o).ClearProxy();
            }
        }

        /// <summary>
        /// Returns a list of installed service providers.
        /// </summary>
        /// <returns>Array of ProviderService instances.</returns>
        public override ProviderServiceBase[] GetProviderServices()
        {
            // The collection is read twice. If its count changes between the reads, CopyTo throws
            // or leaves trailing nulls.
            ProviderService[] providers = new ProviderService[_configurationProvider.GetProviderServices().Count];
            _configurationProvider.GetProviderServices().CopyTo(providers, 0);
            // Array covariance: the result is really a ProviderService[], so storing any other
            // ProviderServiceBase subtype into it throws ArrayTypeMismatchException.
            return providers;
        }

        /// <summary>
        /// Returns a list of  installed service providers specific to a given service.
        /// </summary>
        /// <param name="service">Service for which to return service providers</param>
        /// <returns>Array of ProviderService instances.</returns>
        public override ProviderServiceBase[] GetProviderServices(IntegrationService service)
        {
            System.Collections.ArrayList found = new System.Collections.ArrayList();
            foreach (ProviderServiceBase d in _configurationProvider.GetProviderServices())
            {
                if (d.Service == service)
                    found.Add(d);
            }

            // ToArray throws InvalidCastException if any match is not a ProviderService. No match
            // gives an empty array, never null.
            return (ProviderService[])found.ToArray(typeof(ProviderService));
        }

        /// <summary>
        /// Returns a default provider instance for a given service.
        /// </summary>
        /// <param name="service">Service for which to return a default service provider</param>
        /// <returns>Default ProviderService instance for specified service.</returns>
        public override ProviderServiceBase GetDefaultProvider(IntegrationService service)
        {
            string identifier = null;

            //Using configuration settings to find default 
            foreach (ProviderBase pb in _configurationProvider.GetSystemConfiguration().Synchronization.SynchronizationMasters.PrimaryServiceProviders)
            {
                // Primary providers are tried in configured order. The first one for this service
                // that resolves to an installed provider service wins.
                if (pb.Service == service)
                {
                    identifier = pb.InstanceIdentifier;

                    ProviderServiceBase ret = GetProviderService(service, identifier);
                    // A configured primary without an installed service is logged and skipped, so
                    // a later primary for the same service can still be used.
                    if (ret != null)
                        return ret;
                    else
                        Log.Warning(this, "GetDefaultProvider", EventType.System, "Default provider has no services installed", pb);
                }
            }
            // Reached when no primary matches the service or none resolves. Callers get null.
            Log.Warning(this, "GetDefaultProvider", EventType.System, "No default providers installed for service", service, _configurationProvider.GetSystemConfiguration().Synchronization.SynchronizationMasters.PrimaryServiceProviders);
            return null;
        }

        /// <summary>
        /// Gets a localized title (string) for the given service
        /// </summary>
        /// <param name="message">In Case is available, supplies the provider service ID</param>
        /// <returns>A string representing the localized title for the given service.</returns>
        public override string GetServiceApplicationName(MessageBase message)
        {
            // Fallback name used when the message is null, has no provider id, has no Service
            // entry, or names an uninstalled provider.
            string serviceApplicationName = "The service";
            if (message == null)
                return serviceApplicationName;

            if (message.ServiceProviderId == null || message.ServiceProviderId == string.Empty)
                return serviceApplicationName;

            if (message.Get("Service") == null)
                return serviceApplicationName;

            // The "Service" entry is unboxed as IntegrationService, so a value of any other type
            // throws InvalidCastException.
            ProviderServiceBase ps = GetProviderService((IntegrationService)message.Get("Service"), message.ServiceProviderId);
            if (ps == null)
            {
                // Logged through Log.Exception with no exception object, but the method still
                // returns the fallback name.
                Log.Exception(this, "GetServiceApplicationName", EventType.Configuration, "Could not determine service application as service provider id did not match with an installed service", null, message);
                return serviceApplicationName;
            }
            return ps.TargetApplicationDomain;
        }

        /// <summary>Handles the result of a message, prompting the user where needed.</summary>
        public override DialogResult ProcessMessage(ref MessageBase message, IWin32Window owner)
        {
            return MessageUtilities.ProcessMessage(ref message, owner);
        }

        /// <summary>
        /// Method to add additional information in the result details of a message.
        /// </summary>
        /// <param name="message">Message for which to format</param>
        /// <returns>Formatted string.</returns>
        /// <seealso cref="Garrirel.Integration.Framework.MessageResult"/>
        public override string FormatResultDetails(MessageBase message)
        {
            if (message == null)
                return "Unknown error";
            // Slots 1 and 2 are always empty. Slot 3 is filled only when ResultData is not null.
            // Example: details "{0} is unavailable ({3})" with ResultData "Timeout" and an
            // unresolved provider give "The service is unavailable (Timeout)".
            string[] args = { string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty };
            // Goes through the shared base Instance, not this object, so the values come from
            // whichever manager that returns.
            args[0] = IntegrationManagerBase.Instance.GetServiceApplicationName(message);
            args[4] = IntegrationManagerBase.Instance.GetUserContextProvider().ProductName;
            args[5] = IntegrationManagerBase.Instance.GetVersion();
            if (message.ResultData != null)
                args[3] = message.ResultData;
            string text = message.ResultDetails;
            // ResultDetails is used as a format string. A null text throws ArgumentNullException,
            // and a placeholder above {5} or an unmatched brace throws FormatException.
            return (string.Format(text, args));
        }

        /// <summary>
        /// Method to modify a string with a formatting message.
        /// </summary>
        /// <param name="message">Message to use for formatting.</param>
        /// <param name="text">Formatted string.</param>
        /// <returns>The formatted string</returns>
        /// <see cref="Garrirel.Integration.Framework.MessageResult"/>
        public override string FormatString(string text, MessageBase message)
        {
            // Null and empty text return empty without touching the manager, and a null message
            // still works because the name falls back.
            if (text == null || text == string.Empty)
                return string.Empty;
            // Unlike FormatResultDetails, slot 3 is never filled here, so "{3}" always formats as
            // empty.
            string[] args = { string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty };
            args[0] = IntegrationManagerBase.Instance.GetServiceApplicationName(message);
            args[4] = IntegrationManagerBase.Instance.GetUserContextProvider().ProductName;
            args[5] = IntegrationManagerBase.Instance.GetVersion();

            return (string.Format(text, args));
        }
        #endregion
    }
}
