using System;
using System.Collections;
using Garrirel.Integration.Common.Xps.DataSets;

namespace Garrirel.Integration.Common.Xps.DomainModel
{
	/// <summary>
	/// An entity wrapping a dataset row, known by its DataSetID (a GUID string unique in the
	/// dataset).
	/// </summary>
	public interface IDataSetEntity
	{
		string DataSetID { get; set; }
	}

	/// <summary>
	/// An entity that other systems know by its EntityID.
	/// </summary>
	public interface IDomainEntity : IDataSetEntity
	{
		string EntityID { get; set; }
		DomainEntityType DomainEntityType { get; }
		DateTime DateModified { get; set; }
	}

	/// <summary>
	/// Named values kept alongside an entity (see EntityBase.GetProperty).
	/// </summary>
	public interface IExtendedProperties
	{
		T GetProperty<T>(string key);
		void SetProperty<T>(string key, T value);
		bool HasProperty<T>(string key);
	}

	/// <summary>
	/// A span of time; DateTime.MinValue and DateTime.MaxValue stand for an open start or end.
	/// </summary>
	public interface IPeriod
	{
		DateTime StartDate { get; set; }
		DateTime EndDate { get; set; }
	}

	/// <summary>
	/// An entity that can own, hold or take part in an activity.
	/// </summary>
	public interface IOwner : IDomainEntity { }

	/// <summary>
	/// An owner with a legal personality: a person, a company or a trust.
	/// </summary>
	public interface ILegalEntity : IOwner
	{
		string LegalName { get; }
	}

	/// <summary>
	/// An owner without a legal personality: a partnership or an estate.
	/// </summary>
	public interface INonLegalEntity : IOwner { }

	public interface IEntityCollection : ICollection
	{
		void Add(object entity);
		bool Contains(object entity);
		void Clear();
		object[] Select(string whereClause);
		object[] Select(string whereClause, string orderBy);
	}

	public interface IDataSetEntityCollection : IEntityCollection { }

	public interface IDomainEntityCollection : IDataSetEntityCollection
	{
		/// <summary>
		/// All entities with the given EntityID; empty when there is none.
		/// </summary>
		IDomainEntity[] GetDomainEntity(string entityID);
	}

	public interface IPeriodEntityCollection : ICollection
	{
		/// <summary>
		/// The entities whose period contains the date.
		/// </summary>
		IPeriod[] GetIntersection(DateTime date);
	}

	public interface IPracticeDomain
	{
		PracticeDataSet DomainDataSet { get; }
		IDomainEntityCollection People { get; }
		IDomainEntityCollection PostalContacts { get; }
		IDomainEntityCollection EmailContacts { get; }
		IDomainEntityCollection TelephoneContacts { get; }
		IDomainEntityCollection URIContacts { get; }
		IDomainEntityCollection Companies { get; }
		IDomainEntityCollection Trusts { get; }
		IDomainEntityCollection Estates { get; }
		IDomainEntityCollection Partnerships { get; }
		IDomainEntityCollection SoleTrades { get; }
		IDomainEntityCollection Trades { get; }
		IDomainEntityCollection FinancialInstitutions { get; }
		IDomainEntity GetDomainEntity(DomainEntityType type, string entityId);
	}

	/// <summary>
	/// Kinds of domain entity. The Practice*, Trustee*, ActivityList, PracticeWorksheet and
	/// ServiceEntity kinds are used by metadata only; no collection of the domain holds them.
	/// </summary>
	public enum DomainEntityType
	{
		None = 0,
		Person,
		Company,
		FinancialInstitution,
		SoleTrade,
		Partnership,
		Trust,
		Estate,
		Trade,
		PostalContact,
		EmailContact,
		TelephoneContact,
		URIContact,
		Activity,
		ActivityList,
		PracticeDomain,
		PracticeWorksheet,
		PracticeClient,
		PracticeCompany,
		PracticeIndividual,
		PracticePartnershipClient,
		PracticePerson,
		TrusteeCompany,
		TrusteePerson,
		ServiceEntity
	}

	/// <summary>
	/// Where a value came from, as reported by the *_ValueStatus properties.
	/// </summary>
	public enum ValueStatus
	{
		Default,
		SetByImport,
		Active,
		Inactive,
		Defaulted,
		Undefaulted
	}
}

namespace Garrirel.Integration.Common.Xps.DomainModel.Tax
{
	public interface ITaxableEntity
	{
		string UniqueTaxReference { get; set; }
	}
}
