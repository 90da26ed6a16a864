  using System;

  namespace Garrirel.Integration.Common.Metadata
  {
    /// <summary>
    /// Delegate with signature compatible with <see cref="IMetadataConnector.FindMetadata"/>
    /// </summary>
    /// <param name="sender">Normally the instance of <see cref="IMetadataConnector"/> on which the method was called</param>
    /// <param name="e">An instance of <see cref="IFindMetadataEventArgs"/></param>
    public delegate void FindMetadataEventHandler(object sender, IFindMetadataEventArgs e);
  }
