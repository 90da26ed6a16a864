/*
 * Walks a fixed array of rows and, on every Current read, wraps the row at the current position in
 * a new entity of the given type, so two reads give different objects over the same row.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Data;

namespace Garrirel.Integration.Common.Xps.DataSetFramework.BO
{
    public class EntityEnumerator : IEnumerator
    {
        private int index;
        private Type entityType;
        private DataRow[] currentDataRows;

        public EntityEnumerator(DataRow[] currentDataRows, Type entityType)
        {
            // Starts before the first row, so the first MoveNext lands on index 0.
            index = -1;
            this.currentDataRows = currentDataRows;
            this.entityType = entityType;
        }

        #region IEnumerator Members

        public void Reset()
        {
            index = -1;
        }

        public object Current
        {
            get
            {
                return Activator.CreateInstance(entityType, currentDataRows[index]);
            }
        }

        public bool MoveNext()
        {
            // With 3 rows, calls return true for indexes 0, 1 and 2 and false after; an empty
            // array gives false at once.
            if (currentDataRows.Length - 1 > index)
            {
                index = index + 1;
                return true;
            }
            else
            {
                return false;
            }
        }

        #endregion
    }
}
