using System;

namespace Garrirel.Integration.Framework.Base
{
    /// <summary>
    /// Configurable synchronization event
    /// </summary>
    /// <remarks>
    /// This class represents a combination of a <see cref="SynchronizationType"/> and an associated trigger,
    /// <see cref="SynchronizationBehaviour"/>.
    /// </remarks>
    public abstract class SynchronizationEventBase: ICloneable
    {
        private SynchronizationType _type;
        private SynchronizationBehaviour _synchronizationBehaviour;

        /// <summary>
        /// Type of supported synchronization related query schema
        /// </summary>
        public SynchronizationType Type
        {
            get { return _type; }
            set { _type = value; }
        }

        /// <summary>
        /// The synchronization behaviour related to this synchronization type
        /// </summary>
        public SynchronizationBehaviour SynchronizationBehaviour
        {
            get { return _synchronizationBehaviour; }
            set { _synchronizationBehaviour = value; }
        }

        protected SynchronizationEventBase()
        {
        }

        protected SynchronizationEventBase(SynchronizationType type, SynchronizationBehaviour synchronizationBehaviour)
        {
            Type = type;
            _synchronizationBehaviour = synchronizationBehaviour;
        }

        /// <summary>
        /// Compares type and behaviour, and the argument must not be null. The list's Contains
        /// matches on type alone.
        /// </summary>
        public bool Equals(SynchronizationEventBase synchronizationEvent)
        {
            if (synchronizationEvent.Type != this.Type) return false;
            if (synchronizationEvent.SynchronizationBehaviour != this.SynchronizationBehaviour) return false;
            
            return true;
        }

        public object Clone()
        {
            // Merge adds these clones instead of sharing the source objects.
            return this.MemberwiseClone();
        }
    }
}
