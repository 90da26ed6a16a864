using System;
using System.Data;
using Garrirel.Integration.Common.Xps.DataSetFramework.BO;
using Garrirel.Integration.Common.Xps.DomainModel.Contacts;
using Garrirel.Integration.Common.Xps.DomainModel.Activity;
using Garrirel.Integration.Common.Xps.DomainModel.Activity.UnincorporatedBody;
using Garrirel.Integration.Common.Xps.DomainModel.Tax;
using Garrirel.Integration.Common.Xps.DomainModel.Activity.BodyCorporate.Company.FinancialInstitution;
using Garrirel.Integration.Common.Xps.DataSets;

namespace Garrirel.Integration.Common.Xps.DomainModel.Activity.UnincorporatedBody.Partnership
{
	/// <summary>
	/// Partnership entity
	/// </summary>
	/// 	
	public class Partnership : EntityBase, IPartnership
	{
		#region Constructors
		/// <summary>
		/// Initializes a new instance of the <see cref="Partnership"/> class.
		/// </summary>
		/// <param name="practiceDomain">The practice domain.</param>
		public Partnership(PracticeDomain practiceDomain) : this(practiceDomain.DomainDataSet.UnincorporatedPartnership.NewUnincorporatedPartnershipRow())
		{
			// A new partnership gets a fresh GUID string as its DataSetID. The row-based
			// constructor keeps the id already on the row. Other entities refer to this one by
			// DataSetID, as SoleTrade.Proprietor does.
			this.DataSetID = System.Guid.NewGuid().ToString();
		}
		
		/// <summary>
		/// Initializes a new instance of the <see cref="Partnership"/> class.
		/// </summary>
		/// <param name="partnershipRow">The partnership row.</param>
		public Partnership(PracticeDataSet.UnincorporatedPartnershipRow partnershipRow) : base(partnershipRow)
		{
		}
		#endregion
		
		#region Private methods
		internal new PracticeDataSet.UnincorporatedPartnershipRow EntityRow
		{
			get
			{
				// The cast requires the base row to be an UnincorporatedPartnershipRow. The setter
				// accepts only that type, so the getter's cast holds for rows assigned through it.
				return (PracticeDataSet.UnincorporatedPartnershipRow)(base.EntityRow);
			}
			set
			{
				base.EntityRow = value;
			}
		}
		#endregion
		#region Overrides
		/// <summary>
		/// Determines whether this entity has any properties.
		/// </summary>
		/// <returns>
		/// 	<c>true</c> if this instance has properties; otherwise, <c>false</c>.
		/// </returns>
		/// Override of EntityBase
		public override bool HasProperties
		{
			get
			{
				// Always true, whatever the row holds.
				return true;
			}
		}
		#endregion
		
        #region Child Collections
        /// <summary>
        /// Gets the partners.
        /// </summary>
        /// <value>The partners.</value>
		public IGeneralPartnerPartnershipCollection Partners
		{
			get
			{
				// A new collection is built on every access. It finds this partnership's partners
				// through the named dataset relation, so the string must match the relation name
				// in PracticeDataSet exactly.
				return new GeneralPartnerPartnershipChildCollection(this, "UnincorporatedPartnership_GeneralPartner");
			}
		}
		#endregion
		
		#region Properties
		/// <summary>
		/// Gets or sets the charity number.
		/// </summary>
		/// <value>The charity number.</value>
		public int CharityNumber
        {
            get 
            {
				// A null column reads as 0. The same pattern applies to every value-type property
				// below (0, false or default DateTime), so a stored zero and a missing value look
				// the same to callers.
				if (!EntityRow.IsCharityNumberNull())
				{
					return EntityRow.CharityNumber;
				}
				else
				{
					return default(Int32);
				}
			}
			set
			{
				EntityRow.CharityNumber = value;
			}
		}
		
		/// <summary>
		/// Gets or sets the VAT number.
		/// </summary>
		/// <value>The VAT number.</value>
		public int VATNumber
        {
            get 
            {
				if (!EntityRow.IsVATNumberNull())
				{
					return EntityRow.VATNumber;
				}
				else
				{
					return default(Int32);
				}
			}
			set
			{
				EntityRow.VATNumber = value;
			}
		}
		
