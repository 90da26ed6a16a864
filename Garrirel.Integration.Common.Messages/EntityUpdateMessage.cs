/*
 * Carries one entity update: a provider ID, an entity type, an ID map, a practice dataset and an
 * import log, each kept in the base message's keyed store under the property's own name. Getters
 * that find nothing stored create a default, store it and return it, so later reads see that same
 * object and edits made through it persist. PracticeDomain and SelectedEntity are not stored but
 * worked out again on each read. Client reads as false until it is set.
 */
using System.Xml.Serialization;
using System.Data;

using Garrirel.Integration.Framework;
using Garrirel.Integration.Framework.Base.Messages;
using Garrirel.Integration.Common.Xps.DataSets;
using Garrirel.Integration.Common.Xps.DomainModel;
using Garrirel.Integration.Common.Metadata;

namespace Garrirel.Integration.Common.Messages
{
    public class EntityUpdateMessage : EntityUpdateMessageBase
    {
        #region Properties
        /// <summary>
        /// ID from the provider.
        /// </summary>
        [XmlIgnore()]
        public override string EntityId
        {
            get
            {
                // The as-cast gives null both when no ID is stored and when the stored value is
                // not a string.
                return Get("EntityId") as string;
            }
            set
            {
                this["EntityId"] = value;
            }
        }
        /// <summary>
        /// The type of the entity we're working with.
        /// </summary>
        [XmlIgnore()]
        public override EntityType EntityType
        {
            get
            {
                object value = Get("EntityType");
                if (value == null)
                {
                    // EntityType.Null is the type used when none has been set.
                    value = EntityType.Null;
                    Set("EntityType", value);
                }
                return (EntityType)value;
            }
            set
            {
                Set("EntityType", value);
            }
        }

        /// <summary>
        /// Used to match entities.
        /// </summary>
        [XmlIgnore()]
        public override EntityIDMap EntityIDMap
        {
            get
            {
                object value = Get("EntityIDMap");
                if (value == null)
                {
                    value = new EntityIDMap();
                    Set("EntityIDMap", value);
                }
                // Once created, the same EntityIDMap instance comes back on every read, so callers
                // can fill it in place.
                return (EntityIDMap)value;
            }
            set
            {
                Set("EntityIDMap", value);
            }
        }
        
        /// <summary>
        /// The xps dataset.
        /// </summary>
        [XmlIgnore()]
        public override DataSet XpsDataSet
        {
            get
            {
                object value = Get("XpsDataSet");
                if (value == null)
                {
                    // A PracticeDataSet is the default so that PracticeDomain, which casts
                    // XpsDataSet to PracticeDataSet, works on a message that was never given a
                    // dataset.
                    value = new PracticeDataSet();
                    Set("XpsDataSet", value);
                }
                return (DataSet)value;
            }
            set
            {
                Set("XpsDataSet", value);
            }
        }
        
        /// <summary>
        /// Log object to keep track of what happened and why.
        /// </summary>
        [XmlIgnore()]
        public override Garrirel.Integration.Client.ImportLog.ImportExceptionLog Log
        {
            get
            {
                object value = Get("Log");
                if (value == null)
                {
                    value = new Garrirel.Integration.Client.ImportLog.ImportExceptionLog();
                    Set("Log", value);
                }
                return (Garrirel.Integration.Client.ImportLog.ImportExceptionLog)value;
            }
            set
            {
                Set("Log", value);
            }
        }

        /// <summary>
        /// The XpsDomain.
        /// </summary>
        [XmlIgnore()]
        public override IPracticeDomain PracticeDomain
        {
            get
            {
                // A new PracticeDomain is built over the current dataset on every read, so it
                // follows a dataset replaced through the setter. The cast throws
                // InvalidCastException if a DataSet that is not a PracticeDataSet was set.
                return new PracticeDomain((PracticeDataSet)XpsDataSet);
            }
        }

        /// <summary>
        /// The entity that is being worked on.
        /// </summary>
        [XmlIgnore()]
        public override IDomainEntity SelectedEntity
        {
            get
            {
                // Passes the whole message to Utilities.GetSelectedEntity on each read; nothing is
                // cached here.
                return Utilities.GetSelectedEntity(this);
            }
        }

        /// <summary>
        /// If this message was initiated by the client.
        /// </summary>
        [XmlIgnore()]
        public override bool Client
        {
            get
            {
                object value = Get("Client");
                // A missing value reads as false. A stored value is unboxed as bool, so only a
                // bool may be stored under this key.
                return value != null && (bool)value;
            }
            set
            {
                Set("Client", value);
            }
        }
        #endregion
    }
}
