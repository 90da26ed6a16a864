/*
 * Wraps one DataRow as an entity and keeps loose, string-valued properties for it in the owning
 * table's ExtendedProperties, keyed by the row's DataSetID value plus a property name. SetProperty
 * writes a value's ToString text, HasProperty checks that the key exists and that its text parses
 * as the wanted type, and GetProperty converts the text back. Equality and hashing follow the
 * wrapped row, so separate entity objects over one row count as equal.
 */
using System;
using System.Data;
using System.Reflection;
using System.ComponentModel;

namespace Garrirel.Integration.Common.Xps.DataSetFramework.BO
{
    public abstract class EntityBase
    {
        private DataRow entityRow;

        public EntityBase(DataRow entityRow)
        {
            this.entityRow = entityRow;
        }

        public DataRow EntityRow
        {
            get
            {
                return entityRow;
            }

            set
            {
                entityRow = value;
            }
        }

        /// <summary>
        /// Two entities are equal when they wrap the same row; if either has no row, only the very
        /// same object is equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            if(obj is EntityBase)
            {
                if(this.EntityRow == null || ((EntityBase)obj).EntityRow == null)
                {
                    return base.Equals(obj);
                }
                return this.EntityRow.Equals(((EntityBase)obj).EntityRow);
            }
            return false;
        }

        public override int GetHashCode()
        {
            // Without a row, Equals falls back to reference equality, and so does the hash.
            return EntityRow == null ? base.GetHashCode() : EntityRow.GetHashCode();
        }

        /// <summary>
        /// Throws if the row has no DataSetID column; the value's text is the prefix of every
        /// property key, so all of a row's properties share one prefix within the table.
        /// </summary>
        protected string _GetUniqueID()
        {
            return EntityRow["DataSetID"].ToString();
        }

        public virtual bool HasProperties
        {
            get { return false; }
        }

        /// <summary>
        /// Example: with DataSetID 42 and key "Color", the entry read is "42:Color". DateTime text
        /// goes through DateTime.Parse; every other type goes through its TypeConverter from the
        /// stored text.
        /// </summary>
        public T GetProperty<T>(string key) 
        {
            string uID = this._GetUniqueID();
            object obj = this.EntityRow.Table.ExtendedProperties[uID + ":" + key];
            if (typeof(T) == typeof(DateTime) && obj is string)
            {
                return (T)(object)DateTime.Parse(obj as string);
            }
            TypeConverter tc = TypeDescriptor.GetConverter(typeof(T));
            return (T)tc.ConvertFromString(obj.ToString());
        }

        public void SetProperty<T>(string key, T value)
        {
            string uID = this._GetUniqueID();
            // Stored as text, so GetProperty has to parse it back; writing an existing key
            // overwrites it.
            this.EntityRow.Table.ExtendedProperties[uID + ":" + key] = value.ToString();
        }

        /// <summary>
        /// Prefers a static TryParse(string, out T) found by reflection, such as the one int has;
        /// the parsed value lands in parms and is discarded. Types without one are tried with their
        /// TypeConverter, and any exception it throws counts as not parsable.
        /// </summary>
        public bool CanParse<T>(string input)
        {
            Type t = typeof(T);
            if (t.GetMethod("TryParse", new Type[] { typeof(string), t.MakeByRefType() }) != null)
            {
                object[] parms = { input, default(T) };
                return (bool)t.GetMethod("TryParse", new Type[] { typeof(string), t.MakeByRefType() }).Invoke(null, parms);
            }
            else
            {
                TypeConverter tc = TypeDescriptor.GetConverter(typeof(T));
                try
                {
                    tc.ConvertFromString(input);
                    return true;
                }
                catch (Exception)
                {
                    return false;
                }
            }
        }

        public bool HasProperty<T>(string key) 
        {
            string uID = this._GetUniqueID(); 
            // A missing key gives false instead of reaching the lookup and conversion that
            // GetProperty does.
            if(!this.EntityRow.Table.ExtendedProperties.ContainsKey(uID + ":" + key)) 
            {
                return false;
            }
            object obj = this.EntityRow.Table.ExtendedProperties[uID + ":" + key];
            if (typeof(T) == typeof(DateTime) && obj is string)
            {

                DateTime dt;
                return DateTime.TryParse(obj as string, out dt); 
            }
            else
            {
                return CanParse<T>(obj.ToString());
            }
        }
    }
}
