/*
 * Base class for a chain of configuration providers, each caching a provider-service list and a
 * system configuration that it loads through the subclass's _get methods and stores through its
 * _set methods. A wrapped provider's service list is merged in on each read, and its configuration
 * is attached to this one's. Public gets and sets run under the instance's ACCESSLOCK, and a
 * nested call takes the wrapped provider's own lock, so a chain locks from outer to inner. A
 * missing or failed load leaves an empty default and raises a reget flag, so the next get retries
 * without force.
 */
using Garrirel.Integration.Common;
using Garrirel.Integration.Common.Messages;

using Garrirel.Integration.Framework;
using Garrirel.Integration.Framework.Base;

using Garrirel.Integration.Framework.Functions;
using Garrirel.Integration.Framework.Localization;

namespace Garrirel.Integration.Core {
    public abstract class ConfigurationProvider : ConfigurationProviderBase {

        #region Private declarations

        /// <summary>
        /// Cached list; null means not yet loaded and makes the next GetProviderServices call load
        /// it.
        /// </summary>
        protected ProviderServiceList _providerServices;
        protected SystemConfiguration _systemConfiguration;
        protected ConfigurationProvider _wrappedConfigurationProvider;

        protected string _name;

        /// <summary>
        /// Set when the last load failed or fell back to a default, so the next get reloads even
        /// without force; cleared after a Success or Queued reply.
        /// </summary>
        protected bool _regetSystemConfiguration;
        protected bool _regetProviderServices;

        protected readonly object ACCESSLOCK = new object();
        #endregion

        protected ConfigurationProvider() {
            _providerServices = null;
            _systemConfiguration = null;
            _wrappedConfigurationProvider = null;
        }

        protected ConfigurationProvider(ConfigurationProvider wrappedConfigurationProvider) : this() {
            _wrappedConfigurationProvider = wrappedConfigurationProvider;
        }

        public override string Name { get { return _name; } }

		public override ConfigurationProviderBase WrappedConfigurationProvider {
			get { return _wrappedConfigurationProvider; }
			// The cast throws InvalidCastException for any value that is not a
			// ConfigurationProvider; null is accepted and ends the chain.
			set { _wrappedConfigurationProvider = (ConfigurationProvider)value; }
		}

        #region Provider services and system configuration

        public override ProviderServiceListBase GetProviderServices(bool force) {
            lock (ACCESSLOCK) {
                // On a first call the cache is null, so the load runs even with force false; later
                // calls reuse the cache until force or the reget flag asks again.
                if (force || _regetProviderServices || _providerServices == null) {
                    ProviderServicesMessage providerServicesMessage = _getProviderServices();
                    // A null message, meaning nothing was stored or returned, changes neither the
                    // list nor the reget flag.
                    if (providerServicesMessage != null) {
                        if ((providerServicesMessage.Result == MessageResult.Success) || (providerServicesMessage.Result == MessageResult.Queued)) {
                            _providerServices = providerServicesMessage.Providers as ProviderServiceList;
                            _regetProviderServices = false;
                        } else {
                            Log.Warning(this, "GetProviderServices", EventType.StopPoint, 
                                "Unable to get provider services, server returned an error", 
                                providerServicesMessage.Result, 
                                providerServicesMessage.ResultData,
                                providerServicesMessage.ResultDetails
                            );
                            _regetProviderServices = true;
                        }
                    }
                    // Only when no list was ever loaded: an error reply or a null message after an
                    // earlier good load keeps that earlier list.
                    if (_providerServices == null) {
                        _providerServices = new ProviderServiceList();
                        _regetProviderServices = true;
                    }
                }
     
                // The cache itself is not handed out; the caller gets its Clone merged with the
                // wrapped provider's list. Merging runs on every call, and force is passed down so
                // a forced read reloads the whole chain.
                ProviderServiceListBase result = _providerServices.Clone() as ProviderServiceListBase;
                if (_wrappedConfigurationProvider != null) {
                    result.Merge(_wrappedConfigurationProvider.GetProviderServices(force));
                }
                return result;
            }
        }

        public override ProviderServiceListBase GetProviderServices() {
            return GetProviderServices(false);
        }

        protected abstract ProviderServicesMessage _getProviderServices();

