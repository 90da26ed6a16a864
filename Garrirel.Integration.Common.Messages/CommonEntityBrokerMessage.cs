using System;
using System.Xml.Serialization;
using System.Data;
using Garrirel.Integration.Framework;
using Garrirel.Integration.Framework.Base.Messages;
using Garrirel.Integration.Common.Xps.DataSets;

namespace Garrirel.Integration.Common.Messages
{
	/// <summary>
	/// A Message class containing EntityBroker Entities.
	/// </summary>
	[Serializable]
	[XmlRoot(Namespace="http://www.garrirel.com/Integration/")]
	public class CommonEntityBrokerMessage : CommonEntityBrokerMessageBase
	{
		/// <summary>
		/// Empty constructor for serialization.
		/// </summary>
		public CommonEntityBrokerMessage() {}
		
		/// <summary>
		/// EntityTypes of the entities being requested.
		/// </summary>
		[XmlIgnore]
		public override EntityType[] EntityTypes
		{
			get
			{
				// A missing EntityTypes becomes an empty array and is stored, so callers can
				// iterate without a null check.
				object v =  Get("EntityTypes");
				if (v == null)
				{
					v = new EntityType[0];
					Set("EntityTypes", v);
				}
				return (EntityType[]) v;
			}
			set
			{
				Set("EntityTypes", value);
			}
		}

		/// <summary>
		/// Constructor.  Create a message initialized with an EntityType array.
		/// </summary>
		/// <param name="entityTypes">Array of EntityTypes of the entities being requested.</param>
		public CommonEntityBrokerMessage(EntityType[] entityTypes)
		{
			// Storing null here is allowed; the next read then replaces it with an empty array.
			EntityTypes   = entityTypes;
		}

		/// <summary>
		/// Constructor.  Create a message initialized with EntityID, EntityType, RelationEntities string array, and SessionID.
		/// </summary>
		/// <param name="entityId">EntityId of the entity being requested.</param>
		/// <param name="entityType">EntityType of the entity being requested.</param>
		/// <param name="relatedEntities">RelatedEntities of the entity being requested.</param>
		/// <param name="serviceProviderId">Session ID from the current session.</param>
		public CommonEntityBrokerMessage(string entityId, EntityType entityType, RelatedEntities relatedEntities, string serviceProviderId)
		{
			EntityId			= entityId;
			EntityType			= entityType;
			RelatedEntities		= relatedEntities;
			ServiceProviderId	= serviceProviderId;
		}

		/// <summary>
		/// Constructor.  Create a message initialized with another active message.
		/// </summary>
		/// <param name="message">An active message</param>
		public CommonEntityBrokerMessage(CommonEntityBrokerMessage message) 
		{
			//Make sure version is setup correctly.			
			_values   = message._values;
			// The version is taken from the source along with its values, so the new message reads
			// the stored properties the same way the source does.
			_version  = message._version;
		}



		/// <summary>
		/// EntityId of the entity being requested.
		/// </summary>
		[XmlIgnore]
		public override string EntityId
		{
			get
			{
				// EntityId has no default and returns null when unset.
				return Get("EntityId") as string;
			}
			set
			{
				Set("EntityId", value);
			}
		}

		/// <summary>
		/// EntityType of the entity being requested.
		/// </summary>
		[XmlIgnore]
		public override EntityType EntityType
		{
			get
			{
				// A missing EntityType is stored as EntityType.Null on first read.
				object v = Get("EntityType");
				if (v == null)
				{
					v = EntityType.Null;
					Set("EntityType", v);
				}
				return (EntityType) v;
			}
			set
			{
				Set("EntityType", value);
			}
		}

		/// <summary>
		/// XPS Dataset containing the requested entities.
		/// </summary>
		[XmlIgnore]
		public override DataSet XpsDataSet
		{
			get
			{
				// A missing data set is created as an empty PracticeDataSet and stored.
				// EntityDataMessage.PracticeDomain casts this value to PracticeDataSet, so storing
				// any other DataSet type here makes that cast throw.
				object v = Get("XpsDataSet");
				if (v == null)
				{
					v = new PracticeDataSet();
					Set("XpsDataSet", v);
				}
				return (DataSet) v;
			}
			set
			{
				Set("XpsDataSet", value);
			}
		}

		/// <summary>
		/// The related entities to also return with the requested entity.
		/// </summary>
		[XmlIgnore]
		public override RelatedEntities RelatedEntities
		{
			get
			{
				// A missing RelatedEntities is stored as RelatedEntities.None on first read.
				object v = Get("RelatedEntities");
				if (v == null)
				{
					v = RelatedEntities.None;
					Set("RelatedEntities", v);
				}
				return (RelatedEntities) v;
			}
			set
			{
				Set("RelatedEntities", value);
			}
		}
		
		/// <summary>
		/// List of entities to be returned from an EntityListRequest
		/// </summary>
		[XmlIgnore]
		public override DataSet EntityList
		{
			get
			{
				object v = Get("EntityList");
				if (v == null)
				{
					// EntityList defaults to a plain DataSet, not a PracticeDataSet.
					v = new DataSet();
					Set("EntityList", v);
				}
				return (DataSet) v;
			}
			set
			{
				Set("EntityList", value);
			}
		}

		/// <summary>
		/// True if client requested data
		/// </summary>
		[XmlIgnore]
		public override bool Client
		{
			get
			{
				// An unset Client reads as false and, unlike the other defaults, is not stored.
				object v = Get("Client");
				return v != null && (bool) v;
			}
			set
			{
				Set("Client", value);
			}
		}

	}
}
