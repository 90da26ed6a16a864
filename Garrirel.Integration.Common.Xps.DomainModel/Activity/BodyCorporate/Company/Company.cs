/*
 * Presents a company row of the practice dataset as an ICompany. Each nullable column becomes a
 * plain value, and the company's related rows are reached through named dataset relations. Simple
 * fields read and write the typed row directly. StartDate and EndDate fall back to the span of the
 * company's trades when they are not stored. Every collection property builds a new child
 * collection over one relation keyed on this company's DataSetID, so nothing is cached between
 * calls. CompanyDomainCollection lists every company of a dataset in ActivityName order.
 */
using System;
using Garrirel.Integration.Common.Xps.DataSetFramework.BO;
using Garrirel.Integration.Common.Xps.DataSetFramework.Utility;
using Garrirel.Integration.Common.Xps.DataSets;
using Garrirel.Integration.Common.Xps.DomainModel.Contacts;
using Garrirel.Integration.Common.Xps.DomainModel.Activity.BodyCorporate.Company.FinancialInstitution;
using Garrirel.Integration.Common.Xps.DomainModel.Activity.UnincorporatedBody.Partnership;

namespace Garrirel.Integration.Common.Xps.DomainModel.Activity.BodyCorporate.Company
{
	/// <summary>
	/// Wraps a CompanyRow, like FinancialInstitution does its own row. A null column reads as a
	/// default (0, false, empty string or DateTime.MinValue).
	/// </summary>
	public class Company : EntityBase, ICompany
	{
		/// <summary>
		/// The new row gets a fresh GUID as DataSetID but is not added to the table here.
		/// </summary>
		public Company(PracticeDomain practiceDomain) : this(practiceDomain.DomainDataSet.Company.NewCompanyRow())
		{
			// Sets the key in the constructor, because relations join on DataSetID and other rows
			// can link here only through this value.
			DataSetID = Guid.NewGuid().ToString();
		}

		/// <summary>
		/// Wraps an existing row without changing it. Its DataSetID must already be set for
		/// DataSetID reads to succeed.
		/// </summary>
		public Company(PracticeDataSet.CompanyRow companyRow) : base(companyRow) { }

		/// <summary>
		/// Hides the base row behind the typed CompanyRow. The cast holds as long as the wrapper
		/// was built on a company row.
		/// </summary>
		internal new PracticeDataSet.CompanyRow EntityRow { get { return (PracticeDataSet.CompanyRow)base.EntityRow; } set { base.EntityRow = value; } }

		public override bool HasProperties { get { return true; } }

