/*
 * Keeps change records for metadata items and answers which of them still need sending or
 * confirming. Each Add overload that takes an IMetadataItem builds a ChangeListItem from it plus
 * its change states and passes it to Add(IChangeListItem). That Add first removes a record with
 * the same entity, relationship and remote entity, so filling the list this way keeps one record
 * per such key. The GetChanges filters, HasNewChanges and HasChanges scan the whole list on every
 * call and skip records whose Relevance is None, except the filter by entity type and id.
 */
using System;
using System.Diagnostics;
using System.Collections;
using System.Xml.Serialization;

using Garrirel.Integration.Common.Xps.DomainModel;
using Garrirel.Integration.Framework;
using Garrirel.Integration.Framework.Functions;

namespace Garrirel.Integration.Common.Metadata
{
	public sealed class ChangeList: CollectionBase, IChangeList
	{	
		public ChangeList()
		{
		}


		/// <summary>
		/// True when there are new changes, or when modifies are still in PreviouslyModified state.
		/// Items with Relevance.None never count, because GetChanges leaves them out.
		/// </summary>
		[XmlIgnore]
		public bool HasChanges
		{
			get
			{
				// Have we got any unsent adds or removes or modifies?
				if ( HasNewChanges )
				{
					return true;
				}

				// Have we got any modifies that we have sent but have not received confirmation?
				if ( GetChanges( DataChangedState.PreviouslyModified).Length > 0 )
				{
					return true;
				}
				return false;
			}
		}

		
		[XmlIgnore]
		public bool HasNewChanges
		{
			get
			{
				// Have we got any unsent adds, removes or modifies??
				if ( GetChanges( DataChangedState.Modified).Length > 0 )
				{
					return true;
				}
				if ( GetChanges( UsageChangedState.Added).Length > 0 )
				{
					return true;
				}
				if ( GetChanges( UsageChangedState.Removed).Length > 0 )
				{
					return true;
				}
				return false;
			}
		}


		public bool HasResolveItems
		{
			get
			{
				// Unlike the GetChanges filters, this counts records of any Relevance, and stops
				// at the first record marked Resolve.
				foreach ( IChangeListItem item in this )
				{
					if ( item.Resolution == EntityResolution.Resolve )
					{
						return true;
					}
				}
				return false;
			}
		}


		/// <summary>
		/// Items with Relevance.None are never returned. When nothing matches, the result is a
		/// zero-length array, never null.
		/// </summary>
		public IChangeListItem[] GetChanges( UsageChangedState changedState )
		{
			ArrayList changedItems = new ArrayList();
			foreach ( IChangeListItem item in this )
			{
				if ( ( item.UsageChange == changedState ) && ( item.Relevance != Relevance.None ) )
				{
					changedItems.Add( item );
				}
			}

			// ToArray with a type argument yields a real IChangeListItem[] rather than object[],
			// which is what lets the cast succeed.
			return (IChangeListItem[])changedItems.ToArray( typeof( IChangeListItem) );
		}


		public IChangeListItem[] GetChanges( DataChangedState changedState )
		{
			ArrayList changedItems = new ArrayList();
			foreach ( IChangeListItem item in this )
			{
				if ( ( item.DataChange == changedState ) && ( item.Relevance != Relevance.None ) )
				{
					changedItems.Add( item );
				}
			}

			return (IChangeListItem[])changedItems.ToArray( typeof( IChangeListItem) );
		}


		public IChangeListItem[] GetChanges( DataChangedState changedState, SuccessState successState )
		{
			ArrayList changedItems = new ArrayList();
			foreach ( IChangeListItem item in this )
			{
				// A record must match both states, e.g. DataChange Modified with Succeeded Pending
				// returns only modified records whose Succeeded is still Pending.
				if ( ( item.DataChange == changedState ) && ( item.Succeeded == successState ) && ( item.Relevance != Relevance.None ) )
				{
					changedItems.Add( item );
				}
			}

			return (IChangeListItem[])changedItems.ToArray( typeof( IChangeListItem) );
		}


		public IChangeListItem[] GetChanges( SuccessState successState )
		{
			ArrayList changedItems = new ArrayList();
			foreach ( IChangeListItem item in this )
			{
				if ( ( item.Succeeded == successState ) && ( item.Relevance != Relevance.None ) )
				{
					changedItems.Add( item );
				}
			}

			return (IChangeListItem[])changedItems.ToArray( typeof( IChangeListItem) );
		}


		/// <summary>
		/// Matches on entity type and id only, ignoring relationship and remote entity, so several
		/// records can come back for one entity; unlike the other GetChanges overloads it also
		/// returns Relevance.None records.
		/// </summary>
		public IChangeListItem[] GetChanges( DomainEntityType entityType, string entityId )
		{
			ArrayList matchedItems = new ArrayList();
			foreach ( IChangeListItem item in this )
			{
				if ( ( item.EntityType == entityType ) && ( item.EntityId == entityId ) )
				{
					matchedItems.Add( item );                    
				}
			}

			return (IChangeListItem[])matchedItems.ToArray( typeof( IChangeListItem) );
		}


