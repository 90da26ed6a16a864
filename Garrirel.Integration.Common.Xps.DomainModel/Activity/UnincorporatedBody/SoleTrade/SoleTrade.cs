using System;
using Garrirel.Integration.Common.Xps.DataSetFramework.BO;
using Garrirel.Integration.Common.Xps.DomainModel.Contacts;
using Garrirel.Integration.Common.Xps.DomainModel.Activity;
using Garrirel.Integration.Common.Xps.DomainModel.Activity.UnincorporatedBody;
using Garrirel.Integration.Common.Xps.DomainModel.Activity.UnincorporatedBody.Trust;
using Garrirel.Integration.Common.Xps.DomainModel.Activity.UnincorporatedBody.Estate;
using Garrirel.Integration.Common.Xps.DomainModel.People;
using Garrirel.Integration.Common.Xps.DomainModel.Activity.BodyCorporate.Company.FinancialInstitution;
using Garrirel.Integration.Common.Xps.DataSets;

namespace Garrirel.Integration.Common.Xps.DomainModel.Activity.UnincorporatedBody.SoleTrade
{
	/// <summary>
	/// Sole Trade entity
	/// </summary>
	/// 	
	public class SoleTrade : EntityBase, ISoleTrade
	{
		#region Constructors
		/// <summary>
		/// Initializes a new instance of the <see cref="SoleTrade"/> class.
		/// </summary>
		/// <param name="practiceDomain">The practice domain.</param>
		public SoleTrade(PracticeDomain practiceDomain) : this(practiceDomain.DomainDataSet.SoleTrade.NewSoleTradeRow())
		{
			// A new sole trade gets a fresh GUID string as its DataSetID. The row-based
			// constructor keeps the id already on the row.
			this.DataSetID = System.Guid.NewGuid().ToString();
		}
		
		/// <summary>
		/// Initializes a new instance of the <see cref="SoleTrade"/> class.
		/// </summary>
		/// <param name="soleTradeRow">The sole trade row.</param>
		public SoleTrade(PracticeDataSet.SoleTradeRow soleTradeRow) : base(soleTradeRow)
		{
		}
		#endregion
		
