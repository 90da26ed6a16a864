using System;
using System.Xml.Serialization;

using Garrirel.Integration.Common.Xps.DomainModel;

namespace Garrirel.Integration.Client.ImportLog
{
	/// <summary>
	/// An Entity made up of an ID, a type and a date of last modification.
	/// </summary>
	public class Entity : IEntity
	{
		#region Member Variables

		protected DomainEntityType	_entityType;
		protected string			_entityID;
		protected DateTime			_dateModified;

		#endregion

		#region Public Properties

		public DomainEntityType EntityType
		{
			get
			{
				return _entityType;
			}
			set
			{
				_entityType = value;
			}
		}

		public string EntityID
		{
			get
			{
				return _entityID;
			}
			set
			{
				_entityID = value;
			}
		}

		public DateTime DateModified
		{
			get
			{
				return _dateModified;
			}
			set
			{
				_dateModified = value;
			}
		}

		#endregion

		#region Constructor Methods

		/// <summary>
		/// Don't use this constructor unless used in XML serialization. All members will be default values.
		/// </summary>
		public Entity()
		{
		}

		/// <summary>
		/// Constructs an Entity object with all member variables set from a DomainEntity object.
		/// </summary>
		public Entity( IDomainEntity domainEntity )
		{
			// domainEntity must not be null. Its ID, type and modification date are copied, so
			// this Entity keeps no reference to the domain object itself.
			_entityID = domainEntity.EntityID;
			_entityType = domainEntity.DomainEntityType;
			_dateModified = domainEntity.DateModified;
		}

		/// <summary>
		/// Constructs an Entity object from the given ID and type.
		/// </summary>
		public Entity( string entityID, DomainEntityType entityType )
		{
			// DateModified stays at its default, DateTime.MinValue, when only the ID and type are
			// given.
			_entityID = entityID;
			_entityType = entityType;
		}

		public Entity( string entityID, DomainEntityType entityType, DateTime dateModified )
		{
			_entityID = entityID;
			_entityType = entityType;
			_dateModified = dateModified;
		}

		#endregion

	}
}
