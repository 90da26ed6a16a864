using System;
using System.Reflection;

using Garrirel.Integration.Common;
using Garrirel.Integration.Common.Messages;

using Garrirel.Integration.Framework;
using Garrirel.Integration.Framework.Base;
using Garrirel.Integration.Framework.Base.Messages;
using Garrirel.Integration.Framework.Interfaces;
using Garrirel.Integration.Framework.Interfaces.ServiceManagers;
using Garrirel.Integration.Framework.Functions;
using Garrirel.Integration.Framework.Localization;

using Garrirel.Integration.Core.ServiceManagers;

namespace Garrirel.Integration.Core {
    /// <summary>This class handles communications with services (both local and remote).</summary>
    public sealed class Integration : IIntegration, IDisposable {
        #region Singleton declarations.

        /// <summary>
        /// Guards the creation of the singleton and of every service manager.
        /// </summary>
        private static readonly object padlock = new object();

        // Singleton instance.
        private static Integration instance = null;

        private EntityServiceManager _entityServiceManager;
        private TrackerServiceManager _trackerServiceManager;        
        private ConfigurationServiceManager _configurationServiceManager;
        private AccountsServiceManager _accountsServiceManager;
        private IntegrationServiceManager _integrationServiceManager;

        private bool _initialized = false;

        #endregion Singleton declarations.


        //
        //  Constructor.
        //
        /// <date>2005-01-11</date> 
        private Integration() {
        }

        //
        //  Properties.
        //

        //  Singleton instance.
        /// <summary>
        ///         Singleton Instance property.
        /// </summary>
        /// <date>2005-01-11</date> 
        public static Integration Instance {
            // Only creates the object. Initialize must still run before any manager can be used.
            get {
                // Double lock check for thread safety.  
                if (instance == null) {
                    // Lock thread for locking operation.
                    lock (padlock) {
                        // Check if the instance has already been created.
                        if (instance == null) {
                            // If not, create it.
                            instance = new Integration();
                        }
                    }
                }
                return instance;
            }
        }

        #region Managers
        // TrackerServiceManager.
        public ITrackerServiceManager TrackerServiceManager {
            get {
                // Each manager is created on first use, once, and only after Initialize has
                // succeeded.
                if (!_initialized) {
                    throw new ApplicationException("You must Initialize Integration before accessing service " +
                        "managers.");
                }
                // Check if the instance has already been created.
                if (_trackerServiceManager == null) {
                    // Lock thread for locking operation.
                    lock (padlock) {
                        // Check if the instance has already been created.
                        if (_trackerServiceManager == null) {
                            // If not, create it.
                            _trackerServiceManager = new TrackerServiceManager();
                        }
                    }
                }
                return _trackerServiceManager;
            }
        }

        // EntityServiceManager.
        public IEntityServiceManager EntityServiceManager {
            get {
                if (!_initialized) {
                    throw new ApplicationException("You must Initialize Integration before accessing service " +
                        "managers.");
                }
                // Check if the instance has already been created.
                if (_entityServiceManager == null) {
                    // Lock thread for locking operation.
                    lock (padlock) {
                        // Check if the instance has already been created.
                        if (_entityServiceManager == null) {
                            // If not, create it.
                            _entityServiceManager = new EntityServiceManager();
                        }
                    }
                }
                return _entityServiceManager;
            }
        }

        // ConfigurationServiceManager.
        public IConfigurationServiceManager ConfigurationServiceManager {
            get {
                if (!_initialized) {
                    throw new ApplicationException("You must Initialize Integration before accessing service " +
                        "managers.");
                }
                // Check if the instance has already been created.
                if (_configurationServiceManager == null) {
                    // Lock thread for locking operation.
                    lock (padlock) {
                        // Check if the instance has already been created.
                        if (_configurationServiceManager == null) {
                            // If not, create it.
                            _configurationServiceManager = new ConfigurationServiceManager();
                        }
                    }
                }
                return _configurationServiceManager;
            }
        }

        // AccountsServiceManager.
        public IAccountsServiceManager AccountsServiceManager {
            get {
                if (!_initialized) {
                    throw new ApplicationException("You must Initialize Integration before accessing service " +
                        "managers.");
                }
                // Check if the instance has already been created.
                if (_accountsServiceManager == null) {
                    // Lock thread for locking operation.
                    lock (padlock) {
                        // Check if the instance has already been created.
                        if (_accountsServiceManager == null) {
                            // If not, create it.
                            _accountsServiceManager = new AccountsServiceManager();
                        }
                    }
                }
                return _accountsServiceManager;
            }
        }

