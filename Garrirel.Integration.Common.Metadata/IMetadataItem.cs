  using System;

  using Garrirel.Integration.Common.Xps.DomainModel;

  namespace Garrirel.Integration.Common.Metadata
  {
    /// <summary>
    /// A subset of a metadata relationship
    /// </summary>
    /// <remarks>
    /// Document references in the Xero Practice Manager use secondary attributes for specific substantive information.
    /// Where the context of the relationship to the document references is clear then the individual elements of the document does not specify relationship information.
    /// In the case of metadata relationships the relationship is substantive because it is used as information provided to clients. In the case of Xero Practice Manager
    /// the client relationships are often metadata relationships for documents maintained by Xero Practice Manager.
    /// </remarks>
    public interface IMetadataItem
      : IEntityIdentifier
    {
      /// <summary>
      /// A reference to the local system
      /// </summary>
      /// <remarks>
      /// This reference is the same as the key that is found locally in the system to which this instance corresponds.
      /// </remarks>
      string LocalId { get; set;}

      /// <summary>
      /// The type of relationship that this document based entity has with the Practice Domain entity
      /// </summary>
      EntityRelationship RelationshipType { get; set;}

      /// <summary>
      /// An identifier of a design time managed entity
      /// </summary>
      /// <remarks>
      /// The entity that drives the decision to provide this instance should always be a design time managed entity for which there is an indication in the message that the operation will ultimately take place on the exporting system.
      /// </remarks>
      IEntityIdentifier RemoteContext { get; set;}

      /// <summary>
      /// When the value is true the entity represented by the instance provided can be considered shared
      /// </summary>
      /// <remarks>
      /// <para>
      /// The bulk of information passed to clients which is considered as the data exchanged by document based metadata actually carries very little importance. The contact information used to facilitate the relationship such as however does carry some information.
      /// Wholly shared entities these are the fixed controllable items such as activities, address, bank accounts. Partly shared items
      /// <list type="bullet">
      /// <item>
      /// <description>The terms of employment include types of roles people play. The roles people play include employee and advisor roles. Although the entities are not equivalent for one practice to the other the usage itself represents sharing metadata.</description>
      /// </item>
      /// <item>
      /// <description>One key party relationship that may not be wholly shared is the telephone number which in Xero Practice Manager includes facsimimle, pager and mobile telephone. Any telephone number is considered shared.</description>
      /// </item>
      /// </list>
      /// Wholly unshared entities include items such as sole trade numbers, partnership numbers, tax file numbers, company numbers where the usage of these numbers are mutually exclusive on the practice system.
      /// </para>
      /// <para>
      /// The shared requirement could be expressed as a rule for validating the metadata for the subject entity. It is not particularly necessary to classify each metadata instance a this point. The connector can determine whether the value of the item has changed on its own.
      /// </para>
      /// </remarks>
      bool IsShared { get; set;}
  
      /// <summary>
      /// The date that the entity represented by the item instance was last updated
      /// </summary>
      DateTime LastModified { get; set;}

      /// <summary>
      /// Last modified date of this IMetadataCollection when it was treated as a Subject entity
      /// </summary>
      /// <remarks>
      /// <para>
      /// This is important because the EntityType and EntityId properties may be IMetadataItem wrappers for entities that are not treated as a subject entity for a document in their own right. 
      /// </para>
      /// <para>
      /// For example an activity in Xero Practice Manager represents dimensions of a work allocation to a staff member. The activity is not considered a subject entity in its own right. 
      /// </para>
      /// <para>
      /// Another example is an address for an individual, the address is a property of the individual and only the business relationship has dimensions. Only the individual is considered a subject  entity in its own right.
      /// </para>
      /// <para>
      /// The system that maintains the metadata has discretion as to whether these items have a lastModifiedAsSubject or whether lastModified is applicable. It is valid to test for the LastModifiedAsSubject larger than 0. However, if implementing a solution for which a change to an activity in Xero Practice Manager results in a change to information for that activity on another system then the LastModifiedAsSubject must have a valid date.
      /// </para>
      /// </remarks>
      DateTime LastModifiedAsSubject { get; set;}
  
      /// <summary>
      /// The time of the last known instance of the metadata item
      /// </summary>
      /// <remarks>
      /// In real life, replication and transaction performance may not be as geared to the timeliness and immediate visibiity in the order in which events actually occured after starting the metadata update process. In real life events might not guarantee the "happens before" relationship.
      /// </remarks>
      DateTime LastKnown { get; set;}

      /// <summary>
      /// Usage of the entity is represented by a list of one or more of:
      /// <list type="bullet">
      /// <item>
      /// <description>Relationship (optional property)</description>
      /// </item>
      /// <item>
      /// <description>Preference (relationship may be substantive) [optional property]</description>
      /// </item>
      /// <item>
      /// <description>Effectivity (relationship may be substantive) [optional property]</description>
      /// </item>
      /// </list>
      /// </summary>
      string Usage { get; set;}

      /// <summary>
      /// Relevance can be expressed as a requirement for the level of support for the metadata item and the influence of the entity in making decisions or carrying out transactions
      /// </summary>
      Relevance Relevance { get; set;}

      /// <summary>
      /// The value of an underlying entity that is wholly based on a reference entity.
      /// </summary>
      string Value { get; set; }

      /// <summary>
      /// Return a copy of the IMetadataItem instance
      /// </summary>
      /// <returns>A copy of the IMetadataItem instance</returns>
      IMetadataItem Copy();

      /// <summary>
      /// This overload neither overrides object.Equals(object) nor changes GetHashCode. It is
      /// chosen only when the argument's static type is IMetadataItem or derives from it. A call
      /// with an object argument, hash-based collections, and IList.Contains or IndexOf on an
      /// IMetadataItemCollection all use the object overload instead. Which properties take part in
      /// the comparison is up to the implementation. If two items compare equal here, that does not
      /// make them equal in a Hashtable or when removed from an ArrayList-backed collection.
      /// </summary>
      bool Equals(IMetadataItem item);
    }
  }
