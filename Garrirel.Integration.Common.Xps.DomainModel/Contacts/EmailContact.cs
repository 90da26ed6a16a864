/*
 * Wraps one row of the data set's EmailContact table as a contact whose properties read and write
 * that row's columns, and adds a collection type over the table that casts the base collection's
 * results to EmailContact. A new contact gets a fresh row from the domain's data set and a new
 * GUID string as its DataSetID, while a contact built from an existing row just wraps that row.
 * AddressLabel and ToString both return the Address column unchanged.
 */
using System;
using System.Data;
using Garrirel.Integration.Common.Xps.DataSetFramework.BO;

namespace Garrirel.Integration.Common.Xps.DomainModel.Contacts
{
	public class EmailContact : EntityBase, IEmailContact
	{
		/// <summary>
		/// The typed new-row call only creates the row from the domain's EmailContact table;
		/// nothing here adds it to the table.
		/// </summary>
		public EmailContact(PracticeDomain practiceDomain) : this(practiceDomain.DomainDataSet.EmailContact.NewEmailContactRow())
		{
			DataSetID = Guid.NewGuid().ToString();
			// The Address getter reads the column with no null check, so a new row gets an empty
			// address instead of a null column.
			EntityRow.Address = string.Empty;
		}

        public EmailContact(DataRow emailContactRow)
            : base(emailContactRow)
        {
        }

        internal Common.Xps.DataSets.PracticeDataSet.EmailContactRow EntityRow
        {
            // Throws InvalidCastException if the wrapped row is not an EmailContactRow, for
            // example a row from another table passed to the DataRow constructor.
            get { return (Common.Xps.DataSets.PracticeDataSet.EmailContactRow)base.EntityRow; }
            set { base.EntityRow = value; }
        }

        public override bool HasProperties
        {
            get { return true; }
        }

        public string Address
        {
            get { return EntityRow.Address; }
            set{ EntityRow.Address = value; }
        }

        public string AddressLabel
        {
            get { return this.Address; }
            set { this.Address = value; }
        }

        public override string ToString()
        {
            return this.AddressLabel;
        }

        #region IDomainEntity Members

        public DateTime DateModified
        {
            get { 
                // A null column reads as DateTime.MinValue instead of throwing, just as a null
                // EntityID reads as an empty string below.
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
            get { return DomainEntityType.EmailContact; }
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

	public class EmailContactDomainCollection : DomainEntityCollection
	{
        /// <summary>
        /// Builds a new PracticeDataSet and works over its EmailContact table, so this collection
        /// shares no rows with an existing domain.
        /// </summary>
        public EmailContactDomainCollection() : this(new Common.Xps.DataSets.PracticeDataSet().EmailContact){}
		public EmailContactDomainCollection(Common.Xps.DataSets.PracticeDataSet.EmailContactDataTable emailContactDataTable)
            : base(emailContactDataTable)
		{
		}

        public EmailContact[] GetDomainEntity(string entityID)
        {
            // This cast, like those in Select and XQuery, works only when the base returns an
            // array whose runtime element type is EmailContact; an object[] holding the same
            // entities would throw InvalidCastException.
            return (EmailContact[])base.GetDomainEntity(entityID);
        }

        new public EmailContact this[string DataSetID]
        {
            get { return (EmailContact)base[DataSetID]; }
        }

        public override string DefaultSortOrder
        {
            get
            {
                return "Address";
            }
        }

        public new EmailContact[] Select(string whereClause)
        {
            return (EmailContact[])base.Select(whereClause);
        }

        public new EmailContact[] Select(string whereClause, string orderBy)
        {
            return (EmailContact[])base.Select(whereClause, orderBy);
        }

        public new EmailContact[] XQuery(string xpath)
        {
            return (EmailContact[])base.XQuery(xpath);
        }

        protected override Type EntityType
        {
            get { return typeof(EmailContact); }
        }
	}
}