		/// <summary>
		/// A null name reads as empty, and LegalName and ToString then inherit that empty value.
		/// </summary>
		public string ActivityName { get { return EntityRow.IsActivityNameNull() ? string.Empty : EntityRow.ActivityName; } set { EntityRow.ActivityName = value; } }
		/// <summary>
		/// Falls back to ActivityName when no legal name is stored.
		/// </summary>
		public string LegalName { get { return EntityRow.IsLegalNameNull() ? ActivityName : EntityRow.LegalName; } set { EntityRow.LegalName = value; } }
		public string PrincipalActivity { get { return EntityRow.IsPrincipalActivityNull() ? string.Empty : EntityRow.PrincipalActivity; } set { EntityRow.PrincipalActivity = value; } }
		public string ClientCode { get { return EntityRow.IsClientCodeNull() ? string.Empty : EntityRow.ClientCode; } set { EntityRow.ClientCode = value; } }
		public string UniqueTaxReference { get { return EntityRow.IsUniqueTaxReferenceNull() ? string.Empty : EntityRow.UniqueTaxReference; } set { EntityRow.UniqueTaxReference = value; } }
		public string CompaniesHouseReference { get { return EntityRow.IsCompaniesHouseReferenceNull() ? string.Empty : EntityRow.CompaniesHouseReference; } set { EntityRow.CompaniesHouseReference = value; } }
		public string CountryOfRegistration { get { return EntityRow.IsCountryOfRegistrationNull() ? string.Empty : EntityRow.CountryOfRegistration; } set { EntityRow.CountryOfRegistration = value; } }
		/// <summary>
		/// The int columns here read 0 when null, so callers cannot tell an unset number from a
		/// stored 0.
		/// </summary>
		public int RegisteredNumber { get { return EntityRow.IsRegisteredNumberNull() ? 0 : EntityRow.RegisteredNumber; } set { EntityRow.RegisteredNumber = value; } }
		public DateTime RegistrationDate { get { return EntityRow.IsRegistrationDateNull() ? DateTime.MinValue : EntityRow.RegistrationDate; } set { EntityRow.RegistrationDate = value; } }
		public int CharityNumber { get { return EntityRow.IsCharityNumberNull() ? 0 : EntityRow.CharityNumber; } set { EntityRow.CharityNumber = value; } }
		public int DUNSNumber { get { return EntityRow.IsDUNSNumberNull() ? 0 : EntityRow.DUNSNumber; } set { EntityRow.DUNSNumber = value; } }
		public int VATNumber { get { return EntityRow.IsVATNumberNull() ? 0 : EntityRow.VATNumber; } set { EntityRow.VATNumber = value; } }
		public int NumberOfEmployees { get { return EntityRow.IsNumberOfEmployeesNull() ? 0 : EntityRow.NumberOfEmployees; } set { EntityRow.NumberOfEmployees = value; } }
		/// <summary>
		/// Reads false both when the column is null and when it holds false.
		/// </summary>
		public bool IsCharity { get { return !EntityRow.IsIsCharityNull() && EntityRow.IsCharity; } set { EntityRow.IsCharity = value; } }

		/// <summary>
		/// Stored as the enum member name; a null column reads as NotAvailable.
		/// </summary>
		public BusinessStatusType BusinessStatus
		{
			get { return EntityRow.IsBusinessStatusNull() ? BusinessStatusType.NotAvailable : (BusinessStatusType)Enums.StringToEnum(typeof(BusinessStatusType), EntityRow.BusinessStatus); }
			set { EntityRow.BusinessStatus = value.ToString(); }
		}

		public BusinessSizeType BusinessSize
		{
			// Stored the same way as BusinessStatus: null reads as NotAvailable, and any other
			// text goes through Enums.StringToEnum.
			get { return EntityRow.IsBusinessSizeNull() ? BusinessSizeType.NotAvailable : (BusinessSizeType)Enums.StringToEnum(typeof(BusinessSizeType), EntityRow.BusinessSize); }
			set { EntityRow.BusinessSize = value.ToString(); }
		}

		/// <summary>
		/// With no stored date, the start is the earliest trade start and the end the latest trade
		/// end; with no trades either, DateTime.MinValue and DateTime.MaxValue.
		/// </summary>
		public DateTime StartDate { get { return EntityRow.IsStartDateNull() ? GetTradeBound(true) : EntityRow.StartDate; } set { EntityRow.StartDate = value; } }
		/// <summary>
		/// With no stored end date, falls back to GetTradeBound(false), the latest trade end.
		/// </summary>
		public DateTime EndDate { get { return EntityRow.IsEndDateNull() ? GetTradeBound(false) : EntityRow.EndDate; } set { EntityRow.EndDate = value; } }

		/// <summary>
		/// Scans the company's trades for the earliest start (start true) or the latest end (start
		/// false). For example, with one trade running March to September and another January to
		/// June, the start bound is January and the end bound is September.
		/// </summary>
		private DateTime GetTradeBound(bool start)
		{
			// Seeds with the opposite extreme, so any earlier start or later end replaces it.
			DateTime bound = start ? DateTime.MaxValue : DateTime.MinValue;
			// Records whether any trade exists at all, since an unchanged seed cannot tell an
			// empty list apart from a trade dated at the extreme.
			bool found = false;
			// Trades builds a new ActivityTradeCollection each time it is read.
			foreach (Trade trade in Trades)
			{
				DateTime date = start ? trade.StartDate : trade.EndDate;
				// The strict comparison keeps the first of several equal dates, which yields the
				// same value either way.
				if (start ? date < bound : date > bound) bound = date;
				found = true;
			}
			// With no trades, the start is MinValue and the end MaxValue, an open-ended period.
			// Returning the inverted seeds would put the start after the end.
			return found ? bound : (start ? DateTime.MinValue : DateTime.MaxValue);
		}

