/*
 * Stores metadata entities in a Hashtable keyed by entity type and id. Every write checks that the
 * stored metadata's subject item has the same type and id as its key. Enumeration yields the
 * stored IMetadata values rather than dictionary entries, and the Object overload of Add gives
 * XmlSerializer the method it calls when rebuilding the collection.
 */
using System;
using System.Collections;
using System.Xml.Serialization;
using Garrirel.Integration.Framework;

namespace Garrirel.Integration.Common.Metadata
{
	[Serializable]
	[XmlInclude(typeof(Metadata))]
	public sealed class MetadataCollection : IMetadataCollection
	{
		/// <summary>
		/// Wraps the Hashtable enumerator so that Current is the entry's value; the order is
		/// whatever the Hashtable yields, with no guarantee.
		/// </summary>
		private class Enumerator : IEnumerator
		{
			private IEnumerator m_Enumerator;
			public Enumerator(IEnumerator enumerator)
			{
				m_Enumerator = enumerator;
			}

			public void Reset()
			{
				m_Enumerator.Reset();
			}
			public Object Current
			{
				get { return ((DictionaryEntry) m_Enumerator.Current).Value; }
			}

			public Boolean MoveNext()
			{
				return m_Enumerator.MoveNext();
			}
		}

		public MetadataCollection()
		{
		}

		private Hashtable m_Hash = new Hashtable();

		#region IMetadataCollection Members

		[XmlIgnore]
		public IMetadata this[IEntityIdentifier id]
		{
			// Each access builds a plain EntityIdentifier from type and id, so a metadata item or
			// any other identifier works as a key and only those two values matter. A missing key
			// returns null.
			get { return (IMetadata) m_Hash[new EntityIdentifier(id.EntityType, id.EntityId)]; }
			set 
			{
				if (value == null)
				{
					String message = "value is null";
					Log.Exception(this, String.Empty, EventType.Critical, message);
					throw new ArgumentNullException("value", message);
				}
				if (value.SubjectItem == null)
				{
					String message = "value.SubjectItem is null";
					Log.Exception(this, String.Empty, EventType.Critical, message);
					throw new ArgumentException(message, "value");
				}
				// Rejects a value filed under another entity's key, such as metadata whose subject
				// item has id "7" stored under id "8". An existing entry with the same key is
				// replaced.
				if (value.SubjectItem.EntityType != id.EntityType || value.SubjectItem.EntityId != id.EntityId)
				{
					String message = "value.SubjectItem.EntityType and value.SubjectItem.EntityId do not match id.EntityType and id.EntityId respectively";
					Log.Exception(this, String.Empty, EventType.Critical, message);
					throw new ArgumentException(message, "value");
				}

				m_Hash[new EntityIdentifier(id.EntityType, id.EntityId)] = value; 
			}
		}

		[XmlIgnore]
		public IMetadata this[Xps.DomainModel.DomainEntityType entityType, String entityId]
		{
			get { return this[new EntityIdentifier(entityType, entityId)]; }
			set { this[new EntityIdentifier(entityType, entityId)] = value; }
		}

		public void Add(IMetadata metadata)
		{
			if (metadata == null)
			{
				String message = "metadata is null";
				Log.Exception(this, String.Empty, EventType.Critical, message);
				throw new ArgumentNullException("metadata", message);
			}

			// Keys the entry by the metadata's own subject item, so a null subject item is
			// rejected by the indexer setter with ArgumentException.
			this[metadata.SubjectItem] = metadata;
		}

		public Boolean Contains(Xps.DomainModel.DomainEntityType entityType, String entityId)
		{
			EntityIdentifier id = new EntityIdentifier(entityType, entityId);
			return Contains(id);
		}
		public Boolean Contains(IEntityIdentifier id)
		{
			return m_Hash.Contains(new EntityIdentifier(id.EntityType, id.EntityId));
		}

		#endregion

		internal void Clear()
		{
			m_Hash.Clear();
		}

		#region IEnumerable Members

		[XmlInclude(typeof(Metadata))]
		public IEnumerator GetEnumerator()
		{
			return new Enumerator(m_Hash.GetEnumerator());
		}

		#endregion

		#region IList Members
		/// <summary>
		/// Objects that are not IMetadata are ignored without an error.
		/// </summary>
		public void Add(Object obj)
		{
			IMetadata metadata = obj as IMetadata;
			if (metadata != null)
			{
				Add(metadata);
			}
		}
		#endregion
	}
}
