/*
 * Serialisable event list whose factory override builds a SynchronizationEvent from a type and
 * behaviour; the behaviour configuration owns one as its event collection.
 */
using System;
using System.Linq;
using Garrirel.Integration.Framework.Base;
using Garrirel.Integration.Framework;
using System.Xml.Serialization;

namespace Garrirel.Integration.Common
{
    /// <summary>
    /// XmlInclude registers SynchronizationEvent for XmlSerializer where entries are typed as the
    /// base class.
    /// </summary>
    [Serializable]
    [XmlInclude(typeof(SynchronizationEvent))]
    public class SynchronizationEventList : SynchronizationEventListBase
    {
        #region Constructors

        public SynchronizationEventList()
            : base()
        {
        }

        #endregion

        #region BaseClass Method overrides (from SynchronizationEventListBase)

        protected override SynchronizationEventBase Create(SynchronizationType type, SynchronizationBehaviour behaviour)
        {
            return new SynchronizationEvent(type, behaviour);
        }

        #endregion

    }
}
