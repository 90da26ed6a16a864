/*
 * Represents one metadata item: an entity identified by type and id, inherited from
 * EntityIdentifier, together with the relationship it plays and the remote entity that
 * relationship is seen from. It also carries a sharing flag, timestamps, usage, value and
 * relevance. The longer constructors chain to the ten-argument one, which requires a remote
 * context id, and then fill in value, relevance and the subject-modification time.
 * Equals(IMetadataItem) compares only identity and relationship fields, and the Specified
 * properties let XmlSerializer leave unset dates and an empty remote context out of the XML.
 */
using System;
using System.Diagnostics;
using System.Xml.Serialization;
using Garrirel.Integration.Framework;

namespace Garrirel.Integration.Common.Metadata
{
	public class MetadataItem : EntityIdentifier, IMetadataItem
	{
		#region Construction

		public MetadataItem()
		{
		}
		internal MetadataItem(Xps.DomainModel.DomainEntityType type, String id) : base(type, id)
		{
		}

        public MetadataItem(String localId,
                            Xps.DomainModel.DomainEntityType entityType, String entityId,
                            EntityRelationship relationshipType,
                            Xps.DomainModel.DomainEntityType remoteContextType, String remoteContextId,
                            bool isShared,
                            DateTime lastModified, DateTime lastKnown, String usage,
                            String stringValue,Relevance relevance, DateTime lastModifiedAsSubject)
            : this(localId, entityType, entityId,
            relationshipType,
                   remoteContextType, remoteContextId,
                   isShared,
                   lastModified, lastKnown, usage)
        {
            Value = stringValue;
            Relevance = relevance;
            LastModifiedAsSubject = lastModifiedAsSubject;
        }

        /// <summary>
        /// Same as the thirteen-argument overload, except that LastModifiedAsSubject is set to
        /// DateTime.MinValue.
        /// </summary>
        public MetadataItem(String localId,
                            Xps.DomainModel.DomainEntityType entityType, String entityId,
                            EntityRelationship relationshipType,
                            Xps.DomainModel.DomainEntityType remoteContextType, String remoteContextId,
                            bool isShared,
                            DateTime lastModified, DateTime lastKnown, String usage,
                            String stringValue, Relevance relevance)
            : this(localId, entityType, entityId,
                   relationshipType,
                   remoteContextType, remoteContextId,
                   isShared,
                   lastModified, lastKnown, usage)
        {
            Value = stringValue;
            Relevance = relevance;
            LastModifiedAsSubject = DateTime.MinValue;
        }

        /// <summary>
        /// Value and Relevance are not set here, so they stay null and Normal, and
        /// LastModifiedAsSubject stays at DateTime.MinValue.
        /// </summary>
        public MetadataItem(String localId,
							Xps.DomainModel.DomainEntityType entityType, String entityId,
							EntityRelationship relationshipType,
                            Xps.DomainModel.DomainEntityType remoteContextType, String remoteContextId,
							bool isShared,
							DateTime lastModified, DateTime lastKnown, String usage) : base(entityType, entityId)
		{
			// Only the context id is validated; the context type may be any value, including None.
			if (remoteContextId == null)
			{
				String message = "remoteContextId is null";
				Log.Exception(this, String.Empty, EventType.Critical, message);
				throw new ArgumentNullException("remoteContextId", message);
			}

			LocalId = localId;
			RelationshipType = relationshipType;
			RemoteContext = new EntityIdentifier(remoteContextType, remoteContextId);
			IsShared = isShared;
			LastModified = lastModified;
			LastKnown = lastKnown;
			Usage = usage;
		}

		/// <summary>
		/// Copies every IMetadataItem field into a new instance and builds a fresh EntityIdentifier
		/// for the remote context, so the copy holds its own context object rather than the
		/// source's.
		/// </summary>
		internal MetadataItem(IMetadataItem item)
            : base(item.EntityType, item.EntityId)
		{
			// Copy constructor
			LocalId = item.LocalId;
			RelationshipType = item.RelationshipType;
		                                      
			// Copy remote context
			if (item.RemoteContext != null)
			{
				// A context of type None is copied as a blank identifier, and its id is dropped. A
				// null source context leaves the field at its default blank identifier.
				if (item.RemoteContext.EntityType == Xps.DomainModel.DomainEntityType.None)
				{
					this.RemoteContext = new EntityIdentifier();
				}
				else
				{
					RemoteContext = new EntityIdentifier(item.RemoteContext.EntityType, item.RemoteContext.EntityId);
				}
			}

			IsShared = item.IsShared;
			LastModified = item.LastModified;
			LastKnown = item.LastKnown;
			Usage = item.Usage;
            Value = item.Value;
		    Relevance = item.Relevance;
		    LastModifiedAsSubject = item.LastModifiedAsSubject;
		}
		#endregion

		#region IMetadataItem Members

		private String m_LocalId;
		public String LocalId 
		{ 
			get { return m_LocalId; } 
			set
			{
				// A null assignment is stored as an empty string. An instance made by the
				// parameterless constructor still reads null until LocalId is assigned.
				if (value == null)
					value = String.Empty;
				m_LocalId = value; 
			}
		}

