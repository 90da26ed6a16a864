  using System;
  using System.Xml.Serialization;

  using Garrirel.Integration.Common.Xps.DomainModel;

  namespace Garrirel.Integration.Common.Metadata
  {
    /// <summary>
    /// Delegate with signature of <see cref="IMetadataConnector.FindMatchingEntities"/>
    /// </summary>
    /// <param name="sender">Normally the instance of <see cref="IMetadataConnector"/> on which the method was called</param>
    /// <param name="e">An instance of <see cref="IFindMatchingEntitiesEventArgs"/></param>
    public delegate void FindMatchingEntitiesEventHandler(object sender, IFindMatchingEntitiesEventArgs e);
  }