		/// <summary>
		/// Gets or sets the name of the Unincorporated body.
		/// </summary>
		/// <value>The name of the Unincorporated body.</value>
		public string ActivityName
        {
            get 
            {
				// A null name reads as an empty string, as with the other string properties here,
				// so callers cannot tell null from "".
				if (!EntityRow.IsActivityNameNull())
				{
					return EntityRow.ActivityName;
				}
				else
				{
					return String.Empty;
				}
			}
			set
			{
				EntityRow.ActivityName = value;
			}
		}
		
		/// <summary>
		/// Gets a collection of contacts.
		/// </summary>
		/// <value>The contacts.</value>
		public IActivityActivityContactCollection Contacts
		{
			get
			{
				return new ActivityActivityContactCollection(this);
			}
		}

		/// <summary>
		/// Gets or sets the DUNS number.
		/// </summary>
		/// <value>The DUNS number.</value>
		public int DUNSNumber
        {
            get 
            {
				if (!EntityRow.IsDUNSNumberNull())
				{
					return EntityRow.DUNSNumber;
				}
				else
				{
					return default(Int32);
				}
			}
			set
			{
				EntityRow.DUNSNumber = value;
			}
		}
		
		/// <summary>
		/// Gets or sets the principal activity.
		/// </summary>
		/// <value>The principal activity.</value>
		public string PrincipalActivity
        {
            get 
            {
				if (!EntityRow.IsPrincipalActivityNull())
				{
					return EntityRow.PrincipalActivity;
				}
				else
				{
					return String.Empty;
				}
			}
			set
			{
				EntityRow.PrincipalActivity = value;
			}
		}
		
