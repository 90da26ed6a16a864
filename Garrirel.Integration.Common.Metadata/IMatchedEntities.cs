  using System.Xml.Serialization;

  using Garrirel.Integration.Common.Xps.DomainModel;

  namespace Garrirel.Integration.Common.Metadata
  {
    /// <summary>
    /// An instance of a collection implementing <see cref="IImportingEntity"/>
    /// </summary>
    public interface IMatchedEntities
    {
      /// <summary>
      /// The practice domain the entities are matched in
      /// </summary>
      IPracticeDomain PracticeDomain { get;set;}

      IImportingEntity[] ImportingEntities { get;set;}

      /// <summary>
      /// This matches on entity id alone, without entity type, and reports presence as a bool.
      /// </summary>
      bool FindImportingEntity(string entityId);

      void Add(ImportingEntity item);
    }
  }
