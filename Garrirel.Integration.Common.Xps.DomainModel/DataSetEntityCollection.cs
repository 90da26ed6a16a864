/*
 * Adds a lookup by DataSetID to entity collections, built on a Select filter against the
 * collection's table.
 */
using System;
using System.Data;
using Garrirel.Integration.Common.Xps.DataSetFramework.BO;

namespace Garrirel.Integration.Common.Xps.DomainModel
{
	/// <summary>
	/// Summary description for DataSetEntityCollection.
	/// </summary>
	public abstract class DataSetEntityCollection : EntityCollectionBase, IDataSetEntityCollection
	{
		public DataSetEntityCollection(DataTable entityDataTable)
			: base(entityDataTable)
		{
		}

		public IDataSetEntity this[String DataSetID]
		{
			get
			{
				// Single quotes are doubled so the ID stays a valid literal in the filter
				// expression. For example, ab'c becomes 'ab''c'.
				String escapedDataSetID = (DataSetID == null) ? null : DataSetID.Replace("'", "''");
				EntityBase[] dataSetEntities = (EntityBase[])this.Select("DataSetID = '" + escapedDataSetID + "'", "");
				// DataSetID is expected to be unique: one match is returned, no match gives null,
				// and more than one throws.
				if (dataSetEntities.Length == 1)
				{
					return (IDataSetEntity)dataSetEntities[0];
				}
				else if (dataSetEntities.Length == 0)
				{
					return null;
				}
				else
				{
					throw new InvalidOperationException("Expected only 1 entity but found " + dataSetEntities.Length.ToString() + " with DataSetID: " + DataSetID);
				}
			}
		}
	}
}
