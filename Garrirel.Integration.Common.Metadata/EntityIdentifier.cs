/*
 * Identifies a domain entity by its type and id, rejecting a None type or a null or empty id in
 * the setters and logging each rejection before throwing. Equality and hashing both use the type
 * and id, so equal identifiers give equal hash codes and can serve as hashtable keys once both are
 * set. The static AssertValid methods only log, never throw, and calls to them are compiled only
 * in DEBUG builds.
 */
using System;
using System.Diagnostics;
using System.Security.Cryptography;
using Garrirel.Integration.Common.Xps.DomainModel;
using Garrirel.Integration.Framework;




namespace Garrirel.Integration.Common.Metadata
{
	public class EntityIdentifier : IEntityIdentifier
	{
		private DomainEntityType    m_EntityType;

		private string              m_EntityId;


		/// <summary>
		/// Leaves EntityId null and EntityType at its default enum value without any checks;
		/// GetHashCode handles that null id.
		/// </summary>
		public EntityIdentifier()
		{
		}


		/// <summary>
		/// Copies through the setters, so a source with a None type or a missing id throws here,
		/// and a null entityIdentifier throws NullReferenceException.
		/// </summary>
		public EntityIdentifier( IEntityIdentifier entityIdentifier )
		{
			this.EntityType = entityIdentifier.EntityType;
			this.EntityId = entityIdentifier.EntityId;
		}


		public EntityIdentifier( DomainEntityType type, string id )
		{
			this.EntityType = type;
			this.EntityId = id;
		}


		public DomainEntityType EntityType
		{
			get 
			{
				return m_EntityType;
			}
			set
			{
				if ( value == DomainEntityType.None )
				{
					string message = "Cannot set EntityType to EntityType.None";
					Log.Exception( this, "EntityType.Set", EventType.Error, message );
					throw new ArgumentOutOfRangeException( "value", value, message );
				}
				else
				{
					m_EntityType = value;
				}
			}
		}


		public string EntityId
		{
			get 
			{
				return m_EntityId;
			}
			set
			{
				if ( value == null )
				{
					string message = "Cannot set EntityId to null";
					Log.Exception( this, "EntityId.Set", EventType.Error, message );
					throw new ArgumentNullException( "value" );
				}
				else if ( value.Length == 0 )
				{
					string message = "Cannot set EntityId to zero-length string";
					Log.Exception( this, "EntityId.Set", EventType.Error, message );
					throw new ArgumentException( "value.Length is zero", "value" );
				}
				
				m_EntityId = value;
			}
		}


		public override int GetHashCode()
		{
			// Type hash XORed with id hash; with a null id it logs an error and returns the type
			// hash alone.
			int hashCode = m_EntityType.GetHashCode();
			if ( m_EntityId == null )
			{
				Log.Exception( this, "", EventType.Error, "EntityIdentifier.GetHashCode called when EntityIdentifier.EntityId is null" );
				return hashCode;
			}
			else
			{
				return hashCode ^ m_EntityId.GetHashCode();
			}
		}


		public override bool Equals(object obj)
		{
			bool equals = false;

			if ( obj != null )
			{
				if ( (object)this == obj )
				{
					equals = true;
				}
				else if ( this.GetType() == obj.GetType() )
				{
					EntityIdentifier entityIdentifier = obj as EntityIdentifier;
					if ( entityIdentifier != null )
					{
						if ( ( entityIdentifier.EntityId == this.EntityId ) && ( entityIdentifier.EntityType == this.EntityType ) )
						{
							equals = true;
						}
					}
				}
			}
			return equals;
		}


		public override string ToString()
		{
			return string.Format( "EntityType = '{0}', EntityId = '{1}'", this.EntityType, this.EntityId );
		}


		[ Conditional( "DEBUG" ) ]
		public static void AssertValid( DomainEntityType entityType, string entityId, string paramName )
		{
			if ( entityType == DomainEntityType.None )
			{
				// When paramName is null the message is just the field name.
				string message = paramName == null ? "entityType" : string.Format( "{0}.EntityType is None", paramName );
				Log.Exception( null, "", EventType.Error, message, paramName );
			}
				
			if ( entityId == null )
			{
				string message = paramName == null ? "entityId" : string.Format( "{0}.EntityId is null", paramName );

				Log.Exception( null, "", EventType.Critical, message, paramName );
			}
			else if( entityId.Length == 0 )
			{
				string message = paramName == null ? "entityId" : string.Format( "{0}.EntityId.Length is zero", paramName );
				Log.Exception( null, "", EventType.Error, message, paramName );
			}
		}


		[Conditional("DEBUG")]
		public static void AssertValid(IEntityIdentifier entityIdentifier, string paramName)
		{			
			if ( entityIdentifier == null )
			{
				// Only the null case is checked here; type and id are checked by the other
				// overload.
				string message = string.Format( "{0} is null", paramName == null ? "entityIdentifier" : paramName );			
				Log.Exception( null, "", EventType.Critical, message, paramName );
				return;

			}
		}
	}
}
