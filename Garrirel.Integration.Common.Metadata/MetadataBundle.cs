/*
 * Holds one subject metadata entity plus a collection of related entities keyed by entity type and
 * id, and sends item and relationship queries to whichever of them owns the data. Most interface
 * properties read or write the subject entity and are marked XmlIgnore, so only SubjectEntity and
 * RelatedEntities go through Serialize and CreateFromXml. A caller first installs the subject with
 * SetSubjectEntity and then calls SetRelatedEntities. That call asks a caller-supplied handler for
 * the XML of each shared item's entity and each remote context of a significant relationship.
 * GetMetadataItems depends on that order: a remote relationship whose context was not loaded
 * throws.
 */
using System;
using System.Xml.Serialization;
using System.Diagnostics;
using Garrirel.Integration.Framework;

namespace Garrirel.Integration.Common.Metadata
{
	[System.Xml.Serialization.XmlInclude(typeof(MetadataCollection))]
	public sealed class MetadataBundle : IMetadataBundle
	{
		#region Implementation fields

		/// <summary>
		/// Holds a handler only while a SetRelatedEntities call runs; it is combined in before the
		/// work and removed in a finally block.
		/// </summary>
		private FindMetadataEventHandler m_FindMetadataCallback;

		/// <summary>
		/// Both start as empty instances, so members that read through them do not meet null on a
		/// new bundle.
		/// </summary>
		private IMetadata m_SubjectEntity = new Metadata();
		private IMetadataCollection m_RelatedEntities = new MetadataCollection();

		#endregion

		#region Constructor

		public MetadataBundle()
		{
		}

		#endregion
		
		#region IMetadataBundle interface members

		[XmlIgnore]
		public String ServiceProvider
		{
			get { return SubjectEntity.ServiceProvider; }
			set { SubjectEntity.ServiceProvider = value; }
		}

		[XmlIgnore]
		public bool IsSubject
		{
			get { return SubjectEntity.IsSubject; }
			set
			{
				// A bundle's subject must stay a subject, so only true is accepted; false is
				// logged as critical and rejected before the subject entity is touched.
				if (!(value))
				{
					String message = "For a subject entity, IsSubject must be true";
					Log.Exception(this, String.Empty, EventType.Critical, message);
					throw new ArgumentOutOfRangeException("value", value, message);
				}
	
				SubjectEntity.IsSubject = value;
			}
		}

		[XmlIgnore]
		public String LastKnownStateIdentifier
		{
			get { return SubjectEntity.LastKnownStateIdentifier; }
			set { SubjectEntity.LastKnownStateIdentifier = value; }
		}

		[XmlIgnore]
		public IMetadataItem SubjectItem
		{
			get { return SubjectEntity.SubjectItem; }
			set { ((IMetadataBundle)this).SubjectEntity.SubjectItem = value; }
		}

		[XmlIgnore]
		public IMetadataItemCollection Items
		{
			get { return SubjectEntity.Items; }
		}

		[XmlIgnore]
		public IMetadataItemCollection AllItems
		{
			get { return m_SubjectEntity.AllItems; }
		}

		[XmlIgnore]
		public IMetadataRelationshipCollection SignificantRelationships
		{
			get { return SubjectEntity.SignificantRelationships; }
		}

		public String Serialize()
		{
			// Because the delegating properties are XmlIgnore, the output carries only the subject
			// entity and the RelatedEntities array.
			return Framework.Functions.Serialization.Serialize(this);
		}

		public static IMetadataBundle CreateFromXml(String xml)
		{
			Object bundle = Framework.Functions.Serialization.Deserialize(typeof(MetadataBundle), xml);
			// Returns null when deserialization yields nothing; otherwise the result is a
			// MetadataBundle cast to the interface.
			if (bundle != null)
			{
				return (IMetadataBundle) bundle;
			}

			return null;
		}

		void IMetadata.CreateFromXml(String xml)
		{
		}

