  using System;
  using System.Diagnostics;
  using System.Xml.Serialization;

  using Garrirel.Integration.Common.Xps.DomainModel;

  namespace Garrirel.Integration.Common.Metadata
  {
    /// <summary>
    /// A single business relationship
    /// </summary>
    /// <remarks>
    /// Metadata Relationships support business relationships. Metadata Entities are Domain Entities
    /// which are used to record metadata. They are related in a Xero domain model such that it is
    /// possible to derive meaningful contextual information that can be captured in metadata.
    /// 
    /// Metadata Relationships connect one business entity to another.
    /// 
    /// An indication is provided to indicate which entities are responsible for the lifetime of
    /// the Metadata Relationship. In other words, the remote context entity could delete the Metadata
    /// Relationship if this entity is deleted.
    /// 
    /// Metadata Entites related to other Metadata Entities as a result of a Metadata Relationship are
    /// subject to the same rules as all other Metadata Entities. This implies that there are rules
    /// for the propagation of messages containing information about these entitites when the business
    /// relationship changes.
    /// </remarks>
    public sealed class MetadataRelationship
      : IMetadataRelationship
    {
      /// <summary>
      /// Construct a new instance of MetadataRelationship
      /// </summary>
      /// <param name="entityType">Local entity type</param>
      /// <param name="entityId">Local entity Id</param>
      /// <param name="relationshipType">The nature of the relationship</param>
      /// <param name="remoteContextEntityType">The metadata entity which the relationship applies to</param>
      /// <param name="remoteContextEntityId">The metadata entity Id which the relationship applies to</param>
      public MetadataRelationship(
          DomainEntityType entityType,
          string entityId,
          EntityRelationship relationshipType,
          DomainEntityType remoteContextEntityType,
          string remoteContextEntityId
          )
      {
        // The values pass through the property setters, so an invalid entity type or a null or
        // empty id throws here. EntityType is set first, so a bad type is reported before a bad
        // id. The remote context is stored without any check.
        EntityType = entityType;
        EntityId = entityId;
        RelationshipType = relationshipType;
        // The three-argument constructor passes its own type and id here, so that relationship
        // points back at its own entity.
        RemoteContext = new EntityIdentifier(remoteContextEntityType, remoteContextEntityId);
      }

      /// <summary>
      /// Construct a new instance of MetadataRelationship
      /// </summary>
      /// <param name="entityType">Local entity type</param>
      /// <param name="entityId">Local entity Id</param>
      /// <param name="relationshipType">The nature of the relationship</param>
      public MetadataRelationship(
          DomainEntityType entityType,
          string entityId,
          EntityRelationship relationshipType
          )
        : this(entityType, entityId, relationshipType, entityType, entityId)
      {
      }

      /// <summary>
      /// Construct a new instance of MetadataRelationship
      /// </summary>
      public MetadataRelationship()
      {
      }

      /// <summary>
      /// The parameterless constructor runs no setter, so this keeps default(DomainEntityType)
      /// until a value is assigned. The rejected-type check below applies only to values that are
      /// assigned.
      /// </summary>
      private DomainEntityType m_EntityType;
      /// <summary>
      /// Metadata Entity type
      /// </summary>
      /// <remarks>
      /// <para>
      /// This property specifies the entity that is considered remote to the practice. Any 
      /// changes to this entity type should be updated in the remote service.
      /// <para>
      /// <para>
      /// As a consequence, a change in another entity that is related to the entity member of this 
      /// class should result in the up to date information being requested from the domain service,
      /// and the information communicated to the service.
      /// </para>
      /// </remarks>
      /// <exception cref="System.ArgumentException">The set value is invalid</exception>
      public DomainEntityType EntityType
      {
        get
        {
          return m_EntityType;
        }
        set
        {
          // Activity, PracticeWorksheet, ActivityList and ServiceEntity are rejected here.
          // AssertValid reports the same four types, so keep the two lists in step. The field
          // keeps its old value when the setter throws.
          if (value == DomainEntityType.Activity || value == DomainEntityType.PracticeWorksheet || value == DomainEntityType.ActivityList || value == DomainEntityType.ServiceEntity)
          {
            string message = string.Format("MetadataRelationship.EntityType cannot be '{0}' as this type has no related entities", value);
            // The error is logged before the throw, so it is recorded even when a caller catches
            // the exception.
            Garrirel.Integration.Framework.Log.Exception(this, string.Empty, Garrirel.Integration.Framework.EventType.Error, message);
            throw new ArgumentException(message, "value");
          }
          m_EntityType = value;
        }
      }

      /// <summary>
      /// The setter never stores null or empty. The parameterless constructor, which XmlSerializer
      /// needs, still leaves this null until a value is set.
      /// </summary>
      private string m_EntityId = null;
      /// <summary>
      /// The Metadata Entity Id
      /// </summary>
      /// <remarks>
      /// <para>
      /// In combination with the <see cref="EntityType" /> property, the value of this property provides a unique reference to the metadata entity that for which this instance forms part of the Metadata for that entity.
      /// </para>
      /// </remarks>
      public string EntityId
      {
        get
        {
          return m_EntityId;
        }
        set
        {
          // A null id is logged as Fatal and an empty id as Error. Both throw and leave the
          // previous value in place. Whitespace-only ids such as " " are accepted.
          if (value == null)
          {
            const string message = "value is null";
            Garrirel.Integration.Framework.Log.Exception(this, string.Empty, Garrirel.Integration.Framework.EventType.Fatal, message);
            throw new ArgumentNullException("value", message);
          }

          if (value.Length == 0)
          {
            const string message = "value.Length is zero";
            Garrirel.Integration.Framework.Log.Exception(this, string.Empty, Garrirel.Integration.Framework.EventType.Error, message);
            throw new ArgumentException(message, "value");
          }

          m_EntityId = value;
        }
      }

      /// <summary>
      /// The setter accepts every value, None included. Which relationship types suit which entity
      /// type is checked only by AssertValid, and only in DEBUG builds.
      /// </summary>
      private EntityRelationship m_RelationshipType = EntityRelationship.None;
      /// <summary>
      /// Relationship type as a member of <see cref="MetadataRelationship"/>
      /// </summary>
      /// <remarks>
      /// <para>
      /// This is an enumeration that indicates the nature of the relationship. 
      /// </para>
      /// </remarks>
      public EntityRelationship RelationshipType
      {
        get
        {
          return m_RelationshipType;
        }
        set
        {
          m_RelationshipType = value;
        }
      }

      /// <summary>
      /// This starts as an EntityIdentifier rather than null, so the context getters return an
      /// object after the parameterless constructor.
      /// </summary>
      private IEntityIdentifier m_Context = new EntityIdentifier();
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
      /// <see cref="Garrirel.Integration.Common.Xps.DomainModel.IMetadataConnector.FindMetadata"/> method.
      /// </para>
      /// </remarks>
      [XmlIgnore]
      IEntityIdentifier IMetadataRelationship .RemoteContext
      {
        // This explicit interface member and the public RemoteContext read and write the same
        // field.
        get
        {
          return m_Context;
        }
        set
        {
          m_Context = value;
        }
      }

      /// <summary>
      /// A false or true for the <see cref="RemoteContext"/> not being used or being used
      /// </summary>
      /// <remarks>
      /// <para>
      /// The loading method in <see cref="Garrirel.Integration.Framework.Functions.Serialization"/> 
      /// uses <see cref="System.Xml.Serialization.XmlSerializer.Deserialize(System.IO.Stream)"/> 
      /// which requires default constructors for all classes that are loadable from XML. In so 
      /// doing it deserializes to properties and not fields so as to set the interface member. The 
      /// <see cref="System.Xml.Serialization.XmlSerializer"/> class relies on "Specified" members 
      /// for optional members but it is not possible for an optional member to be of reference type.
      /// </para>
      /// <para>
      /// In order to support serialization the member required by the XmlSerializer has been added
      /// as a "Specified" member. This does not take part in the serialized output.
      /// </para>
      /// </remarks>
      [XmlIgnore]
      public bool RemoteContextSpecified
      {
        get
        {
          // XmlSerializer reads this to decide whether to write RemoteContext. It is true only
          // when the context exists, its type differs from default(DomainEntityType) and its id is
          // not null. An empty id still counts as specified.
          return m_Context != null && m_Context.EntityType != default(DomainEntityType) && m_Context.EntityId != null;
        }
        // The deserializer may call this setter. The value is ignored because the getter is
        // computed from the context.
        set
        {
            //empty for serialisation with XmlSerializer
        }
      }

      /// <summary>
      /// Implement IMetadataRelationship.RemoteContext for this class in unambiguous way
      /// </summary>
      public EntityIdentifier RemoteContext
      {
        get
        {
          // This throws InvalidCastException if the interface setter stored another
          // IEntityIdentifier implementation. A null context is returned as null.
          return (EntityIdentifier)m_Context;
        }
        set
        {
          // Null is accepted. RemoteContextSpecified is then false, so the element is left out
          // when serializing.
          m_Context = value;
        }
      }

      /// <summary>
      /// Return whether this class is valid
      /// </summary>
      /// <param name="entityType">Entity type to test for validity</param>
      /// <param name="relationshipType">RelationshipType to test for validity</param>
      [Conditional("DEBUG")]
      public static void AssertValid(
          DomainEntityType entityType,
          EntityRelationship relationshipType
          )
      {
        string message;
        // This only logs through Log.Exception. It never throws and returns nothing. The
        // Conditional attribute removes calls, together with the evaluation of their arguments,
        // from builds without DEBUG.
        switch (entityType)
        {
          // The default label catches only entity types named in no case below, wherever it is
          // placed in the switch.
          default:
            {
              const string unknownTypeMessage = "Unknown entity type";
              Garrirel.Integration.Framework.Log.Exception(null, string.Empty, Garrirel.Integration.Framework.EventType.Error, unknownTypeMessage);
            }
            break;
          // PracticeClient is the only entity type here that rejects Advisors, TradeAddress and
          // Trades.
          case DomainEntityType.PracticeClient:
            // Within each entity type only the first group of cases is logged. The listed allowed
            // cases, the inner default and any enum member added later all reach the same break
            // and pass.
            switch (relationshipType)
            {
              case EntityRelationship.Advisors:
              case EntityRelationship.Partners:
              case EntityRelationship.Proprietor:
              case EntityRelationship.Officers:
              case EntityRelationship.RegisteredAddress:
              case EntityRelationship.TradeAddress:
              case EntityRelationship.Trades:
                message = string.Format("EntityType '{0}' cannot have a relationship of type '{1}'", entityType, relationshipType);
                Garrirel.Integration.Framework.Log.Exception(null, string.Empty, Garrirel.Integration.Framework.EventType.Error, message);
                break;
              case EntityRelationship.None:
              case EntityRelationship.ActivityContacts:
              case EntityRelationship.BankAccounts:
              case EntityRelationship.Banks:
              case EntityRelationship.Contacts:
              case EntityRelationship.Partnerships:
              case EntityRelationship.Relationships:
              case EntityRelationship.Officerships:
              case EntityRelationship.SoleTrades:
              case EntityRelationship.Executors:
              case EntityRelationship.Settlors:
              case EntityRelationship.Trustees:
              case EntityRelationship.Beneficiaries:
              case EntityRelationship.Beneficiaryships:
              default:
                break;
            }
            break;
          case DomainEntityType.PracticePerson:
          // Person and Individual share one rule set.
          case DomainEntityType.PracticeIndividual:
            switch (relationshipType)
            {
              case EntityRelationship.Partners:
              case EntityRelationship.Partnerships:
              case EntityRelationship.Proprietor:
              case EntityRelationship.Relationships:
              case EntityRelationship.SoleTrades:
                message = string.Format("EntityType '{0}' cannot have a relationship of type '{1}'", entityType, relationshipType);
                Garrirel.Integration.Framework.Log.Exception(null, string.Empty, Garrirel.Integration.Framework.EventType.Error, message);
                break;
              case EntityRelationship.None:
              case EntityRelationship.ActivityContacts:
              case EntityRelationship.Advisors:
              case EntityRelationship.BankAccounts:
              case EntityRelationship.Banks:
              case EntityRelationship.Contacts:
              case EntityRelationship.Officers:
              case EntityRelationship.Officerships:
              case EntityRelationship.RegisteredAddress:
              case EntityRelationship.TradeAddress:
              case EntityRelationship.Trades:
              default:
                break;
            }
            break;
          // A partnership client may have Proprietor, TradeAddress and Trades. It may not have
          // Partnerships or SoleTrades, which PracticeClient allows.
          case DomainEntityType.PracticePartnershipClient:
            switch (relationshipType)
            {
              case EntityRelationship.Partners:
              case EntityRelationship.Partnerships:
              case EntityRelationship.Relationships:
              case EntityRelationship.Officers:
              case EntityRelationship.Officerships:
              case EntityRelationship.RegisteredAddress:
              case EntityRelationship.SoleTrades:
                message = string.Format("EntityType '{0}' cannot have a relationship of type '{1}'", entityType, relationshipType);
                Garrirel.Integration.Framework.Log.Exception(null, string.Empty, Garrirel.Integration.Framework.EventType.Error, message);
                break;
              case EntityRelationship.None:
              case EntityRelationship.ActivityContacts:
              case EntityRelationship.Advisors:
              case EntityRelationship.BankAccounts:
              case EntityRelationship.Banks:
              case EntityRelationship.Contacts:
              case EntityRelationship.Proprietor:
              case EntityRelationship.TradeAddress:
              case EntityRelationship.Trades:
              default:
                break;
            }
            break;
          // This differs from the partnership client only in allowing Partners and rejecting
          // Proprietor.
          case DomainEntityType.PracticeCompany:
            switch (relationshipType)
            {
              case EntityRelationship.Partnerships:
              case EntityRelationship.Proprietor:
              case EntityRelationship.Relationships:
              case EntityRelationship.Officers:
              case EntityRelationship.Officerships:
              case EntityRelationship.RegisteredAddress:
              case EntityRelationship.SoleTrades:
                message = string.Format("EntityType '{0}' cannot have a relationship of type '{1}'", entityType, relationshipType);
                Garrirel.Integration.Framework.Log.Exception(null, string.Empty, Garrirel.Integration.Framework.EventType.Error, message);
                break;
              case EntityRelationship.None:
              case EntityRelationship.ActivityContacts:
              case EntityRelationship.Advisors:
              case EntityRelationship.BankAccounts:
              case EntityRelationship.Banks:
              case EntityRelationship.Contacts:
              case EntityRelationship.Partners:
              case EntityRelationship.TradeAddress:
              case EntityRelationship.Trades:
              default:
                break;
            }
            break;
          // TrusteeCompany and TrusteePerson have identical rules. Compared with PracticeCompany,
          // they allow Partnerships and SoleTrades and reject Partners.
          case DomainEntityType.TrusteeCompany:
            switch (relationshipType)
            {
              case EntityRelationship.Partners:
              case EntityRelationship.Proprietor:
              case EntityRelationship.Relationships:
              case EntityRelationship.Officers:
              case EntityRelationship.Officerships:
              case EntityRelationship.RegisteredAddress:
                message = string.Format("EntityType '{0}' cannot have a relationship of type '{1}'", entityType, relationshipType);
                Garrirel.Integration.Framework.Log.Exception(null, string.Empty, Garrirel.Integration.Framework.EventType.Error, message);
                break;
              case EntityRelationship.None:
              case EntityRelationship.ActivityContacts:
              case EntityRelationship.Advisors:
              case EntityRelationship.BankAccounts:
              case EntityRelationship.Banks:
              case EntityRelationship.Contacts:
              case EntityRelationship.Partnerships:
              case EntityRelationship.SoleTrades:
              case EntityRelationship.TradeAddress:
              case EntityRelationship.Trades:
              case EntityRelationship.Executors:
              case EntityRelationship.Settlors:
              case EntityRelationship.Trustees:
              case EntityRelationship.Beneficiaries:
              default:
                break;
            }
            break;
          case DomainEntityType.TrusteePerson:
            switch (relationshipType)
            {
              case EntityRelationship.Partners:
              case EntityRelationship.Proprietor:
              case EntityRelationship.Relationships:
              case EntityRelationship.Officers:
              case EntityRelationship.Officerships:
              case EntityRelationship.RegisteredAddress:
                message = string.Format("EntityType '{0}' cannot have a relationship of type '{1}'", entityType, relationshipType);
                Garrirel.Integration.Framework.Log.Exception(null, string.Empty, Garrirel.Integration.Framework.EventType.Error, message);
                break;
              case EntityRelationship.None:
              case EntityRelationship.ActivityContacts:
              case EntityRelationship.Advisors:
              case EntityRelationship.BankAccounts:
              case EntityRelationship.Banks:
              case EntityRelationship.Contacts:
              case EntityRelationship.Partnerships:
              case EntityRelationship.SoleTrades:
              case EntityRelationship.TradeAddress:
              case EntityRelationship.Trades:
              case EntityRelationship.Executors:
              case EntityRelationship.Settlors:
              case EntityRelationship.Trustees:
              case EntityRelationship.Beneficiaries:
              default:
                break;
            }
            break;
          // These are the same four types the EntityType setter rejects. Here they are logged
          // whatever the relationship type.
          case DomainEntityType.ActivityList:
          case DomainEntityType.Activity:
          case DomainEntityType.PracticeWorksheet:
          case DomainEntityType.ServiceEntity:
            message = string.Format("MetadataRelationship cannot have EntityType '{0}'", entityType);
            Garrirel.Integration.Framework.Log.Exception(null, string.Empty, Garrirel.Integration.Framework.EventType.Error, message);
            break;
          // PracticeDomain accepts every relationship type without any check.
          case DomainEntityType.PracticeDomain:
            break;
        }
      }

      /// <summary>
      /// Assert that the instance is valid
      /// </summary>
      /// <param name="mr">An instance of <see cref="IMetadataRelationship"/></param>
      /// <param name="paramName">Name of parameter fpr IMetadataRelationship</param>
      [Conditional("DEBUG")]
      public static void AssertValid(IMetadataRelationship mr, string paramName)
      {
      }
    }
  }
