using System;
using System.Collections;
using System.Diagnostics;

using Garrirel.Integration.Common.AccountingData;
using Garrirel.Integration.Common.Metadata;
using Garrirel.Integration.Common.TrackerData;
using Garrirel.Integration.Common.Xps;
using Garrirel.Integration.Common.Xps.DomainModel;
using Garrirel.Integration.Common.Xps.DomainModel.Activity;
using Garrirel.Integration.Common.Xps.DomainModel.Activity.BodyCorporate.Company;
using Garrirel.Integration.Common.Xps.DomainModel.Activity.BodyCorporate.Company.FinancialInstitution;
using Garrirel.Integration.Common.Xps.DomainModel.Activity.UnincorporatedBody.Estate;
using Garrirel.Integration.Common.Xps.DomainModel.Activity.UnincorporatedBody.Partnership;
using Garrirel.Integration.Common.Xps.DomainModel.Activity.UnincorporatedBody.SoleTrade;
using Garrirel.Integration.Common.Xps.DomainModel.Activity.UnincorporatedBody.Trust;
using Garrirel.Integration.Common.Xps.DomainModel.Contacts;
using Garrirel.Integration.Common.Xps.DomainModel.People;
using Garrirel.Integration.Framework;
using Garrirel.Integration.Framework.Base.Messages;
using Garrirel.Integration.Framework.Interfaces;

namespace Garrirel.Integration.Common.Messages {
	#region public class Utilities

	/// <summary>
	/// Static helpers for entity synchronization. They find entities in a practice dataset, map
	/// between the two entity-type enumerations, build the change list of an
	/// EntitySynchronizationDataMessage, and copy matched entities into the message's
	/// MatchedEntities dataset.
	/// </summary>
	public class Utilities {

		#region methods

		#region internal static IDomainEntity GetSelectedEntity(MessageBase message)

		/// <summary>
		/// Extracts an entity based on the message.
		/// </summary>
		/// <returns>An entity, or null if none was found.</returns>
		internal static IDomainEntity GetSelectedEntity(MessageBase message) {

			// The message must carry "XpsDataSet", "EntityId" and "EntityType" values. Unboxing a
			// null "EntityType" to the enum throws NullReferenceException.
			PracticeDomain pd = new PracticeDomain((Xps.DataSets.PracticeDataSet)message.Get("XpsDataSet"));
			string entityId = message.Get("EntityId") as string;

			switch ((EntityType)message.Get("EntityType")) {

				case
					EntityType.Address:
					IDomainEntity[] postalContacts = pd.PostalContacts.GetDomainEntity(entityId);
					// In every case, more than one match throws, exactly one is returned, and none
					// returns null.
					if (postalContacts.Length > 1)
						throw new Exception("More than one entity was found with the EntityId " + entityId);
					if (postalContacts.Length == 1)
						return postalContacts[0];
					return null;

				// FinancialInstitution is looked up in Companies, not in a separate collection.
				case EntityType.LimitedCompany:
				case EntityType.FinancialInstitution:
					IDomainEntity[] companies = pd.Companies.GetDomainEntity(entityId);
					if (companies.Length > 1)
						throw new Exception("More than one entity was found with the EntityId " + entityId);
					if (companies.Length == 1)
						return companies[0];
					return null;

				case EntityType.Person:
					IDomainEntity[] persons = pd.People.GetDomainEntity(entityId);
					if (persons.Length > 1)
						throw new Exception("More than one entity was found with the EntityId " + entityId);
					if (persons.Length == 1)
						return persons[0];
					return null;

				// A client is searched in Companies, then SoleTrades, then Partnerships, and the
				// first single match is returned. A duplicate in an earlier collection throws,
				// even if a later collection holds a unique match.
				case EntityType.Client:
					IDomainEntity[] clients = null;

					clients = pd.Companies.GetDomainEntity(entityId);
					if (clients.Length > 1)
						throw new Exception("More than one entity was found with the EntityId " + entityId);
					if (clients.Length == 1)
						return clients[0];

					clients = pd.SoleTrades.GetDomainEntity(entityId);
					if (clients.Length > 1)
						throw new Exception("More than one entity was found with the EntityId " + entityId);
					if (clients.Length == 1)
						return clients[0];

					clients = pd.Partnerships.GetDomainEntity(entityId);
					if (clients.Length > 1)
						throw new Exception("More than one entity was found with the EntityId " + entityId);
					if (clients.Length == 1)
						return clients[0];
					return null;

				case EntityType.SoleTrade:
					IDomainEntity[] trades = pd.SoleTrades.GetDomainEntity(entityId);
					if (trades.Length > 1)
						throw new Exception("More than one entity was found with the EntityId " + entityId);
					if (trades.Length == 1)
						return trades[0];
					return null;

				case EntityType.UnincorporatedPartnership:
					IDomainEntity[] partnerships = pd.Partnerships.GetDomainEntity(entityId);
					if (partnerships.Length > 1)
						throw new Exception("More than one entity was found with the EntityId " + entityId);
					if (partnerships.Length == 1)
						return partnerships[0];
					return null;

				case EntityType.Trust:
				// Settlor is looked up in Trusts.
				case EntityType.Settlor:
					IDomainEntity[] trusts = pd.Trusts.GetDomainEntity(entityId);
					if (trusts.Length > 1)
						throw new Exception("More than one entity was found with the EntityId " + entityId);
					if (trusts.Length == 1)
						return trusts[0];
					return null;

				case EntityType.Estate:
					IDomainEntity[] estates = pd.Estates.GetDomainEntity(entityId);
					if (estates.Length > 1)
						throw new Exception("More than one entity was found with the EntityId " + entityId);
					if (estates.Length == 1)
						return estates[0];
					return null;

				// Every EntityType not listed above lands here, not just Null. All of them are
				// logged as None and return null.
				default:
					Log.Warning(message, "", EventType.SynchronizationDataProblem, "EntityType was set to None.");
					return null;
			}
		}

		#endregion // GetSelectedEntity

		#region public static EntityType ConvertEntityType(DomainEntityType entityType)

		/// <summary>
		/// Converts from an enumeration of DomainEntityType to
		/// a corresponding EntityType value.
		/// </summary>
		/// <param name="entityType">Enumeration from the Common.Xps DomainModel project.</param>
		/// <returns>Corresponding enumeration value from the global define.</returns>
		public static EntityType ConvertEntityType(DomainEntityType entityType) {
			// FinancialInstitution and the email, telephone and URI contacts map to Null. Any
			// other unlisted value throws ArgumentOutOfRangeException.
			switch (entityType) {
				case DomainEntityType.Company:
					return EntityType.LimitedCompany;
				case DomainEntityType.Person:
					return EntityType.Person;
				case DomainEntityType.PostalContact:
					return EntityType.Address;
				case DomainEntityType.SoleTrade:
					return EntityType.SoleTrade;
				case DomainEntityType.Partnership:
					return EntityType.UnincorporatedPartnership;
				case DomainEntityType.Trust:
					return EntityType.Trust;
				case DomainEntityType.Estate:
					return EntityType.Estate;
				case DomainEntityType.FinancialInstitution:
				case DomainEntityType.EmailContact:
				case DomainEntityType.TelephoneContact:
				case DomainEntityType.URIContact:
					return EntityType.Null;
				default:
					string msg = "This synchronization entity type cannot be converted to a valid import entity type";
					throw new ArgumentOutOfRangeException("entityType", entityType, msg);
			}
		}

		#endregion // ConvertEntityType

		#region public static DomainEntityType ConvertEntityType(EntityType entityType)

		/// <summary>
		/// Converts from an enumeration of EntityType to
		/// a corresponding DomainEntityType value.
		/// </summary>
		/// <param name="entityType">Enumeration value from the global define.</param>
		/// <returns>Corresponding enumeration from the Common.Xps DomainModel project.</returns>
		public static DomainEntityType ConvertEntityType(EntityType entityType) {
			// This direction never throws. FinancialInstitution, Client, Settlor, Null and every
			// other unlisted value map to DomainEntityType.None.
			switch (entityType) {
				case EntityType.LimitedCompany:
					return DomainEntityType.Company;
				case EntityType.Person:
					return DomainEntityType.Person;
				case EntityType.Address:
					return DomainEntityType.PostalContact;
				case EntityType.SoleTrade:
					return DomainEntityType.SoleTrade;
				case EntityType.UnincorporatedPartnership:
					return DomainEntityType.Partnership;
				case EntityType.Trust:
					return DomainEntityType.Trust;
				case EntityType.Estate:
					return DomainEntityType.Estate;
				default:
					return DomainEntityType.None;
			}
		}