		public IMetadataItem[] GetMetadataItems(IMetadataRelationship metadataRelationship)
		{
			if (metadataRelationship == null)
			{
				Log.Exception(this, String.Empty, EventType.Critical, "Parameter metadataRelationship passed to IMetadataBundle.GetItems is null");
				throw new ArgumentNullException("metadataRelationship");
			}
			// The remote context decides which entity answers, so it is required before any
			// lookup.
			if (metadataRelationship.RemoteContext == null)
			{
				String message = "IMetadataRelationship.RemoteContext has not been set";
				Log.Exception(this, String.Empty, EventType.Critical, "IMetadataRelationship.RemoteContext has not been set");
				throw new InvalidOperationException(message);
			}
			
			if (SubjectEntity == null)
			{
				String message = "IMetadataBundle.SubjectEntity has not been set";
				Log.Exception(this, String.Empty, EventType.Critical, message);
				throw new InvalidOperationException(message);
			}
			if (SubjectEntity.SubjectItem == null)
			{
				String message = "IMetadataBundle.SubjectEntity.SubjectItem has not been set";
				Log.Exception(this, String.Empty, EventType.Critical, message);
				throw new InvalidOperationException(message);
			}

			// Default
			IMetadata metadata = SubjectEntity;

			// Check if the metadataRelationship is local or remote
			IEntityIdentifier remoteContext = metadataRelationship.RemoteContext;
			// A relationship counts as local only when its context matches both the type and the
			// id of the subject item. For example, with subject type T and id "42", a context of T
			// and "43" differs in id and is looked up among the related entities.
			if (remoteContext.EntityType != metadata.SubjectItem.EntityType || remoteContext.EntityId != metadata.SubjectItem.EntityId)
			{
				// Remote = find the IMetadata information for the remote context
				metadata = RelatedEntities[remoteContext];
				// Related entities exist only after SetRelatedEntities has loaded them, so a
				// missing one is an error rather than an empty result.
				if (metadata == null)
				{
					String message = String.Format(
						"IMetadata with SubjectItem.EntityType='{0}', SubjectItem.EntityId='{1}' not found in IMetadataBundle.RelatedEntities",
						remoteContext.EntityType,
						remoteContext.EntityId);
					Log.Exception(this, String.Empty, EventType.Critical, message);
					throw new InvalidOperationException(message);
				}
			}

			// Ask the correct Metadata object to find the metadata items
			return metadata.GetMetadataItems(metadataRelationship);
		}

		/// <summary>
		/// Delegates to the subject entity; the related entities are not consulted here.
		/// </summary>
		public IMetadataItem GetMetadataItem(IEntityIdentifier id)
		{
			// Fetch from this bundle
			return SubjectEntity.GetMetadataItem(id);
		}

        public IMetadataItem GetMetadataItem(Xps.DomainModel.DomainEntityType entityType, String entityId)
        {
            // Fetch from this bundle
            return SubjectEntity.GetMetadataItem(entityType, entityId);
        }

        /// <summary>
        /// Returns the first item of AllItems that the argument reports as equal, so the caller
        /// gets the bundle's own instance rather than its own; returns null when nothing matches.
        /// </summary>
        public IMetadataItem GetMetadataItem(IMetadataItem metadataitem)
        {
            // Fetch from this bundle
            foreach (IMetadataItem item in AllItems)
            {
                if (metadataitem.Equals(item))
                {
                    return item;
                }
            }

            return null;
        }

        /// <summary>
        /// Maps an item to the subject item of the entity it names, which is either this bundle's
        /// subject or a loaded related entity. Returns null when neither matches.
        /// </summary>
        public IMetadataItem GetRelatedEntitySubjectItem(IMetadataItem item)
        {
            // The subject item must be set, because it is dereferenced without a check.
            if (item.EntityType == this.SubjectEntity.SubjectItem.EntityType && item.EntityId == this.SubjectEntity.SubjectItem.EntityId)
            {
                return SubjectEntity.SubjectItem;
            }
            // The item serves only as an identifier: the related-entity lookup keys on its type
            // and id and ignores its relationship and remote context.
            IMetadata metadata = this.RelatedEntities[item];
            if (metadata != null)
            {
                return metadata.SubjectItem;
            }
            return null;
        }
		#endregion

		#region Public members

		/// <summary>
		/// The interface setter accepts any IMetadata. The typed SubjectEntity below casts to
		/// Metadata, so only Metadata instances keep that getter, and every property routed through
		/// it, working.
		/// </summary>
		[XmlIgnore]
		IMetadata IMetadataBundle.SubjectEntity
		{
			get { return m_SubjectEntity; }
			set	{ m_SubjectEntity = value; }
		}

		public Metadata SubjectEntity
		{
			get { return (Metadata) m_SubjectEntity; }
			set { m_SubjectEntity = value; }
		}

		[XmlIgnore]
		IMetadataCollection IMetadataBundle.RelatedEntities
		{
			get { return m_RelatedEntities; }
			set { m_RelatedEntities = value; }
		}
		/// <summary>
		/// Serialized as an array of Metadata elements named SubjectEntity; this is the only
		/// serialized form of the related entities.
		/// </summary>
		[XmlArray]
		[XmlArrayItem("SubjectEntity", typeof(Metadata))]
		public MetadataCollection RelatedEntities
		{
			get { return (MetadataCollection) m_RelatedEntities; }
			set	{ m_RelatedEntities = value; }
		}

		/// <summary>
		/// Returns true or throws. An empty argument throws ArgumentException, and a failure in
		/// deserializing or casting is wrapped in InvalidOperationException. Related entities are
		/// left untouched, so they still describe the previous subject until SetRelatedEntities
		/// runs again.
		/// </summary>
		public Boolean SetSubjectEntity(String metadataXml)
		{
			if (metadataXml == null || metadataXml.Length == 0)
			{
				String emessage = "Metadata XML string is null or zero-length";
				Log.Exception(this, String.Empty, EventType.Critical, emessage);
				throw new ArgumentException(emessage, "metadataXml");
			}

			try
			{
				Metadata metadata = (Metadata) Metadata.Deserialize(metadataXml);
				// Deserialized metadata is forced to be a subject so that it passes the bundle's
				// IsSubject rule.
				metadata.IsSubject = true;
				SubjectEntity = metadata;

				return true;
			}
			catch (Exception ex)
			{
				String emessage = "An exception occurred in SetSubjectEntity";
				Log.Exception(this, String.Empty, EventType.Warning, emessage, ex);
				throw new InvalidOperationException(emessage, ex);
			}
		}