		#region Private methods
		internal new PracticeDataSet.SoleTradeRow EntityRow
		{
			get
			{
				// The cast requires the base row to be a SoleTradeRow. The setter accepts only
				// that type.
				return (PracticeDataSet.SoleTradeRow)(base.EntityRow);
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
		
		#region Properties
		
		/// <summary>
		/// Gets or sets the proprietor.
		/// </summary>
		/// <value>The proprietor.</value>
		public Garrirel.Integration.Common.Xps.DomainModel.People.IPerson Proprietor
		{
			get
			{
				// Null when no proprietor id is stored.
				if (EntityRow.IsProprietorNull())
				{
					return null;
				}
				
				// Also null when the stored id does not resolve to a person row, for example when
				// it refers to a trust or estate. Only ProprietorAllTypes returns those.
				if (EntityRow.PersonRow != null)
				{
					return new Garrirel.Integration.Common.Xps.DomainModel.People.Person(EntityRow.PersonRow);
				}
				
				return null;
			}
			set
			{
				if ((value != null))
				{
					// Only the DataSetID is stored. Proprietor and ProprietorAllTypes share this
					// one column, so setting either replaces the other's value.
					EntityRow.Proprietor = value.DataSetID;
				}
				else
				{
					EntityRow.SetProprietorNull();
				}
			}
		}
		
/// <summary>
/// Gets or sets the executor owner.  This property can contain any type of owner except an individual member of a Trust or Estate.
/// </summary>
/// <value>The executor owner.</value>
		public Garrirel.Integration.Common.Xps.DomainModel.IOwner ProprietorAllTypes
		{
			get
			{
				// Null when no proprietor id is stored. Otherwise the row types are tried in
				// order, person then trust then estate, and the first match wins.
				if (EntityRow.IsProprietorNull())
				{
					return null;
				}
				
				if (EntityRow.PersonRow != null)
				{
					return new Garrirel.Integration.Common.Xps.DomainModel.People.Person(EntityRow.PersonRow);
				}
				
				if (EntityRow.TrustRow != null)
				{
					return new Garrirel.Integration.Common.Xps.DomainModel.Activity.UnincorporatedBody.Trust.Trust(EntityRow.TrustRow);
				}
				
				if (EntityRow.EstateRow != null)
				{
					return new Garrirel.Integration.Common.Xps.DomainModel.Activity.UnincorporatedBody.Estate.Estate(EntityRow.EstateRow);
				}
				
				// Unlike Proprietor, an id with no matching person, trust or estate row throws
				// instead of returning null.
				throw new System.ArgumentException("Unknown Executor Owner type, DataSetID: " + EntityRow.Proprietor);
			}
			set
			{
				if ((value != null))
				{
					// Any IOwner's DataSetID is accepted here. If it is not a person, trust or
					// estate, the getter will later throw.
					EntityRow.Proprietor = value.DataSetID;
				}
				else
				{
					EntityRow.SetProprietorNull();
				}
			}
		}
		
		/// <summary>
		/// Gets or sets the charity number.
		/// </summary>
		/// <value>The charity number.</value>
		public int CharityNumber
        {
            get 
            {
				// A null column reads as 0, and the other value-type properties here follow the
				// same pattern. A stored zero and a missing value therefore look the same.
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
		/// Gets or sets the name of the Sole Trade.
		/// </summary>
		/// <value>The name of the Sole Trade.</value>
		public string ActivityName
        {
            get 
            {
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
				// Uses the one-argument constructor. Partnership.Trades passes its dataset's Trade
				// table explicitly.
				return new ActivityTradeCollection(this);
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
				return new BankAccountChildCollection(this, "SoleTrade_BankAccount");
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
		/// Gets or sets the date and time this entity is valid until.
		/// Default is DateTime.MaxValue
		/// </summary>
		/// <value>The end date.</value>
        public System.DateTime EndDate
        {
            get 
            {
				// A stored end date takes precedence. Otherwise the latest trade end date is used,
				// and with no trades the result is DateTime.MaxValue. For example, trades ending
				// on day 10 and day 40 give day 40.
				if (!EntityRow.IsEndDateNull())
				{
					return EntityRow.EndDate;
				}
                else
                {
                    System.DateTime retVal;
                    // This enumerator only tests for at least one trade. Trades returns a new
                    // collection each call, so another enumerator is fetched for the walk.
                    if (Trades.GetEnumerator().MoveNext())
                    {
                        System.Collections.IEnumerator ie = Trades.GetEnumerator();
                        ie.MoveNext();
                        // Every item must be a Trade, or the cast throws InvalidCastException.
                        retVal = ((Trade)ie.Current).EndDate;
                        while (ie.MoveNext())
                        {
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
				// A stored start date takes precedence. Otherwise the earliest trade start date is
				// used, and with no trades the result is DateTime.MinValue. For example, trades
				// starting on day 10 and day 40 give day 10.
				if (!EntityRow.IsStartDateNull())
				{
					return EntityRow.StartDate;
				}
                else
                {
                    System.DateTime retVal;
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
				return DomainEntityType.SoleTrade;
			}
		}
		#endregion

		/// <summary>
		/// Gets or sets the data set ID.
		/// </summary>
		/// <value>The data set ID.</value>
		public string  DataSetID
        {
            get 
            {
				// No empty-string fallback here. The PracticeDomain constructor always assigns a
				// GUID.
				return EntityRow.DataSetID;
			}
			set
			{
				EntityRow.DataSetID = value;
			}
		}		
		#endregion
		
		#region IContactableEntity Members
		
		Garrirel.Integration.Common.Xps.DomainModel.Contacts.IEntityContactCollection Garrirel.Integration.Common.Xps.DomainModel.Contacts.IContactableEntity.Contacts
		{
			get
			{
				// Returns the same kind of collection as the public Contacts property, typed as
				// IContactableEntity requires.
				return new Garrirel.Integration.Common.Xps.DomainModel.Activity.ActivityActivityContactCollection(this);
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
