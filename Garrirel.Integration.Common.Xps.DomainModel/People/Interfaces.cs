/*
 * Declares the person contracts of the domain model: a person that is at once an ILegalEntity,
 * IContactableEntity and ITaxableEntity, the link from a person to one contact, the link between
 * two persons, and the collection types that carry these links.
 */
using System;
using System.Collections;
using Garrirel.Integration.Common.Xps.DomainModel.Contacts;
using Garrirel.Integration.Common.Xps.DomainModel.Tax;
using Garrirel.Integration.Common.Xps.DomainModel.Activity.BodyCorporate.Company.FinancialInstitution;
using Garrirel.Integration.Common.Xps.DomainModel.Activity.UnincorporatedBody.SoleTrade;

namespace Garrirel.Integration.Common.Xps.DomainModel.People
{
	public interface IPerson : ILegalEntity, IContactableEntity, ITaxableEntity
	{
		string GivenNames { get; set; }
		string FamilyName { get; set; }
		string Titles { get; set; }
		string Initials { get; set; }
		string PreferredName { get; set; }
		string Gender { get; set; }
		string MaritalStatus { get; set; }
		string Nationality { get; set; }
		string NINumber { get; set; }
		/// <summary>
		/// Not nullable, so an implementation has to pick a value for an unknown date; Person uses
		/// DateTime.MinValue.
		/// </summary>
		DateTime DateOfBirth { get; set; }
		string ClientCode { get; set; }
		/// <summary>
		/// Hides the inherited Contacts with the narrower person collection type, so an implementer
		/// also has to supply the inherited member, as Person does explicitly.
		/// </summary>
		new IPersonPersonContactCollection Contacts { get; }
		IBankAccountCollection BankAccounts { get; }
		IPersonInterPersonRelationshipCollection Relationships { get; }
		ISoleTradeCollection SoleTrades { get; }
	}

	/// <summary>
	/// Links a person to one of their contacts.
	/// </summary>
	public interface IPersonContact
	{
		IPerson Person { get; set; }
		IContact Contact { get; set; }
		ContactType ContactType { get; set; }
		string Description { get; set; }
	}

	/// <summary>
	/// Links a person (ParentRelation) to a related person (ChildRelation).
	/// </summary>
	public interface IInterPersonRelationship
	{
		IPerson ParentRelation { get; set; }
		IPerson ChildRelation { get; set; }
	}

	public interface IPersonPersonContactCollection : IEntityContactCollection { }
	/// <summary>
	/// A plain ICollection, so its items come out typed as object.
	/// </summary>
	public interface IPersonInterPersonRelationshipCollection : ICollection { }
}
