  namespace Garrirel.Integration.Common.Metadata
  {
    /// <summary>
    /// These are the items of IImportingEntity.LocalEntities. LocalId names the local entity that
    /// matches an importing entity.
    /// </summary>
    public interface ILocalEntity
    {
      /// <summary>
      /// The local identifier of the entity
      /// </summary>
      /// <remarks>
      /// Together with whether the entity is one designated to be local, the value of this property 
      /// identifies the entity uniquely.
      /// </remarks>
      string LocalId { get; set;}
    }
  }
