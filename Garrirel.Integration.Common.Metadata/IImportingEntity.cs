  using Garrirel.Integration.Common.Xps.DomainModel;

  namespace Garrirel.Integration.Common.Metadata
  {
    /// <summary>
    /// Keeping track of the match on both sides of a connection
    /// </summary>
    /// <remarks>
    /// Metadata does not easily allow data to be used in messages from one database server to another.
    /// 
    /// The physical location of data is less important than the client for whom that data is relevant.
    /// </remarks>
    public interface IImportingEntity
      : IEntityIdentifier
    {
      /// <summary>
      /// The array of entities whose <see cref="ILocalEntity.LocalId"/> uniquely identifies an entity 
      /// locally that corresponds to the importing entity
      /// </summary>
      /// <remarks>
      /// Ususally the same entity exists on both the importing database and exporting database it is
      /// up to the host connector to resolve this match where possible. 
      /// </remarks>
      ILocalEntity[] LocalEntities { get; set;}

      /// <summary>
      /// If false the entity does not exist in the domain content of the importing database and must not
      /// be deleted from the importing datastore
      /// </summary>
      bool CanManage { get; set;}
    }
  }
