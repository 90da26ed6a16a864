  namespace Garrirel.Integration.Common.Metadata
  {
    /// <summary>
    /// Describes the state of the entity when the metadataItem was passed
    /// </summary>
    public enum DataChangedState
    {
      /// <summary>
      /// The state has not been checked
      /// </summary>
      Unchecked = 0x0001,

      /// <summary>
      /// The entity has not been modified
      /// </summary>
      Unchanged = 0x0002,

      /// <summary>
      /// The state of the entity has been modified
      /// </summary>
      Modified = 0x0004,

      /// <summary>
      /// The entity had been modified previously
      /// </summary>
      PreviouslyModified = 0x0008,

      /// <summary>
      /// The metadataItem is new
      /// </summary>
      New = 0x0010,

      /// <summary>
      /// The state of the entity has been modified as subject
      /// </summary>
      ModifiedAsSubject = 0x0020,
    }
  }