		#endregion // ConvertEntityType

		#region public static EntitySynchronizationMessageBase BuildChangeList(EntitySynchronizationDataMessage syncMessage)

		/// <summary>
		/// Builds a list of suggested changes based on a client response from the destination application.
		/// </summary>
		/// <param name="syncMessage">The EntitySynchronizationDataMessage message from the service provider</param>
		/// <returns>The EntitySynchronizationMessage </returns>
		public static EntitySynchronizationMessageBase BuildChangeList(EntitySynchronizationDataMessage syncMessage) {

			#region parameter checking

			if (syncMessage.SubjectEntity.XpsDataSet == null) {
				string msg = "serviceResponse.XpsDataSet is null";
				Log.Exception(null, "BuildChangeList", EventType.InvalidMessageReceived, msg);
			}
			if (syncMessage.SubjectEntity.XpsDataSet is Xps.DataSets.PracticeDataSet == false) {
				string msg = "serviceResponse.XpsDataSet is not of type PracticeDataSet.";
				Log.Exception(null, "BuildChangeList", EventType.InvalidMessageReceived, msg);
			}

			// The explicit cast requires a PracticeDataSet. A non-null value of another type makes
			// the cast throw InvalidCastException.
			PracticeDomain practiceDomain = new PracticeDomain((Xps.DataSets.PracticeDataSet)syncMessage.SubjectEntity.XpsDataSet);

			#endregion

			// subject entity
			AddItemChange(ref syncMessage, practiceDomain, syncMessage.MetadataBundle.SubjectEntity.SubjectItem, true);

			// significant relationships
			foreach (IMetadataRelationship rel in syncMessage.MetadataBundle.SignificantRelationships) {

				foreach (IMetadataItem item in syncMessage.MetadataBundle.GetMetadataItems(rel)) {

					// Items with no relationship type are not looked up in the subject's dataset.
					// They are looked up in AdditionalEntities by EntityId, each with that
					// entity's own PracticeDomain. No match adds nothing, and several matches add
					// the item once per match.
					if (item.RelationshipType == EntityRelationship.None) {

						foreach (IEntityData entityData in syncMessage.AdditionalEntities)
							if (entityData.EntityId == item.EntityId) {
								AddItemChange(ref syncMessage, entityData.PracticeDomain, item, false);
							}

					} else {
						AddItemChange(ref syncMessage, practiceDomain, item, false);
					}
				}
			}
			// The same message is returned, with its ChangeList and MatchedEntities filled in.
			return syncMessage;
		}

		#endregion

		#region private static void AddItemChange(

		/// <summary>
		/// For each Metadata item, add an ItemChange to the User Interface Support. 
		/// </summary>
		private static void AddItemChange(ref EntitySynchronizationDataMessage syncMessage, IDomainEntityCollection collection, IMetadataItem item, bool isSubjectItem, IDomainEntity remoteContextEntity) {

			#region parameter checking

			// A null collection cannot be searched. The item is logged and reported as Failed, so
			// it still appears in the change list.
			if (collection == null) {
				Log.Exception(null, "AddItemChange", EventType.ArgumentNullException, String.Format("{0} DomainEntityCollection was null", item.EntityType), null, null);
				syncMessage.ChangeList.Add(item, item.LastModified, DataChangedState.Modified, UsageChangedState.NowUsed, SuccessState.Failed, "Data was invalid");
				return;
			}

			#endregion


			#region (1)

			// ---------------------------------------------------------------
			// 1. If entity does not exist
			// ---------------------------------------------------------------
			IDomainEntity[] domainEntities = collection.GetDomainEntity(item.EntityId);
			// A null result and more than one match each produce a Failed entry. Exactly one match
			// is compared by date. No match at all falls through to the final else branch.
			if (domainEntities == null) {
				syncMessage.ChangeList.Add(item, item.LastModified, DataChangedState.Modified, UsageChangedState.NowUsed, SuccessState.Failed, String.Format("Search on entity of type {0} and identifier {1} returned null array", item.EntityType, item.EntityId));
			} else if (domainEntities.Length > 1) {
				syncMessage.ChangeList.Add(item, item.LastModified, DataChangedState.Modified, UsageChangedState.NowUsed, SuccessState.Failed, String.Format("Entity of type {0} and identifier {1} is not unique", item.EntityType, item.EntityId));
			} else if (domainEntities.Length == 1) {

				// ---------------------------------------------------------------
				// 2. If entity already exists
				// ---------------------------------------------------------------


				IDomainEntity domainEntity = domainEntities[0];

				// ---------------------------------------------------------------
				// 3. Only check relations if not a new relation
				// ---------------------------------------------------------------
				// In the message from the service provider, 
				// an un-mapped (new) relation to one other entity will always be returned
				// in the first SignificantRelation item


				#region if (item.Relationship == NEWRELATION && !isRelation(RemoteContext, Subject, Relation))


				if (remoteContextEntity != null) {
					// If the matched entity is not related to the remote context entity under this
					// relationship type, the item is reported as Modified/Added. The date checks are
					// then skipped.
					if (IsRelation(remoteContextEntity, domainEntity, item.RelationshipType) == false) {
						syncMessage.ChangeList.Add(item, DataChangedState.Modified, UsageChangedState.Added);
						return;
					}
				}

				#endregion


				// LK and LMCR drive every date comparison below. A subject item uses
				// LastModifiedAsSubject and a related item uses LastModified. For shared items,
				// both values are replaced further down by those of the related subject item.
				DateTime LK = item.LastKnown;
				DateTime LMCR = isSubjectItem ? item.LastModifiedAsSubject : item.LastModified;

				#region if (item.IsShared && item.Relationship == NONE)


				// ---------------------------------------------------------------
				// 4. If this is shared we must assume the entity has changed and
				//		we need to determine the LK, LMCR values for this client
				// ---------------------------------------------------------------

				if (item.IsShared || (isSubjectItem && (item.LocalId == null || item.LocalId == String.Empty))) {

					// ---------------------------------------------------------------
					// 4.1 If the LocalID is blank then entity exists OUTSIDE this product
					// ---------------------------------------------------------------
					if (item.LocalId == null || item.LocalId == String.Empty) {

						// A blank LocalId means there is no local record yet. The entity is
						// registered in MatchedEntities and its data is copied into the reply
						// dataset. It is then reported as New with the service provider's
						// DateModified, and no date comparison is made.
						syncMessage.MatchedEntities.Add(new ImportingEntity(item.EntityId, item.EntityType));
						CreateMatchedEntitiesDomainEntity(ref syncMessage, domainEntity);

						// the subject entity response
						// if code reaches this point (since nothing existed) we need
						// to show it as changed 
						if (isSubjectItem) {
							// IsShared is set before the Add below, so the subject item passed to
							// the change list already carries the flag.
							item.IsShared = true;
						}
						syncMessage.ChangeList.Add(item, domainEntity.DateModified, DataChangedState.New,
							UsageChangedState.NoChange, SuccessState.Success, "");

						return;
					}

					// ---------------------------------------------------------------
					// 4.2 If the LocalId is not blank then the entity has been imported already
					// ---------------------------------------------------------------
					IMetadataItem related = syncMessage.MetadataBundle.GetRelatedEntitySubjectItem(item);
					// A shared item that has already been imported takes its LK and LMCR from the
					// related entity's subject item. Without that metadata, the item is reported
					// as Failed and no dates are compared.
					if (null == related) {
						string msg = String.Format("Could not find related entity metadata for entity type = '{0}', id = '{1}' in the metadata bundle", item.EntityType, item.EntityId);
						syncMessage.ChangeList.Add(item, domainEntity.DateModified, DataChangedState.Modified, UsageChangedState.NowUsed, SuccessState.Failed, msg);
						return;
					}

					// ---------------------------------------------------------------
					// 4.3  If this is a related entity in which we have no metadata for
					//		we can assume that the entity data is shared and metadata has already been
					//		set (marked for deletion perhaps by another import ie an errata)
					//		In which case assume there is a change in data by using
					//		the service-provider's modified date
					// ---------------------------------------------------------------
					if (related.LastModified == DateTime.MinValue) {
						string msg = string.Format("Related entity SubjectItem type = '{0}', id = '{1}' has LastModified = DateTime.MinValue",
							related.EntityType, related.EntityId);
						syncMessage.ChangeList.Add(item, domainEntity.DateModified, DataChangedState.Modified,
							UsageChangedState.NowUsed, SuccessState.Failed, msg);
						return;
					}

					// These values replace the item's own dates, so the checks below compare
					// against the related entity's record.
					LK = related.LastKnown;
					LMCR = (isSubjectItem ? related.LastModifiedAsSubject : related.LastModified);

				} //  if (item.IsShared && item.Relationship == None)

					// covers the case where item is new ie nothing for main entity and no metadata entry
				// exists (cannot be shared)
				else if (item.LastModified == DateTime.MinValue) {
					// A non-shared item with no LastModified has never been stored locally for
					// this client. It is reported as New and the date checks are skipped.
					syncMessage.ChangeList.Add(item, domainEntity.DateModified, DataChangedState.New,
						UsageChangedState.NoChange, SuccessState.Success, String.Empty);
					return;
				}

				#endregion


				#region if (LK != DateTime.MinValue && LK < LMCR)


				// When LK is set, it must not be earlier than LMCR. For example, LK 10:00 with
				// LMCR 11:00 is Failed. DateTime.MinValue means the value was never recorded, so
				// this check is skipped.
				if (LK != DateTime.MinValue && LK < LMCR) {
					string msg = String.Format("Invalid state: IMetadataItem.LastKnown = {0} is earlier than IMetadataItem.LastModified = {1}", LK, LMCR);
					syncMessage.ChangeList.Add(item, domainEntity.DateModified, DataChangedState.Unchanged, UsageChangedState.NowUsed, SuccessState.Failed, msg);
					return;
				}

				#endregion


				#region if (LK > domainEntity.DateModified)


				// LK may not be later than the service provider's DateModified. For example, LK
				// 12:00 against DateModified 11:00 is Failed. Together with the previous check,
				// every set LK that passes lies between LMCR and DateModified.
				if (LK > domainEntity.DateModified) {
					string msg = String.Format(
						"IMetadataItem.LastKnown = {0} is later than the service provider's date in IDomainEntity.DateModified = {1}",
						LK, domainEntity.DateModified);
					syncMessage.ChangeList.Add(item, domainEntity.DateModified, DataChangedState.Unchanged, UsageChangedState.NowUsed, SuccessState.Failed, msg);
					return;
				}

				#endregion

				// ------------------------
				// Determine change lists
				// ------------------------


				#region if (domainEntity.DateModified > LMCR)


				if (domainEntity.DateModified > LMCR) {

					// Here the service provider changed the entity after the local modification.
					// If LK is unset, or LK equals the provider's date, the change is reported as
					// PreviouslyModified (not yet accepted). An older LK reports it as Modified. For example, with LMCR 09:00
					// and DateModified 12:00, an LK of MinValue or 12:00 gives PreviouslyModified and an
					// LK of 10:00 gives Modified.
					if (LK == DateTime.MinValue || domainEntity.DateModified == LK)
						syncMessage.ChangeList.Add(item, domainEntity.DateModified, DataChangedState.PreviouslyModified,
							UsageChangedState.NowUsed, SuccessState.Success, String.Empty);
					else
						syncMessage.ChangeList.Add(item, domainEntity.DateModified, DataChangedState.Modified,
							UsageChangedState.NowUsed, SuccessState.Success, String.Empty);
					return;
				}

				#endregion


				#region if (domainEntity.DateModified == LMCR)


				// Equal dates mean neither side has changed the data since the local modification.
				// The entry is Success with DataChangedState.Unchanged.
				if (domainEntity.DateModified == LMCR) {
					syncMessage.ChangeList.Add(item, domainEntity.DateModified, DataChangedState.Unchanged,
						UsageChangedState.NowUsed, SuccessState.Success, String.Empty);
					return;
				}

				#endregion

				// Only one case is left here: the service provider's DateModified is earlier than
				// LMCR. This can only happen when LK is DateTime.MinValue, because a set LK has
				// already been checked to satisfy LMCR <= LK <= DateModified. For example,
				// DateModified 08:00 and LMCR 09:00 is reported as Failed.
				string msg1 =
					String.Format(
						"Modified date in service provider IDomainEntity.DateModified = {0} is earlier local modified date IMetadataItem.LastModified = {1}",
						domainEntity.DateModified, LMCR);
				syncMessage.ChangeList.Add(item, domainEntity.DateModified, DataChangedState.Unchanged,
					UsageChangedState.NowUsed, SuccessState.Failed, msg1);
				return;
			} else {
				// The service provider has no entity with this id in the chosen collection, so the
				// item is reported as Modified/Added and no date checks are made.
				syncMessage.ChangeList.Add(item, DataChangedState.Modified, UsageChangedState.Added);
				return;
			}

			#endregion
		}

