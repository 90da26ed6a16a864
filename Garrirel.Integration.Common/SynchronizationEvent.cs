/*
 * Concrete synchronization event pairing a synchronization type with a behaviour; both
 * constructors only forward to the base class.
 */
using Garrirel.Integration.Framework.Base;
using Garrirel.Integration.Framework;
using System.Xml.Serialization;

namespace Garrirel.Integration.Common
{
    public class SynchronizationEvent : SynchronizationEventBase
    {
        #region Constructors

        public SynchronizationEvent()
            : base()
        {
        }

        /// <summary>
        /// Used by SynchronizationEventList.Create to build new entries.
        /// </summary>
        public SynchronizationEvent(SynchronizationType type, SynchronizationBehaviour behaviour)
            : base(type, behaviour)
        {
        }

        #endregion

    }
}
