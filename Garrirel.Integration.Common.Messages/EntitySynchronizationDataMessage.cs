using System;
using System.Collections;
using System.Xml.Serialization;
using Garrirel.Integration.Common.Xps.DomainModel;
using Garrirel.Integration.Framework;
using Garrirel.Integration.Framework.Base;
using Garrirel.Integration.Framework.Interfaces;
using Garrirel.Integration.Framework.Base.Messages;
using Garrirel.Integration.Common.Metadata;


namespace Garrirel.Integration.Common.Messages
{
	/// <summary>
	/// A Common message with Entity Synchronization Request and Return Properties, also acts as an IEntitySynchronizationData instance.
	/// </summary>
	[Serializable]
	[XmlRoot(Namespace="http://www.garrirel.com/Integration/")]
	[XmlInclude(typeof(EntitySynchronizationMessage))]
	public class EntitySynchronizationDataMessage : EntitySynchronizationMessage, IEntitySynchronizationData
	{
		/// <summary>
		/// An IEntityData object the the subject entity of the synchronization
		/// </summary>
		[XmlIgnore]
		public new IEntityData SubjectEntity
		{
			get
			{
				// A new wrapper is built on every read, so two reads never return the same object.
				return new EntityDataMessage(base.SubjectEntity);
			}
		}

		/// <summary>
		/// An array of IEntityData objects containing the additional entities related to the subject entity.
		/// </summary>
		[XmlIgnore]
		public new IEntityData[] AdditionalEntities
		{
			get
			{
				// Every read builds new wrappers; callers that loop over this property several
				// times pay for the rebuild each time.
				ArrayList entityCollection = new ArrayList();
				foreach (CommonEntityBrokerMessageBase entity in base.AdditionalEntities)
				{
					entityCollection.Add(new EntityDataMessage(entity));
				}
				// ToArray with the element type yields an EntityDataMessage[], which array
				// covariance lets be returned as IEntityData[]. No additional entities gives an
				// empty array.
				return (IEntityData[])entityCollection.ToArray(typeof(EntityDataMessage));
			}
		}

		/// <summary>
		/// The Subject Item's LocalId
		/// </summary>
		[XmlIgnore]
		public string SubjectEntityLocalID
		{
			get
			{
				return MetadataBundle.SubjectEntity.SubjectItem.LocalId;
			}
		}

		/// <summary>
		/// Returns true if the Metadata Bundle has changes or is NOT syncronized with the local clients
		/// </summary>
		[XmlIgnore]
		public bool HasChanges
		{
			get
			{
				// A subject that was never synchronized as subject, or was modified since, counts
				// as changed whatever the change list holds.
				if (!_SubjectEntityLastSyncAsSubject)
			    {
				    return true;
				}
				return ChangeList.HasChanges;
			}
		}

		/// <summary>
		/// the current status of the client's process.
		/// </summary>
		[XmlIgnore]
		public Steps ClientProcessStatus
		{
			get
			{
				object v = Get("ClientProcessStatus");
				if (v == null)
				{
					v = Steps.None;
					Set("ClientProcessStatus", v);
				}
				return (Steps) v;
			}
			set
			{
				Set("ClientProcessStatus", value);
			}
		}

		/// <summary>
		/// Returns true if the subject entity was last synchronized as the subject entity.
		/// </summary>
		[XmlIgnore]
		protected bool _SubjectEntityLastSyncAsSubject
		{
			get
			{
				// LastModifiedAsSubject equal to DateTime.MinValue means the item was never
				// synchronized as subject.
				IMetadataItem subjectItem = MetadataBundle.SubjectEntity.SubjectItem;
				if (subjectItem.LastModifiedAsSubject == DateTime.MinValue)
				{
					return false;
				}
				// A subject-sync time earlier than LastModified means the entity changed after it
				// was last synchronized as subject.
				if (subjectItem.LastModifiedAsSubject < subjectItem.LastModified)
				{
					return false;
				}
				if (subjectItem.LastModifiedAsSubject == subjectItem.LastModified)
				{
					return true;
				}
				// Only a subject-sync time later than LastModified reaches this point. It is
				// logged as a warning and treated as not synchronized.
				Log.Exception(this, "_SubjectEntityLastSyncAsSubject", EventType.WarningClient, "Subject entity did not appear synchronized by another entity or itself", null,
					subjectItem.LastModifiedAsSubject, subjectItem.LastModified, subjectItem.LastKnown);
				return false;
			}
		}