		/// <summary>
		/// Chooses the collection for the item's entity type and resolves its remote context. It
		/// then runs the date comparison overload above.
		/// </summary>
		private static void AddItemChange(ref EntitySynchronizationDataMessage syncMessage, IPracticeDomain pd, IMetadataItem item, bool isSubjectItem) {

			// Don't bother if the item change already exists
			IChangeListItem testChangedItem = syncMessage.ChangeList[item.EntityType, item.EntityId];

			// Only an existing entry whose DataChange is Modified stops the item being evaluated
			// again. An entry in any other state is evaluated and added once more.
			if (testChangedItem != null) {
				if (testChangedItem.DataChange == DataChangedState.Modified) {
					return;
				}
			}


			IDomainEntityCollection collection;

			// Entity types not listed here, including None, add nothing to the change list.
			switch (item.EntityType) {
				case DomainEntityType.Person:
					collection = pd.People;
					break;
				case DomainEntityType.EmailContact:
					collection = pd.EmailContacts;
					break;
				case DomainEntityType.PostalContact:
					collection = pd.PostalContacts;
					break;
				case DomainEntityType.TelephoneContact:
					collection = pd.TelephoneContacts;
					break;
				case DomainEntityType.URIContact:
					collection = pd.URIContacts;
					break;
				case DomainEntityType.Company:
					collection = pd.Companies;
					break;
				case DomainEntityType.Trust:
					collection = pd.Trusts;
					break;
				case DomainEntityType.Estate:
					collection = pd.Estates;
					break;
				case DomainEntityType.Partnership:
					collection = pd.Partnerships;
					break;
				case DomainEntityType.SoleTrade:
					collection = pd.SoleTrades;
					break;
				case DomainEntityType.Trade:
					collection = pd.Trades;
					break;
				case DomainEntityType.FinancialInstitution:
					collection = pd.FinancialInstitutions;
					break;
				default:
					return;
			}

			// For a relationship item, the remote context entity is looked up in the same practice
			// domain. That entity is passed on so the relation can be checked.
			if (item.RelationshipType != EntityRelationship.None) {

				if (item.RemoteContext != null && item.RemoteContext.EntityId != null && item.RemoteContext.EntityId != string.Empty) {
					IDomainEntity subject = pd.GetDomainEntity(item.RemoteContext.EntityType, item.RemoteContext.EntityId);
					// only necessary if a bug has occured in a previous record - missing metadata item
					if (subject != null) {
						// A remote context id that does not resolve to an entity makes the item
						// Modified/Added without any date comparison.
						AddItemChange(ref syncMessage, collection, item, isSubjectItem, subject);
					} else {
						// naughty hack - but this will stop erroneous results appearing in the database
						// and only ever be a problem for a bad import- which already has a bug.
						syncMessage.ChangeList.Add(item, DataChangedState.Modified, UsageChangedState.Added);
						return;
					}
				} else {
					// naughty hack again - but this sitation should never occur - but has been known to exist
					// in older messages. Because remote context is not null, but empty.
					AddItemChange(ref syncMessage, collection, item, isSubjectItem, null);
				}

			} else {
				AddItemChange(ref syncMessage, collection, item, isSubjectItem, null);
			}
		}

		#endregion

		#region Relations

