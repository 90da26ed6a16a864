/*
 * Declares the activity contracts that companies, financial institutions, sole trades,
 * partnerships, trusts and estates share, together with the contracts for their contacts,
 * advisors, trades, beneficiaries, branches, parent undertakings and collections. Implementations
 * such as Company and Advisor wrap rows of the practice dataset.
 */
using System;
using System.Collections;
using Garrirel.Integration.Common.Xps.DomainModel.Contacts;
using Garrirel.Integration.Common.Xps.DomainModel.People;
using Garrirel.Integration.Common.Xps.DomainModel.Activity.BodyCorporate.Company.FinancialInstitution;

namespace Garrirel.Integration.Common.Xps.DomainModel.Activity
{
	/// <summary>
	/// A business or body: a company, financial institution, sole trade, partnership, trust or
	/// estate.
	/// </summary>
	public interface IActivity : IDomainEntity, IExtendedProperties, IContactableEntity, IPeriod
	{
		string ActivityName { get; set; }
		string PrincipalActivity { get; set; }
		string ClientCode { get; set; }
		int CharityNumber { get; set; }
		int DUNSNumber { get; set; }
		int VATNumber { get; set; }
		int NumberOfEmployees { get; set; }
		bool IsCharity { get; set; }
		/// <summary>
		/// Hides IContactableEntity.Contacts behind a narrower type, so each implementer also has
		/// to supply an explicit implementation of the base member.
		/// </summary>
		new IActivityActivityContactCollection Contacts { get; }
		IActivityAdvisorCollection Advisors { get; }
		/// <summary>
		/// Company works out its StartDate and EndDate fallback from this collection.
		/// </summary>
		IActivityTradeCollection Trades { get; }
		IBankAccountCollection BankAccounts { get; }
	}

	/// <summary>
	/// One contact of an activity, optionally through a person holding a position.
	/// </summary>
	public interface IActivityContact : IExtendedProperties, IDataSetEntity
	{
		IActivity Activity { get; set; }
		IContact Contact { get; set; }
		ContactType ContactType { get; set; }
		IPerson Person { get; set; }
		string Position { get; set; }
	}

	/// <summary>
	/// An activity contact acting as an advisor of a given type.
	/// </summary>
	public interface IAdvisor : IActivityContact
	{
		/// <summary>
		/// An advisor is itself an activity contact but also points at one. Advisor answers
		/// Contact, Person, ContactType and Position from this linked record.
		/// </summary>
		IActivityContact ActivityContact { get; set; }
		AdvisorType AdvisorType { get; set; }
	}

	public interface IActivityParentUndertaking : IPeriod
	{
		IActivity Activity { get; set; }
	}

	public interface IBranch
	{
		IActivity Activity { get; set; }
	}

	public interface IBeneficiary : IExtendedProperties, IDataSetEntity, IPeriod
	{
		IActivity Activity { get; set; }
		IOwner Owner { get; set; }
	}

	public interface IEntitlement
	{
		IBeneficiary Beneficiary { get; set; }
	}

	public interface IGarrirelAccountingPeriod
	{
		ITrade Trade { get; set; }
	}

	/// <summary>
	/// A trade belongs to one activity and is itself a period, and its dates feed the company's
	/// date fallback.
	/// </summary>
	public interface ITrade : IDomainEntity, IExtendedProperties, IPeriod
	{
		string TradingName { get; set; }
		IActivity Activity { get; set; }
	}

	public interface IActivityActivityContactCollection : IEntityContactCollection { }
	public interface IActivityActivityParentUndertakingCollection : ICollection { }
	public interface IActivityAdvisorCollection : ICollection { }
	public interface IActivityBranchCollection : ICollection { }
	public interface IActivityTradeCollection : ICollection { }
	public interface IActivityParentUndertakingCollection : ICollection { }
	public interface IBeneficiaryCollection : ICollection
	{
		IBeneficiary Add(IOwner owner);
	}
	public interface IBeneficiaryChildCollection : ICollection { }
	public interface IEntitlementCollection : ICollection { }

	/// <summary>
	/// Add takes an existing period and returns nothing, unlike IBeneficiaryCollection.Add, which
	/// takes an owner and returns a beneficiary.
	/// </summary>
	public interface IGarrirelAccountingPeriodCollection : ICollection
	{
		void Add(IGarrirelAccountingPeriod garrirelAccountingPeriod);
	}

	/// <summary>
	/// Kind of advisor. Stored by name.
	/// </summary>
	public enum AdvisorType
	{
	}

	/// <summary>
	/// Each of these enums declares only a zero member, so default and new both give Unknown.
	/// </summary>
	public enum BranchLocationType
	{
		Unknown = 0
	}

	public enum PackageType
	{
		Unknown = 0
	}

	public enum ActivityParentUndertakingType
	{
		Unknown = 0
	}
}
