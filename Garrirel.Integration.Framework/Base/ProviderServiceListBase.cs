using System;
using System.Collections;

namespace Garrirel.Integration.Framework.Base
{
    /// <summary>
    /// A collection of <see cref="ProviderServiceBase"/> objects
    /// </summary>
    [Serializable]
    public abstract class ProviderServiceListBase: CollectionBase, ICloneable
    {
        /// <summary>
        /// Description to use in creating an instance specific service provider
        /// (wizard driven, for example)
        /// </summary>
        /// <param name="targetApplicationDomain"></param>
        /// <param name="instanceIdentifier"></param>
        /// <param name="instanceName"></param>
        /// <param name="service"></param>
        /// <param name="transport"></param>
        /// <param name="location"></param>
        /// <returns></returns>
        protected abstract ProviderServiceBase Create(string targetApplicationDomain, string instanceIdentifier, string instanceName, IntegrationService service, Transport transport, string location);

        #region Indexers
        /// <summary>
        /// Description for indexer
        /// </summary>
        public virtual ProviderServiceBase this[int index]
        {
            get { return (ProviderServiceBase) this.InnerList[index]; }
            set { this.InnerList[index] = value; }
        }
        #endregion

        #region Add
        /// <summary>
        /// Add a provider. 
        /// </summary>
        /// <param name="providerService"></param>
        /// <returns></returns>
        public virtual int Add(ProviderServiceBase providerService)
        {
            // No duplicate check, and several entries per service are allowed, unlike
            // ProviderListBase. Merge checks Contains before adding.
            return InnerList.Add(providerService);
        }
        #endregion

        #region Remove
        /// <summary>
        /// Remove a provider
        /// </summary>
        /// <remarks>If the provider exists, it is removed from the list</remarks>
        /// <param name="providerService"></param>
        public virtual void Remove(ProviderServiceBase providerService)
        {
            if (Contains(providerService))
            {
                this.RemoveAt(IndexOf(providerService));
            }
        }
        #endregion

        #region Insert
        /// <summary>
        /// Description for Insert
        /// </summary>
        public virtual void Insert(int index, ProviderServiceBase value)
        {
            InnerList.Insert(index, value);
        }
        #endregion

        #region Contains
        /// <summary>
        /// Check for existence of a provider
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public virtual bool Contains(ProviderServiceBase value)
        {
            foreach (ProviderServiceBase provider in InnerList)
            {
                // Uses ProviderServiceBase.Equals, including location and transport. value must
                // not be null when the list is not empty.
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
            foreach (ProviderServiceBase provider in InnerList)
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
        public virtual int IndexOf(ProviderServiceBase providerService)
        {
            // Matches by value, as Contains does, so an equal copy of an entry is found too.
            for (int i = 0; i < InnerList.Count; i++)
            {
                if (((ProviderServiceBase)InnerList[i]).Equals(providerService)) return i;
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
            foreach (ProviderServiceBase provider in InnerList)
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
        /// <param name="providerServiceList"></param>
        public void Merge(ProviderServiceListBase providerServiceList)
        {
            // iterate sources
            foreach (ProviderServiceBase provider in providerServiceList)
            {
                // add provider if we don't already have an identical instance
                if (!Contains(provider))
                {
                    // Add keeps every entry, so all distinct providers from the source end up
                    // here. Cloned entries share their Properties dictionaries with the source.
                    Add(provider.Clone() as ProviderServiceBase);
                }
            }
        }
        #endregion

        #region Clone
        public object Clone()
        {
            // The concrete list type needs a public parameterless constructor, or CreateInstance
            // throws.
            ProviderServiceListBase newList = System.Activator.CreateInstance(this.GetType()) as ProviderServiceListBase;
            newList.Merge(this);

            return newList;
        }
        #endregion
    }
}