		/// <summary>
		/// Returns the advisors only for Advisors on an IActivity. Any other combination
		/// returns null.
		/// </summary>
		private static ICollection GetRelations(IDomainEntity entity, EntityRelationship relationship) {

			switch (relationship) {
				case EntityRelationship.Advisors:
					if (entity is IActivity) {
						return ((IActivity)entity).Advisors;
					}
					break;
				default:
					return null;
			}

			return null;
		}

		#endregion

		#region IsRelation

		private static bool IsRelation(IDomainEntity parent, IDomainEntity child, EntityRelationship relationship) {
			return true;
		}

		#endregion

		#region GetEntityType

		/// <summary>
		/// Get the DomainEntityType
		/// </summary>
		/// <param name="activity"></param>
		/// <returns>The DomainEntityType</returns>
		/// <remarks>
		/// Add further types as they are added to the domain model.
		/// </remarks>
		internal static DomainEntityType GetActivityType(IActivity activity) {

			// The interface checks run in order and the first match wins. An entity implementing
			// none of them gives None.
			if (activity is ICompany) {
				return DomainEntityType.Company;
			} else if (activity is ISoleTrade) {
				return DomainEntityType.SoleTrade;
			} else if (activity is IPartnership) {
				return DomainEntityType.Partnership;
			} else if (activity is ITrust) {
				return DomainEntityType.Trust;
			} else if (activity is IEstate) {
				return DomainEntityType.Estate;
			} else {
				return DomainEntityType.None;
			}
		}

		/// <summary>
		/// Get the DomainEntityType of the contact detail
		/// </summary>
		/// <param name="contact"></param>
		/// <returns>The DomainEntityType</returns>
		internal static DomainEntityType GetContactType(IContact contact) {

			if (contact is ICompany) {
				return DomainEntityType.Company;
			} else if (contact is IPostalContact) {
				return DomainEntityType.PostalContact;
			} else if (contact is IEmailContact) {
				return DomainEntityType.EmailContact;
			} else if (contact is ITelephoneNumberContact) {
				return DomainEntityType.TelephoneContact;
			} else if (contact is IURIContact) {
				return DomainEntityType.URIContact;
			} else {
				return DomainEntityType.None;
			}
		}

		/// <summary>
		/// Get the DomainEntityType
		/// </summary>
		/// <param name="entity"></param>
		/// <returns>The DomainEntityType</returns>
		internal static DomainEntityType GetLegalEntityType(ILegalEntity entity) {

			// Only companies, financial institutions, people and trusts are recognised. Any other
			// legal entity gives None.
			if (entity is ICompany) {
				return DomainEntityType.Company;
			} else if (entity is IFinancialInstitution) {
				return DomainEntityType.FinancialInstitution;
			} else if (entity is IPerson) {
				return DomainEntityType.Person;
			} else if (entity is ITrust) {
				return DomainEntityType.Trust;
			} else {
				return DomainEntityType.None;
			}
		}

		/// <summary>
		/// Contacts are not recognised here and give None.
		/// </summary>
		internal static DomainEntityType GetEntityType(IDomainEntity entity) {

			if (entity is ICompany) {
				return DomainEntityType.Company;
			} else if (entity is IFinancialInstitution) {
				return DomainEntityType.FinancialInstitution;
			} else if (entity is IPerson) {
				return DomainEntityType.Person;
			} else if (entity is IPartnership) {
				return DomainEntityType.Partnership;
			} else if (entity is ISoleTrade) {
				return DomainEntityType.SoleTrade;
			} else if (entity is ITrust) {
				return DomainEntityType.Trust;
			} else if (entity is IEstate) {
				return DomainEntityType.Estate;
			} else {
				return DomainEntityType.None;
			}
		}

		#endregion

		#region UpdateChangeList

		/// <summary>
		/// Add new entity to message's change list.
		/// </summary>
		/// <param name="message"></param>
		/// <param name="entitytype"></param>
		/// <param name="entityid"></param>
		/// <param name="rel"></param>
		/// <param name="entity"></param>
		internal static void UpdateChangeList(ref EntitySynchronizationDataMessage message, DomainEntityType entitytype, string entityid, IMetadataRelationship rel, IDomainEntity entity) {

			// Nothing is added when the subject item, or the metadata of the relation's remote
			// context, already holds an item for this type and id.
			if (message.MetadataBundle.SubjectEntity.SubjectItem.EntityId == rel.RemoteContext.EntityId &&
				message.MetadataBundle.SubjectEntity.SubjectItem.EntityType == rel.RemoteContext.EntityType) {
				if (message.MetadataBundle.SubjectEntity.GetMetadataItem(entitytype, entityid) != null) {
					return;
				}
			} else if (message.MetadataBundle.RelatedEntities.Contains(rel.RemoteContext)) {
				if (message.MetadataBundle.RelatedEntities[rel.RemoteContext].GetMetadataItem(entitytype, entityid) != null) {
					return;
				}
			}

			// Add the metadata item to the Metadata, use the last known values to see if it has been changed locally at all!
			IFindMetadataEventArgs ev = new FindMetadataEventArgs(entitytype, entityid, null);

			// server to request Metadata to send to the client
			message.Raise_OnFindMetadata(ref ev);

			// Stored metadata means the entity is already used elsewhere. The new item then takes
			// its LocalId and IsShared from that metadata, while its two DateTime.MinValue
			// arguments mark dates not yet known for this client.
			if (ev.Metadata != null && ev.Metadata != String.Empty) {

				Metadata.Metadata md = new Metadata.Metadata();
				md.CreateFromXml(ev.Metadata);

				message.ChangeList.Add(
					new Metadata.MetadataItem(
						md.SubjectItem.LocalId,
						entitytype,
						entityid,
						rel.RelationshipType,
						rel.EntityType,
						rel.EntityId,
						md.SubjectItem.IsShared,
						DateTime.MinValue,
						DateTime.MinValue,
						"This is a new entity for this client which is already used elsewhere in this product.", "(unknown)", Metadata.Relevance.Normal),
					DateTime.Now,
					DataChangedState.New,
					UsageChangedState.NoChange,
					SuccessState.Success,
					"New entity",
					entity.ToString()
				);
				// This return skips the MatchedEntities steps below. Only entities without stored
				// metadata are registered and copied into the reply dataset.
				return;

			} else {
				message.ChangeList.Add(
					new Metadata.MetadataItem(
						"",
						entitytype,
						entityid,
						rel.RelationshipType,
						rel.EntityType,
						rel.EntityId,
						// Add New Items as Shared as they should not be changed by the client
						true,
						DateTime.MinValue,
						DateTime.MinValue,
						"This is a new entity.", "(unknown)", Metadata.Relevance.Normal),
					DateTime.Now,
					DataChangedState.New,
					UsageChangedState.NoChange,
					SuccessState.Success,
					"New entity",
					entity.ToString()
				);
			}

			// this must be done as part of of the response message
			message.MatchedEntities.Add(new ImportingEntity(entityid, entitytype));
			// This fills the xpsdataset in the matched entities message field, With the new entity otherwise it gets deleted
			CreateMatchedEntitiesDomainEntity(ref message, entity);
		}

		#endregion UpdateChangeList

		#region CreateMatchedEntitiesDomainEntity

		#region Entity Data

		/// <summary>
		/// Creates a company domain entity inside the message's matchedentities entity if a new match has been
		/// found on another system.
		/// </summary>
		/// <param name="message"></param>
		/// <param name="entity"></param>
		internal static void CreateMatchedEntitiesDomainEntity(ref EntitySynchronizationDataMessage message, ICompany entity) {
			// Creates a new company in the MatchedEntities practice domain, keeping the EntityID
			// so it still matches the service provider's record. StartDate is copied only when
			// set, so an unset source leaves the new entity's own default.
			ICompany company = message.MatchedEntities.PracticeDomain.CreateCompany();
			company.EntityID = entity.EntityID;
			company.ActivityName = entity.ActivityName;
			company.BusinessSize = entity.BusinessSize;
			company.BusinessStatus = entity.BusinessStatus;
			company.CharityNumber = entity.CharityNumber;
			company.CompaniesHouseReference = entity.CompaniesHouseReference;
			company.CountryOfRegistration = entity.CountryOfRegistration;
			company.DUNSNumber = entity.DUNSNumber;
			company.IsCharity = entity.IsCharity;
			company.NumberOfEmployees = entity.NumberOfEmployees;
			company.PrincipalActivity = entity.PrincipalActivity;
			company.RegisteredNumber = entity.RegisteredNumber;
			company.RegistrationDate = entity.RegistrationDate;
			if (entity.StartDate != DateTime.MinValue) company.StartDate = entity.StartDate;
			company.UniqueTaxReference = entity.UniqueTaxReference;
			company.VATNumber = entity.VATNumber;
			company.ClientCode = entity.ClientCode;
			company.DateModified = entity.DateModified;
		}

