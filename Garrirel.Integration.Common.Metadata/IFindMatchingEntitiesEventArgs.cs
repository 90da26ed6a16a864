  using System;
  using System.Xml.Serialization;


  using Garrirel.Integration.Common.Xps.DomainModel;

  namespace Garrirel.Integration.Common.Metadata
  {
    /// <summary>
    /// Instance of <see cref="EventArgs"/> to support <see cref="FindMatchingEntitiesEventHandler"/>
    /// </summary>
    public interface IFindMatchingEntitiesEventArgs
    {
      /// <summary>
      /// Instance of an object that implements interface <see cref="IMatchedEntities"/>
      /// </summary>
      /// <remarks>
      /// This is delivered by a connector to a requester in method <see cref="IMetadataConnector.FindMatchingEntities"/>.
      /// </remarks>
      IMatchedEntities MatchedEntities { get; set;}
    }
  }
