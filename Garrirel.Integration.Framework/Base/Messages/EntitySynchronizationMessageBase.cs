using System;
using System.Xml.Serialization;

namespace Garrirel.Integration.Framework.Base.Messages
{
    /// <summary>
    /// Class for transporting entity data. Used to transport data between CI and entity broker of the service provider.
    /// </summary>
    [XmlRoot(Namespace = "http://www.garrirel.com/Integration/")]
	[Serializable]
    public abstract class EntitySynchronizationMessageBase : MessageBase
    {
        #region Abstract members

        /// <summary>
        /// GetEntities resolves the subject and each additional entity through GetEntity and writes
        /// the replies back here. Both must be non-null before that call.
        /// </summary>
        [XmlIgnore]
        public abstract CommonEntityBrokerMessageBase SubjectEntity { get; set; }

        [XmlIgnore]
        public abstract Garrirel.Integration.Common.Metadata.IMetadataBundle MetadataBundle { get; set; }

        [XmlIgnore]
        public abstract Garrirel.Integration.Common.Metadata.IChangeList ChangeList { get; set; }

        [XmlIgnore]
        public abstract Garrirel.Integration.Common.Metadata.MatchedEntities MatchedEntities { get; set; }

        /// <summary>
        /// Each element is replaced by the message GetEntity returns.
        /// </summary>
        [XmlIgnore]
        public abstract CommonEntityBrokerMessageBase[] AdditionalEntities { get; set; }

        #endregion
    }
}
