using System;
using System.Collections;

namespace Garrirel.Integration.Framework.Base
{
    /// <summary>
    /// A collection of <see cref="ProviderBase"/> objects
    /// </summary>
    /// <remarks>
    /// Only one provider per service type is kept.
    /// </remarks>
    [Serializable]
    public abstract class ProviderListBase: CollectionBase, ICloneable
    {
        /// <summary>
        /// Description to use in creating a fresh instance (e.g. requires user configuration upon adding)
        /// </summary>
        /// <param name="instanceIdentifier"></param>
        /// <param name="service"></param>
        /// <returns></returns>
        protected abstract ProviderBase Create(string instanceIdentifier, IntegrationService  service);

        #region Indexers
        /// <summary>
        /// Description for indexer
        /// </summary>
        public virtual ProviderBase this[int index]
        {
            // The setter does not enforce one provider per service.
            get { return (ProviderBase) this.InnerList[index]; }
            set { this.InnerList[index] = value; }
        }
        #endregion

        #region Add
        /// <summary>
        /// Add a provider. If a provider already exists with the same type, the
        /// existing one is overwritten.
        /// </summary>
        /// <param name="provider"></param>
        /// <returns></returns>
        public virtual int Add(ProviderBase provider)
        {
            // Replaces the existing entry for this service. The new object now sits in that slot,
            // and IndexOf finds it by reference.
            if (Contains(provider.Service))
            {
                this[IndexOf(provider.Service)] = provider;
                return IndexOf(provider);
            }
            // No entry for this service yet, so the provider is appended and its new index
            // returned.
            return InnerList.Add(provider);
        }
        #endregion

        #region Remove
        /// <summary>
        /// Remove a provider
        /// </summary>
        /// <param name="provider"></param>
        public virtual void Remove(ProviderBase provider)
        {
            if (Contains(provider))
            {
                this.RemoveAt(IndexOf(provider));
            }
        }
        #endregion

        #region Insert
        /// <summary>
        /// Description for Insert
        /// </summary>
        public virtual void Insert(int index, ProviderBase value)
        {
            // Does not enforce one provider per service.
            InnerList.Insert(index, value);
        }
        #endregion

        #region Contains
        /// <summary>
        /// Check for existence of a provider
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public virtual bool Contains(ProviderBase value)
        {
            foreach (ProviderBase provider in InnerList)
            {
                // Compares domain, identifier, name and service.
                if (provider.Equals(value)) return true;
            }
            return false;
        }

        /// <summary>
        /// Check for existence of a provider by type
        /// </summary>
        /// <param name="service"></param>
        /// <returns></returns>
        public virtual bool Contains(IntegrationService service)
        {
            foreach (ProviderBase provider in InnerList)
            {
                if (provider.Service == service) return true;
            }

            return false;
        }
        #endregion

        #region IndexOf
        /// <summary>
        /// Get index of a provider
        /// </summary>
        /// <returns>index of the provider, or -1 if not found</returns>
        public virtual int IndexOf(ProviderBase primaryServiceProvider)
        {
            // Matches by value, as Contains does, so an equal copy of an entry is found too.
            for (int i = 0; i < InnerList.Count; i++)
            {
                if (((ProviderBase)InnerList[i]).Equals(primaryServiceProvider)) return i;
            }
            return -1;
        }

        /// <summary>
        /// Get index of a provider by type
        /// </summary>
        /// <param name="service"></param>
        /// <returns></returns>
        public virtual int IndexOf(IntegrationService service)
        {
            foreach (ProviderBase provider in InnerList)
            {
                // Index of the first entry for this service.
                if (provider.Service == service) return IndexOf(provider);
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
        /// Merge two lists. Missing providers are added from the argument
        /// list into the existing instance
        /// </summary>
        /// <param name="providerListBase"></param>
        public void Merge(ProviderListBase providerListBase)
        {
            // iterate sources
            foreach (ProviderBase provider in providerListBase)
            {
                // add provider if we don't already have an identical instance
                if (!Contains(provider))
                {
                    // Add replaces by service. A source provider that differs only in identifier,
                    // name or domain therefore overwrites the existing entry for that service
                    // instead of being added alongside it.
                    Add(provider.Clone() as ProviderBase);
                }
            }
        }
        #endregion

        #region Clone
        public object Clone()
        {
            // The concrete list type needs a public parameterless constructor, or CreateInstance
            // throws. Entries in the copy are shallow clones.
            ProviderListBase newList = System.Activator.CreateInstance(this.GetType()) as ProviderListBase;
            newList.Merge(this);

            return newList;
        }
        #endregion
    }
}
