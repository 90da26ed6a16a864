/*
 * Abstract message for entity-broker requests, naming one entity or several entity types and
 * carrying entity data as DataSets. XmlIgnore keeps these properties out of XML serialization.
 */
using System;
using System.Data;
using System.Xml.Serialization;

namespace Garrirel.Integration.Framework.Base.Messages
{
    /// <summary>
    /// Base class for the messages containing client data queries.
    /// </summary>
    public abstract class CommonEntityBrokerMessageBase : MessageBase
    {
        #region Abstract members

        [XmlIgnore]
        public abstract EntityType EntityType { get; set; }

        /// <summary>
        /// Read by GetEntityList to choose which types to merge; must not be null there.
        /// </summary>
        [XmlIgnore]
        public abstract EntityType[] EntityTypes { get; set; }

        [XmlIgnore]
        public abstract string EntityId { get; set; }

        [XmlIgnore]
        public abstract DataSet XpsDataSet { get; set; }

        [XmlIgnore]
        public abstract RelatedEntities RelatedEntities { get; set; }

        /// <summary>
        /// Filled by GetEntityList with the merged per-type data.
        /// </summary>
        [XmlIgnore]
        public abstract DataSet EntityList { get; set; }

        [XmlIgnore]
        public abstract Boolean Client { get; set; }

        #endregion
    }
}
