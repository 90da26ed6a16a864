/*
 * Resolves the primary service provider list through the configuration wrapping chain, with the
 * same isolation and override rules as the synchronization behaviour settings, but checked against
 * the wrapped configuration's SynchronizationMasters.
 */
namespace Garrirel.Integration.Framework.Base
{
    /// <summary>
    /// Configuration object for service provider settings
    /// </summary>
    /// <remarks>
    /// <para>Service masters configuration holds the primary service providers
    /// (Synchronization.SynchronizationMasters.PrimaryServiceProviders).</para>
    /// <para>settings can be overriden at the provider setting level on independent basis</para>
    /// </remarks>
    public abstract class SynchronizationMasterConfigurationBase : OverridableBase
    {
        protected ProviderListBase _primaryProviderList;

        /// <summary>
        /// Primary service providers
        /// </summary>
        public ProviderListBase PrimaryServiceProviders
        {
            get
            {
                if (IsIsolated) return _primaryProviderList;
                else
                {
                    // Nothing is merged here: an overriding level returns only its own list, and a
                    // non-overriding one returns the parent's list object itself, so changes made
                    // through it land in the parent.
                    if (IsOverriding) return _primaryProviderList;
                    else return _systemConfiguration.WrappedSystemConfiguration.Synchronization.SynchronizationMasters.PrimaryServiceProviders;
                }
            }
            set
            {
                _primaryProviderList = value;
            }
        }

        public override bool IsOverriding
        {
            get
            {
                if (IsIsolated) return _isOverridding;
                // With nothing to wrap, local values are used whatever the stored flag says;
                // otherwise the flag also needs the parent level's AllowOverride.
                if (!IsWrapping) return true;
                if (_isOverridding && _systemConfiguration.WrappedSystemConfiguration.Synchronization.SynchronizationMasters.AllowOverride) return true;

                return false;
            }
            set
            {
                this._isOverridding = value;
            }
        }

        public override bool AllowOverride
        {
            get
            {
                // A level that forbids overriding answers false regardless of its parents.
                if (!_allowOverride) return false;
                
                return (!IsWrapping || _systemConfiguration.WrappedSystemConfiguration.Synchronization.SynchronizationMasters.AllowOverride);
            }
            set
            {
                this._allowOverride = value;
            }
        }

        public override bool CanOverride
        {
            get
            {
                // Reports the parent's permission only, ignoring this level's own _allowOverride.
                return (!IsWrapping || SystemConfiguration.WrappedSystemConfiguration.Synchronization.SynchronizationMasters.AllowOverride);
            }
        }

        protected SynchronizationMasterConfigurationBase()
        {
        }

        protected SynchronizationMasterConfigurationBase(SystemConfigurationBase systemConfiguration) : base(systemConfiguration)
        {
        }
    }
}
