/*
 * Reads the provider-service list and the system configuration from remote central services and
 * keeps the last reply of each in a local storage file. A third storage file holds the central
 * service endpoints. Each read or write looks up the SystemConfiguration or ProviderServices entry
 * there, builds a proxy through IntegrationManager and calls it. When the lookup or the call
 * fails, reads fall back to the cached file, and configuration writes are logged and dropped. A
 * change reported by the endpoint file clears the caches inherited from ConfigurationProvider, so
 * the next get goes back to the service.
 */
using System;

using Garrirel.Integration.Common;
using Garrirel.Integration.Common.Messages;

using Garrirel.Integration.Framework;
using Garrirel.Integration.Framework.Base;
using Garrirel.Integration.Framework.Interfaces.Services;

using Garrirel.Integration.Client.WebServices;

using Garrirel.Integration.Framework.Storage;
using Garrirel.Integration.Framework.Functions;
using Garrirel.Integration.Framework.Localization;

namespace Garrirel.Integration.Core {

    public class CentralConfigurationProvider : ConfigurationProvider {

        #region Private declarations

        /// <summary>
        /// Cache of the last provider-services reply; read back when the central service cannot be
        /// reached.
        /// </summary>
        protected IStorage _providers;
        protected IStorage _configuration;
        /// <summary>
        /// List of central service endpoints, each found by its IntegrationService value.
        /// </summary>
        protected IStorage _centralservices;

        #endregion

        public CentralConfigurationProvider() : base() {
            _name = "central";
            _providers = new StorageFile(StorageLocations.GlobalProvidersCache, typeof(ProviderServicesMessage));
            _configuration = new StorageFile(StorageLocations.GlobalConfigurationCache, typeof(SystemConfigurationMessage));
            _centralservices = new StorageFile(StorageLocations.CentralServices, typeof(ProviderServicesMessage));
            // Subscribing here means any change the endpoint file reports drops the cached values.
            _centralservices.DataModified += new StorageEvent(_centralservices_DataModified);
        }

        /// <summary>
        /// Same storage setup as the parameterless constructor, but _name is not set here.
        /// </summary>
        public CentralConfigurationProvider(ConfigurationProvider wrappedConfigurationProvider) : base(wrappedConfigurationProvider) {
            _providers = new StorageFile(StorageLocations.GlobalProvidersCache, typeof(ProviderServicesMessage));
            _configuration = new StorageFile(StorageLocations.GlobalConfigurationCache, typeof(SystemConfigurationMessage));
            _centralservices = new StorageFile(StorageLocations.CentralServices, typeof(ProviderServicesMessage));
            _centralservices.DataModified += new StorageEvent(_centralservices_DataModified);
        }

		#region Provider services and system configuration

        /// <summary>
        /// True only when the stored endpoint list has a SystemConfiguration entry. An empty file,
        /// a Providers value that is not a ProviderServiceList, or any other exception gives false.
        /// </summary>
        public bool ConfigurationServiceRegistered() {
            try {
                ProviderServicesMessage centralServices = _centralservices.Get() as ProviderServicesMessage;
                if (centralServices != null) {
                    ProviderServiceList providerServices = centralServices.Providers as ProviderServiceList;
                    if (providerServices.IndexOf(IntegrationService.SystemConfiguration) > -1) {
                        return true;
                    }
                }
            } catch {
            }
            return false;
        }

		protected override ProviderServicesMessage _getProviderServices() {
            try {
                ProviderServicesMessage centralServices = _centralservices.Get() as ProviderServicesMessage;
                if (centralServices != null) {
                    ProviderServiceList providerServices = centralServices.Providers as ProviderServiceList;
                    // Example: with endpoints [SystemConfiguration, ProviderServices], index is 1
                    // and that entry's proxy is asked for the list; with only
                    // [SystemConfiguration], index is -1 and the cached copy is returned.
                    int index = providerServices.IndexOf(IntegrationService.ProviderServices);
                    if (index > -1) {
                        ProviderServiceBase providerService = providerServices[index];
                        ProviderServicesMessage providers = (IntegrationManager.Instance.CreateProxyManager(providerService) as IProviderServicesService).GetProviderServices(null) as ProviderServicesMessage;
                        // The reply is cached whatever its Result;
                        // ConfigurationProvider.GetProviderServices decides from Result whether to
                        // use it.
                        _providers.Set(providers);
                        return providers;
                    } else {
                        Log.Warning(this, "_getProviderServices", EventType.BreakPoint, "No Central Service defined for Services.");
                    }
                } else {
                    // Nothing readable in the endpoint file: an empty endpoint message is written
                    // in its place before falling back to the cache.
                    _centralservices.Set(new ProviderServicesMessage());
                }
            } catch (Exception ex) {
                Log.Exception(this, "_getProviderServices", EventType.StopPoint, "An unexpected exception occurred whilst loading central services configuration.", ex);
            }

            // Fallback for every path that did not return above; may be null when nothing has been
            // cached yet, which the base class treats as no reply.
            return _providers.Get() as ProviderServicesMessage;
		}

