namespace Garrirel.Integration.Framework.Base
{
    /// <summary>
    /// Base for configuration providers: a source of the system configuration and of the provider
    /// services, which may wrap another provider further up the chain.
    /// </summary>
    public abstract class ConfigurationProviderBase
    {
        /// <summary>
        /// Set by Dispose, so a provider is released once.
        /// </summary>
        protected bool _disposing;

        public abstract string Name { get; }

        /// <summary>
        /// The provider this one wraps; its settings lie beneath this provider's.
        /// </summary>
        public abstract ConfigurationProviderBase WrappedConfigurationProvider { get; set; }

        public abstract ProviderServiceListBase GetProviderServices();

        /// <summary>
        /// With force, the list is read again from its source.
        /// </summary>
        public abstract ProviderServiceListBase GetProviderServices(bool force);

        public abstract SystemConfigurationBase GetSystemConfiguration();

        /// <summary>
        /// With force, the configuration is read again from its source.
        /// </summary>
        public abstract SystemConfigurationBase GetSystemConfiguration(bool force);

        public abstract void SetSystemConfiguration(SystemConfigurationBase systemConfiguration);

        public abstract void SetProviderServices(ProviderServiceListBase providerServices);

        public virtual void Dispose()
        {
            _disposing = true;
        }
    }
}
