  using System;
  using System.Collections;
  using System.Collections.Generic;

  using Garrirel.Integration.Common.Xps.DomainModel;

  namespace Garrirel.Integration.Common.Metadata
  {
    /// <summary>
    /// Instance of a collection of <see cref="IChangeListItem"/> instances
    /// </summary>
    public interface IChangeList
      : IList
    {
      /// <summary>
      /// The value is <see langword="false"/> if there are no items in the collection
      /// </summary>
      bool HasChanges { get;}

      /// <summary>
      /// The value is <see langword="true"/> there are items with <see cref="SuccessState.Pending"/>
      /// </summary>
      bool HasNewChanges { get;}

      /// <summary>
      /// True if the list contains items that are <see cref="EntityResolution.Resolve"/>
      /// </summary>
      bool HasResolveItems { get;}

      /// <summary>
      /// Return the items in the list for the specified DataChangedState
      /// </summary>
      /// <param name="changedState">The state to be select</param>
      /// <returns>An array of <see cref="IChangeListItem"/></returns>
      IChangeListItem[] GetChanges(DataChangedState changedState);

      /// <summary>
      /// Return the items in the list for the specified ChangedState
      /// </summary>
      /// <param name="changedState">The state to be select</param>
      /// <param name="successState">The state to be select</param>
      /// <returns>An array of <see cref="IChangeListItem"/></returns>
      IChangeListItem[] GetChanges(DataChangedState changedState, SuccessState successState);

      /// <summary>
      /// Return the items in the list for the specified SuccessState
      /// </summary>
      /// <param name="successState">The state to be select</param>
      /// <returns>An array of <see cref="IChangeListItem"/></returns>
      IChangeListItem[] GetChanges(SuccessState successState);

      /// <summary>
      /// Returns an array of <see cref="IChangeListItem"/> for the specified entity type and id
      /// </summary>
      /// <param name="entityType">The entity type to be selected</param>
      /// <param name="entityId">The entity id to be selected</param>
      /// <returns>An array of <see cref="IChangeListItem"/> for the specified entity type and id</returns>
      IChangeListItem[] GetChanges(DomainEntityType entityType, string entityId);

      /// <summary>
      /// Return an instance of <see cref="IChangeListItem"/> for the specified entity type and id
      /// </summary>
      /// <param name="entityType">The entity type to be selected</param>
      /// <param name="entityId">The entity id to be selected</param>
      /// <returns>An instance of <see cref="IChangeListItem"/> for the specified entity type and id</returns>
      IChangeListItem this[DomainEntityType entityType, string entityId]
      {
	      // This indexer yields a single item for a type and id, while GetChanges with the same
	      // arguments returns an array. The result when no item matches is left to the
	      // implementation.
	      get;
      }

      /// <summary>
      /// Add an instance of <see cref="IChangeListItem"/>
      /// </summary>
      /// <param name="item">An instance of <see cref="IMetadataItem"/> from which the IChangeListItem instance will be derived</param>
      /// <param name="newDate">The date that the metadata was last updated</param>
      /// <param name="dataChangedState">Describes the state of the entity when the metadataItem was passed</param>
      /// <param name="usageChangedState">Describes how the usage of the entity relative to the recipient has changed</param>
      /// <param name="successState">Describes whether the change is successfully resolved <see cref="SuccessState"/></param>
      /// <param name="reason">An optional reason why the change was not successfully resolved</param>
      /// <param name="dataValue">The new data value for the entity if the entity is wholly read only</param>
      /// <exception cref="System.ArgumentNullException">An argument value is missing</exception>
      /// <exception cref="System.ArgumentOutOfRangeException">The value of dataChangedState is unknown to the method</exception>
      void Add(
          IMetadataItem item,
          DateTime newDate,
          DataChangedState dataChangedState,
          UsageChangedState usageChangedState,
          SuccessState successState,
          string reason,
          string dataValue
          );

      /// <summary>
      /// Add an instance of <see cref="IChangeListItem"/>
      /// </summary>
      /// <param name="item">An instance of <see cref="IMetadataItem"/> from which the IChangeListItem instance will be derived</param>
      /// <param name="newDate">The date that the metadata was last updated</param>
      /// <param name="dataChangedState">Describes the state of the entity when the metadataItem was passed</param>
      /// <param name="usageChangedState">Describes how the usage of the entity relative to the recipient has changed</param>
      /// <param name="successState">Describes whether the change is successfully resolved <see cref="SuccessState"/></param>
      /// <param name="reason">An optional reason why the change was not successfully resolved</param>
      /// <exception cref="System.ArgumentNullException">An argument value is missing</exception>
      /// <exception cref="System.ArgumentOutOfRangeException">The value of dataChangedState is unknown to the method</exception>
      void Add(
          IMetadataItem item,
          DateTime newDate,
          DataChangedState dataChangedState,
          UsageChangedState usageChangedState,
          SuccessState successState,
          string reason
          );

      /// <summary>
      /// Add an instance of <see cref="IChangeListItem"/>
      /// </summary>
      /// <param name="item">An instance of <see cref="IMetadataItem"/> from which the IChangeListItem instance will be derived</param>
      /// <param name="newDate">The date that the metadata was last updated</param>
      /// <param name="dataChangedState">Describes the state of the entity when the metadataItem was passed</param>
      /// <param name="usageChangedState">Describes how the usage of the entity relative to the recipient has changed</param>
       /// <exception cref="System.ArgumentNullException">An argument value is missing</exception>
      /// <exception cref="System.ArgumentOutOfRangeException">The value of dataChangedState is unknown to the method</exception>
      void Add(
          IMetadataItem item,
          DateTime newDate,
          DataChangedState dataChangedState,
          UsageChangedState usageChangedState
          );

      /// <summary>
      /// Add an instance of <see cref="IChangeListItem"/> with <paramref name="item.LastModified"/> as the value for <paramref name="newDate"/>
      /// </summary>
      /// <param name="item">An instance of <see cref="IMetadataItem"/> from which the IChangeListItem instance will be derived</param>
      /// <param name="dataChangedState">Describes the state of the entity when the metadataItem was passed</param>
      /// <param name="usageChangedState">Describes how the usage of the entity relative to the recipient has changed</param>
      void Add(
          IMetadataItem item,
          DataChangedState dataChangedState,
          UsageChangedState usageChangedState
          );

      /// <summary>
      /// Add an instance of <see cref="IChangeListItem"/>
      /// </summary>
      /// <param name="item">An instance of <see cref="IMetadataItem"/> from which the IChangeListItem instance will be derived</param>
      /// <exception cref="System.ArgumentNullException">An argument value is missing</exception>
      void Add(IChangeListItem item);

      /// <summary>
      /// Returns true if the list contains an instance for the specified entity type and id
      /// </summary>
      /// <param name="entityType">The entity type to be selected</param>
      /// <param name="entityId">The entity id to be selected</param>
      /// <returns>True if the list contains an instance for the specified entity type and id</returns>
      bool Contains(DomainEntityType entityType, string entityId);

      /// <summary>
      /// Return an instance of <see cref="IChangeListItem"/> at the specified index
      /// </summary>
      /// <param name="index">The collection index of the instance to be select</param>
      /// <returns>An instance of <see cref="IChangeListItem"/></returns>
      IChangeListItem this[int index]
      {
        // This typed, get-only indexer hides IList's object indexer. Assigning by index through an
        // IChangeList reference therefore needs a cast to IList. Items added through
        // IList.Add(object) bypass the typed Add overloads and their argument checks.
        get;
      }
    }
  }
