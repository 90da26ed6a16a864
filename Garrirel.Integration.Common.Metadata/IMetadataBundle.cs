  using System.Xml.Serialization;

  using Garrirel.Integration.Common.Xps.DomainModel;

  namespace Garrirel.Integration.Common.Metadata
  {
      /// <summary>
      /// A bundle is itself IMetadata and adds a subject document plus the documents of related
      /// entities.
      /// </summary>
      public interface IMetadataBundle
          : IMetadata
      {
          IMetadata SubjectEntity { get; set;}

          /// <summary>
          /// Excluded from XML in the same way as IMetadata.AllItems.
          /// </summary>
          [XmlIgnore]
          IMetadataCollection RelatedEntities { get; set;}

          bool SetSubjectEntity(string metadataXml);

          /// <summary>
          /// Initializes a collection of metadata for entities that are related to the subject entity.
          /// </summary>
          /// <remarks>
          /// The sole item in each item in the collection identifies the entity that caused the metadata item to be included in the collection.
          /// </remarks>
          bool SetRelatedEntities(FindMetadataEventHandler handler, object userData);

          /// <summary>
          /// Get the subject item for the metadata value of a subject or related item
          /// </summary>
          IMetadataItem GetRelatedEntitySubjectItem(IMetadataItem item);
      }
  }