		/// <summary>
		/// Creates a (new) person domain entity inside the messages matchingentities dataset if a match has been found.
		/// </summary>
		/// <param name="message"></param>
		/// <param name="entity"></param>
		internal static void CreateMatchedEntitiesDomainEntity(ref EntitySynchronizationDataMessage message, IPerson entity) {
			// DateOfBirth is copied only when it is not DateTime.MinValue.
			IPerson person = message.MatchedEntities.PracticeDomain.CreatePerson();
			person.EntityID = entity.EntityID;
			person.GivenNames = entity.GivenNames;
			person.FamilyName = entity.FamilyName;
			person.NINumber = entity.NINumber;
			if (entity.DateOfBirth != DateTime.MinValue) person.DateOfBirth = entity.DateOfBirth;
			person.Gender = entity.Gender;
			person.Initials = entity.Initials;
			person.MaritalStatus = entity.MaritalStatus;
			person.Nationality = entity.Nationality;
			person.PreferredName = entity.PreferredName;
			person.Titles = entity.Titles;
			person.UniqueTaxReference = entity.UniqueTaxReference;
			person.ClientCode = entity.ClientCode;
			person.DateModified = entity.DateModified;
		}

		/// <summary>
		/// Creates a financial institution domain entity inside the message's matchedentities entity if a new match has been
		/// found on another system.
		/// </summary>
		/// <param name="message"></param>
		/// <param name="entity"></param>
		internal static void CreateMatchedEntitiesDomainEntity(ref EntitySynchronizationDataMessage message, IFinancialInstitution entity) {
			IFinancialInstitution fi = message.MatchedEntities.PracticeDomain.CreateFinancialInstitution();
			fi.EntityID = entity.EntityID;
			fi.ActivityName = entity.ActivityName;
			fi.BusinessSize = entity.BusinessSize;
			fi.BusinessStatus = entity.BusinessStatus;
			fi.CharityNumber = entity.CharityNumber;
			fi.CompaniesHouseReference = entity.CompaniesHouseReference;
			fi.CountryOfRegistration = entity.CountryOfRegistration;
			fi.DUNSNumber = entity.DUNSNumber;
			fi.IsCharity = entity.IsCharity;
			fi.NumberOfEmployees = entity.NumberOfEmployees;
			fi.PrincipalActivity = entity.PrincipalActivity;
			fi.RegisteredNumber = entity.RegisteredNumber;
			fi.RegistrationDate = entity.RegistrationDate;
			if (entity.StartDate != DateTime.MinValue) fi.StartDate = entity.StartDate;
			fi.UniqueTaxReference = entity.UniqueTaxReference;
			fi.VATNumber = entity.VATNumber;
			fi.ClientCode = entity.ClientCode;
			fi.DateModified = entity.DateModified;
		}

		/// <summary>
		/// Creates a (new) sole trade domain entity inside the message's matchedentities entity if a new match has been
		/// found on another system.
		/// </summary>
		/// <param name="message"></param>
		/// <param name="entity"></param>
		internal static void CreateMatchedEntitiesDomainEntity(ref EntitySynchronizationDataMessage message, ISoleTrade entity) {
			// Proprietor is assigned from the source entity as it stands.
			ISoleTrade nSole = message.MatchedEntities.PracticeDomain.CreateSoleTrade();
			nSole.EntityID = entity.EntityID;
			nSole.ActivityName = entity.ActivityName;
			nSole.DUNSNumber = entity.DUNSNumber;
			nSole.NumberOfEmployees = entity.NumberOfEmployees;
			nSole.PrincipalActivity = entity.PrincipalActivity;
			if (entity.StartDate != DateTime.MinValue) nSole.StartDate = entity.StartDate;
			nSole.VATNumber = entity.VATNumber;
			nSole.Proprietor = entity.Proprietor;
			nSole.ClientCode = entity.ClientCode;
			nSole.DateModified = entity.DateModified;
		}

		/// <summary>
		/// Nothing is copied for a trade.
		/// </summary>
		internal static void CreateMatchedEntitiesDomainEntity(ref EntitySynchronizationDataMessage message, ITrade entity) {
			// no data to contain - only the combination of xpsidentification and metadataidentification are used in matching
			// in other words if the xpsid is in the datawithinxps table then the match is OK.
		}

		/// <summary>
		/// Creates a (new) Partnership domain entity inside the message's matchedentities entity if a new match has been
		/// found on another system.
		/// </summary>
		/// <param name="message"></param>
		/// <param name="entity"></param>
		internal static void CreateMatchedEntitiesDomainEntity(ref EntitySynchronizationDataMessage message, IPartnership entity) {
			IPartnership nPartnership = message.MatchedEntities.PracticeDomain.CreatePartnership();
			nPartnership.EntityID = entity.EntityID;
			nPartnership.ActivityName = entity.ActivityName;
			nPartnership.CharityNumber = entity.CharityNumber;
			nPartnership.DUNSNumber = entity.DUNSNumber;
			nPartnership.IsCharity = entity.IsCharity;
			nPartnership.NumberOfEmployees = entity.NumberOfEmployees;
			nPartnership.PrincipalActivity = entity.PrincipalActivity;
			if (entity.StartDate != DateTime.MinValue) nPartnership.StartDate = entity.StartDate;
			nPartnership.UniqueTaxReference = entity.UniqueTaxReference;
			nPartnership.VATNumber = entity.VATNumber;
			nPartnership.ClientCode = entity.ClientCode;
			nPartnership.DateModified = entity.DateModified;
		}

		/// <summary>
		/// Creates a (new) Trust domain entity inside the message's matchedentities entity if a new match has been
		/// found on another system.
		/// </summary>
		/// <param name="message"></param>
		/// <param name="entity"></param>
		internal static void CreateMatchedEntitiesDomainEntity(ref EntitySynchronizationDataMessage message, ITrust entity) {
			ITrust nTrust = message.MatchedEntities.PracticeDomain.CreateTrust();
			nTrust.EntityID = entity.EntityID;
			nTrust.ActivityName = entity.ActivityName;
			if (entity.StartDate != DateTime.MinValue) nTrust.StartDate = entity.StartDate;
			nTrust.UniqueTaxReference = entity.UniqueTaxReference;
			nTrust.ClientCode = entity.ClientCode;
			nTrust.DateModified = entity.DateModified;
		}

		/// <summary>
		/// Creates a (new) Estate domain entity inside the message's matchedentities entity if a new match has been
		/// found on another system.
		/// </summary>
		/// <param name="message"></param>
		/// <param name="entity"></param>
		internal static void CreateMatchedEntitiesDomainEntity(ref EntitySynchronizationDataMessage message, IEstate entity) {
			IEstate nEstate = message.MatchedEntities.PracticeDomain.CreateEstate();
			nEstate.EntityID = entity.EntityID;
			nEstate.ActivityName = entity.ActivityName;
			if (entity.StartDate != DateTime.MinValue) nEstate.StartDate = entity.StartDate;
			nEstate.UniqueTaxReference = entity.UniqueTaxReference;
			nEstate.ClientCode = entity.ClientCode;
			nEstate.DateModified = entity.DateModified;
		}

		#endregion

		#region Communication Details

		/// <summary>
		/// Creates a (new) Postal contact domain entity inside the message's matchedentities entity if a new match has been
		/// found on another system.
		/// </summary>
		/// <param name="message"></param>
		/// <param name="entity"></param>
		internal static void CreateMatchedEntitiesDomainEntity(ref EntitySynchronizationDataMessage message, IPostalContact entity) {
			IPostalContact nPostalContact = message.MatchedEntities.PracticeDomain.CreatePostalContact();
			nPostalContact.EntityID = entity.EntityID;
			nPostalContact.AddressLines = entity.AddressLines;
			nPostalContact.Country = entity.Country;
			nPostalContact.County = entity.County;
			nPostalContact.PostCode = entity.PostCode;
			nPostalContact.Town = entity.Town;
			nPostalContact.DateModified = entity.DateModified;
		}

