/*
 * Resolves each synchronization behaviour setting either from this object's own fields or from the
 * same setting one level up, in the wrapped system configuration. An isolated or overriding object
 * uses its own fields. Otherwise each getter reads the wrapped configuration's
 * Synchronization.Behaviour, which resolves the same way, so a value can come from several levels
 * up. Whether a level may override depends on the AllowOverride of the level above it.
 */
namespace Garrirel.Integration.Framework.Base
{
    /// <summary>
    /// Configuration object for command synchronization behaviour
    /// </summary>
    /// <remarks>
    /// <para>Synchronization behaviour has the following hierarchical levels of settings:</para>
    /// <list type="Bullet">
    /// <item>Synchronization.Behaviour.DisableSynchronization</item>
    /// <item>Synchronization.Behaviour.SynchronizationEvents</item>
    /// </list>
    /// <para>settings can be overriden at provider settings level on independent basis</para>
    /// </remarks>
    public abstract class SynchronizationBehaviourConfigurationBase : OverridableBase
    {
        protected SynchronizationEventListBase _synchronizationEvents;
        protected bool _disableSynchronization;
        protected string _lastKnownStateIdentifier;

        public bool DisableSynchronization
        {
            get
            {
                if (IsIsolated) return _disableSynchronization;
                else
                {
                    // When not isolated and not wrapping, IsOverriding is true, so the delegating
                    // branch runs only once a wrapped configuration exists.
                    if (IsOverriding) return _disableSynchronization;
                    else return _systemConfiguration.WrappedSystemConfiguration.Synchronization.Behaviour.DisableSynchronization;
                }
            }
            set
            {
                _disableSynchronization = value;
            }
        }

        public SynchronizationEventListBase SynchronizationEvents
        {
            get
            {
                if (IsIsolated) return _synchronizationEvents;
                else
                {
                    if (IsOverriding)
                    {
                        // Merge adds clones of parent events whose type is missing here, so local
                        // events win per type and the added entries stay in the local list; local
                        // A with parent A and B leaves the local A plus a copy of B.
                        if (IsWrapping) _synchronizationEvents.Merge(_systemConfiguration.WrappedSystemConfiguration.Synchronization.Behaviour.SynchronizationEvents);
                        return _synchronizationEvents;
                    }
                    else return _systemConfiguration.WrappedSystemConfiguration.Synchronization.Behaviour.SynchronizationEvents;
                }
            }
            set
            {
                _synchronizationEvents = value;
            }
        }
        public string LastKnownStateIdentifier
        {
            get
            {
                if (IsIsolated) return _lastKnownStateIdentifier;
                else
                {
                    // An overriding level never reports null here, but an isolated one returns the
                    // raw field.
                    if (IsOverriding) return _lastKnownStateIdentifier == null ? string.Empty : _lastKnownStateIdentifier;
                    return _systemConfiguration.WrappedSystemConfiguration.Synchronization.Behaviour.LastKnownStateIdentifier;
                }
            }
            set
            {
                _lastKnownStateIdentifier = value;
            }
        }

        public override bool IsOverriding
        {
            get
            {
                if (IsIsolated) return _isOverridding;
                // Without a provider or a wrapped configuration there is nothing to inherit, so
                // local values are used even when the stored flag is false.
                if (!IsWrapping) return true;
                // Overriding needs both the stored flag and the parent's permission; the parent's
                // AllowOverride in turn checks its own parent.
                if (_isOverridding && _systemConfiguration.WrappedSystemConfiguration.Synchronization.Behaviour.AllowOverride) return true;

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
                if (!_allowOverride) return false;
                return (!IsWrapping || _systemConfiguration.WrappedSystemConfiguration.Synchronization.Behaviour.AllowOverride);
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
                // Unlike AllowOverride, this ignores the local _allowOverride flag and asks only
                // whether the level above permits overriding.
                return (!IsWrapping || SystemConfiguration.WrappedSystemConfiguration.Synchronization.Behaviour.AllowOverride);
            }
        }

        protected SynchronizationBehaviourConfigurationBase()
        {
        }

        protected SynchronizationBehaviourConfigurationBase(SystemConfigurationBase systemConfiguration) : base(systemConfiguration)
        {
        }
    }
}
