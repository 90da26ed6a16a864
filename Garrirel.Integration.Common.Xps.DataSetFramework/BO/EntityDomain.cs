/*
 * Holds the DataSet that a group of entity collections works over and exposes its XML; a subclass
 * may swap the DataSet through the overridable DomainDataSet property.
 */
using System;
using System.Data;

namespace Garrirel.Integration.Common.Xps.DataSetFramework.BO
{
    public abstract class EntityDomain
    {
        private DataSet domainDataSet;

        public EntityDomain(DataSet domainDataSet)
        {
            this.domainDataSet = domainDataSet;
        }

        protected internal virtual DataSet DomainDataSet
        {
            get
            {
                return domainDataSet;
            }
            set
            {
                domainDataSet = value;
            }
        }

        public string GetXml()
        {
            // With no DataSet set, an empty string is returned instead of throwing.
            if (this.DomainDataSet != null)
            {
                return this.DomainDataSet.GetXml();
            }
            return String.Empty;
        }
    }
}
