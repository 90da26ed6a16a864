  /*
   * Declares an enumerable set of metadata documents that callers add to and then read, replace or
   * test for by entity, given either as an identifier or as an entity type and id.
   */
  using System.Collections;

  using Garrirel.Integration.Common.Xps.DomainModel;

  namespace Garrirel.Integration.Common.Metadata
  {
    public interface IMetadataCollection
      : IEnumerable
    {
      void Add(IMetadata metadata);

      IMetadata this[IEntityIdentifier id]
      {
        get;
        set;
      }

      IMetadata this[DomainEntityType entityType, string entityId]
      {
        get;
        set;
      }

      bool Contains(DomainEntityType entityType, string entityId);

      bool Contains(IEntityIdentifier id);
    }
  }