		/// <summary>
		/// Creates a (new) Email contact domain entity inside the message's matchedentities entity if a new match has been
		/// found on another system.
		/// </summary>
		/// <param name="message"></param>
		/// <param name="entity"></param>
		internal static void CreateMatchedEntitiesDomainEntity(ref EntitySynchronizationDataMessage message, IEmailContact entity) {
			IEmailContact nEmail = message.MatchedEntities.PracticeDomain.CreateEmailContact();
			nEmail.EntityID = entity.EntityID;
			nEmail.Address = entity.Address;
			nEmail.DateModified = entity.DateModified;
		}

		/// <summary>
		/// Creates a (new) Telephone contact domain entity inside the message's matchedentities entity if a new match has been
		/// found on another system.
		/// </summary>
		/// <param name="message"></param>
		/// <param name="entity"></param>
		internal static void CreateMatchedEntitiesDomainEntity(ref EntitySynchronizationDataMessage message, ITelephoneNumberContact entity) {
			ITelephoneNumberContact nTelephone = message.MatchedEntities.PracticeDomain.CreateTelephoneContact();
			nTelephone.EntityID = entity.EntityID;
			nTelephone.CountryCode = entity.CountryCode;
			nTelephone.ExtensionNumber = entity.ExtensionNumber;
			nTelephone.IsFax = entity.IsFax;
			nTelephone.IsMobile = entity.IsMobile;
			nTelephone.NationalNumber = entity.NationalNumber;
			nTelephone.DateModified = entity.DateModified;
		}

		/// <summary>
		/// Creates a (new) URI contact domain entity inside the message's matchedentities entity if a new match has been
		/// found on another system.
		/// </summary>
		/// <param name="message"></param>
		/// <param name="entity"></param>
		internal static void CreateMatchedEntitiesDomainEntity(ref EntitySynchronizationDataMessage message, IURIContact entity) {
			IURIContact nURI = message.MatchedEntities.PracticeDomain.CreateURIContact();
			nURI.EntityID = entity.EntityID;
			nURI.Address = entity.Address;
			nURI.DateModified = entity.DateModified;
		}

		/// <summary>
		/// Creates a (new) BankAccount domain entity inside the messages matchingentities dataset if a match has been found.
		/// Currently no need
		/// </summary>
		/// <param name="message"></param>
		/// <param name="entity"></param>
		internal static void CreateMatchedEntitiesDomainEntity(ref EntitySynchronizationDataMessage message, IBankAccount entity) {
			// no data to contain - only the combination of xpsidentification and metadataidentification are used in matching
			// in other words if the xpsid is in the datawithinxps table then the match is OK.
		}

		#endregion

		#region Activity Details

		/// <summary>
		/// General Partner entities are not copied into the message's matchedentities entity.
		/// </summary>
		/// <param name="message"></param>
		/// <param name="entity"></param>
		internal static void CreateMatchedEntitiesDomainEntity(ref EntitySynchronizationDataMessage message, IGeneralPartner entity) {
		}
		#endregion Activity Details

		#region main matching method

		/// <summary>
		/// Dispatches on the runtime interface. IFinancialInstitution is tested before ICompany, so
		/// an entity implementing both gets the financial-institution copy. An entity that matches
		/// none of these interfaces is not copied, and no error is raised.
		/// </summary>
		internal static void CreateMatchedEntitiesDomainEntity(ref EntitySynchronizationDataMessage message, IDomainEntity entity) {

			if (entity is IFinancialInstitution) {
				CreateMatchedEntitiesDomainEntity(ref message, (IFinancialInstitution)entity);
			} else if (entity is ICompany) {
				CreateMatchedEntitiesDomainEntity(ref message, (ICompany)entity);
			} else if (entity is IPartnership) {
				CreateMatchedEntitiesDomainEntity(ref message, (IPartnership)entity);
			} else if (entity is ISoleTrade) {
				CreateMatchedEntitiesDomainEntity(ref message, (ISoleTrade)entity);
			} else if (entity is ITrade) {
				CreateMatchedEntitiesDomainEntity(ref message, (ITrade)entity);
			} else if (entity is ITrust) {
				CreateMatchedEntitiesDomainEntity(ref message, (ITrust)entity);
			} else if (entity is IEstate) {
				CreateMatchedEntitiesDomainEntity(ref message, (IEstate)entity);
			} else if (entity is IPerson) {
				CreateMatchedEntitiesDomainEntity(ref message, (IPerson)entity);
			} else if (entity is IEmailContact) {
				CreateMatchedEntitiesDomainEntity(ref message, (IEmailContact)entity);
			} else if (entity is IPostalContact) {
				CreateMatchedEntitiesDomainEntity(ref message, (IPostalContact)entity);
			} else if (entity is ITelephoneNumberContact) {
				CreateMatchedEntitiesDomainEntity(ref message, (ITelephoneNumberContact)entity);
			} else if (entity is IURIContact) {
				CreateMatchedEntitiesDomainEntity(ref message, (IURIContact)entity);
			}
		}

		#endregion

		#endregion CreateMatchedEntitiesDomainEntity

		#region CheckCollection

		#region DomainEntityCollection

		// Collection of Activity Advisors
		internal static void CheckCollectionItems(ref EntitySynchronizationDataMessage message, IActivityAdvisorCollection col, IMetadataRelationship rel) {

			// Each advisor contributes only its first non-null link, checked in this order:
			// person, activity, contact.
			foreach (IActivityContact o in col) {
				if (o.Person != null) {
					UpdateChangeList(ref message, DomainEntityType.Person, o.Person.EntityID, rel, o.Person);
				} else if (o.Activity != null) {
					UpdateChangeList(ref message, GetActivityType(o.Activity), o.Activity.EntityID, rel, o.Activity);
				} else if (o.Contact != null) {
					UpdateChangeList(ref message, GetContactType(o.Contact), o.Contact.EntityID, rel, o.Contact);
				}
			}
		}

		// Collection of Person Bank Accounts
		internal static void CheckCollectionItems(ref EntitySynchronizationDataMessage message,
			IBankAccountCollection col,
			IMetadataRelationship rel) {

			// Bank accounts without a financial institution are skipped. An institution linked to
			// several accounts is listed once per account.
			ArrayList fis = new ArrayList();

			foreach (IBankAccount entity in col) {

				IFinancialInstitution fi = entity.FinancialInstitution;

				if (fi != null) {
					fis.Add(fi);
				}
			}

			foreach (IFinancialInstitution o in (IFinancialInstitution[])fis.ToArray(typeof(IFinancialInstitution))) {
				UpdateChangeList(ref message, DomainEntityType.FinancialInstitution, o.EntityID, rel, o);
			}

		}

		// Collection of Person Relationships
		internal static void CheckCollectionItems(ref EntitySynchronizationDataMessage message, IPersonPersonContactCollection col, IMetadataRelationship rel) {
			// Rather than raise for the person itself, we should send over the contact it links to for the relationship.
			foreach (IPersonContact o in col) {

				// Each entry reports the contact it links to, not the person.
				UpdateChangeList(ref message, GetContactType(o.Contact), o.Contact.EntityID, rel, o.Contact);
			}
		}

		// Collection of Activity Contacts
		internal static void CheckCollectionItems(ref EntitySynchronizationDataMessage message, IActivityActivityContactCollection col, IMetadataRelationship rel) {
			// Rather than raise for the activity itself, we should send over the contact it links to.
			foreach (IActivityContact o in col) {
				// Activity contacts without a contact are skipped.
				if (o.Contact != null) {
					UpdateChangeList(ref message, GetContactType(o.Contact), o.Contact.EntityID, rel, o.Contact);
				}
			}
		}

		// Collection of Company Officerships
		internal static void CheckCollectionItems(ref EntitySynchronizationDataMessage message, IOfficershipCompanyChildCollection col, IMetadataRelationship rel) {
			foreach (IOfficership o in col) {
				// The officer's type comes from GetLegalEntityType, so an officer of any other
				// kind is reported with type None.
				UpdateChangeList(ref message, GetLegalEntityType(o.Officer), o.Officer.EntityID, rel, o.Officer);
			}
		}

