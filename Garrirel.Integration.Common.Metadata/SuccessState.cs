  namespace Garrirel.Integration.Common.Metadata
  {
    /// <summary>
    /// Describes the process state for the entity that is undergoing metadata transfer
    /// </summary>
    public enum SuccessState
    {
      /// <summary>
      /// The default value for a new instance
      /// </summary>
      Pending,

      /// <summary>
      /// Successfully transferred to the recipient of the message
      /// </summary>
      Success,

      /// <summary>
      /// Failed value or other validation issue
      /// </summary>
      Failed
    }
  }
