/*
 * Presents the rows of a child table that belong to one parent entity as a collection of entity
 * objects. The relation, looked up by name in the table's DataSet, supplies one parent key column
 * and one child key column; compound keys are refused. Every query builds a filter "childColumn =
 * 'parentValue'" from the parent's current key and selects only current, non-deleted rows, so
 * Count, enumeration, Clear and Select reflect the table as it is at the time of the call.
 * Entities are made on demand from rows through the EntityType constructor that takes a DataRow.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Data;

namespace Garrirel.Integration.Common.Xps.DataSetFramework.BO
{
    // child collections have a reference to a parent entity in order to remove
    // any data from the primary DataTable that's not a match on the relationship columns

    public abstract class EntityChildCollectionBase : ICollection
    {
        /// <summary>
        /// These fields are protected internal so subclasses built with the parameterless
        /// constructor can set them; key columns and the relation left null are resolved lazily
        /// from the relation.
        /// </summary>
        protected internal DataTable entityCollectionTable;
        protected internal EntityBase parentEntity;
        protected internal DataColumn primaryKey;
        protected internal DataColumn foreignKey;
        protected internal DataRelation childEntityTableRelation;
        protected internal string childEntityTableRelationName;
        /// <summary>
        /// The concrete entity class made for each row; Activator.CreateInstance is called with the
        /// row, so it needs a public constructor taking a DataRow.
        /// </summary>
        protected internal abstract Type EntityType { get; }

        /// <summary>
        /// Leaves every field unset; a subclass using it must supply the table and parent, and
        /// either the relation name or an override of ChildEntityTableRelation, before the key
        /// properties or the filter are read.
        /// </summary>
        protected internal EntityChildCollectionBase() { }

        public EntityChildCollectionBase(EntityBase parentEntity, DataTable entityCollectionTable) : this(parentEntity, entityCollectionTable, String.Empty) { }

        /// <summary>
        /// Fields are assigned first because ChildEntityTableRelation reads the table and the name.
        /// A relation with more than one parent or child column throws an exception naming the
        /// relation, both tables and their key columns, for example "Parent Keys: OrderID,LineNo".
        /// </summary>
        public EntityChildCollectionBase(EntityBase parentEntity, DataTable entityCollectionTable, string childEntityTableRelationName)
        {
            this.childEntityTableRelationName = childEntityTableRelationName;
            this.parentEntity = parentEntity;
            this.entityCollectionTable = entityCollectionTable;
            if (ChildEntityTableRelation.ParentColumns.Length > 1 || ChildEntityTableRelation.ChildColumns.Length > 1)
            {
                string[] parentKeys = new string[ChildEntityTableRelation.ParentColumns.Length];
                for (int i = 0; i < ChildEntityTableRelation.ParentColumns.Length; i++)
                {
                    parentKeys[i] = ChildEntityTableRelation.ParentColumns[i].ColumnName;
                }
                string[] childKeys = new string[ChildEntityTableRelation.ChildColumns.Length];
                for (int i = 0; i < ChildEntityTableRelation.ChildColumns.Length; i++)
                {
                    childKeys[i] = ChildEntityTableRelation.ChildColumns[i].ColumnName;
                }
                throw new Exception("Compound key not supported, RelationName: " +
                    ChildEntityTableRelation.RelationName +
                    "\n\nParentTable: " + ChildEntityTableRelation.ParentTable.TableName +
                    "\nParent Keys: " + String.Join(",", parentKeys) +
                    "\n\nChildTable: " + ChildEntityTableRelation.ChildTable.TableName +
                    "\nChildKeys: " + String.Join(",", childKeys));
            }
            // Only a single-column relation gets here, so index 0 is the whole key.
            this.primaryKey = ChildEntityTableRelation.ParentColumns[0];
            this.foreignKey = ChildEntityTableRelation.ChildColumns[0];
        }

        protected internal DataColumn PrimaryKey
        {
            get
            {
                // Lazy lookup for the parameterless-constructor path; once found, the column is
                // cached.
                if (primaryKey == null)
                {
                    primaryKey = ChildEntityTableRelation.ParentColumns[0];
                }
                return primaryKey;
            }
        }

        protected internal DataColumn ForeignKey
        {
            get
            {
                if (foreignKey == null)
                {
                    foreignKey = ChildEntityTableRelation.ChildColumns[0];
                }
                return foreignKey;
            }
        }

            public virtual DataRelation ChildEntityTableRelation
            {
                get
                {
                    // Resolved once from the collection table's DataSet and cached; an unknown
                    // name throws here, so callers never get null. The table must already belong
                    // to a DataSet.
                    if (childEntityTableRelation == null)
                    {
                        childEntityTableRelation = this.entityCollectionTable.DataSet.Relations[this.ChildEntityTableRelationName];
                        if (childEntityTableRelation == null)
                        {
                            throw new Exception("relation not found: " + this.ChildEntityTableRelationName);
                        }
                    }
                    return childEntityTableRelation;
                }
            }
            public virtual string ChildEntityTableRelationName
            {
                get
                {
                    return childEntityTableRelationName;
                }
            }

            #region Array-ish methods

            /// <summary>
            /// The array's runtime element type is EntityType, so callers can cast the result to
            /// the concrete entity array type.
            /// </summary>
            public virtual EntityBase[] ToArray()
            {
                ArrayList al = new ArrayList();
                foreach (EntityBase entity in this)
                {
                    al.Add(entity);
                }
                return (EntityBase[])al.ToArray(EntityType);
            }

            #endregion


            /// <summary>
            /// typed DataTable for this collection
            /// </summary>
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

            /// <summary>
            /// parent of this relationship
            /// </summary>
            protected internal EntityBase ParentEntity
            {
                get
                {
                    return parentEntity;
                }
                set
                {
                    parentEntity = value;
                }
            }

            /// <summary>
            /// returns all of the non-deleted child entity DataRows for enumeration
            /// </summary>
            protected internal virtual DataRow[] ChildEntityRows
            {
                // Overridable hook for enumeration; by default the same rows that Count and Clear
                // use.
                get
                {
                    return this.ChildRelationRows;
                }
            }

            protected internal virtual DataRow[] ChildRelationRows
            {
                get
                {
                    // CurrentRows leaves out deleted rows, and the select runs anew on every read.
                    return EntityCollectionTable.Select(this.Filter, "", DataViewRowState.CurrentRows);
                }
            }

            protected internal virtual string Filter
            {
                get
                {
                    // The parent's key value is turned into text with single quotes doubled, so a
                    // key of O'Neil on column CustomerName gives "CustomerName = 'O''Neil'".
                    return ForeignKey.ColumnName + " = '" + Convert.ToString(ParentEntity.EntityRow[PrimaryKey]).Replace("'", "''") + "'";
                }
            }

            #region ICollection Members

            public virtual IEnumerator GetEnumerator()
            {
                // The enumerator gets the rows selected now; rows added or deleted afterward are
                // not seen by it.
                return new EntityEnumerator(ChildEntityRows, this.EntityType);
            }

            public bool IsSynchronized
            {
                get
                {
                    return EntityCollectionTable.Rows.IsSynchronized;
                }
            }

            /// <summary>
            /// Writes one entity per child row into the array, starting at index.
            /// </summary>
            public void CopyTo(Array array, int index)
            {
                IEnumerator e = this.GetEnumerator();
                for (int i = index; e.MoveNext(); i++)
                {
                    array.SetValue(e.Current, i);
                }
            }

            public object SyncRoot
            {
                get
                {
                    return EntityCollectionTable.Rows.SyncRoot;
                }
            }

            public int Count
            {
                get
                {
                    // Re-runs the filter each time, so the count tracks rows added or deleted
                    // since the last call.
                    return this.ChildRelationRows.Length;
                }
            }

            /// <summary>
            /// Deletes all child relationship rows from the parent.
            /// </summary>
            public virtual void Clear()
            {
                // Looping over the array from Select is not disturbed by the deletes; only this
                // parent's children are marked deleted, or dropped outright when they were newly
                // added.
                foreach (DataRow row in this.ChildRelationRows)
                {
                    row.Delete();
                }
            }

            #endregion

            public override string ToString()
            {
                ArrayList strings = new ArrayList();
                IEnumerator ie = GetEnumerator();
                while (ie.MoveNext())
                {
                    strings.Add(ie.Current.ToString());
                }
                // Joins each entity's ToString with ", "; an empty collection gives an empty
                // string.
                return String.Join(", ", (string[])strings.ToArray(typeof(string)));
            }

            #region IList Members

            public virtual bool Contains(object obj)
            {
                if (obj is EntityBase)
                {
                    foreach (EntityBase entity in this)
                    {
                        // Compares wrapped rows, not entity objects, because enumeration makes a
                        // new entity for each row.
                        if (entity.EntityRow.Equals(((EntityBase)obj).EntityRow))
                        {
                            return true;
                        }
                    }
                }
                return false;
            }

            #endregion


            /// <summary>
            /// selects the child entities matching the statement within this relationship
            /// </summary>
            /// <param name="selectStatement"></param>
            /// <param name="orderBy"></param>
            /// <returns></returns>
            protected internal EntityBase[] Select(string selectStatement, string orderBy)
            {
                ArrayList al = new ArrayList();
                // The caller's condition is parenthesized and ANDed with the relation filter, so
                // it can only narrow this parent's children: "Qty > 5" becomes "(Qty > 5) AND
                // (OrderID = '7')". An empty condition uses the filter alone, and orderBy goes to
                // DataTable.Select unchanged.
                DataRow[] rows = EntityCollectionTable.Select(selectStatement.Length > 0 ? "(" + selectStatement + ") AND (" + this.Filter + ")" : this.Filter, orderBy, DataViewRowState.CurrentRows);
                foreach (DataRow row in rows)
                {
                    al.Add(Activator.CreateInstance(this.EntityType, row));
                }
                return (EntityBase[])al.ToArray(EntityType);
            }

    }
}
