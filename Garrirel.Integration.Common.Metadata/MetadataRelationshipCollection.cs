  using System;
  using System.Collections;

  namespace Garrirel.Integration.Common.Metadata
  {
    /// <summary>
    /// A collection of MetadataRelationship
    /// </summary>
    public sealed class MetadataRelationshipCollection
      : CollectionBase,
        IList,
        ICollection,
        IEnumerable,
        IMetadataRelationshipCollection
    {
      /// <summary>
      ///  Construct an instance of a collection of <see cref="MetadataRelationshipCollection"/>
      /// </summary>
      public MetadataRelationshipCollection()
      {
      }

      /// <summary>
      /// Merge a metadata relationship without duplication.
      /// </summary>
      /// <param name="item">The relationship to be merged</param>
      /// <exception cref="System.ArgumentException">Thrown in the event that an item with the same metadata entity, entity type, and relationship type exists with a different remote context</exception>
      /// <exception cref="System.ArgumentNullException">item is <see langword="null"/></exception>
      /// <remarks>
      /// <para>
      /// This will add a relationship that does not already exist and return with no action if the e
      /// xisting value already exists with the same entity type, id, relationship type and remote 
      /// context. If a relationship exists with the same metadata entity, entity type, and 
      /// relationship type but with a different remote context then this method will fail.
      /// </para>
      /// <para>
      /// Note that this is the only method for adding relationships to the collection and it is a 
      /// public method defined on class IMetadataRelationshipCollection. This is void i.e. the 
      /// equivalent of an assert  that may be called for information and if the condition is 
      /// unexpected then <see cref="System.ArgumentException"/> will be thrown.
      /// </para>
      /// </remarks>
      public void Add(IMetadataRelationship item)
      {
        if (item == null)
        {
          Garrirel.Integration.Framework.Log.Exception(this, string.Empty, Garrirel.Integration.Framework.EventType.Error, "Parameter item to IMetadataRelationship.Add is null");
          throw new ArgumentNullException("item");
        }

        // This is a linear scan of every stored item, so adding n items costs on the order of n
        // squared comparisons. When the key matches, the RemoteContext of both items is read, so
        // both must be non-null.
        foreach (IMetadataRelationship thisRelationship in this)
        {
           // Ids are compared with string ==, which is ordinal and case-sensitive, so "A1" and
           // "a1" are different keys.
           if (thisRelationship.EntityType == item.EntityType && thisRelationship.EntityId == item.EntityId && thisRelationship.RelationshipType == item.RelationshipType)
           {
              if (thisRelationship.RemoteContext.EntityType == item.RemoteContext.EntityType && thisRelationship.RemoteContext.EntityId == item.RemoteContext.EntityId)
              {
                 // An exact duplicate is dropped silently. The instance already stored is kept and
                 // the new one is discarded.
                 return;
              }
              else
              {
                 string message = string.Format("Metadata relationship with EntityType = '{0}', EntityId = '{1}', EntityRelationship = '{2}' already exists in collection with different remote context", item.EntityType, item.EntityId, item.RelationshipType);
                 Garrirel.Integration.Framework.Log.Exception(this, string.Empty, Garrirel.Integration.Framework.EventType.Error, message);
                 // The throw happens before anything is added, so the collection is unchanged.
                 throw new ArgumentException(message, "item");
              }
           }
        }

        // Adding through the IList interface goes straight to CollectionBase and skips the
        // duplicate check above.
        List.Add(item);
      }

      /// <summary>
      /// Implement IList.this[int index] for an unambiguous type safe indexer used in foreach loops 
      /// </summary>
      public MetadataRelationship this[int index]
      {
        get
        {
          // Add accepts any IMetadataRelationship, but this getter casts to MetadataRelationship
          // and throws InvalidCastException for any other implementation.
          return (MetadataRelationship)List[index];
        }
      }
    }
  }
