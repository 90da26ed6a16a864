  namespace Garrirel.Integration.Common.Metadata
  {
    /// <summary>
    /// Instance of a single class for mapping entity types
    /// </summary>
    public interface IEntityIDMapItem
      : IEntityIdentifier
    {
      /// <summary>
      /// Local entity Id
      /// </summary>
      string LocalID { get; set;}
    }
  }
