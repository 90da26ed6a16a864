using System;
using System.Collections;
using System.ComponentModel;

namespace Garrirel.Integration.Framework.Base
{
    /// <summary>
    /// A collection of <see cref="SynchronizationEventBase"/> objects.
    /// </summary>
    /// <remarks>
    /// Only one instance of a synchronization type can exist.
    /// </remarks>
    [Serializable]
    public abstract class SynchronizationEventListBase: CollectionBase, ICloneable
    {
        protected abstract SynchronizationEventBase Create(SynchronizationType type, SynchronizationBehaviour behaviour);

        #region Indexers
        /// <summary>
        /// Description for indexer
        /// </summary>
        public SynchronizationEventBase this[int index]
        {
            get { return (SynchronizationEventBase) this.InnerList[index]; }
            set { this.InnerList[index] = value; }
        }

        /// <summary>
        /// The getter returns null for a missing type. The setter replaces the entry of that type,
        /// or appends one.
        /// </summary>
        public SynchronizationEventBase this[SynchronizationType type]
        {
            get
            {
                if (this.Contains(type)) return (SynchronizationEventBase) this.InnerList[IndexOf(type)];
                return null;
            }
            set
            {
                if (this.Contains(type)) this.InnerList[IndexOf(type)] = value;
                else InnerList.Add(value);
            }
        }

        #endregion

        #region Add
        /// <summary>
        /// Add a synchronization event. If an event of the same type exists, its index is returned.
        /// </summary>
        /// <param name="synchronizationEvent"></param>
        /// <returns></returns>
        public int Add(SynchronizationEventBase synchronizationEvent)
        {
            // An existing type wins: the new event is discarded, even if its behaviour differs,
            // and the existing index is returned. This differs from ProviderListBase.Add, which
            // replaces.
            if (Contains(synchronizationEvent))
            {
                return IndexOf(synchronizationEvent.Type);
            }
            return InnerList.Add(synchronizationEvent);
        }
        #endregion

        #region Remove
        /// <summary>
        /// Remove a synchronization event
        /// </summary>
        /// <remarks>If an event of the same type exists, it is removed from the list</remarks>
        /// <param name="synchronizationEvent"></param>
        public void Remove(SynchronizationEventBase synchronizationEvent)
        {
            // Removes the entry of the same type, whatever its behaviour.
            if (Contains(synchronizationEvent))
            {
                this.RemoveAt(IndexOf(synchronizationEvent.Type));
            }
            
        }
        #endregion

        #region Insert
        /// <summary>
        /// Description for Insert
        /// </summary>
        public void Insert(int index, SynchronizationEventBase value)
        {
            // Does not enforce one event per type.
            InnerList.Insert(index, value);
        }
        #endregion

        #region Contains
        /// <summary>
        /// Check for existence of a synchronization event
        /// </summary>
        /// <remarks>Searches on synchronization type</remarks>
        /// <param name="value"></param>
        /// <returns></returns>
        public bool Contains(SynchronizationEventBase value)
        {
            foreach (SynchronizationEventBase synchronizationEvent in InnerList)
            {
                // Matches on type only, not on behaviour.
                if (synchronizationEvent.Type == value.Type) return true;
            }
            return false;
        }

        /// <summary>
        /// Description for Contains
        /// </summary>
        public bool Contains(SynchronizationType type)
        {
            foreach (SynchronizationEventBase synchronizationEvent in InnerList)
            {
                if (synchronizationEvent.Type == type) return true;
            }

            return false;
        }
        #endregion

        #region IndexOf
        /// <summary>
        /// Get index of a synchronization event
        /// </summary>
        /// <returns>index of the event, or -1 if not found</returns>
        public int IndexOf(SynchronizationEventBase synchronizationEvent)
        {
            // Matches by reference, not by type.
            return InnerList.IndexOf(synchronizationEvent);
        }

        /// <summary>
        /// Description for IndexOf
        /// </summary>
        public int IndexOf(SynchronizationType type)
        {
            foreach (SynchronizationEventBase synchronizationEvent in InnerList)
            {
                // Index of the first entry of this type.
                if (synchronizationEvent.Type == type) return IndexOf(synchronizationEvent);
            }

            return -1;
        }
        #endregion

        #region COPYTO
        /// <summary>
        /// Description for CopyTo
        /// </summary>
        public void CopyTo(Array array, int index)
        {
            InnerList.CopyTo(array, index);
        }
        #endregion

        #region Merge
        /// <summary>
        /// Merge two lists. Missing synchronization events are added from the argument
        /// list into the existing instance
        /// </summary>
        /// <param name="synchronizationEventList"></param>
        public void Merge(SynchronizationEventListBase synchronizationEventList)
        {
            // iterate sources
            foreach (SynchronizationEventBase synchronizationEvent in synchronizationEventList)
            {
                // Add skips types already present, so existing events keep their behaviour and
                // only missing types are added, as clones.
                Add(synchronizationEvent.Clone() as SynchronizationEventBase);
            }
        }
        #endregion

        #region Clone
        public object Clone()
        {
            // The concrete list type needs a public parameterless constructor, or CreateInstance
            // throws.
            SynchronizationEventListBase newList = System.Activator.CreateInstance(this.GetType()) as SynchronizationEventListBase;
            newList.Merge(this);

            return newList;
        }
        #endregion
    }
}
