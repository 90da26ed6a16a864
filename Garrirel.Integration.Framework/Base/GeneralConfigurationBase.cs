namespace Garrirel.Integration.Framework.Base
{
    /// <summary>
    /// General configuration settings (System.General). They can be overriden at each level of the
    /// configuration cascade, as the synchronization settings can.
    /// </summary>
    public abstract class GeneralConfigurationBase : OverridableBase
    {
        public override bool IsOverriding
        {
            get
            {
                // Same rule as the synchronization settings: a detached level uses its raw flag, a
                // level without a parent always overrides, otherwise the parent must allow it.
                if (IsIsolated) return _isOverridding;
                if (!IsWrapping) return true;
                return _isOverridding && _systemConfiguration.WrappedSystemConfiguration.General.AllowOverride;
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
                if (!_allowOverride) return false;
                return (!IsWrapping || _systemConfiguration.WrappedSystemConfiguration.General.AllowOverride);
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
                return (!IsWrapping || _systemConfiguration.WrappedSystemConfiguration.General.AllowOverride);
            }
        }

        protected GeneralConfigurationBase()
        {
        }

        protected GeneralConfigurationBase(SystemConfigurationBase systemConfiguration) : base(systemConfiguration)
        {
        }
    }
}