        // IntegrationServiceManager.
        public IIntegrationServiceManager Manager {
            get {
                if (!_initialized) {
                    throw new ApplicationException("You must Initialize Integration before accessing service " +
                        "managers.");
                }
                // Check if the instance has already been created.
                if (_integrationServiceManager == null) {
                    // Lock thread for locking operation.
                    lock (padlock) {
                        // Check if the instance has already been created.
                        if (_integrationServiceManager == null) {
                            // If not, create it.
                            _integrationServiceManager = new IntegrationServiceManager();
                        }
                    }
                }
                return _integrationServiceManager;
            }
        }        

        #endregion

        #region Messages

        //
        //  Methods.
        //

        public MessageBase CreateMessage(IntegrationService service) {
            // An unknown service is logged at Emergency level and gives null, not an exception.
            switch (service) {
                case IntegrationService.Tracker:
                    return new TrackerMessage();
                case IntegrationService.AccountsData:
                    return new AccountsDataMessage();
                case IntegrationService.CommonEntityBroker:
                    return new CommonEntityBrokerMessage();
                case IntegrationService.ProviderServices:
                    return new ProviderServicesMessage();
                case IntegrationService.SystemConfiguration:
                    return new SystemConfigurationMessage();
            }
            Log.Warning(this, "CreateMessage", EventType.Emergency, "Attempting to create message for an unknown service '" + service.ToString() + "'.", service);
            return null;
        }

        #endregion

        //
        //  Common methods.
        //

        /// <summary>
        ///     Initialize Integration.
        /// </summary>
        ///	<param name="userContextProvider">User Context Provider</param>
        /// <returns>Integration instance</returns>
        /// <date>2006-02-07</date>
        static public Integration Initialize(IUserContextProvider userContextProvider) {
            try {
                // A null provider fails here and goes through the same log and rethrow as any
                // other failure.
                if (userContextProvider == null) throw new Exception("Initialize must be called with a valid UserContextProvider");
                // Set before the first log entry so that every entry carries the product name.
                Log.ProductName = userContextProvider.ProductName;
                Log.Information(null, "Initialize", Strings.Append("Integration Version ", Assembly.GetExecutingAssembly().GetName().Version.ToString(), " Initialized"));
                // Language and help files are set up before any configuration provider is built.
                InitializeUI();
                // The user context is set before any provider fetches through IntegrationManager.
                IntegrationManager.Instance.SetUserContextProvider(userContextProvider);
                LocalConfigurationProvider localConfigurationProvider = new LocalConfigurationProvider();
				CentralConfigurationProvider centralConfigurationProvider = new CentralConfigurationProvider();
				// The local provider is registered as the active provider before it wraps the
				// central one.
				IntegrationManager.Instance.SetConfigurationProvider(localConfigurationProvider);
				// The central provider fetches on its own first, which fills its cache files or
				// falls back to earlier cached copies.
				centralConfigurationProvider.GetSystemConfiguration();
				localConfigurationProvider.WrappedConfigurationProvider = centralConfigurationProvider;
				// The forced refresh on the local provider goes down the chain, so the central
				// provider fetches a second time. Configuration is loaded before provider
				// services.
				IntegrationManager.Instance.GetConfigurationProvider().GetSystemConfiguration(true);
				IntegrationManager.Instance.GetConfigurationProvider().GetProviderServices(true);

                // Set only after the whole chain has loaded. Any exception leaves this false, and
                // the manager getters keep throwing.
                Instance._initialized = true;

                return Integration.Instance;

            } catch (Exception e) {
                // Fatal error
                Log.Exception("Integration", "Initialize", EventType.Alarm, "Failed to initialize", e);

                // The failure is logged, then rethrown to the caller.
                throw e;
            }
        }

        
        public static void InitializeUI() {
            Language.Initialize();
            HelpFile.Initialize();
        }

        /// <summary>
        ///     Clean up any resources being used.
        /// </summary>
        /// <date>2005-01-11</date> 
        public void Dispose() {
            // General disposables are released first, then the synchronization queue and provider
            // chain, then language and help files.
            DisposableObjects.Dispose();

            // The getters used below throw unless the object is initialized, and this check keeps
            // them from throwing. Disposing the outer provider also disposes the central one it
            // wraps.
            if (Instance._initialized) {
				((SynchronizationMessageRepository)EntityServiceManager.SynchronizationQueue).Dispose();
				((ConfigurationProvider)ConfigurationServiceManager.GetConfigurationProvider()).Dispose();
				// Cleared so that a repeat Dispose skips this block.
				Instance._initialized = false;
            }
            Garrirel.Integration.Framework.Localization.Language.Dispose();
            HelpFile.Dispose();

            
            System.GC.SuppressFinalize(this);
        }

        //
        //  Destructor.
        //

        /// <summary>
        ///     Destructor.
        /// </summary>
        /// <date>2005-01-11</date> 
        ~Integration() {
            // Exceptions are swallowed, because one escaping a finalizer would end the process.
            try {
				Dispose();
            } catch {}
        }
    }

}
