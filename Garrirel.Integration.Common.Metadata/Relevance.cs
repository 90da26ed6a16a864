  namespace Garrirel.Integration.Common.Metadata
  {
    /// <summary>
    /// Indication of the relevance of an entity external to the service the use of the metadata is related to
    /// </summary>
    public enum Relevance
    {
      /// <summary>
      /// Entity is normally required if present
      /// </summary>
      Normal = 2,

      /// <summary>
      /// Entity is not required
      /// </summary>
      Low = 1,

      /// <summary>
      /// Entity is not relevant externally
      /// </summary>
      None = 0
    }
  }
