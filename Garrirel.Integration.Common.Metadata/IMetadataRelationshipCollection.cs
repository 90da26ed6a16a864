  using System;
  using System.Collections;

  namespace Garrirel.Integration.Common.Metadata
  {
    /// <summary>
    /// Collection interface for MetadataRelationship
    /// </summary>
    public interface IMetadataRelationshipCollection
      : IList,
        ICollection,
        IEnumerable
    {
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
      void Add(IMetadataRelationship item);
    }
  }