        public override SystemConfigurationBase GetSystemConfiguration(bool force) {
            lock (ACCESSLOCK) {
                // Same trigger as for provider services: force, a raised reget flag or no cached
                // configuration.
                if (force || _regetSystemConfiguration || _systemConfiguration == null) {
                    SystemConfigurationMessage systemConfigurationMessage = _getSystemConfiguration();
                    if (systemConfigurationMessage != null) {
                        if ((systemConfigurationMessage.Result == MessageResult.Success) || (systemConfigurationMessage.Result == MessageResult.Queued)) {
                            _systemConfiguration = Formatters.ToSystemConfiguration(systemConfigurationMessage) as SystemConfiguration;
                            _regetSystemConfiguration = false;
                        } else {
                            Log.Warning(this, "GetSystemConfiguration", EventType.StopPoint,
                                "Unable to get system configuration, server returned an error",
                                systemConfigurationMessage.Result,
                                systemConfigurationMessage.ResultData,
                                systemConfigurationMessage.ResultDetails
                            );
                            _regetSystemConfiguration = true;
                        }
                    }
                    // Used only when nothing has ever loaded; the default is marked for retry like
                    // the empty provider list.
                    if (_systemConfiguration == null) {
                        _systemConfiguration = new SystemConfiguration();
                        _systemConfiguration.Synchronization.Behaviour.LastKnownStateIdentifier = "INTEGRATION_DEFAULT";
                        _regetSystemConfiguration = true;
                    }
                    // Provider and the wrapped configuration are set only on reload, so a
                    // configuration returned from cache keeps the wrapped configuration from its
                    // last load.
                    _systemConfiguration.Provider = this;
                    if (WrappedConfigurationProvider != null) {
                        _systemConfiguration.WrappedSystemConfiguration = WrappedConfigurationProvider.GetSystemConfiguration(force);
                    }
                }
                // The cached object itself is returned, so callers share it with this provider.
                return _systemConfiguration;
            }
        }

        public override SystemConfigurationBase GetSystemConfiguration() {
            return GetSystemConfiguration(false);
        }

        protected abstract SystemConfigurationMessage _getSystemConfiguration();

		public override void SetSystemConfiguration(SystemConfigurationBase systemConfiguration) {
            lock (ACCESSLOCK) {
                // A null argument is ignored. Unlike SetProviderServices, the configuration is
                // stored only by this provider and never passed to the wrapped one.
                if (systemConfiguration != null) {
                    // The cast throws InvalidCastException for other SystemConfigurationBase
                    // types. The cache holds the new object even if storing fails, and
                    // _regetSystemConfiguration is left as it was, so a raised flag makes the next
                    // get reload over it.
                    _systemConfiguration = (SystemConfiguration)systemConfiguration;
                    // Isolated is true only while the message is built and stored, even when that
                    // throws.
                    _systemConfiguration.Isolated = true;
                    try {
                        _setSystemConfiguration(Formatters.ToSystemConfigurationMessage(_systemConfiguration) as SystemConfigurationMessage);
                    } finally {
                        _systemConfiguration.Isolated = false;
                    }
                }
            }
        }

        protected abstract void _setSystemConfiguration(SystemConfigurationMessage systemConfiguration);

        public override void SetProviderServices(ProviderServiceListBase providerServices) {
            lock (ACCESSLOCK) {
                if (providerServices != null) {
                    // A local provider, or one that wraps none, keeps and stores the list itself.
                    // Every other provider forwards the list to the one it wraps, so the list ends
                    // up with the local provider in the chain.
                    if (this is LocalConfigurationProvider || _wrappedConfigurationProvider == null) {
                        // Example: a CentralConfigurationProvider wrapping nothing lands here, and
                        // its _setProviderServices throws after this cache has already been
                        // replaced.
                        _providerServices = (ProviderServiceList)providerServices;
                        ProviderServicesMessage message = new ProviderServicesMessage();
                        message.Providers = _providerServices;
                        // Marked Success so that the list is accepted when the file is read back.
                        message.Result = MessageResult.Success;
                        _setProviderServices(message);
                    } else {
                        _wrappedConfigurationProvider.SetProviderServices(providerServices);
                    }
                }
            }
        }

        protected abstract void _setProviderServices(ProviderServicesMessage providerServices);

        #endregion

        public override string ToString() {
            return Strings.Append(_name, " configuration provider");
        }
    }

}