		/// <summary>
		/// Same lookup as _getProviderServices, against the SystemConfiguration entry and the
		/// configuration cache.
		/// </summary>
		protected override SystemConfigurationMessage _getSystemConfiguration() {
            try {
                ProviderServicesMessage centralServices = _centralservices.Get() as ProviderServicesMessage;
                if (centralServices != null) {
                    ProviderServiceList providerServices = centralServices.Providers as ProviderServiceList;
                    int index = providerServices.IndexOf(IntegrationService.SystemConfiguration);
                    if (index > -1) {
                        ProviderServiceBase providerService = providerServices[index];
                        SystemConfigurationMessage configuration = (IntegrationManager.Instance.CreateProxyManager(providerService) as ISystemConfigurationService).GetSystemConfigurationSettings(null) as SystemConfigurationMessage;
                        _configuration.Set(configuration);
                        return configuration;
                    } else {
                        Log.Warning(this, "_getSystemConfiguration", EventType.BreakPoint, "No Central Service defined for Configuration.");
                    }
                } else {
                    _centralservices.Set(new ProviderServicesMessage());
                }
            } catch (Exception ex) {
                Log.Exception(this, "_getSystemConfiguration", EventType.StopPoint, "An unexpected exception occurred whilst loading central services configuration.", ex);
            }

            return _configuration.Get() as SystemConfigurationMessage;
		}

		protected override void _setSystemConfiguration(SystemConfigurationMessage systemConfiguration) {
            try {
                ProviderServicesMessage centralServices = _centralservices.Get() as ProviderServicesMessage;
                if (centralServices != null) {
                    ProviderServiceList providerServices = centralServices.Providers as ProviderServiceList;
                    int index = providerServices.IndexOf(IntegrationService.SystemConfiguration);
                    if (index > -1) {
                        ProviderServiceBase providerService = providerServices[index];
                        // The service's reply, not the message sent, is what gets cached.
                        SystemConfigurationMessage configuration = (IntegrationManager.Instance.CreateProxyManager(providerService) as ISystemConfigurationService).SetSystemConfigurationSettings(systemConfiguration) as SystemConfigurationMessage;
                        _configuration.Set(configuration);
                        return;
                    } else {
                        Log.Warning(this, "_getSystemConfiguration", EventType.BreakPoint, "No Central Service defined for Configuration.");
                    }
                } else {
                    _centralservices.Set(new ProviderServicesMessage());
                }
            } catch (Exception ex) {
                Log.Exception(this, "_getSystemConfiguration", EventType.StopPoint, "An unexpected exception occurred whilst loading central services configuration.", ex);
            }
		}

		/// <summary>
		/// Provider services can only be read from the central service. The base
		/// SetProviderServices calls this only on a LocalConfigurationProvider or on a provider
		/// that wraps none, so this is reached when this provider wraps none or by a direct call,
		/// and it always throws.
		/// </summary>
		protected override void _setProviderServices(ProviderServicesMessage providerServices) {
            Log.Warning(this, "_setProviderServices", EventType.Alarm, "Attempting to save provider services to the central service.");
            throw new ApplicationException("Cannot store provider services to the central services configuration provider");
        }

        public ProviderServiceListBase GetCentralServices() {
            // Expects the endpoint file to hold a ProviderServicesMessage; when it does not, the
            // dereference throws NullReferenceException.
            return (_centralservices.Get() as ProviderServicesMessage).Providers;
        }

        public void SetCentralServices(ProviderServiceListBase providers) {
            // Result is left unset here; the endpoint message is only ever read for its Providers
            // list.
            ProviderServicesMessage centralservices = new ProviderServicesMessage();
            centralservices.Providers = providers;
            _centralservices.Set(centralservices);
        }

        /// <summary>
        /// Nulling the inherited caches makes the next GetSystemConfiguration or
        /// GetProviderServices call reload, since a null cache counts as not loaded. This handler
        /// does not take ACCESSLOCK.
        /// </summary>
        private void _centralservices_DataModified(object sender, EventArgs e) {
            _systemConfiguration = null;
            _providerServices = null;
        }


		#endregion

		/// <summary>
		/// Disposes the three storage files, then the wrapped provider; the _disposing flag makes
		/// later calls, such as the one from the finalizer, do nothing.
		/// </summary>
		public override void Dispose() {
			if (!_disposing) {
				_disposing = true;
				if (_providers != null) _providers.Dispose();
				if (_configuration != null) _configuration.Dispose();
				if (_centralservices != null) _centralservices.Dispose();
				GC.SuppressFinalize(this);
				if (_wrappedConfigurationProvider != null) _wrappedConfigurationProvider.Dispose();
			}
		}

		~CentralConfigurationProvider() {
			Dispose();
		}

	}

}
