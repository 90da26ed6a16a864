using System;
using System.Xml.Serialization;

using Garrirel.Integration.Common.Xps.DomainModel;

namespace Garrirel.Integration.Client.ImportLog
{
	/// <summary>
	/// A pair of matched entities, the importing entity is the entity to be imported into the system,
	/// probably in the form of a DomainEntity object. The local entity is an entity circulating 
	/// inside the system. Often the two entities are different descriptions of the same data, with
	/// differeing values, and may reasonably be expected to have a different ID.
	/// </summary>
	public class EntityMatch : IEntityMatch
	{
		#region Member Variables

		/// <summary>
		/// The fields are typed IEntity, so the explicit interface properties can store any
		/// implementation. Only Entity instances come back through the public serializable
		/// properties.
		/// </summary>
		protected IEntity		_importingEntity;
		protected IEntity		_localEntity;

		#endregion

		#region Public Properties

		/// <summary>
		/// The entity which has not yet been imported, usually represented as a DomainEntity object.
		/// </summary>
		[XmlIgnore]
		IEntity IEntityMatch.ImportingEntity
		{
			get
			{
				return _importingEntity;
			}
			set
			{
				_importingEntity = value;
			}
		}

		/// <summary>
		/// Serializable version of ImportingEntity.
		/// </summary>
		public Entity ImportingEntity
		{
			get
			{
				// The 'as' cast yields null when the stored IEntity is not an Entity, so
				// XmlSerializer writes nothing for such a value.
				return _importingEntity as Entity;
			}
			set
			{
				_importingEntity = value;
			}
		}

		/// <summary>
		/// The entity which is circulating inside the current system which seems to be a match 
		/// for the ImportingEntity, usually represented as a DomainEntity object.
		/// </summary>
		[XmlIgnore]
		IEntity IEntityMatch.LocalEntity
		{
			get
			{
				return _localEntity;
			}
			set
			{
				_localEntity = value;
			}
		}

		/// <summary>
		/// Serializable version of LocalEntity.
		/// </summary>
		public Entity LocalEntity
		{
			get
			{
				// As with ImportingEntity, a stored IEntity that is not an Entity reads back as
				// null here.
				return _localEntity as Entity;
			}
			set
			{
				_localEntity = value;
			}
		}

		#endregion

		#region Constructor Methods

		/// <summary>
		/// Don't use this constructor unless used in XML serialization. All members will be null.
		/// </summary>
		public EntityMatch()
		{
		}

		/// <summary>
		/// Constructs a new EntityMatch object and populates it with two entities of which
		/// the importing entity is expected to represent the same real-world entity as the
		/// local entity, which is an entity circulating inside the local system.
		/// </summary>
		/// <param name="importingEntity">A potential source for changes to existing data in the current system.</param>
		/// <param name="localEntity">This entity is already circulating in the system.</param>
		public EntityMatch( IDomainEntity importingEntity, IDomainEntity localEntity )
		{
			// Each IDomainEntity is reduced to an Entity snapshot. Both arguments must be
			// non-null, because the Entity constructor reads their members.
			_importingEntity = new Entity( importingEntity );
			_localEntity = new Entity( localEntity );
		}

		/// <summary>
		/// Constructs a new EntityMatch object and populates it with two entities of which
		/// the importing entity is expected to represent the same real-world entity as the
		/// local entity, which is an entity circulating inside the local system.
		/// In contrast to the contructor which takes two IDomainEntity argumetns, this
		/// method takes IEntity objects. This allows the client of the library to better
		/// manage long term storage of the match objects, since IDomainEntity object will 
		/// often contain references to other objects on which it depends, which creates 
		/// a large in memory tree which needs to be stored in memory until the object can 
		/// be persisted.
		/// </summary>
		/// <param name="importingEntity">A potential source for changes to existing data in the current system.</param>
		/// <param name="localEntity">This entity is already circulating in the system.</param>
		public EntityMatch( IEntity importingEntity, IEntity localEntity )
		{
			// The entities are stored as given. A non-Entity implementation reads back as null
			// through the public ImportingEntity and LocalEntity properties.
			_importingEntity = importingEntity;
			_localEntity = localEntity;
		}

		#endregion
	}
}
