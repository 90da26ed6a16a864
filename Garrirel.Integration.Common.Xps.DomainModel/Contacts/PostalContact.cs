/*
 * Wraps one row of the PostalContact table as a postal contact whose address lines are held in
 * child AddressLine rows linked to it, and adds a collection type over that table. Town, County,
 * Country and PostCode read as empty strings when their columns are null. AddressLabel builds a
 * multi-line label from the lines, town, county, country and post code. Its setter splits a label
 * at commas and line starts and takes the last part as the post code when that part matches
 * postCodeRegex. ToString gives a short one-line summary instead.
 */
using System;
using System.Collections;
using System.Data;
using System.Text;
using System.Text.RegularExpressions;
using Garrirel.Integration.Common.Xps.DataSetFramework.BO;

namespace Garrirel.Integration.Common.Xps.DomainModel.Contacts
{
	public class PostalContact : EntityBase, IPostalContact
	{
		/// <summary>
		/// The new row comes from the domain's PostalContact table and is not added to it here;
		/// unlike the other contact types, no column besides DataSetID is filled in.
		/// </summary>
		public PostalContact(PracticeDomain practiceDomain) : this(practiceDomain.DomainDataSet.PostalContact.NewPostalContactRow())
		{
			DataSetID = Guid.NewGuid().ToString();
		}

        public PostalContact(DataRow postalContactRow)
            : base(postalContactRow)
        {
        }

        internal Common.Xps.DataSets.PracticeDataSet.PostalContactRow EntityRow
        {
            get { return (Common.Xps.DataSets.PracticeDataSet.PostalContactRow)base.EntityRow; }
            set { base.EntityRow = value; }
        }

        public override bool HasProperties
        {
            get { return true; }
        }

        #region IPostalContact Members
        public string[] AddressLines
        {
            get
            {
                ArrayList addressLines = new ArrayList();

                // Each child AddressLine row gives one entry, in the order the relation returns
                // them. A null column becomes an empty string, so the array always has one entry
                // per row.
                foreach (Common.Xps.DataSets.PracticeDataSet.AddressLineRow row in EntityRow.GetAddressLineRows())
                {
                    addressLines.Add(row.IsAddressLine_ColumnNull() ? 
                        string.Empty : row.AddressLine_Column);
                }
                return (string[])addressLines.ToArray(typeof(string));
            }
            set
            {
                // All existing lines are deleted first, so an assignment replaces the list rather
                // than appending to it, and assigning null only deletes.
                Common.Xps.DataSets.PracticeDataSet.AddressLineRow[] addrLineRows = EntityRow.GetAddressLineRows();
                foreach(DataRow row in addrLineRows)
                    row.Delete();          
                
                if (value != null)
                {
                    Common.Xps.DataSets.PracticeDataSet dataSet = 
                        (Common.Xps.DataSets.PracticeDataSet)EntityRow.Table.DataSet;
                    //ensure that it is in the domainDataSet
                    new PracticeDomain(dataSet);
                    // Each line is trimmed and stored as a new AddressLine row in the data set
                    // that holds this contact's row, with this contact's row as its parent.
                    foreach (string line in value)
                    {
                        Common.Xps.DataSets.PracticeDataSet.AddressLineRow addressLineRow =
                            dataSet.AddressLine.NewAddressLineRow();
                        addressLineRow.AddressLine_Column = line.Trim();
                        addressLineRow.PostalContactRow = EntityRow;
                        dataSet.AddressLine.AddAddressLineRow(addressLineRow);
                    }
                }                    
            }
        }

        public string Town
        {
            get { return EntityRow.IsTownNull() ? string.Empty : EntityRow.Town; }
            set { EntityRow.Town = value; }
        }

        public string County
        {
            get { return EntityRow.IsCountyNull() ? string.Empty : EntityRow.County; }
            set { EntityRow.County = value; }
        }

