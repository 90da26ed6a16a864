  using System;

  using Garrirel.Integration.Common.Xps.DomainModel;

  namespace Garrirel.Integration.Common.Metadata
  {
    /// <summary>
    /// Generic EventArgs for custom FindMetadata events
    /// </summary>
    public interface IFindMetadataEventArgs
    {
      /// <summary>
      /// Entity type to try and find
      /// </summary>
      DomainEntityType EntityType { get; }

      /// <summary>
      /// Entity id to try and find
      /// </summary>
      string EntityId { get; }

      /// <summary>
      /// Caller-defined context
      /// </summary>
      object UserData { get; }

      /// <summary>
      /// Metadata xml matching the parameter values
      /// </summary>
      string Metadata { get; set; }

    }
  }