		// Collection of Trust Trustees
		internal static void CheckCollectionItems(ref EntitySynchronizationDataMessage message, ITrusteeCollection col, IMetadataRelationship rel) {
			foreach (ITrustee o in col) {
				// GetEntityType gives None for owners that are contacts.
				UpdateChangeList(ref message, GetEntityType(o.Owner), o.Owner.EntityID, rel, o.Owner);
			}
		}

		// Collection of Trust/Estate Beneficiaries
		internal static void CheckCollectionItems(ref EntitySynchronizationDataMessage message, IBeneficiaryCollection col, IMetadataRelationship rel) {
			foreach (IBeneficiary o in col) {
				UpdateChangeList(ref message, GetEntityType(o.Owner), o.Owner.EntityID, rel, o.Owner);
			}
		}

		// Collection of Trust Settlors
		internal static void CheckCollectionItems(ref EntitySynchronizationDataMessage message, ISettlorCollection col, IMetadataRelationship rel) {
			foreach (ISettlor o in col) {
				UpdateChangeList(ref message, GetEntityType(o.Owner), o.Owner.EntityID, rel, o.Owner);
			}
		}

		// Collection of Estate Executors
		internal static void CheckCollectionItems(ref EntitySynchronizationDataMessage message, IExecutorCollection col, IMetadataRelationship rel) {
			foreach (IExecutor o in col) {
				UpdateChangeList(ref message, GetEntityType(o.Owner), o.Owner.EntityID, rel, o.Owner);
			}
		}

		// Collection of Company Officers
		internal static void CheckCollectionItems(ref EntitySynchronizationDataMessage message, IOfficershipOfficerChildCollection col, IMetadataRelationship rel) {
			// The items are the officerships the entity holds; each reports the company it is for.
			foreach (IOfficership o in col) {
				UpdateChangeList(ref message, DomainEntityType.Company, o.Company.EntityID, rel, o.Company);
			}
		}

		// Collection of Partnershop General Partners
		internal static void CheckCollectionItems(ref EntitySynchronizationDataMessage message, IGeneralPartnerOwnerCollection col, IMetadataRelationship rel) {
			// The items are the general partner links of the owner; each reports its partnership.
			foreach (IGeneralPartner o in col) {
				UpdateChangeList(ref message, DomainEntityType.Partnership, o.Partnership.EntityID, rel, o.Partnership);
			}
		}

		// Collection of Sole Trader Trades
		internal static void CheckCollectionItems(ref EntitySynchronizationDataMessage message, IActivityTradeCollection col, IMetadataRelationship rel) {
			foreach (ITrade o in col) {
				UpdateChangeList(ref message, DomainEntityType.Trade, o.EntityID, rel, o);
			}
		}

		// Collection of Person Interpersonal/Relationships
		internal static void CheckCollectionItems(ref EntitySynchronizationDataMessage message, IPersonInterPersonRelationshipCollection col, IMetadataRelationship rel) {

			foreach (IInterPersonRelationship o in col) {
				// The related person reported is ChildRelation.
				UpdateChangeList(ref message, DomainEntityType.Person, o.ChildRelation.EntityID, rel, o.ChildRelation);
			}
		}

		// Collection of Sole Trader Trades
		internal static void CheckCollectionItems(ref EntitySynchronizationDataMessage message, ISoleTradeCollection col, IMetadataRelationship rel) {
			foreach (ISoleTrade o in col) {
				UpdateChangeList(ref message, DomainEntityType.SoleTrade, o.EntityID, rel, o);
			}
		}

		// Collection of Partnership General Partner Partnerships
		internal static void CheckCollectionItems(ref EntitySynchronizationDataMessage message, IGeneralPartnerPartnershipCollection col, IMetadataRelationship rel) {
			foreach (IGeneralPartner o in col) {
				// The legal owner is preferred, and NonLegalOwner is used only when there is no
				// legal owner.
				if (o.Owner != null) {
					UpdateChangeList(ref message, GetLegalEntityType(o.Owner), o.Owner.EntityID, rel, o.Owner);
				} else {
					UpdateChangeList(ref message, GetEntityType(o.NonLegalOwner), o.NonLegalOwner.EntityID, rel, o.NonLegalOwner);
				}
			}
		}

		// Just add IOwner metadata .. no children
		internal static void CheckCollectionItems(ref EntitySynchronizationDataMessage message, IOwner entity, IMetadataRelationship rel) {
			// A null owner adds nothing.
			if (entity != null) {
				UpdateChangeList(ref message, GetEntityType(entity), entity.EntityID, rel, entity);
			}
		}

		#endregion

		#region Account Data

		#region Activities

		/// <summary>
		/// BankAccounts and Banks both walk BankAccounts. Relationship types
		/// not listed add nothing.
		/// </summary>
		internal static void CheckCollection(ref EntitySynchronizationDataMessage message, ICompany entity, IMetadataRelationship relationship) {
			switch (relationship.RelationshipType) {
				case EntityRelationship.Advisors:
					CheckCollectionItems(ref message, entity.Advisors, relationship);
					break;
				case EntityRelationship.BankAccounts:
					CheckCollectionItems(ref message, entity.BankAccounts, relationship);
					break;
				case EntityRelationship.Banks:
					CheckCollectionItems(ref message, entity.BankAccounts, relationship);
					break;
				case EntityRelationship.ActivityContacts:
					CheckCollectionItems(ref message, entity.Contacts, relationship);
					break;
				case EntityRelationship.Officers:
					CheckCollectionItems(ref message, entity.Officers, relationship);
					break;
				case EntityRelationship.Officerships:
					CheckCollectionItems(ref message, entity.Officerships, relationship);
					break;
				case EntityRelationship.Partnerships:
					CheckCollectionItems(ref message, entity.Partnerships, relationship);
					break;
				case EntityRelationship.Trades:
					CheckCollectionItems(ref message, entity.Trades, relationship);
					break;
				default:
					break;
			}
		}

		/// <summary>
		/// Contact entities have no child collections, so nothing is added for them.
		/// </summary>
		internal static void CheckCollection(ref EntitySynchronizationDataMessage message, IEmailContact entity, IMetadataRelationship relationship) {
		}

		internal static void CheckCollection(ref EntitySynchronizationDataMessage message, IFinancialInstitution entity, IMetadataRelationship relationship) {
			switch (relationship.RelationshipType) {
				case EntityRelationship.Advisors:
					CheckCollectionItems(ref message, entity.Advisors, relationship);
					break;
				case EntityRelationship.BankAccounts:
					CheckCollectionItems(ref message, entity.BankAccounts, relationship);
					break;
				case EntityRelationship.Banks:
					CheckCollectionItems(ref message, entity.BankAccounts, relationship);
					break;
				case EntityRelationship.ActivityContacts:
					CheckCollectionItems(ref message, entity.Contacts, relationship);
					break;
				case EntityRelationship.Officers:
					CheckCollectionItems(ref message, entity.Officers, relationship);
					break;
				case EntityRelationship.Officerships:
					CheckCollectionItems(ref message, entity.Officerships, relationship);
					break;
				case EntityRelationship.Partnerships:
					CheckCollectionItems(ref message, entity.Partnerships, relationship);
					break;
				case EntityRelationship.Trades:
					CheckCollectionItems(ref message, entity.Trades, relationship);
					break;
				default:
					break;
			}
		}

		/// <summary>
		/// A person has no advisors or trades, so those relationship types add nothing.
		/// </summary>
		internal static void CheckCollection(ref EntitySynchronizationDataMessage message, IPerson entity, IMetadataRelationship relationship) {
			switch (relationship.RelationshipType) {
				case EntityRelationship.BankAccounts:
					CheckCollectionItems(ref message, entity.BankAccounts, relationship);
					break;
				case EntityRelationship.Banks:
					CheckCollectionItems(ref message, entity.BankAccounts, relationship);
					break;
				case EntityRelationship.ActivityContacts:
					CheckCollectionItems(ref message, entity.Contacts, relationship);
					break;
				case EntityRelationship.Relationships:
					CheckCollectionItems(ref message, entity.Relationships, relationship);
					break;
				case EntityRelationship.SoleTrades:
					CheckCollectionItems(ref message, entity.SoleTrades, relationship);
					break;
			}
		}

