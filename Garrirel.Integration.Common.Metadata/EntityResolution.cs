  namespace Garrirel.Integration.Common.Metadata
  {
    /// <summary>
    /// Describes methods used to resolve entities from metadata
    /// </summary>
    /// <remarks>
    /// <para>
    /// It is likely that parsing metadata to resolve entities will result in entities traversing a 
    /// business relationship. For example, parsing metadata related to an individual on the practice
    /// system, the situation may be reached where there is a proprietor relationship and it is 
    /// necessary to retrieve the data on the the proprietor.
    /// </para>
    /// <para>
    /// However it is likely that no matter how this entity is followed it will not be until the 
    /// entity is not included in the item list that this method will indicate that an entity should
    /// be followed.
    /// </para>
    /// </remarks>
    public enum EntityResolution
    {
      /// <summary>
      /// All metadata has been processed for the entity
      /// </summary>
      OK,

      /// <summary>
      /// Resolve metadata related to entity
      /// </summary>
      Resolve,

      /// <summary>
      /// Metadata from entity has been resolved to the life entity
      /// </summary>
      Resolved
    }
  }