        public string Country
        {
            get { return EntityRow.IsCountryNull() ? string.Empty : EntityRow.Country; }
            set { EntityRow.Country = value; }
        }

        public string PostCode
        {
            get { return EntityRow.IsPostCodeNull() ? string.Empty : EntityRow.PostCode; }
            set { EntityRow.PostCode = value; }
        }

        public string AddressLabelNoPostCode
        {
            get
            {
                StringBuilder addressLabel = new StringBuilder();

                // A line break goes before Town, County or Country only when that part is
                // non-empty and text already comes before it. Empty address lines still leave
                // doubled breaks, and the final call collapses them: the lines "1 High St", "" and
                // "Flat 2" are joined with two breaks before "Flat 2" and come out with one.
                addressLabel.Append(string.Join(Environment.NewLine, this.AddressLines));

                if (this.Town != string.Empty && addressLabel.Length > 0)
                    addressLabel.Append(Environment.NewLine);

                addressLabel.Append(this.Town);

                if (this.County != string.Empty && addressLabel.Length > 0)
                    addressLabel.Append(Environment.NewLine);

                addressLabel.Append(this.County);
                
                if (this.Country != string.Empty && addressLabel.Length > 0)
                    addressLabel.Append(Environment.NewLine);

                addressLabel.Append(this.Country);

                return _RemoveMultipleNewLines(addressLabel.ToString());
            }
        }

        public IPostalContact GetNormalizedPostalContact()
        {
            return GetNormalizedPostalContact((IPostalContact)this);
        }

        /// <summary>
        /// Returns the given instance unchanged; the instance overload passes in this object.
        /// </summary>
        public static IPostalContact GetNormalizedPostalContact(IPostalContact postalContact)        
        {
            return postalContact;
        }

        public string AddressLabel
        {
            get
            {
                StringBuilder label = new StringBuilder();
                // The post code goes on its own line after the rest, or stands alone when the rest
                // is empty. For example, the line "1 High St", Town "Leeds" and PostCode "AB1 2CD"
                // give three lines ending in "AB1 2CD".
                label.Append(this.AddressLabelNoPostCode);

                if (this.PostCode != string.Empty && label.Length > 0)
                    label.Append(Environment.NewLine);

                label.Append(this.PostCode);

                return label.ToString();
            }
            set
            {
                if (value != null)
                {
                    // Split matches at the very start of the text, so the first part is always an
                    // empty string, and each range below skips it by starting at index 1. For "1
                    // High St, Leeds, AB1 2CD" the parts are an empty string, "1 High St", "
                    // Leeds" and " AB1 2CD"; line breaks stay on the end of the part before them
                    // and are trimmed away later.
                    ArrayList addressLines = new ArrayList(multiLineRegex.Split(value));
                    if (addressLines.Count > 1)
                    {
                        string postCode = ((string)addressLines[addressLines.Count - 1]).Trim();

                        // The pattern is anchored, so the whole last part must have the post
                        // code's form; a town such as "Canterbury" stays an address line. A lone
                        // "ABC" becomes the post code and leaves no address lines.
                        if (postCodeRegex.IsMatch(postCode))
                        {
                            // Taking the post code off leaves the parts between the leading empty
                            // part and the last one, so the example above gives the lines "1 High
                            // St" and "Leeds" and the PostCode "AB1 2CD". Neither branch assigns
                            // Town, County or Country.
                            this.AddressLines = (string[])addressLines.GetRange(1, addressLines.Count - 2).ToArray(typeof(string));
                            this.PostCode = postCode;
                        }
                        else
                        {
                            // When no post code is found, every part after the leading empty one
                            // becomes an address line, and PostCode keeps its earlier value.
                            this.AddressLines = (string[])addressLines.GetRange(1, addressLines.Count - 1).ToArray(typeof(string));
                        }
                    }
                }
                else
                {
                    // A null label assigns null to PostCode, Country and County and removes every
                    // address-line row.
                    this.PostCode = null;
                    this.Country = null;
                    this.County = null;
                    this.AddressLines = null;
                }
            }
        }

