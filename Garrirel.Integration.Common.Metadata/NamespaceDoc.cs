  namespace Garrirel.Integration.Common.Metadata
  {
    /// <summary>
    /// The namespace documentation class
    /// </summary>
    sealed class NamespaceDoc
    {
      #region Private constructor
      /// <summary>
      /// Representing private initializer.
      /// </summary>
      private NamespaceDoc()
      {
      }
      #endregion
    }
  }
