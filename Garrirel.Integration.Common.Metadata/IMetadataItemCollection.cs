  /*
   * Declares a list of metadata items that, besides plain list access, callers can add to and look
   * up by entity type and id, either through the read-only indexers or through Find.
   */
  using System.Collections;
  using System.Xml.Serialization;

  using Garrirel.Integration.Common.Xps.DomainModel;

  namespace Garrirel.Integration.Common.Metadata
  {
    public interface IMetadataItemCollection 
      : IList,
        ICollection,
        IEnumerable
    {
      void Add(IMetadataItem item);

      IMetadataItem this[IEntityIdentifier id]
      {
        get;
      }

      IMetadataItem this[DomainEntityType type, string id]
      {
        get;
      }

      IMetadataItem Find(DomainEntityType type, string id);
    }
  }