		/// <summary>
		/// OnFindMetadata Event
		/// </summary>
		public event FindMetadataEventHandler OnFindMetadata;
		
		/// <summary>
		/// OnMatchEntities Event
		/// </summary>
		public event FindMatchingEntitiesEventHandler OnMatchEntities;

		/// <summary>
		/// Raises the <see cref="OnFindMetadata">OnFindMetadata</see> event.
		/// </summary>
		/// <param name="findMetaArgs">a FindMetadataEventArgs object</param>
		internal void Raise_OnFindMetadata(ref IFindMetadataEventArgs findMetaArgs)
		{
			// The sender is always null. The handler gets the args by value, so it must fill in
			// Metadata on the given object rather than replace it.
			if (OnFindMetadata != null) OnFindMetadata(null, findMetaArgs);
		}

		/// <summary>
		/// Empty constructor for serialization.
		/// </summary>
		public EntitySynchronizationDataMessage() {}
		
		/// <summary>
		/// Initializing constructor.
		/// </summary>
		/// <param name="message">EntitySynchronizationMessage</param>
		public EntitySynchronizationDataMessage(EntitySynchronizationMessage message)
			:base(message)
		{}

		/// <summary>
		/// Initializing constructor.
		/// </summary>
		/// <param name="message">CommonEntityBrokerMessage</param>
		public EntitySynchronizationDataMessage(CommonEntityBrokerMessage message)
			:base(message)
		{}
		
		/// <summary>
		/// GetAdditionalEntity
		/// </summary>
		/// <param name="entityId">The entityId of the additional entity being extracted.</param>
		/// <param name="entityType">The EntityType of the additional entity being extracted.</param>
		/// <returns></returns>
		public IEntityData GetAdditionalEntity(string entityId, EntityType entityType)
		{
			// String equality on EntityId. The first match wins, and the result is null when
			// nothing matches.
			foreach(CommonEntityBrokerMessage message in AdditionalEntities)
			{
				if((message.EntityId == entityId) &&
				   (message.EntityType == entityType))
				{
					return new EntityDataMessage(message);
				}		
			}
			return null;
		}

		/// <summary>
		/// Returns the IDomainEntity that matches the specified identifier
		/// </summary>
		/// <param name="identifier">The IEntityIdentifier to search for.</param>
		/// <returns>First IDomainentity matching the identifier</returns>
		public IDomainEntity GetEntity(IEntityIdentifier identifier)
		{
			IDomainEntity entity = null;
			if ((this.SubjectEntity != null) && 
				(this.SubjectEntity.PracticeDomain != null))
			{
				// The subject's data set is searched first. The additional entities are searched,
				// in order, only when it gives nothing.
				entity = this.SubjectEntity.PracticeDomain.GetDomainEntity(identifier.EntityType, identifier.EntityId);
			}
			if ((entity == null) && (this.AdditionalEntities.Length > 0))
			{
				foreach(IEntityData tmpEntity in this.AdditionalEntities)
				{
					// XpsDataSet creates an empty PracticeDataSet when unset, so every additional
					// entity gives a domain to search.
					PracticeDomain tmpPracticeDomain = new PracticeDomain(((CommonEntityBrokerMessage)tmpEntity).XpsDataSet as Garrirel.Integration.Common.Xps.DataSets.PracticeDataSet);
					if (tmpPracticeDomain != null)
					{
						entity = tmpPracticeDomain.GetDomainEntity(identifier.EntityType, identifier.EntityId);
					}
					if (entity != null)
					{
						break;
					}
				}
			}
			return entity;
		}

