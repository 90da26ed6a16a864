/*
 * Narrows the framework's entity collection for the domain model. Each subclass names a default
 * sort order, which the one-argument Select applies, and the IEntityCollection members forward to
 * the base.
 */
using System;
using System.Data;
using Garrirel.Integration.Common.Xps.DataSetFramework.BO;

namespace Garrirel.Integration.Common.Xps.DomainModel
{
	/// <summary>
	/// Summary description for EntityCollectionBase.
	/// </summary>
	public abstract class EntityCollectionBase : Garrirel.Integration.Common.Xps.DataSetFramework.BO.EntityCollectionBase, IEntityCollection
	{
		/// <summary>
		/// The sort expression used whenever Select is called without an explicit order.
		/// </summary>
		public abstract String DefaultSortOrder {get;}

        public EntityCollectionBase(DataTable entityDataTable) 
            : base(entityDataTable)
		{
        }

        public void Add(object entity)
        {
            // Objects that are not EntityBase instances are ignored without error.
            if (entity is Garrirel.Integration.Common.Xps.DataSetFramework.BO.EntityBase)
                base.Add((EntityBase)entity);
        }

		public object[] Select(string whereClause)
		{
			return base.Select(whereClause, this.DefaultSortOrder);
        }

		public object[] Select(string whereClause, string orderBy)
		{
			return	base.Select(whereClause, orderBy);
        }


        /// <summary>
        /// These explicit interface members forward Contains and Clear to the base collection.
        /// </summary>
        bool IEntityCollection.Contains(object entity)
        {
            return base.Contains(entity);
        }

        void IEntityCollection.Clear()
        {
            base.Clear();
        }
}
}
