  using System.Xml.Serialization;

  using Garrirel.Integration.Common.Xps.DomainModel;

  namespace Garrirel.Integration.Common.Metadata
  {
    /// <summary>
    /// Metadata about a type of information that provides an entity model for modelling domain practice management data.
    /// </summary>
    /// <remarks>
    /// The name of the entity must be unique for each document of metadata that an entity service provider creates.
    /// </remarks>
    public interface IMetadata
    {
      /// <summary>
      /// The name of the entity service provider that creates the metadata document.
      /// </summary>
      string ServiceProvider { get; set;}

      /// <summary>
      /// When the value is true the metadata document relates to the subject entity of the message.
      /// </summary>
      [XmlIgnore]
      bool IsSubject { get; set;}

      /// <summary>
      /// A mechanism that allows the receiver of the document to identify the state of the information document provider during the last connection between the service provider and provider
      /// </summary>
      /// <remarks>
      /// Most database technologies provide a unique identifier for the single transaction and can provide identifiers for transactions that follow. 
      /// </remarks>
      string LastKnownStateIdentifier { get; set;}

      /// <summary>
      /// The IMetadataItem instance for the subject entity.
      /// </summary>
      /// <remarks>
      /// The subject item is the one that describes the lifetime of the metadata instance. If the subject item is deleted then the containing IMetadata instance 
      /// being the Metadata document for the subject entity is no longer valid.
      /// </remarks>
      IMetadataItem SubjectItem { get; set;}

      /// <summary>
      /// This collection represents all metadata items contained in the IMetadata instance that are as a result of IMetadataRelationship
      /// </summary>
      IMetadataItemCollection Items { get; }

      /// <summary>
      /// Like IsSubject, AllItems carries XmlIgnore and has no setter. When the document is handled
      /// by XmlSerializer it is neither written nor read back, unlike Items.
      /// </summary>
      [XmlIgnore]
      IMetadataItemCollection AllItems { get; }

      /// <summary>
      ///  A collection of IMetadataRelationship for entities related to the subject entity in significant ways.
      /// </summary>
      /// <remarks>
      /// A value is significant if it is intended to cause cascading propagation of information about the relationship along the paths of all metadata relationships inter-linked to the significant relationship path. 
      /// </remarks>
      IMetadataRelationshipCollection SignificantRelationships { get; }

      /// <summary>
      /// Return a collection of IMetadataItem related to an IMetadataRelationship
      /// </summary>
      /// <param name="metadataRelationship">An instance of IMetadataRelationship</param>
      /// <returns>A collection of IMetadataItem related to the metadataItem</returns>
      IMetadataItem[] GetMetadataItems(IMetadataRelationship metadataRelationship);

      /// <summary>
      /// Return an IMetadataItem instance for an IEntityIdentifier by parsing the IMetadata
      /// </summary>
      /// <param name="id">An IEntityIdentifier providing EntityType and EntityId</param>
      /// <returns>The sole IMetadataItem instance for the passed IEntityIdentifier value</returns>
      IMetadataItem GetMetadataItem(IEntityIdentifier id);

      /// <summary>
      /// Return an IMetadataItem instance for an IMetadataItem by parsing the IMetadata
      /// </summary>
      /// <param name="item">An IMetadataItem providing EntityType and EntityId</param>
      /// <returns>The sole IMetadataItem instance for the passed IMetadataItem value</returns>
      IMetadataItem GetMetadataItem(IMetadataItem item);

      /// <summary>
      /// Return an IMetadataItem instance for an entity type and id
      /// </summary>
      /// <param name="entityType">The entity type</param>
      /// <param name="entityId">An entity id that represents an entity of the type indicated by the entityType parameter</param>
      IMetadataItem GetMetadataItem(DomainEntityType entityType, string entityId);

      /// <summary>
      /// Generates a string representation of the metadata.
      /// </summary>
      /// <returns>An xml representation of the current metadata object.</returns>
      string Serialize();

      /// <summary>
      /// Init the metadata object with state from an xml representation of the object.
      /// </summary>
      /// <param name="xml">An xml representation of the metadata object.</param>
      void CreateFromXml(string xml);
    }
  }