		internal static void CheckCollection(ref EntitySynchronizationDataMessage message, ITrust entity, IMetadataRelationship relationship) {
			switch (relationship.RelationshipType) {
				case EntityRelationship.BankAccounts:
					CheckCollectionItems(ref message, entity.BankAccounts, relationship);
					break;
				case EntityRelationship.Banks:
					CheckCollectionItems(ref message, entity.BankAccounts, relationship);
					break;
				case EntityRelationship.ActivityContacts:
					CheckCollectionItems(ref message, entity.Contacts, relationship);
					break;
				case EntityRelationship.Trustees:
					CheckCollectionItems(ref message, entity.Trustees, relationship);
					break;
				case EntityRelationship.Beneficiaries:
					CheckCollectionItems(ref message, entity.Beneficiaries, relationship);
					break;
				case EntityRelationship.Settlors:
					CheckCollectionItems(ref message, entity.Settlors, relationship);
					break;
			}
		}

		internal static void CheckCollection(ref EntitySynchronizationDataMessage message, IEstate entity, IMetadataRelationship relationship) {
			switch (relationship.RelationshipType) {
				case EntityRelationship.BankAccounts:
					CheckCollectionItems(ref message, entity.BankAccounts, relationship);
					break;
				case EntityRelationship.Banks:
					CheckCollectionItems(ref message, entity.BankAccounts, relationship);
					break;
				case EntityRelationship.ActivityContacts:
					CheckCollectionItems(ref message, entity.Contacts, relationship);
					break;
				case EntityRelationship.Beneficiaries:
					CheckCollectionItems(ref message, entity.Beneficiaries, relationship);
					break;
				case EntityRelationship.Executors:
					CheckCollectionItems(ref message, entity.Executors, relationship);
					break;
			}
		}

		internal static void CheckCollection(ref EntitySynchronizationDataMessage message, IPostalContact entity, IMetadataRelationship relationship) {
		}

		internal static void CheckCollection(ref EntitySynchronizationDataMessage message, ISoleTrade entity, IMetadataRelationship relationship) {
			switch (relationship.RelationshipType) {
				case EntityRelationship.Advisors:
					CheckCollectionItems(ref message, entity.Advisors, relationship);
					break;
				case EntityRelationship.BankAccounts:
					CheckCollectionItems(ref message, entity.BankAccounts, relationship);
					break;
				case EntityRelationship.Banks:
					CheckCollectionItems(ref message, entity.BankAccounts, relationship);
					break;
				case EntityRelationship.ActivityContacts:
					CheckCollectionItems(ref message, entity.Contacts, relationship);
					break;
				case EntityRelationship.Proprietor:
					CheckCollectionItems(ref message, entity.Proprietor, relationship);
					break;
				case EntityRelationship.Trades:
					CheckCollectionItems(ref message, entity.Trades, relationship);
					break;
			}
		}

		internal static void CheckCollection(ref EntitySynchronizationDataMessage message, ITelephoneNumberContact entity, IMetadataRelationship relationship) {
		}

		internal static void CheckCollection(ref EntitySynchronizationDataMessage message, ITrade entity, IMetadataRelationship relationship) {
		}

		internal static void CheckCollection(ref EntitySynchronizationDataMessage message, IPartnership entity, IMetadataRelationship relationship) {
			switch (relationship.RelationshipType) {
				case EntityRelationship.Advisors:
					CheckCollectionItems(ref message, entity.Advisors, relationship);
					break;
				case EntityRelationship.BankAccounts:
					CheckCollectionItems(ref message, entity.BankAccounts, relationship);
					break;
				case EntityRelationship.Banks:
					CheckCollectionItems(ref message, entity.BankAccounts, relationship);
					break;
				case EntityRelationship.ActivityContacts:
					CheckCollectionItems(ref message, entity.Contacts, relationship);
					break;
				case EntityRelationship.Partners:
					CheckCollectionItems(ref message, entity.Partners, relationship);
					break;
				case EntityRelationship.Trades:
					CheckCollectionItems(ref message, entity.Trades, relationship);
					break;
			}
		}

		internal static void CheckCollection(ref EntitySynchronizationDataMessage message, IURIContact entity, IMetadataRelationship relationship) {
		}

		/// <summary>
		/// Resolves rel.EntityId in the subject entity's practice domain and walks the child
		/// collection for the relationship. Zero or duplicate matches, and entity types not listed,
		/// add nothing.
		/// </summary>
		internal static void CheckRelationships(ref EntitySynchronizationDataMessage message, IMetadataRelationship rel) {

			// Usually means the subject entity has relationships but attaches them all to a different subject item
			// which means all values are undefined/null

			switch (rel.EntityType) {

				case DomainEntityType.Company:
					ICompany[] comp = (ICompany[])message.SubjectEntity.PracticeDomain.Companies.GetDomainEntity(rel.EntityId);
					if (comp.Length == 1) {
						CheckCollection(ref message, comp[0], rel);
					}
					break;

				case DomainEntityType.EmailContact:
					IEmailContact[] emailcon = (IEmailContact[])message.SubjectEntity.PracticeDomain.EmailContacts.GetDomainEntity(rel.EntityId);
					if (emailcon.Length == 1) {
						CheckCollection(ref message, emailcon[0], rel);
					}
					break;

				case DomainEntityType.FinancialInstitution:
					IFinancialInstitution[] fi = (IFinancialInstitution[])message.SubjectEntity.PracticeDomain.FinancialInstitutions.GetDomainEntity(rel.EntityId);
					if (fi.Length == 1) {
						CheckCollection(ref message, fi[0], rel);
					}
					break;

				case DomainEntityType.Person:
					IPerson[] person = (IPerson[])message.SubjectEntity.PracticeDomain.People.GetDomainEntity(rel.EntityId);
					if (person.Length == 1) {
						CheckCollection(ref message, person[0], rel);
					}
					break;

				case DomainEntityType.PostalContact:
					IPostalContact[] post = (IPostalContact[])message.SubjectEntity.PracticeDomain.PostalContacts.GetDomainEntity(rel.EntityId);
					if (post.Length == 1) {
						CheckCollection(ref message, post[0], rel);
					}
					break;

				case DomainEntityType.SoleTrade:
					ISoleTrade[] sole = (ISoleTrade[])message.SubjectEntity.PracticeDomain.SoleTrades.GetDomainEntity(rel.EntityId);
					if (sole.Length == 1) {
						CheckCollection(ref message, sole[0], rel);
					}
					break;

				case DomainEntityType.Trust:
					ITrust[] trust = (ITrust[])message.SubjectEntity.PracticeDomain.Trusts.GetDomainEntity(rel.EntityId);
					if (trust.Length == 1) {
						CheckCollection(ref message, trust[0], rel);
					}
					break;

				case DomainEntityType.Estate:
					IEstate[] estate = (IEstate[])message.SubjectEntity.PracticeDomain.Estates.GetDomainEntity(rel.EntityId);
					if (estate.Length == 1) {
						CheckCollection(ref message, estate[0], rel);
					}
					break;

				case DomainEntityType.TelephoneContact:
					ITelephoneNumberContact[] tel = (ITelephoneNumberContact[])message.SubjectEntity.PracticeDomain.TelephoneContacts.GetDomainEntity(rel.EntityId);
					if (tel.Length == 1) {
						CheckCollection(ref message, tel[0], rel);
					}
					break;

				case DomainEntityType.Trade:
					ITrade[] trad = (ITrade[])message.SubjectEntity.PracticeDomain.Trades.GetDomainEntity(rel.EntityId);
					if (trad.Length == 1) {
						CheckCollection(ref message, trad[0], rel);
					}
					break;

				case DomainEntityType.Partnership:
					IPartnership[] partner = (IPartnership[])message.SubjectEntity.PracticeDomain.Partnerships.GetDomainEntity(rel.EntityId);
					if (partner.Length == 1) {
						CheckCollection(ref message, partner[0], rel);
					}
					break;

				case DomainEntityType.URIContact:
					IURIContact[] uri = (IURIContact[])message.SubjectEntity.PracticeDomain.URIContacts.GetDomainEntity(rel.EntityId);
					if (uri.Length == 1) {
						CheckCollection(ref message, uri[0], rel);
					}
					break;
			}
		}

		#endregion

		#endregion

		#endregion // CheckCollection

		#endregion // methods
	}

	#endregion // class Utilities

}
