/*
 * Wraps one Trust table row as a domain entity that acts as activity, legal entity, client entity
 * and trust. Most scalar properties map straight to columns, and a null column reads as 0, false
 * or an empty string. Every collection property builds a new child collection on each read,
 * passing this trust and a relation name. When the start or end date column is null, the date is
 * derived from the trust's trades.
 */
using System;
using Garrirel.Integration.Common.Xps.DataSets;
using Garrirel.Integration.Common.Xps.DataSetFramework.BO;
using Garrirel.Integration.Common.Xps.DomainModel.Activity.BodyCorporate.Company.FinancialInstitution;
using Garrirel.Integration.Common.Xps.DomainModel.Contacts;

namespace Garrirel.Integration.Common.Xps.DomainModel.Activity.UnincorporatedBody.Trust
{
	public class Trust : EntityBase, ITrust
	{
		#region Constructors

		/// <summary>
		/// Creates the row from the domain data set's Trust table and assigns a fresh GUID string
		/// as DataSetID. Trustees, settlors and beneficiaries store that ID in their Activity
		/// column to link here.
		/// </summary>
		public Trust(PracticeDomain practiceDomain) : this(practiceDomain.DomainDataSet.Trust.NewTrustRow())
		{
			this.DataSetID = Guid.NewGuid().ToString();
		}
		
		public Trust(PracticeDataSet.TrustRow trustRow) : base(trustRow)
		{ }

		/// <summary>
		/// Hides the base EntityRow with the typed row. The cast throws InvalidCastException if the
		/// base holds a row from another table.
		/// </summary>
		internal new PracticeDataSet.TrustRow EntityRow
		{
			get { return (PracticeDataSet.TrustRow) base.EntityRow; }
			set { base.EntityRow = value; }
		}

		#endregion // Constructors

		#region Public Properties

		#region ILegalEntity Members

		public Int32 CharityNumber
		{
			// Zero stands for a missing number, so a stored 0 and a null column read the same. The
			// same holds for VATNumber, DUNSNumber and NumberOfEmployees.
			get { return this.EntityRow.IsCharityNumberNull() ? 0 : this.EntityRow.CharityNumber; }
			set { this.EntityRow.CharityNumber = value; }
		}

		public Int32 VATNumber
		{
			get { return this.EntityRow.IsVATNumberNull() ? 0 : this.EntityRow.VATNumber; }
			set { this.EntityRow.VATNumber = value; }
		}

		#endregion // ILegalEntity Members

		#region IActivity Members

		public string ActivityName
		{
			get { return this.EntityRow.IsActivityNameNull() ? string.Empty : this.EntityRow.ActivityName; }
			set { this.EntityRow.ActivityName = value; }
		}

		public IActivityActivityContactCollection Contacts
		{
			get
			{
				// A new contact collection wrapping this trust is built on each read. The explicit
				// IContactableEntity.Contacts below returns the same kind of collection.
				return new ActivityActivityContactCollection(this);
			}
		}
		public Int32 DUNSNumber
		{
			get { return this.EntityRow.IsDUNSNumberNull() ? 0 : this.EntityRow.DUNSNumber; }
			set { this.EntityRow.DUNSNumber = value; }
		}

		public string PrincipalActivity
		{
			get { return this.EntityRow.IsPrincipalActivityNull() ? string.Empty : this.EntityRow.PrincipalActivity; }
			set { this.EntityRow.PrincipalActivity = value; }
		}

		public Activity.IActivityAdvisorCollection Advisors
		{
			get
			{
				return new ActivityAdvisorCollection(this);
			}
		}

		public Boolean IsCharity
		{
			get
			{
				return this.EntityRow.IsIsCharityNull() ? false : this.EntityRow.IsCharity;
			}
			set
			{
				this.EntityRow.IsCharity = value;
			}
		}

		public Activity.IActivityTradeCollection Trades
		{
			get
			{
				return new ActivityTradeCollection(this);
			}
		}

		#endregion // IActivity Members

		#region ILegalEntity Members

		public IBankAccountCollection BankAccounts
		{
			get { return new BankAccountChildCollection(this, "Trust_BankAccount"); }
		}

		public Int32 NumberOfEmployees
		{
			get { return this.EntityRow.IsNumberOfEmployeesNull() ? 0 : this.EntityRow.NumberOfEmployees; }
			set { this.EntityRow.NumberOfEmployees = value; }
		}