		/// <summary>
		/// On the client call.  Manages the additional entities contained in the message using metadata from the dry run.
		/// </summary>
		/// <param name="dryrun">The metadata returned from the server dry run.</param>
		public void ManageAdditionalEntities(IMetadataBundle dryrun)
		{
			// The change list is rebuilt from scratch on every call.
			ChangeList.Clear();
			if (dryrun == null)
			{
				// With no dry run, only the local bundle is used. Shared items and the subject are
				// resolved against it; all other items are recorded as locally added.
				foreach (MetadataItem item in MetadataBundle.AllItems)
				{
					if (item.IsShared || item == MetadataBundle.SubjectItem)
					{
						//use the metadatabundle because the dryrun is empty.
						_ManageAdditionalEntity(item, MetadataBundle);
					}
					else
					{
						ChangeList.Add(item, item.LastModified, 
							DataChangedState.New, 
							UsageChangedState.Added,
							SuccessState.Success,
							null);
					}
				}
			}
			else
			{
				// The dry run is kept in the message before any item is compared.
				this.Set("DryRunMetadata", dryrun);
				foreach (MetadataItem item in MetadataBundle.AllItems)
				{
					//look for existing items.
					IMetadataItem tmpDryRunItem = null;
					// Items present in both bundles are compared. Items missing from the dry run
					// are recorded as Removed.
					if ((tmpDryRunItem = dryrun.GetMetadataItem(item)) != null)
					{
						DataChangedState tmpDataResolution = DataChangedState.Unchecked;
						UsageChangedState tmpUsageResolution = UsageChangedState.NoChange;
						// For a shared item, its times are overwritten from the related subject
						// item in the same bundle before comparing. This changes the bundle's
						// items in place. If no subject item is found, the error is only logged
						// and the item's own times are used.
						if (item.IsShared)
						{
							IMetadataItem tmpSubjectItem = MetadataBundle.GetRelatedEntitySubjectItem(item);
							if (tmpSubjectItem != null)
							{
								item.LastModified			= tmpSubjectItem.LastModified;
								item.LastModifiedAsSubject	= tmpSubjectItem.LastModifiedAsSubject;
								item.LastKnown				= tmpSubjectItem.LastKnown;
							}
							else
							{
								Log.Exception(this, "ManageAdditionalEntities", EventType.ErrorClient, "Cannot find Metadata for shared entity",null,
									"Existing", tmpDryRunItem);
							}
						}
						// The dry-run item is aligned the same way, using the dry run's own
						// subject item.
						if (tmpDryRunItem.IsShared)
						{
							IMetadataItem tmpSubjectItem = dryrun.GetRelatedEntitySubjectItem(tmpDryRunItem);
							if (tmpSubjectItem != null)
							{
								tmpDryRunItem.LastModified = tmpSubjectItem.LastModified;
								tmpDryRunItem.LastModifiedAsSubject = tmpSubjectItem.LastModifiedAsSubject;
								tmpDryRunItem.LastKnown = tmpSubjectItem.LastKnown;
							}
							else
							{
								Log.Exception(this, "ManageAdditionalEntities", EventType.ErrorClient, "Cannot find Metadata for shared entity",null,
									"Dry Run", tmpDryRunItem);
							}
						}
					
						// Only the subject item is compared against LastModifiedAsSubject; all
						// other items are compared against LastModified.
						tmpDataResolution = _GetDataState(tmpDryRunItem, item, item == MetadataBundle.SubjectItem);
						// Same relevance on both sides means no usage change. Locally None
						// but Normal on the server means NowUsed. Any other
						// difference is NoLongerUsed.
						if (item.Relevance == tmpDryRunItem.Relevance)
						{
							tmpUsageResolution = UsageChangedState.NoChange;
						}																  
						else if (item.Relevance == Relevance.None 
							&& tmpDryRunItem.Relevance == Relevance.Normal)
						{
							tmpUsageResolution = UsageChangedState.NowUsed;
						}																
						else
						{
							tmpUsageResolution = UsageChangedState.NoLongerUsed;
						}							
						// The change is recorded with the dry run's LastModified, not the local
						// one.
						ChangeList.Add(item, tmpDryRunItem.LastModified, 
							tmpDataResolution, 
							tmpUsageResolution,
							SuccessState.Success,
							null);
					}
					else
					{
						ChangeList.Add(item, item.LastModified, 
							DataChangedState.Unchecked, 
							UsageChangedState.Removed,
							SuccessState.Success,
							null);
					}
				}
				// MatchedEntities is reset here, so it holds only entities queued while handling
				// this dry run.
				this.MatchedEntities = new MatchedEntities();
				// Items found only in the dry run are new to this client. Shared ones are resolved
				// against the dry run; the rest are recorded as locally added.
				foreach (MetadataItem item in dryrun.AllItems)
				{
					if (this.MetadataBundle.GetMetadataItem(item) == null)
					{
					
						if (item.IsShared)
						{
							this._ManageAdditionalEntity(item, dryrun);
						}
						else
						{
							ChangeList.Add(item, item.LastModified, 
								DataChangedState.New, 
								UsageChangedState.Added,
								SuccessState.Success,
								null);
						}
					}
				}
			}

			// Only entities queued by _ManageAdditionalEntity get resolutions here; every other
			// change keeps the resolution it was given when added. OnMatchEntities handlers set
			// CanManage and LocalEntities on the queued entities first.
			if (this.MatchedEntities.ImportingEntities.Length > 0)
			{
				FindMatchingEntitiesEventArgs args = new FindMatchingEntitiesEventArgs(this.MatchedEntities);
				if (OnMatchEntities != null) OnMatchEntities(this, args);
				foreach(ImportingEntity entity in args.MatchedEntities.ImportingEntities)
				{
					// An entity that cannot be managed gets OK on all its changes and is
					// no longer treated as shared.
					if (!entity.CanManage)
					{
						foreach (ChangeListItem item in ChangeList.GetChanges(entity.EntityType, entity.EntityId))
						{
							item.Resolution = EntityResolution.OK;
							item.IsShared = false;
						}
					}
					else if ((entity.LocalEntities == null) || (entity.LocalEntities.Length ==0 ))
					{
						//This signifies a new entity that can be created on the local client.
						foreach (ChangeListItem item in ChangeList.GetChanges(entity.EntityType, entity.EntityId))
						{
							item.Resolution = EntityResolution.Resolve;
						}
					}
					else //an existing, manageable entity.  Need to guess change resolution.
					{
						foreach (ChangeListItem item in ChangeList.GetChanges(entity.EntityType, entity.EntityId))
						{
							// For an existing local match, only Normal changes are set to
							// Resolve; the other changes are left as they are.
							if (item.Relevance == Relevance.Normal)
							{
								item.Resolution = EntityResolution.Resolve;
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Handles the additional entity on the client
		/// </summary>
		/// <param name="entity">The entity to manage on the client</param>
		/// <param name="bundle">The metadatabundle associated with the entity</param>
		private void _ManageAdditionalEntity(IMetadataItem entity, IMetadataBundle bundle)
		{
			// Both states default to New and Added, which is what gets recorded when no stored
			// metadata is found.
			DataChangedState tmpDataResolution = DataChangedState.New;
			UsageChangedState tmpUsageResolution = UsageChangedState.Added;
			IMetadata tmpFoundMeta = null;
			// If the bundle has no subject item for this entity, the error is logged and the
			// entity is recorded as locally added without being queued for matching.
			IMetadataItem serverItem = bundle.GetRelatedEntitySubjectItem(entity);
			if (serverItem != null)
			{
				// Stored metadata is looked up only when the server item has a non-empty LocalId;
				// OnFindMetadata handlers supply it as a serialized string.
				if ((serverItem.LocalId != null) && (serverItem.LocalId != string.Empty))
				{
					//look for Metadata.
					IFindMetadataEventArgs findMetaArgs = new FindMetadataEventArgs(entity.EntityType, entity.EntityId, null);
					Raise_OnFindMetadata(ref findMetaArgs);
					if ((findMetaArgs.Metadata != null) && (findMetaArgs.Metadata != string.Empty))
					{
						tmpFoundMeta = Metadata.Metadata.Deserialize(findMetaArgs.Metadata);
					}
					else
					{
						Log.Exception(this, "_ManageAdditionalEntity", EventType.ErrorClient, "LocalId was specified in metadata, which could not be loaded",null,
							"Dry Run", serverItem);
					}
				}
				// Without stored metadata, the entity is queued for matching. Only the subject's
				// XPS data is searched for its domain entity.
				if (tmpFoundMeta == null)
				{
					//We don't have metadata associated with this entity.  Add it to the MatchedEntities, so that
					//Someone can manage it.
					this.MatchedEntities.Add(new ImportingEntity(entity.EntityId, entity.EntityType));
					// A local variable is needed because this cannot be passed by ref.
					EntitySynchronizationDataMessage tmpEntity = this;
					IDomainEntity tmpDomainEntity = this.SubjectEntity.PracticeDomain.GetDomainEntity(entity.EntityType, entity.EntityId);
					if (tmpDomainEntity != null)
					{
						Utilities.CreateMatchedEntitiesDomainEntity(ref tmpEntity, tmpDomainEntity);
					}
					else
					{
						Log.Exception(this, "_ManageAdditionalEntity", EventType.ErrorClient, "Entity not found in XPS Data",null, null);
					}
				}
					
			}
			else
			{
				Log.Exception(this, "_ManageAdditionalEntity", EventType.ErrorClient, "Cannot find Metadata for shared entity", null,
					"Dry Run", entity);
			}
			if ((serverItem != null) && (tmpFoundMeta != null))
			{
				// With stored metadata, the data state compares the server item with the stored
				// subject item, while usage stays Added. Every change for the entity,
				// including any added earlier, is then set to OK.
				tmpDataResolution = _GetDataState(serverItem, tmpFoundMeta.SubjectItem, serverItem == MetadataBundle.SubjectItem);
				ChangeList.Add(entity, entity.LastModified, 
					tmpDataResolution,
					tmpUsageResolution,
					SuccessState.Success,
					null);
		
				foreach(ChangeListItem item in ChangeList.GetChanges(entity.EntityType, entity.EntityId))
				{
					item.Resolution = EntityResolution.OK;
				}
			}
			else
			{
				ChangeList.Add(entity, entity.LastModified, 
					tmpDataResolution,
					tmpUsageResolution,
					SuccessState.Success,
					null);
			}
		}

		/// <summary>
		/// Determine the data change state of an item compared with an existing item
		/// </summary>
		/// <param name="newitem">The new item specified</param>
		/// <param name="existing">The existing item </param>
		/// <param name="subject">Whether the entity was passed to the server as a subject entity or additional entity</param>
		/// <returns></returns>
		private DataChangedState _GetDataState(IMetadataItem newitem, IMetadataItem existing, bool subject)
		{
			DataChangedState tmpResolution = DataChangedState.Unchecked;
			// The first matching rule wins. For example, take existing LastModified 10:00,
			// LastModifiedAsSubject 09:00, LastKnown 08:00, with subject true. A new time of 09:00
			// gives Unchanged, 10:00 gives Modified, 08:00 gives PreviouslyModified, and
			// anything else gives Modified.
			DateTime tmpComparisonTime = subject ? existing.LastModifiedAsSubject : existing.LastModified;
			if (newitem.LastModified == tmpComparisonTime)
			{
				tmpResolution = DataChangedState.Unchanged;
			}
			else if (newitem.LastModified == existing.LastModified)
			{
				tmpResolution = DataChangedState.Modified;
			}
			else if(existing.LastKnown == newitem.LastModified)
			{
				tmpResolution = DataChangedState.PreviouslyModified;
			}
			else
			{   
				//would happen if one client without metadata application syncs to 
				//server, then another client syncs with metadata application without
				//having synced first.
				tmpResolution = DataChangedState.Modified;
			}
			return tmpResolution;
		}
	}
}
