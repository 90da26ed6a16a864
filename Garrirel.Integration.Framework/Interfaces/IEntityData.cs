/*
 * Read view of one entity's data: result, identity, timestamps, the entity DataSet and domain
 * views are get-only, and only the Client flag can be set. Other values go through the string
 * indexer or the Get and Set methods.
 */
using System;
using System.Data;
using System.Xml.Serialization;

using Garrirel.Integration.Common.Xps.DomainModel;

namespace Garrirel.Integration.Framework.Interfaces
{
    /// <summary>
    /// Entity data container class.
    /// </summary>
    public interface IEntityData
    {
        MessageResult Result { get;}
        string ResultDetails { get;}

        EntityType EntityType { get;}
        string EntityId { get;}
        string ServiceProviderId { get;}
        DataSet XpsDataSet { get;}
        DateTime ClientTimeStamp { get;}
        DateTime ServerTimeStamp { get;}

        [XmlIgnore]
        IPracticeDomain PracticeDomain { get; }
        [XmlIgnore]
        IDomainEntity SelectedEntity { get; }

        [XmlIgnore]
        Boolean Client { get; set; }

        object this[string key] { get; set; }

        object Get(string key);

        void Set(string key, object value);
    }
}