        public static string _RemoveMultipleNewLines(string line)
        {
            // Replaces each run of consecutive CR LF pairs with one Environment.NewLine; a lone LF
            // does not match the pattern.
            return System.Text.RegularExpressions.Regex.Replace(line, @"(\r\n)+", Environment.NewLine);
        }

        public override string ToString()
        {
            // Uses the first non-empty address line, or failing that Town, then County, then
            // Country, followed by "... " and the post code when both are present. The lines ""
            // and "2 Mill Rd" with PostCode "AB1 2CD" give "2 Mill Rd... AB1 2CD", and a contact
            // with only a post code gives just "AB1 2CD".
            StringBuilder description = new StringBuilder();

            //One address line
            foreach (string addressLine in this.AddressLines)
            {
                if (addressLine != string.Empty)
                {
                    description.Append(addressLine);
                    break;
                }
            }

            if (this.Town != string.Empty && description.Length == 0)
                description.Append(this.Town);

            if (this.County != string.Empty && description.Length == 0)
                description.Append(this.County);

            if (this.Country != string.Empty && description.Length == 0)
                description.Append(this.Country);

            if (this.PostCode != string.Empty && description.Length > 0)
                description.Append("... ");

            description.Append(this.PostCode);

            return description.ToString();
        }

        /// <summary>
        /// Matches the start of every line, because of Multiline, and every comma, so Split cuts at
        /// each line start and drops each comma.
        /// </summary>
        static Regex multiLineRegex = new Regex("^|,", RegexOptions.Compiled | RegexOptions.Multiline);
        /// <summary>
        /// Case-sensitive: the part must be upper-case letters or digits, then optional whitespace,
        /// an optional digit and optional upper-case letters. "AB1 2CD" matches as "AB1", "2" and
        /// "CD", and so does an all-capitals word such as "LEEDS", but "12 HIGH ST" does not.
        /// </summary>
        static Regex postCodeRegex = new Regex(@"^(?<primary>[A-Z0-9]+)\s*(?<subsection>\d?)(?<subdigits>[A-Z]*)$", RegexOptions.Compiled);

        #endregion
        
        #region IDomainEntity Members

        public DateTime DateModified
        {
            get
            {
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
            get { return DomainEntityType.PostalContact; }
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

    public class PostalContactDomainCollection : DomainEntityCollection
    {
        /// <summary>
        /// Builds a new PracticeDataSet and uses its PostalContact table, separate from any
        /// domain's data set.
        /// </summary>
        public PostalContactDomainCollection() : this(new Common.Xps.DataSets.PracticeDataSet().PostalContact) { }
        public PostalContactDomainCollection(Common.Xps.DataSets.PracticeDataSet.PostalContactDataTable postalContactDataTable)
            : base(postalContactDataTable)
        {
        }

        public PostalContact[] GetDomainEntity(string entityID)
        {
            // This cast, like those in Select and XQuery, works only when the base returns an
            // array whose runtime element type is PostalContact.
            return (PostalContact[])base.GetDomainEntity(entityID);
        }

        new public PostalContact this[string DataSetID]
        {
            get { return (PostalContact)base[DataSetID]; }
        }

        public override string DefaultSortOrder
        {
            get
            {
                return "PostCode, Country, County, Town";
            }
        }

        public new PostalContact[] Select(string whereClause)
        {
            return (PostalContact[])base.Select(whereClause);
        }

        public new PostalContact[] Select(string whereClause, string orderBy)
        {
            return (PostalContact[])base.Select(whereClause, orderBy);
        }

        public new PostalContact[] XQuery(string xpath)
        {
            return (PostalContact[])base.XQuery(xpath);
        }

        protected override Type EntityType
        {
            get { return typeof(PostalContact); }
        }
    }
}
