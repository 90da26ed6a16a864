/*
 * Describes an entity being imported by its id and type, the local entities it maps to and a
 * CanManage flag. One array is exposed both as ILocalEntity[] through the interface and as
 * LocalEntity[] for XML.
 */
using Garrirel.Integration.Common.Xps.DomainModel;

namespace Garrirel.Integration.Common.Metadata
{
	public class ImportingEntity: IImportingEntity
	{
		private string _entityId;
		private DomainEntityType _entityType = DomainEntityType.None ;
		private ILocalEntity[] _localEntities;
		private bool _canManage;

		public ImportingEntity()
		{
			_localEntities = new LocalEntity[] {};
		}

		public ImportingEntity( string entityId, DomainEntityType entityType) 
		{
			_localEntities = new LocalEntity[] {};
			// With a None type the id is dropped too, leaving id null and type None.
			if ( entityType != DomainEntityType.None ) 
			{
				this._entityId = entityId;
				this._entityType = entityType;
			} 
		}

		public string EntityId 
		{
			set { _entityId = value;}
			get { return _entityId;}
		}

		public DomainEntityType EntityType 
		{
			set { _entityType = value;}
			get { return _entityType;}
		}

		[ System.Xml.Serialization.XmlIgnore ]
		ILocalEntity[] IImportingEntity.LocalEntities 
		{
			set { this._localEntities = value;}
			get { return this._localEntities;}
		}

		public LocalEntity[] LocalEntities 
		{
			set { this._localEntities = value;}
			// The cast works only while the stored array was created as LocalEntity[], as both
			// constructors and this setter create it.
			get { return (LocalEntity[])this._localEntities;}
		}
		public bool CanManage 
		{
			set { _canManage = value;}
			get { return _canManage;}
		}
	}
}
