  using System;

  using Garrirel.Integration.Common.Xps.DomainModel;

  namespace Garrirel.Integration.Common.Metadata
  {
    /// <summary>
    /// Metadata entity type and Entity Id. 
    /// </summary>
    public interface IEntityIdentifier
    {
      /// <summary>
      /// Metadata Entity Id
      /// </summary>
      string EntityId { get; set;}

      /// <summary>
      /// Metadata Entity Type
      /// </summary>
      DomainEntityType EntityType { get; set;}
    }
  }