		/// <summary>
		/// Each call builds a new collection over this company, so a caller that reads the property
		/// twice runs the lookup twice.
		/// </summary>
		public IActivityActivityContactCollection Contacts { get { return new ActivityActivityContactCollection(this); } }
		/// <summary>
		/// IActivity redeclares Contacts with new, so the IContactableEntity member needs its own
		/// explicit implementation. Both return the same kind of collection.
		/// </summary>
		IEntityContactCollection IContactableEntity.Contacts { get { return new ActivityActivityContactCollection(this); } }
		public IActivityAdvisorCollection Advisors { get { return new ActivityAdvisorCollection(this); } }
		public IActivityTradeCollection Trades { get { return new ActivityTradeCollection(this); } }
		/// <summary>
		/// Company_BankAccount joins BankAccount.Owner to this company's DataSetID. The same
		/// relation family also covers the other activity tables and Person.
		/// </summary>
		public IBankAccountCollection BankAccounts { get { return new BankAccountChildCollection(this, "Company_BankAccount"); } }
		/// <summary>
		/// Company_Officer matches CompanyOfficer.Company, so these are the officer rows of this
		/// company.
		/// </summary>
		public IOfficershipCompanyChildCollection Officers { get { return new OfficershipCompanyChildCollection(this, "Company_Officer"); } }
		/// <summary>
		/// Company_Officership matches CompanyOfficer.Officer, so these are the rows where this
		/// company is itself the officer of a company.
		/// </summary>
		public IOfficershipOfficerChildCollection Officerships { get { return new OfficershipOfficerChildCollection(this, "Company_Officership"); } }
		/// <summary>
		/// Company_GeneralPartner matches GeneralPartner.LegalEntity, so these are the partnerships
		/// in which this company is a partner.
		/// </summary>
		public IGeneralPartnerOwnerCollection Partnerships { get { return new GeneralPartnerOwnerChildCollection(this, "Company_GeneralPartner"); } }

		/// <summary>
		/// DateTime.MinValue stands for a modification date that was never stored.
		/// </summary>
		public DateTime DateModified { get { return EntityRow.IsDateModifiedNull() ? DateTime.MinValue : EntityRow.DateModified; } set { EntityRow.DateModified = value; } }
		public string EntityID { get { return EntityRow.IsEntityIDNull() ? string.Empty : EntityRow.EntityID; } set { EntityRow.EntityID = value; } }
		/// <summary>
		/// A constant: it does not depend on any column of the row.
		/// </summary>
		public DomainEntityType DomainEntityType { get { return DomainEntityType.Company; } }
		/// <summary>
		/// Unlike the other string members, this has no empty default, so a null key throws
		/// StrongTypingException.
		/// </summary>
		public string DataSetID { get { return EntityRow.DataSetID; } set { EntityRow.DataSetID = value; } }

		/// <summary>
		/// Shows LegalName, so a company with neither name displays as an empty string.
		/// </summary>
		public override string ToString()
		{
			return LegalName;
		}
	}

	/// <summary>
	/// Collection over the whole Company table, wrapping each row as a Company.
	/// </summary>
	public class CompanyDomainCollection : PeriodDomainEntityCollection
	{
		public CompanyDomainCollection(PracticeDataSet.CompanyDataTable companyDataTable) : base(companyDataTable) { }

		/// <summary>
		/// ActivityName is a column of the Company table, so sorting uses the stored name and not
		/// the LegalName fallback.
		/// </summary>
		public override string DefaultSortOrder { get { return "ActivityName"; } }
		protected override Type EntityType { get { return typeof(Company); } }
	}
}