		private Boolean FindMetadataInternal(FindMetadataEventHandler handler, Object userData, Xps.DomainModel.DomainEntityType type, String id)
		{
			// Entities already loaded are skipped, so an entity reached through several shared
			// items or relationships triggers the handler only once per call.
			if (!m_RelatedEntities.Contains(type, id))
			{
				FindMetadataEventArgs args = new FindMetadataEventArgs(type, id, userData);
				// The handler answers synchronously by filling args.Metadata with the entity's
				// XML; null or empty means the entity was not found.
				handler(this, args);
				String metadataXml = args.Metadata;

				// Check
				if (metadataXml == null || metadataXml.Length == 0)
				{
					Log.Exception(this, String.Empty, EventType.Critical, String.Format("Could not find metadata for entity type='{0}', id='{1}'", type, id));
					return false;
				}

				// Store
				IMetadata metadata = Metadata.Deserialize(metadataXml);
				// Fetched entities are marked as non-subjects, which tells them apart from the
				// bundle's own subject.
				metadata.IsSubject = false;

				// Add keys the entry by the deserialized metadata's own subject item, not by the
				// type and id that were requested.
				m_RelatedEntities.Add(metadata);
			}

			// Done
			return true;
		}
		private Boolean SetRelatedEntitiesInternal(FindMetadataEventHandler handler, Object userData)
		{
			if (handler == null)
			{
				Log.Exception(this, String.Empty, EventType.Critical, "SetRelatedEntitiesInternal  handler param was null");
				return false;
			}


			// Clear existing entities
			((MetadataCollection) m_RelatedEntities).Clear();

			try
			{
				// Iterate over the subject item's items
				foreach (IMetadataItem item in SubjectEntity.Items)
				{
					// Local items are not shared
					if (item.IsShared)
					{
						// We need to fetch the remote entity
						if (!FindMetadataInternal(handler, userData, item.EntityType, item.EntityId))
						{
							return false;
						}
					}
				}

                // A significant relationship that points at the subject itself needs no fetch.
                // Every other one needs its remote context's metadata so that GetMetadataItems can
                // resolve it later.
                foreach (IMetadataRelationship relationship in SubjectEntity.SignificantRelationships)
                {
                    if (relationship.RemoteContext.EntityType != SubjectEntity.SubjectItem.EntityType ||
                        relationship.RemoteContext.EntityId != SubjectEntity.SubjectItem.EntityId)
                    {
                        if (!FindMetadataInternal(handler, userData,
                                                  relationship.RemoteContext.EntityType,
                                                  relationship.RemoteContext.EntityId))
                        {
                            return false;
                        }
                    }
                }


				// Done
				return true;
			}
			catch (Exception ex)
			{
				// Exceptions from the handler or from deserializing are logged and returned as
				// false rather than rethrown.
				Log.Exception(this, String.Empty, EventType.Error, "Exception occurred in SetRelatedEntitiesInternal", ex);
				return false;
			}
		}
		/// <summary>
		/// Throws for a null handler. Missing metadata and exceptions during fetching are reported
		/// as a false return.
		/// </summary>
		public Boolean SetRelatedEntities(FindMetadataEventHandler handler, Object userData)
		{
			if (handler == null)
			{
				String emessage = "handler parameter is null";
				Log.Exception(this, String.Empty, EventType.Critical, emessage);
				throw new ArgumentNullException("handler", emessage);
			}

			Boolean result;
			try
			{
				// Register handler
				m_FindMetadataCallback += handler;

				// Do logic
				result = SetRelatedEntitiesInternal(m_FindMetadataCallback, userData);
			}
			finally
			{
				// Unregister handler
				m_FindMetadataCallback -= handler;
			}

			// Done
			return result;
		}
		#endregion

		#region Assertion

		/// <summary>
		/// Marked Conditional, so calls to it are dropped from builds that do not define DEBUG.
		/// </summary>
		[Conditional("DEBUG")]
		public static void AssertValid(IMetadataBundle bundle, String paramName)
		{
			if (bundle == null)
			{
				String message = String.Format("{0} is null", paramName);
				Log.Exception(null, string.Empty, EventType.Critical, message);
				throw new ArgumentNullException(paramName, message);
			}

			if (bundle.RelatedEntities == null)
			{
				String message = String.Format("{0}.RelatedEntities is null", paramName);
				Log.Exception(null, string.Empty, EventType.Critical, message);
				throw new ArgumentException(message, paramName);
			}

			// Check each item in related entity collection
			foreach (IMetadata metadata in bundle.RelatedEntities)
			{
			}
		}
		#endregion

	}
}
