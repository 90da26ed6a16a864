/*
 * Pairs an entity's type and id with a local id, through public setters or a constructor that fill
 * the same protected fields.
 */
using Garrirel.Integration.Common.Xps.DomainModel;

namespace Garrirel.Integration.Common.Metadata
{
    /// <summary>
    /// Neither the setters nor the constructor check values, and Equals is not overridden, so two
    /// items with equal fields still count as different in EntityIDMap.
    /// </summary>
    public class EntityIDMapItem : IEntityIDMapItem
    {
        protected string _localID;
        protected string _entityId;
        protected DomainEntityType _entityType;

        public string EntityId
        {
            get
            {
                return _entityId;
            }
            set
            {
                _entityId = value;
            }
        }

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

        public string LocalID
        {
            get
            {
                return _localID;
            }
            set
            {
                _localID = value;
            }
        }

        public EntityIDMapItem()
        {
        }

        public EntityIDMapItem(string entityID, DomainEntityType entityType, string localID)
            : this()
        {
            _entityId = entityID;
            _entityType = entityType;
            _localID = localID;
        }
    }
}