		/// <summary>
		/// Gets a collection of advisors.
		/// </summary>
		/// <value>The advisors.</value>
		public IActivityAdvisorCollection Advisors
		{
			get
			{
				return new ActivityAdvisorCollection(this);
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether this instance is charity.
		/// </summary>
		/// <value>
		/// 	<c>true</c> if this instance is charity; otherwise, <c>false</c>.
		/// </value>
		public bool IsCharity
        {
            get 
            {
				if (!EntityRow.IsIsCharityNull())
				{
					return EntityRow.IsCharity;
				}
				else
				{
					return default(Boolean);
				}
			}
			set
			{
				EntityRow.IsCharity = value;
			}
		}
		
		/// <summary>
		/// Gets a collection of trades.
		/// </summary>
		/// <value>The trades.</value>
		public IActivityTradeCollection Trades
		{
			get
			{
                // The Trade table of this row's own dataset is passed in explicitly.
                // SoleTrade.Trades uses the one-argument constructor instead.
                return new ActivityTradeCollection(this, ((PracticeDataSet)(EntityRow.Table.DataSet)).Trade);
			}
		}

		/// <summary>
		/// Gets a collection of branches.
		/// </summary>
		/// <value>The branches.</value>
		public IActivityBranchCollection Branches
		{
			get
			{
				return new ActivityBranchCollection(this);
			}
		}

		/// <summary>
		/// Gets a collection of parent undertakings.
		/// </summary>
		/// <value>The parent undertakings.</value>
		public IActivityActivityParentUndertakingCollection ParentUndertakings
		{
			get
			{
				return new ActivityActivityParentUndertakingCollection(this);
			}
		}

		/// <summary>
		/// Gets a collection of bank accounts.
		/// </summary>
		/// <value>The bank accounts.</value>
		public IBankAccountCollection BankAccounts
		{
			get
			{
				// The relation name must match PracticeDataSet exactly.
				return new BankAccountChildCollection(this, "UnincorporatedPartnership_BankAccount");
			}
		}

		/// <summary>
		/// Gets or sets the number of employees.
		/// </summary>
		/// <value>The number of employees.</value>
		public int NumberOfEmployees
        {
            get 
            {
				if (!EntityRow.IsNumberOfEmployeesNull())
				{
					return EntityRow.NumberOfEmployees;
				}
				else
				{
					return default(Int32);
				}
			}
			set
			{
				EntityRow.NumberOfEmployees = value;
			}
		}
		
		/// <summary>
		/// Gets the date the body was last modified.
		/// </summary>
		/// <value>The date modified.</value>
		public System.DateTime DateModified
        {
            get 
            {
				if (!EntityRow.IsDateModifiedNull())
				{
					return EntityRow.DateModified;
				}
				else
				{
					return default(DateTime);
				}
			}
			set
			{
				EntityRow.DateModified = value;
			}
		}
		
		/// <summary>
		/// Gets or sets the ID of the body as it appears in XPS.
		/// </summary>
		/// <value>The ID of the body as it appears in XPS.</value>
		public string EntityID
        {
            get 
            {
				if (!EntityRow.IsEntityIDNull())
				{
					return EntityRow.EntityID;
				}
				else
				{
					return String.Empty;
				}
			}
			set
			{
				EntityRow.EntityID = value;
			}
		}
		
		#region DomainEntityType
		
		/// <summary>
		/// Gets the type of the domain entity.
		/// </summary>
		/// <value>The type of the domain entity.</value>
		public DomainEntityType DomainEntityType
		{
			get
			{
				return DomainEntityType.Partnership;
			}
		}
		#endregion

		/// <summary>
		/// Gets or sets the client code.
		/// </summary>
		/// <value>The client code.</value>
		public string ClientCode
        {
            get 
            {
				if (!EntityRow.IsClientCodeNull())
				{
					return EntityRow.ClientCode;
				}
				else
				{
					return String.Empty;
				}
			}
			set
			{
				EntityRow.ClientCode = value;
			}
		}
		
		/// <summary>
		/// Gets or sets a value indicating whether this instance is client.
		/// </summary>
		/// <value>
		/// 	<c>true</c> if this instance is client; otherwise, <c>false</c>.
		/// </value>
		public bool IsClient
        {
            get 
            {
				if (!EntityRow.IsIsClientNull())
				{
					return EntityRow.IsClient;
				}
				else
				{
					return default(Boolean);
				}
			}
			set
			{
				EntityRow.IsClient = value;
			}
		}
		
		/// <summary>
		/// Gets or sets the drawer ID.
		/// </summary>
		/// <value>The drawer ID.</value>
		public string DrawerID
        {
            get 
            {
				if (!EntityRow.IsDrawerIDNull())
				{
					return EntityRow.DrawerID;
				}
				else
				{
					return String.Empty;
				}
			}
			set
			{
				EntityRow.DrawerID = value;
			}
		}
		
		/// <summary>
		/// Gets or sets the contact folder.
		/// </summary>
		/// <value>The contact folder.</value>
		public string ContactFolder
        {
            get 
            {
				if (!EntityRow.IsContactFolderNull())
				{
					return EntityRow.ContactFolder;
				}
				else
				{
					return String.Empty;
				}
			}
			set
			{
				EntityRow.ContactFolder = value;
			}
		}

		/// <summary>
		/// Gets or sets the data set ID.
		/// </summary>
		/// <value>The data set ID.</value>
		public string  DataSetID
        {
            get 
            {
				// Unlike the other string properties, this has no empty-string fallback. The
				// PracticeDomain constructor always assigns a GUID here.
				return EntityRow.DataSetID;
			}
			set
			{
				EntityRow.DataSetID = value;
			}
		}

		/// <summary>
		/// Gets or sets the unique tax reference.
		/// </summary>
		/// <value>The unique tax reference.</value>
		public string UniqueTaxReference
        {
            get 
            {
				if (!EntityRow.IsUniqueTaxReferenceNull())
				{
					return EntityRow.UniqueTaxReference;
				}
				else
				{
					return String.Empty;
				}
			}
			set
			{
				EntityRow.UniqueTaxReference = value;
			}
		}

		/// <summary>
		/// Gets or sets the date and time this entity is valid until.
		/// Default is DateTime.MaxValue
		/// </summary>
		/// <value>The end date.</value>
        public System.DateTime EndDate
        {
            get 
            {
				// A stored end date takes precedence. Otherwise the latest trade end date is used,
				// and with no trades the result is DateTime.MaxValue, an open end. For example,
				// trades ending on day 10 and day 40 give day 40.
				if (!EntityRow.IsEndDateNull())
				{
					return EntityRow.EndDate;
				}
                else
                {
                    System.DateTime retVal;
                    // This first enumerator only tests for at least one trade. Trades builds a new
                    // collection on each call, so a second one is fetched for the walk below.
                    if (Trades.GetEnumerator().MoveNext())
                    {
                        System.Collections.IEnumerator ie = Trades.GetEnumerator();
                        ie.MoveNext();
                        // Every item must be a Trade, or this cast throws InvalidCastException.
                        retVal = ((Trade)ie.Current).EndDate;
                        while (ie.MoveNext())
                        {
                            // Keeps the greater date. On a tie the earlier trade's value stays,
                            // which is the same date.
                            retVal = ((Trade)ie.Current).EndDate > retVal ? ((Trade)ie.Current).EndDate : retVal;
                        }
                    }
                    else
                    {
                        retVal = DateTime.MaxValue;
                    }
                    return retVal;
                
                }

			}
			set
			{
				EntityRow.EndDate = value;
			}
		}

		/// <summary>
		/// Gets or sets the date and time this entity exists from.
		/// Default is DateTime.MinValue
		/// </summary>
		/// <value>The start date.</value>
        public System.DateTime StartDate
        {
            get 
            {
				if (!EntityRow.IsStartDateNull())
				{
					return EntityRow.StartDate;
				}
                else
                {
                    System.DateTime retVal;
                    // A stored start date takes precedence. Otherwise the earliest trade start
                    // date is used, and with no trades the result is DateTime.MinValue. For
                    // example, trades starting on day 10 and day 40 give day 10.
                    if (Trades.GetEnumerator().MoveNext())
                    {
                        System.Collections.IEnumerator ie = Trades.GetEnumerator();
                        ie.MoveNext();
                        retVal = ((Trade)ie.Current).StartDate;
                        while (ie.MoveNext())
                        {
                            // Keeps the smaller date, the reverse of the comparison in EndDate.
                            retVal = ((Trade)ie.Current).StartDate < retVal ? ((Trade)ie.Current).StartDate : retVal;
                        }
                    }
                    else
                    {
                        retVal = DateTime.MinValue;
                    }
                    return retVal;
                
                }
			}
			set
			{
				EntityRow.StartDate = value;
			}
		}
		
		#endregion
		
		#region IContactableEntity Members
		
		/// <summary>
		/// Returns the same kind of collection as the public Contacts property, typed as the
		/// IEntityContactCollection that IContactableEntity requires.
		/// </summary>
		Garrirel.Integration.Common.Xps.DomainModel.Contacts.IEntityContactCollection Garrirel.Integration.Common.Xps.DomainModel.Contacts.IContactableEntity.Contacts
		{
			get
			{
				return new Garrirel.Integration.Common.Xps.DomainModel.Activity.ActivityActivityContactCollection(this);
			}
		}
		#endregion
		
		#region IOwner Members
		
		/// <summary>
		/// Gets a childcollection of partnerships that contain the partnership.
		/// </summary>
		/// <value>The partnerships.</value>
		public Garrirel.Integration.Common.Xps.DomainModel.Activity.UnincorporatedBody.Partnership.IGeneralPartnerOwnerCollection Partnerships
		{
			get
			{
				// These are the partnerships in which this partnership is itself a partner. The
				// relation name differs from the one used by Partners above, which lists this
				// partnership's own partners.
				return new Garrirel.Integration.Common.Xps.DomainModel.Activity.UnincorporatedBody.Partnership.GeneralPartnerOwnerChildCollection(this, "UnincorporatedPartnershipIsPartner_GeneralPartner");
			}
		}
		#endregion
		#region object overrides
		/// <summary>
		/// Returns a <see cref="T:System.String"/> that represents the current <see cref="T:System.Object"/>.
		/// </summary>
		/// <returns>
		/// A <see cref="T:System.String"/> that represents the current <see cref="T:System.Object"/>.
		/// </returns>
		public override string ToString()
		{
			// Empty when no name is stored, because ActivityName maps null to "".
			return ActivityName;
		}
		#endregion
		
		#region Interface implementation
		#region IExtendedProperties
		/// <summary>
		/// These explicit interface members forward straight to EntityBase.
		/// </summary>
		T Garrirel.Integration.Common.Xps.DomainModel.IExtendedProperties.GetProperty<T>(string key)
		{
			return base.GetProperty<T>(key);
		}
		
		void Garrirel.Integration.Common.Xps.DomainModel.IExtendedProperties.SetProperty<T>(string key, T value)
		{
			base.SetProperty<T>(key, value);
		}
		
		bool Garrirel.Integration.Common.Xps.DomainModel.IExtendedProperties.HasProperty<T>(string key)
		{
			return base.HasProperty<T>(key);
		}
		#endregion
        #endregion
	}
}