		public string LegalName
		{
			// Falls back to ActivityName when no legal name is stored, and ActivityName itself
			// reads as empty when unset. So a trust with only an activity name reports that name
			// here.
			get { return this.EntityRow.IsLegalNameNull() ? this.ActivityName : this.EntityRow.LegalName; }
			set { this.EntityRow.LegalName = value; }
		}

		#endregion // ILegalEntity Members

		#region Public Properties

		public Partnership.IGeneralPartnerOwnerCollection Partnerships
		{
			get
			{
				return new Partnership.GeneralPartnerOwnerChildCollection(this, "Trust_GeneralPartner");
			}
		}

		#endregion // Public Properties

		#region IClientEntity Members

		/// <summary>
		/// Date The Client Entity was last used
		/// </summary>
		public DateTime DateModified
		{
			get { return this.EntityRow.IsDateModifiedNull() ? DateTime.MinValue : this.EntityRow.DateModified; }
			set { this.EntityRow.DateModified = value; }
		}

		/// <summary>
		/// An ID which is used to attach files to the client entity
		/// </summary>
		public string EntityID
		{
			get { return this.EntityRow.IsEntityIDNull() ? string.Empty : this.EntityRow.EntityID; }
			set { this.EntityRow.EntityID = value; }
		}

		#endregion // IClientEntity Members

		#region IDomainEntity Members

		/// <summary>
		/// Use this to provide the type of the Domain Entity.
		/// Used in some UI formating and other areas.
		/// </summary>
		public DomainEntityType DomainEntityType
		{
			// A constant, not a column: every Trust reports DomainEntityType.Trust.
			get { return DomainEntityType.Trust; }
		}

		#endregion // IDomainEntity Members

		#region ILegalEntity Members

		/// <summary>
		/// The Clients UnqiueClientCode.
		/// ClientCode is unique to the Client Database
		/// </summary>
		public string ClientCode
		{
			get { return this.EntityRow.IsClientCodeNull() ? string.Empty : this.EntityRow.ClientCode; }
			set { this.EntityRow.ClientCode = value; }
		}

		/// <summary>
		/// Whether the entity is a client of the practice or still a prospective client
		/// </summary>
		public bool IsClient
		{
			get { return this.EntityRow.IsIsClientNull() ? false : this.EntityRow.IsClient; }
			set { this.EntityRow.IsClient = value; }
		}

		/// <summary>
		/// For switchboards they can identify the client in any way they like - physical file location etc.
		/// </summary>
		public string DrawerID
		{
			get { return this.EntityRow.IsDrawerIDNull() ? string.Empty : this.EntityRow.DrawerID; }
			set { this.EntityRow.DrawerID = value; }
		}

		public string ContactFolder
		{
			get { return this.EntityRow.IsContactFolderNull() ? string.Empty : this.EntityRow.ContactFolder; }
			set { this.EntityRow.ContactFolder = value; }
		}

		#endregion // ILegalEntity Members

		#region IDataSetEntity Members

		public string DataSetID
		{
			get { return this.EntityRow.DataSetID; }
			set { this.EntityRow.DataSetID = value; }
		}

		#endregion // IDataSetEntity Members

		public string UniqueTaxReference
		{
			get { return this.EntityRow.IsUniqueTaxReferenceNull() ? string.Empty : this.EntityRow.UniqueTaxReference; }
			set { this.EntityRow.UniqueTaxReference = value; }
		}

		#region IPeriod Members

		public DateTime EndDate
		{
			get {
			    // A null end date is derived from the trades on every read. With no trades this
			    // yields DateTime.MaxValue, so the trust reads as open-ended.
			    return this.EntityRow.IsEndDateNull()
			            ? this.GetLatestTradeEndDate()
			            : this.EntityRow.EndDate; }
			set { this.EntityRow.EndDate = value; }
		}

		public DateTime StartDate
		{
			get {
			    // A null start date is derived from the trades on every read. With no trades this
			    // yields DateTime.MinValue.
			    return this.EntityRow.IsStartDateNull()
			            ? this.GetEarliestTradeStartDate()
			            : this.EntityRow.StartDate; }
			set { this.EntityRow.StartDate = value; }
		}

