/*
 * Keeps the provider-service list and system configuration in two local storage files, reading and
 * writing them directly with no network step. In Integration.Initialize it is the provider
 * registered with IntegrationManager and it wraps a CentralConfigurationProvider, so its reads
 * also pull in the central provider's values while SetProviderServices stores at this level. A
 * change reported by the provider file writes that file's list straight into the inherited cache.
 */
using System;

using Garrirel.Integration.Common;
using Garrirel.Integration.Common.Messages;

using Garrirel.Integration.Framework;
using Garrirel.Integration.Framework.Base;
using Garrirel.Integration.Framework.Storage;
using Garrirel.Integration.Framework.Functions;
using Garrirel.Integration.Framework.Localization;

namespace Garrirel.Integration.Core {

    public class LocalConfigurationProvider : ConfigurationProvider {

        #region Private declarations

        protected IStorage _providers;
        protected IStorage _configuration;

        #endregion

        public LocalConfigurationProvider() : base() {
            _name = "local";
            _providers = new StorageFile(StorageLocations.LocalProviders, typeof(ProviderServicesMessage));
            _configuration = new StorageFile(StorageLocations.LocalConfiguration, typeof(SystemConfigurationMessage));
            _providers.DataModified += new StorageEvent(_providers_DataModified);
            _configuration.DataModified += new StorageEvent(_configuration_DataModified);
        }

        /// <summary>
        /// Same storage setup as the parameterless constructor, but _name is not set here.
        /// </summary>
        public LocalConfigurationProvider(ConfigurationProvider wrappedConfigurationProvider) : base(wrappedConfigurationProvider) {
            _providers = new StorageFile(StorageLocations.LocalProviders, typeof(ProviderServicesMessage));
            _configuration = new StorageFile(StorageLocations.LocalConfiguration, typeof(SystemConfigurationMessage));
            _providers.DataModified += new StorageEvent(_providers_DataModified);
            _configuration.DataModified += new StorageEvent(_configuration_DataModified);
        }

        #region Provider services and system configuration

        protected override ProviderServicesMessage _getProviderServices() {
            // Null from the file, or an object of another type, reaches the base class as no
            // reply.
            return _providers.Get() as ProviderServicesMessage;
        }

        protected override SystemConfigurationMessage _getSystemConfiguration() {
            return _configuration.Get() as SystemConfigurationMessage;
        }

        /// <summary>
        /// Called by the base class after it has already replaced its cache; the provider-services
        /// setter below is also given a message already marked Success.
        /// </summary>
        protected override void _setSystemConfiguration(SystemConfigurationMessage systemConfiguration) {
            _configuration.Set(systemConfiguration);
        }

        protected override void _setProviderServices(ProviderServicesMessage providerServices) {
            _providers.Set(providerServices);
        }

        /// <summary>
        /// Replaces the inherited list directly, outside ACCESSLOCK and without checking Result or
        /// changing the reget flag.
        /// </summary>
        private void _providers_DataModified(object sender, EventArgs e) {
            ProviderServicesMessage providerServices = _providers.Get() as ProviderServicesMessage;
            _providerServices = providerServices.Providers as ProviderServiceList;
        }

        private void _configuration_DataModified(object sender, EventArgs e) {
            Formatters.ToSystemConfiguration(_configuration.Get() as SystemConfigurationMessage);
        }

        #endregion

        /// <summary>
        /// Disposes both storage files, then the wrapped provider; repeat calls do nothing once
        /// _disposing is set.
        /// </summary>
        public override void Dispose() {
            if (!_disposing) {
                _disposing = true;
                if (_providers != null) _providers.Dispose();
                if (_configuration != null) _configuration.Dispose();
                GC.SuppressFinalize(this);
                if (_wrappedConfigurationProvider != null) _wrappedConfigurationProvider.Dispose();
            }
        }

		~LocalConfigurationProvider() {
            Dispose();
		}

	}

}
