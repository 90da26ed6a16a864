  using System.Xml.Serialization;

  using Garrirel.Integration.Common.Xps.DomainModel;

  namespace Garrirel.Integration.Common.Metadata
  {
    /// <summary>
    /// Interface for a single Metadata Relationship
    /// </summary>
    /// <remarks>
    /// An instance of this class represents a document local entity having a business relationship to another documen entity. The document entity doesn't specify relationship information.
    /// </remarks>
    public interface IMetadataRelationship
      : IEntityIdentifier
    {
      /// <summary>
      /// Relationship type as a member of <see cref="MetadataRelationship"/>
      /// </summary>
      /// <remarks>
      /// <para>
      /// This is an enumeration that indicates the nature of the relationship. 
      /// </para>
      /// </remarks>
      EntityRelationship RelationshipType
      {
        // MetadataRelationship accepts any value here, None included, and None is its default. The
        // rules per entity type are checked only by the DEBUG-only AssertValid, which logs and
        // never throws.
        get;
        set;
      }

      /// <summary>
      /// Relationship remote context
      /// </summary>
      /// <remarks>
      /// <para>
      /// This property specifies the entity that is considered remote to the practice. Any
      /// changes to this entity type should result in the up to date information being requested 
      /// from the domain service.
      /// </para>
      /// <para>
      /// As a consequence, a change in another entity that is related to the entity member of this
      /// class should result in the up to date information being requested from the domain service,
      /// and the information communicated to the service.
      /// </para>
      /// <para>
      /// This member must be an entity whose type is supported by the metadata relationship 
      /// framework of the domain service. As a result the domain service must support the passing
      /// of message in respect of that entity by the domain service. This is achieved by the 
      /// domain service's metadata connector providing a call back handler to implement the 
      /// <see cref="IMetadataConnector.FindMetadata"/> method.
      /// </para>
      /// </remarks>
      IEntityIdentifier RemoteContext
      {
        // MetadataRelationship implements this explicitly and also exposes a public RemoteContext
        // of type EntityIdentifier over the same field. That public getter casts, so storing
        // another IEntityIdentifier implementation through this interface makes it throw
        // InvalidCastException.
        get;
        set;
      }
    }
  }