		/// <summary>
		/// Walks every trade and keeps the largest EndDate. The found flag lets the first trade
		/// replace the DateTime.MaxValue seed, which no end date can exceed; without the flag the
		/// result would stay MaxValue. Example: for trades ending on day A and later day B, the
		/// first pass sets A, then B &gt; A replaces it, and B is returned.
		/// </summary>
		private DateTime GetLatestTradeEndDate()
		{
			Boolean found = false;
			DateTime latest = DateTime.MaxValue;
			foreach (Activity.Trade trade in this.Trades)
			{
				if (!found || trade.EndDate > latest) { latest = trade.EndDate; }
				found = true;
			}
			return latest;
		}

		/// <summary>
		/// Mirror of GetLatestTradeEndDate. The found flag lets the first trade replace the
		/// DateTime.MinValue seed, which no start can fall below, and later trades replace it only
		/// when they start earlier.
		/// </summary>
		private DateTime GetEarliestTradeStartDate()
		{
			Boolean found = false;
			DateTime earliest = DateTime.MinValue;
			foreach (Activity.Trade trade in this.Trades)
			{
				if (!found || trade.StartDate < earliest) { earliest = trade.StartDate; }
				found = true;
			}
			return earliest;
		}

		#endregion // IPeriod Members

		#region Public Properties
		public override string ToString()
		{
			// Returns ActivityName, so an unnamed trust prints as an empty string.
			return this.ActivityName;
		}
		#endregion // Public Properties

		#region IContactableEntity Members

		IEntityContactCollection Contacts.IContactableEntity.Contacts
		{
			get
			{
				return new ActivityActivityContactCollection(this);
			}
		}

		#endregion // IContactableEntity Members

		#region ITrust Members

		public ITrusteeCollection Trustees
		{
			get
			{
				// The Trust_Trustee relation name scopes the new collection to this trust. Its Add
				// methods set each trustee's Trust link to this trust.
				return new TrusteeCollection(this, "Trust_Trustee");
			}
		}

		public Activity.IBeneficiaryCollection Beneficiaries
		{
			get
			{
				return new BeneficiaryCollection(this, "Trust_Beneficiary");
			}
		}

		public ISettlorCollection Settlors
		{
			get
			{
				// Settlors added through the returned collection get their Trust set to this
				// trust, which stores its DataSetID in the settlor row's Activity column.
				return new SettlorCollection(this, "Trust_Settlor");
			}
		}

		public String CessationReason
		{
			get
			{
				return this.EntityRow.IsCessationReasonNull() ? String.Empty : this.EntityRow.CessationReason;
			}
			set
			{
				this.EntityRow.CessationReason = value;
			}
		}

		public Boolean IsForDisabledPerson
		{
			get
			{
				return this.EntityRow.IsIsDisabledNull() ? false : this.EntityRow.IsDisabled;
			}
			set
			{
				this.EntityRow.IsDisabled = value;
			}
		}

		public String TrustStatus
		{
			get
			{
				return this.EntityRow.IsTrustStatusNull() ? String.Empty : this.EntityRow.TrustStatus;
			}
			set
			{
				this.EntityRow.TrustStatus = value;
			}
		}

		#endregion // ITrust Members

		#region ITaxableEntity Members

		public Activity.UnincorporatedBody.SoleTrade.ISoleTradeCollection SoleTrades
		{
			get { return new Activity.UnincorporatedBody.SoleTrade.SoleTradeProprietorChildCollection(this, "Trust_Proprietor"); }
		}

		#endregion

		#region IExtendedProperties Members

		/// <summary>
		/// Explicit interface implementations that forward to the base class. They are reachable
		/// only through an IExtendedProperties reference.
		/// </summary>
		T Garrirel.Integration.Common.Xps.DomainModel.IExtendedProperties.GetProperty<T>(string propertyName)
		{
			return base.GetProperty<T>(propertyName);
		}

		void Garrirel.Integration.Common.Xps.DomainModel.IExtendedProperties.SetProperty<T>(string propertyName, T value)
		{
			base.SetProperty<T>(propertyName, value);
		}

		bool Garrirel.Integration.Common.Xps.DomainModel.IExtendedProperties.HasProperty<T>(string propertyName)
		{
			return base.HasProperty<T>(propertyName);
		}

		#endregion

		#endregion
	}
}