		private EntityRelationship m_RelationshipType;
		public EntityRelationship RelationshipType 
		{ 
			get { return m_RelationshipType; }
			set { m_RelationshipType = value; }
		}
		
		/// <summary>
		/// Shared by the interface RemoteContext and the typed RemoteContext. The typed getter
		/// casts, so a value assigned through the interface must be an EntityIdentifier.
		/// </summary>
		private IEntityIdentifier m_Context = new EntityIdentifier();
		
		[XmlIgnore]
		IEntityIdentifier IMetadataItem.RemoteContext
		{
			get { return m_Context; }
			set { m_Context = value; }
		}

        /// <summary>
        /// Follows the XmlSerializer Specified convention, so when this is false RemoteContext is
        /// not written. It is false for a null context, type None or a null id, and the setter
        /// ignores whatever the reader assigns.
        /// </summary>
        [XmlIgnore]
		public bool RemoteContextSpecified
		{
			get { 
                return m_Context != null &&
                       m_Context.EntityType != Xps.DomainModel.DomainEntityType.None &&
                       m_Context.EntityId != null;
            }
			set {}
		}

		public EntityIdentifier RemoteContext
		{
			get { return (EntityIdentifier) m_Context; }
			set { m_Context = value; }
		}

		private bool m_IsShared;
		public bool IsShared 
		{ 
			get { return m_IsShared; } 
			set { m_IsShared = value; }
		}

		private DateTime m_LastModified;
		public DateTime LastModified 
		{ 
			get { return m_LastModified; } 
			set { m_LastModified = value; }
		}

        public DateTime LastModifiedAsSubject
        {
            get { return m_LastModifiedAsSubject; }
            set { m_LastModifiedAsSubject = value; }
        }
        
        private DateTime m_LastKnown;
		public DateTime LastKnown 
		{ 
			get { return m_LastKnown; }
			set { m_LastKnown = value; }
		}

		private String m_Usage;
		public String Usage
		{ 
			get { return m_Usage; }
			set { m_Usage = value; }
		}

		private String m_Value;
		public String Value 
		{ 
			get { return m_Value; }
			set { m_Value = value; }
		}

        /// <summary>
        /// Items built without an explicit relevance read Normal.
        /// </summary>
        private Relevance m_Relevance = Relevance.Normal;
	    public Relevance Relevance 
		{ 
			get { return m_Relevance; }
			set { m_Relevance = value; }
		}

		private DateTime m_LastModifiedAsSubject;

		public IMetadataItem Copy()
		{
			return new MetadataItem(this);
		}

	    /// <summary>
	    /// Two items match when their entity type and id, relationship type, and remote context
	    /// type and id all agree; LocalId, IsShared, timestamps, Usage, Value and Relevance are
	    /// ignored. Both remote contexts must be non-null because both are dereferenced. This is an
	    /// overload, not an override of Object.Equals, so hashing collections and Object.Equals
	    /// calls do not use it.
	    /// </summary>
	    public bool Equals(IMetadataItem item)
	    {
	        if (item == null)
	        {
	            return false;
	        }

	        if (this.EntityId != item.EntityId
	            || this.EntityType != item.EntityType
	            || this.RelationshipType != item.RelationshipType
	            || this.RemoteContext.EntityId != item.RemoteContext.EntityId
	            || this.RemoteContext.EntityType != item.RemoteContext.EntityType)
	        {
	            return false;
	        }
	            

	        return true;
	    }

	    #endregion

		#region XmlSerializer helpers

		[XmlIgnore]
		public bool LastModifiedSpecified
		{
			// MinValue marks an unset date, so LastModified is left out of the XML while it holds
			// MinValue.
			get { return (LastModified != DateTime.MinValue); }
			set {}
		}

		[XmlIgnore]
		public bool LastKnownSpecified
		{
			get { return (LastKnown != DateTime.MinValue); }
			set {}
		}

		#endregion

		#region Assertion

		/// <summary>
		/// Only logs and never throws. A null item is logged and the remaining checks are skipped.
		/// </summary>
		[Conditional("DEBUG")]
		public static void AssertValid(Boolean isSubjectItem, IMetadataItem param, String paramName)
		{
			if (param == null)
			{
				String message = String.Format("{0} is null", paramName);
				Log.Exception(null, string.Empty, EventType.Critical, message, param);
				return;
			}

			// Check LastKnown is greater than or equal to LastModified
			if (param.LastKnown < param.LastModified)
			{
				String message = String.Format("{0} has LastKnown < LastModified", paramName);
				Log.Exception(null, string.Empty, EventType.Error, message, param);
			}

			// Check Usage
			if (param.Usage == null || param.Usage.Length == 0)
			{
				String message = String.Format("{0} has Usage null or zero-length", paramName);
				Log.Exception(null, string.Empty, EventType.Critical, message, param);
			}
		}
		#endregion
	}
}
