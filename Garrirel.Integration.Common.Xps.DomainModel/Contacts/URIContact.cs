/*
 * Wraps one row of the URIContact table as a contact whose Address, DateModified, EntityID and
 * DataSetID map to that row's columns, and adds a collection type over the table that casts base
 * results to URIContact. A new contact gets a fresh row from the domain's data set, a new GUID
 * string as its DataSetID and an empty address. AddressLabel and ToString both return the Address
 * column unchanged.
 */
using System;
using System.Data;
using Garrirel.Integration.Common.Xps.DataSetFramework.BO;

namespace Garrirel.Integration.Common.Xps.DomainModel.Contacts
{
	public class URIContact : EntityBase, IURIContact
	{
		/// <summary>
		/// The typed new-row call only creates the row from the domain's URIContact table; nothing
		/// here adds it to the table.
		/// </summary>
		public URIContact(PracticeDomain practiceDomain) : this(practiceDomain.DomainDataSet.URIContact.NewURIContactRow())
		{
			DataSetID = Guid.NewGuid().ToString();
			// The Address getter has no null check, so a new row gets an empty address instead of
			// a null column.
			EntityRow.Address = string.Empty;
		}

        public URIContact(DataRow uriRow)
            : base(uriRow)
        {
        }

        internal Common.Xps.DataSets.PracticeDataSet.URIContactRow EntityRow
        {
            // Throws InvalidCastException if the wrapped row is not a URIContactRow.
            get { return (Common.Xps.DataSets.PracticeDataSet.URIContactRow)base.EntityRow; }
            set { base.EntityRow = value; }
        }

        public override bool HasProperties
        {
            get { return true; }
        }

        public string Address
        {
            get { return EntityRow.Address; }
            set { EntityRow.Address = value; }
        }

        #region IContact Members

        public string AddressLabel
        {
            get { return this.Address; }
            set { this.Address = value; }
        }

        #endregion

        public override string ToString()
        {
            return this.AddressLabel;
        }

        #region IDomainEntity Members

        public DateTime DateModified
        {
            get
            {
                // A null column reads as DateTime.MinValue, and a null EntityID reads as an empty
                // string.
                return EntityRow.IsDateModifiedNull() ? DateTime.MinValue : EntityRow.DateModified;
            }
            set { EntityRow.DateModified = value; }
        }

        public string EntityID
        {
            get { return EntityRow.IsEntityIDNull() ? string.Empty : EntityRow.EntityID; }
            set { EntityRow.EntityID = value; }
        }
        public DomainEntityType DomainEntityType
        {
            get { return DomainEntityType.URIContact; }
        }
        #endregion

        #region IDataSetEntity Members

        public string DataSetID
        {
            get
            {
                return EntityRow.DataSetID;
            }
            set
            {
                EntityRow.DataSetID = value;
            }
        }

        #endregion

		#region IExtendedProperties Members
		
		T IExtendedProperties.GetProperty<T>(string key)
		{
			return GetProperty<T>(key);
		}

		void IExtendedProperties.SetProperty<T>(string key, T val)
		{
			SetProperty<T>(key, val);
		}

		bool IExtendedProperties.HasProperty<T>(string key)
		{
			return HasProperty<T>(key);
		}

		#endregion
	}

    public class URIContactDomainCollection : DomainEntityCollection
    {
        /// <summary>
        /// Builds a new PracticeDataSet and uses its URIContact table, so the collection shares no
        /// rows with an existing domain.
        /// </summary>
        public URIContactDomainCollection() : this(new Common.Xps.DataSets.PracticeDataSet().URIContact) { }
        public URIContactDomainCollection(Common.Xps.DataSets.PracticeDataSet.URIContactDataTable uriContactDataTable)
            : base(uriContactDataTable)
        {
        }

        public URIContact[] GetDomainEntity(string entityID)
        {
            // This cast, like those in Select and XQuery, works only when the base returns an
            // array whose runtime element type is URIContact; an object[] holding the same
            // entities would throw InvalidCastException.
            return (URIContact[])base.GetDomainEntity(entityID);
        }

        new public URIContact this[string DataSetID]
        {
            get { return (URIContact)base[DataSetID]; }
        }

        public override string DefaultSortOrder
        {
            get
            {
                return "Address";
            }
        }

        public new URIContact[] Select(string whereClause)
        {
            return (URIContact[])base.Select(whereClause);
        }

        public new URIContact[] Select(string whereClause, string orderBy)
        {
            return (URIContact[])base.Select(whereClause, orderBy);
        }

        public new URIContact[] XQuery(string xpath)
        {
            return (URIContact[])base.XQuery(xpath);
        }

        protected override Type EntityType
        {
            get { return typeof(URIContact); }
        }
    }
}
