using System;
using System.Xml.Serialization;

namespace Garrirel.Integration.Framework.Base
{
    /// <summary>
    /// An object that wraps a property somewhere along the configuration hierarchy
    /// </summary>
    public abstract class OverridableBase : Garrirel.Integration.Framework.Interfaces.IOverridable, ICloneable
    {
        /// <summary>
        /// Owning configuration level. A null value makes this object isolated.
        /// </summary>
        protected SystemConfigurationBase _systemConfiguration;
        /// <summary>
        /// Raw flag only. Derived IsOverriding getters decide whether it takes effect.
        /// </summary>
        protected bool _isOverridding;
        protected bool _allowOverride;

        public abstract bool IsOverriding { get; set; }
        public abstract bool AllowOverride { get; set; }
        public abstract bool CanOverride { get; }

        /// <summary>
        /// Wrapped system configuration
        /// </summary>
        [XmlIgnore]
        public SystemConfigurationBase SystemConfiguration
        {
            get
            {
                return _systemConfiguration;
            }
            set
            {
                if (this._systemConfiguration == null)
                {
                    _systemConfiguration = value;
                }
                else
                {
                    _systemConfiguration = value;
                }
            }
        }

        /// <summary>
        /// Returns true if this object is within a wrapping cascade
        /// </summary>
        public virtual bool IsWrapping
        {
            get
            {
                // IsIsolated runs first and covers a null _systemConfiguration, so the checks
                // below never dereference null.
                if (IsIsolated) return false;
                // Wrapping needs both a provider and a parent configuration. Without either, this
                // level stands alone.
                if (_systemConfiguration.Provider == null) return false;
                if (_systemConfiguration.WrappedSystemConfiguration == null) return false;

                return true;
            }
        }

        /// <summary>
        /// Returns the system configuration isolated state
        /// </summary>
        public bool IsIsolated
        {
            get
            {
                // A detached object, for example one produced by Clone, counts as isolated, so
                // getters return its own fields.
                if (_systemConfiguration == null) return true;
                return _systemConfiguration.Isolated;
            }
        }


        protected OverridableBase()
        {
            _isOverridding = false;
            // By default the object is not overriding, and overriding is allowed.
            _allowOverride = true;
        }


        protected OverridableBase(SystemConfigurationBase systemConfiguration) : this()
        {
            this._systemConfiguration = systemConfiguration;
        }

        /// <summary>
        /// Clone object. The clone is detached from its system configuration
        /// </summary>
        /// <returns></returns>
        public object Clone()
        {
            // The copy is shallow: reference fields such as lists in derived classes are shared
            // with the original. Clearing the owner makes the clone isolated.
            OverridableBase obj = (OverridableBase)this.MemberwiseClone();
            obj._systemConfiguration = null;
            return obj;
        }
    }
}
