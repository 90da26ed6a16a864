/*
 * Wraps one row of the TelephoneContact table as a telephone contact, and adds a collection type
 * over that table whose lookups cast the base results to TelephoneContact. Optional columns read
 * as empty strings, or as false for the flags, when they are null. NationalNumber and DataSetID
 * are read with no null check, so the constructor for a new contact fills both in. AddressLabel
 * and ToString use only the national number and leave out the country code, the extension and the
 * mobile and fax flags.
 */
using System;
using System.Data;
using Garrirel.Integration.Common.Xps.DataSetFramework.BO;

namespace Garrirel.Integration.Common.Xps.DomainModel.Contacts
{
	public class TelephoneContact : EntityBase, ITelephoneNumberContact
	{
		/// <summary>
		/// The new row comes from the domain's TelephoneContact table and is not added to it here;
		/// the GUID string makes each new contact's DataSetID distinct.
		/// </summary>
		public TelephoneContact(PracticeDomain practiceDomain) : this(practiceDomain.DomainDataSet.TelephoneContact.NewTelephoneContactRow())
		{
			DataSetID = Guid.NewGuid().ToString();
			// The NationalNumber getter has no null check, so a new row gets an empty number
			// instead of a null column.
			EntityRow.NationalNumber = string.Empty;
		}

        public TelephoneContact(DataRow telephoneNumberRow)
            : base(telephoneNumberRow)
        {
        }

        internal Common.Xps.DataSets.PracticeDataSet.TelephoneContactRow EntityRow
        {
            // Throws InvalidCastException if the wrapped row is not a TelephoneContactRow, for
            // example a row from another table passed to the DataRow constructor.
            get { return (Common.Xps.DataSets.PracticeDataSet.TelephoneContactRow)base.EntityRow; }
            set { base.EntityRow = value; }
        }

        public override bool HasProperties
        {
            get { return true; }
        }

        public string CountryCode
        {
            get { return EntityRow.IsCountryCodeNull() ? string.Empty : EntityRow.CountryCode; }
            set { EntityRow.CountryCode = value; }
        }

        public string NationalNumber
        {
            // Reads the column directly, unlike CountryCode and ExtensionNumber, which turn null
            // into an empty string.
            get { return EntityRow.NationalNumber; }            
            set { EntityRow.NationalNumber = value; }
        }

        public string ExtensionNumber
        {
            get { return EntityRow.IsExtensionNumberNull() ? string.Empty : EntityRow.ExtensionNumber; }
            set { EntityRow.ExtensionNumber = value; }
        }

        public bool IsMobile
        {
            // A null column reads as false, the same as a stored false, and IsFax below works the
            // same way.
            get { return !EntityRow.IsIsMobileNull() && EntityRow.IsMobile; }
            set { EntityRow.IsMobile = value; }
        }

        public bool IsFax
        {
            get { return !EntityRow.IsIsFaxNull() && EntityRow.IsFax; }
            set { EntityRow.IsFax = value; }
        }

        #region IContact Members

        public string AddressLabel
        {
            // Setting the label overwrites only NationalNumber; CountryCode, ExtensionNumber and
            // the flags keep their values.
            get { return this.NationalNumber; }
            set { this.NationalNumber = value; }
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
            get { return DomainEntityType.TelephoneContact ; }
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

	public class TelephoneContactDomainCollection : DomainEntityCollection
	{
        /// <summary>
        /// Builds a new PracticeDataSet and uses its TelephoneContact table, so the collection
        /// shares no rows with an existing domain.
        /// </summary>
        public TelephoneContactDomainCollection() : this(new Common.Xps.DataSets.PracticeDataSet().TelephoneContact) { }
        public TelephoneContactDomainCollection(Common.Xps.DataSets.PracticeDataSet.TelephoneContactDataTable telephoneContactDataTable)
            : base(telephoneContactDataTable)
        {
        }

        public TelephoneContact[] GetDomainEntity(string entityID)
        {
            // This cast, like those in Select and XQuery, works only when the base returns an
            // array whose runtime element type is TelephoneContact; an object[] would throw
            // InvalidCastException.
            return (TelephoneContact[])base.GetDomainEntity(entityID);
        }

        new public TelephoneContact this[string DataSetID]
        {
            get { return (TelephoneContact)base[DataSetID]; }
        }

        public override string DefaultSortOrder
        {
            get
            {
                return "CountryCode, NationalNumber, ExtensionNumber, IsMobile, IsFax";
            }
        }

        public new TelephoneContact[] Select(string whereClause)
        {
            return (TelephoneContact[])base.Select(whereClause);
        }

        public new TelephoneContact[] Select(string whereClause, string orderBy)
        {
            return (TelephoneContact[])base.Select(whereClause, orderBy);
        }

        public new TelephoneContact[] XQuery(string xpath)
        {
            return (TelephoneContact[])base.XQuery(xpath);
        }

        protected override Type EntityType
        {
            get { return typeof(TelephoneContact); }
        }
	}
}