		[XmlIgnore]
		IChangeListItem IChangeList.this[int index]
		{
			get{ return (IChangeListItem)((IList)this)[index]; }
		}


		public ChangeListItem this[int index]
		{
			// Casts to ChangeListItem, the type that the Add overloads taking an IMetadataItem
			// store.
			get { return (ChangeListItem)((IList)this)[index]; }
		}


		[XmlIgnore]
		IChangeListItem IChangeList.this[DomainEntityType entityType, string entityId]
		{
			get
			{
				// Returns the first record for the entity whatever its relationship, remote entity
				// or Relevance, or null when none exists.
				foreach (IChangeListItem item in this )
				{
					if ( (item.EntityType == entityType) && (item.EntityId == entityId) )
					{
						return item;
					}
				}
				return null;
			}
		}


		public void Add( IChangeListItem item )
		{
			ChangeListItem.AssertValid( item, "item" );

			// The key is entity type and id, relationship type and the remote entity's type and
			// id; both records need a non-null RemoteContext, since it is read without a check.
			IChangeListItem matchedItem = null;

			// iterate thru our list subitems looking for...
			foreach( IChangeListItem subItem in this )
			{
				// ...an entity id match...
				// ...a rel type match...
				// ...a remote entity type match...
				// ...and a remote entity id match
				if ( (subItem.EntityType == item.EntityType) && 
					(subItem.EntityId == item.EntityId ) &&
					(subItem.RelationshipType == item.RelationshipType ) &&
					(subItem.RemoteContext.EntityType == item.RemoteContext.EntityType ) &&
					(subItem.RemoteContext.EntityId == item.RemoteContext.EntityId ) )
				{
					matchedItem = subItem;
					break;
				}
			}
			// if we find a match, remove it from InnerList
			if( matchedItem != null )
			{
				// Removing through InnerList skips CollectionBase's OnRemove hooks, while the add
				// below goes through IList and its OnValidate and OnInsert hooks; the replacement
				// lands at the end of the list, not at the old position.
				InnerList.Remove( matchedItem );
			}
			// add new item --> ChangeListItem that implements IChangeListItem
			((IList)this).Add( item );
		}


		public void Add( IMetadataItem item, DataChangedState dataChangedState, UsageChangedState usageChangedState )
		{
			// Passes DateTime.MinValue, the same value a new ChangeListItem holds for NewDate.
			Add( item, DateTime.MinValue, dataChangedState, usageChangedState);
		}

		public void Add(IMetadataItem item, DateTime newDate, DataChangedState dataChangedState, UsageChangedState usageChangedState)
		{
			Add(item, newDate, dataChangedState, usageChangedState, SuccessState.Pending, null);
		}

		public void Add(IMetadataItem item, DateTime newDate, DataChangedState dataChangedState, UsageChangedState usageChangedState, SuccessState successState, string reason)
		{
			// The recorded value defaults to the metadata item's current Value; the shorter
			// overloads also default to SuccessState.Pending with no reason.
			Add(item, newDate, dataChangedState, usageChangedState, successState, reason, item.Value);
		}

		public void Add(IMetadataItem item, DateTime newDate, DataChangedState dataChangedState, UsageChangedState usageChangedState, SuccessState successState, string reason, string dataValue)
		{
			// The record is built from the metadata item through the MetadataItem constructor, and
			// the change fields are set before Add looks for an existing record to replace.
			ChangeListItem listItem = new ChangeListItem(item);
			listItem.NewDate = newDate;
			listItem.DataChange = dataChangedState;
			listItem.UsageChange = usageChangedState;
			listItem.Succeeded = successState;
			listItem.Reason = reason;
			listItem.Value = dataValue;
			Add(listItem);
		}


		public bool Contains( DomainEntityType entityType, string entityId )
		{
			// Matches on entity type and id only and counts Relevance.None records; it reads the
			// protected List view and casts each element to ChangeListItem.
			foreach( ChangeListItem item in this.List )
			{
				if ( (item.EntityId == entityId ) && (item.EntityType == entityType ) )
				{
					return true;
				}
			}
			return false;
		}


		public override string ToString()
		{
			// base.ToString() gives the full type name, so the result is that name followed by
			// text such as ', Item count: 3'.
			return Strings.Append( new string[] 
				{ 
					base.ToString(), 
					", Item count: ", Count.ToString() 
				} );
		}


		/// <summary>
		/// Calls compile only in DEBUG builds. A null list is logged as Critical and then throws
		/// ArgumentNullException; otherwise each record is passed on under a name such as
		/// 'changes.Item[...]'.
		/// </summary>
		[Conditional("DEBUG")]
		public static void AssertValid( IChangeList list, string paramName )
		{			
			if ( list == null )
			{
				string message = string.Format( "{0} is null", paramName );
				Log.Exception( null, "", EventType.Critical, message, null, paramName );
				throw new ArgumentNullException( paramName, message ); 
			}

			foreach ( IChangeListItem item in list )
			{
				ChangeListItem.AssertValid ( item, String.Format( "{0}.Item[...]", paramName ) );
			}
		}
	}
}
