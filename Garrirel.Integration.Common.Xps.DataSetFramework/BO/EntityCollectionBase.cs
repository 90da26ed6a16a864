/*
 * Presents all current rows of one typed DataTable as entity objects, with Select by a DataTable
 * filter expression and XQuery by an XPath over an XML view of the whole DataSet. Enumeration,
 * Count and Select each query the table at call time and wrap rows in new EntityType instances,
 * while Add and Remove change the table itself. The XML view is kept per DataSet in a static weak
 * table, so collections over the same DataSet share it and it can be collected along with the
 * DataSet.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Data;
using System.Collections;
using System.Runtime.CompilerServices;

namespace Garrirel.Integration.Common.Xps.DataSetFramework.BO
{
    public abstract class EntityCollectionBase : ICollection
    {
        private DataTable entityCollectionTable;
        /// <summary>
        /// Filled on first use by EntityRowType and kept for the life of the collection.
        /// </summary>
        private Type entityRowType;
        /// <summary>
        /// A DataSet can be bound to one XmlDataDocument only, so the document is made once per
        /// DataSet and shared by every collection over it. It follows later changes to the rows.
        /// </summary>
        private static readonly ConditionalWeakTable<DataSet, XmlDataDocument> xmlDocuments = new ConditionalWeakTable<DataSet, XmlDataDocument>();
        /// <summary>
        /// The entity class made for each row; it needs a public constructor taking a DataRow.
        /// </summary>
        protected internal abstract Type EntityType { get; }

        public EntityCollectionBase(DataTable entityCollectionTable)
        {
            this.entityCollectionTable = entityCollectionTable;
        }

        protected internal DataTable EntityCollectionTable
        {
            get
            {
                return entityCollectionTable;
            }
            set
            {
                entityCollectionTable = value;
            }
        }

        protected internal EntityBase[] Select(string whereClause, string orderBy)
        {
            ArrayList al = new ArrayList();
            // CurrentRows skips deleted rows; whereClause and orderBy go straight to
            // DataTable.Select, for example ("Qty > 5", "Name DESC").
            DataRow[] rows = EntityCollectionTable.Select(whereClause, orderBy, DataViewRowState.CurrentRows);
            foreach(DataRow row in rows)
            {
                al.Add(Activator.CreateInstance(this.EntityType, row));
            }
            return (EntityBase[])al.ToArray(EntityType);
        }

        public virtual object[] ToArray()
        {
            // An empty filter and sort select every current row in the table's default order.
            return Select("", "");
        }

        /// <summary>
        /// Uses the XML view over the whole DataSet, made on the first call for that DataSet, and
        /// runs the XPath from the document element. Only elements that map to rows of this
        /// collection's row type are kept, so matches in other tables are dropped.
        /// </summary>
        protected internal EntityBase[] XQuery(string xpathCondition)
        {

            // GetValue builds the document only when the DataSet has none yet; later calls reuse
            // it.
            XmlDataDocument xmlDoc = xmlDocuments.GetValue(this.EntityCollectionTable.DataSet, delegate(DataSet dataSet) { return new XmlDataDocument(dataSet); });
            XmlNamespaceManager xmlNs = new XmlNamespaceManager(new NameTable());
            xmlNs.AddNamespace(xmlDoc.Prefix, xmlDoc.DocumentElement.NamespaceURI);
            XmlNodeList nodes = xmlDoc.DocumentElement.SelectNodes(xpathCondition);
            ArrayList al = new ArrayList();
            foreach (XmlNode node in nodes)
            {
                DataRow row = xmlDoc.GetRowFromElement((XmlElement)node);
                // The exact type match keeps only rows of this table's typed row class; elements
                // from other tables, or ones that map to no row, are skipped.
                if (row != null && row.GetType() == this.EntityRowType)
                {
                    al.Add(Activator.CreateInstance(this.EntityType, row));
                }
            }
            return (EntityBase[])al.ToArray(EntityType);
        }


        private Type EntityRowType
        {
            get
            {
                if (entityRowType == null)
                {
                    // Reads the row type from a new row of the table that is never added to it.
                    // The result is cached after the first use.
                    entityRowType = this.EntityCollectionTable.NewRow().GetType();
                }
                return entityRowType;
            }
        }

        #region ICollection Members

        public IEnumerator GetEnumerator()
        {
            // Snapshots the current rows, so changes made while enumerating are not seen.
            return new EntityEnumerator(this.EntityCollectionTable.Select("", "", DataViewRowState.CurrentRows), this.EntityType);
        }

        public bool IsSynchronized
        {
            get
            {
                return this.EntityCollectionTable.Rows.IsSynchronized;
            }
        }

        public void CopyTo(Array array, int index)
        {
            IEnumerator enumerator = this.GetEnumerator();
            for (int i = index; enumerator.MoveNext(); i++)
            {
                array.SetValue(enumerator.Current, i);
            }
        }

        public object SyncRoot
        {
            get
            {
                return this.EntityCollectionTable.Rows.SyncRoot;
            }
        }

        public int Count
        {

            get
            {
                // Runs a full select each time so that only non-deleted rows are counted;
                // Rows.Count would include deleted ones.
                return EntityCollectionTable.Select("", "", DataViewRowState.CurrentRows).Length;
            }
        }

        #endregion

        public void Clear()
        {
            // Rows are copied first because deleting a newly added row removes it from Rows, which
            // would break a live enumeration over the collection.
            DataRow[] rows = (DataRow[])new ArrayList(this.EntityCollectionTable.Rows).ToArray(typeof(DataRow));
            foreach (DataRow row in rows)
            {
                row.Delete();
            }
        }

        public void Add(EntityBase entity)
        {
            // Only rows from a table in the same DataSet are accepted; Rows.Add still throws if
            // the row already belongs to a table.
            if (this.EntityCollectionTable.DataSet != entity.EntityRow.Table.DataSet)
            {
                throw new ArgumentOutOfRangeException("entity", "entity's domain DataSet was not the same as the collection to which it was being added");
            }
            this.EntityCollectionTable.Rows.Add(entity.EntityRow);
        }

        public void Remove(EntityBase entity)
        {
            // Marks the row deleted, or drops it if it was only added, so it leaves Count and
            // enumeration; the entity does not have to come from this collection.
            entity.EntityRow.Delete();
        }

        public override string ToString()
        {
            ArrayList strings = new ArrayList();
            IEnumerator ie = GetEnumerator();
            while (ie.MoveNext())
            {
                strings.Add(ie.Current.ToString());
            }
            return String.Join(", ", (string[])strings.ToArray(typeof(string)));
        }

        #region IList Members

        public bool Contains(Object obj)
        {

            if (obj is EntityBase)
            {
                foreach (EntityBase entity in this)
                {
                    // Compares rows because each enumeration makes new entity objects.
                    if (entity.EntityRow.Equals(((EntityBase)obj).EntityRow))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        #endregion

    }
}
