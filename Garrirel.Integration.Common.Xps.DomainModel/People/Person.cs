/*
 * Exposes a person row of the practice data set as a domain entity, and lists the person table as
 * a collection. Each scalar property reads or writes its row column on every access, with nothing
 * cached, so a change shows in the data set at once. The related collections are built anew on
 * each get from this person; three of them are also given a relation name such as
 * "Person_BankAccount". Other rows, such as PersonContact, refer to a person by its DataSetID.
 */
using System;
using Garrirel.Integration.Common.Xps.DataSetFramework.BO;
using Garrirel.Integration.Common.Xps.DataSets;
using Garrirel.Integration.Common.Xps.DomainModel.Activity;
using Garrirel.Integration.Common.Xps.DomainModel.Contacts;
using Garrirel.Integration.Common.Xps.DomainModel.Activity.BodyCorporate.Company.FinancialInstitution;
using Garrirel.Integration.Common.Xps.DomainModel.Activity.UnincorporatedBody.SoleTrade;

namespace Garrirel.Integration.Common.Xps.DomainModel.People
{
	/// <summary>
	/// Wraps a PersonRow; every property reads and writes that row directly. A null column reads
	/// as an empty string or DateTime.MinValue.
	/// </summary>
	public class Person : EntityBase, IPerson
	{
		/// <summary>
		/// The new row gets a fresh GUID as DataSetID but is not added to the table here.
		/// </summary>
		public Person(PracticeDomain practiceDomain) : this(practiceDomain.DomainDataSet.Person.NewPersonRow())
		{
			// Runs after the chained constructor has stored the new row, so EntityRow is already
			// set; the GUID string becomes the key that linking rows store.
			DataSetID = Guid.NewGuid().ToString();
		}

		public Person(PracticeDataSet.PersonRow personRow) : base(personRow) { }

		/// <summary>
		/// Hides the base row with the typed PersonRow; the cast throws if the base holds a row of
		/// another table.
		/// </summary>
		internal new PracticeDataSet.PersonRow EntityRow { get { return (PracticeDataSet.PersonRow)base.EntityRow; } set { base.EntityRow = value; } }

		public override bool HasProperties { get { return true; } }

		/// <summary>
		/// Typed row getters throw on a null column, hence the Is...Null check before each read
		/// here and below.
		/// </summary>
		public string FullName { get { return EntityRow.IsFullNameNull() ? string.Empty : EntityRow.FullName; } set { EntityRow.FullName = value; } }
		public string GivenNames { get { return EntityRow.IsGivenNamesNull() ? string.Empty : EntityRow.GivenNames; } set { EntityRow.GivenNames = value; } }
		public string FamilyName { get { return EntityRow.IsFamilyNameNull() ? string.Empty : EntityRow.FamilyName; } set { EntityRow.FamilyName = value; } }
		public string Titles { get { return EntityRow.IsTitlesNull() ? string.Empty : EntityRow.Titles; } set { EntityRow.Titles = value; } }
		public string Initials { get { return EntityRow.IsInitialsNull() ? string.Empty : EntityRow.Initials; } set { EntityRow.Initials = value; } }
		public string PreferredName { get { return EntityRow.IsPreferredNameNull() ? string.Empty : EntityRow.PreferredName; } set { EntityRow.PreferredName = value; } }
		public string Gender { get { return EntityRow.IsGenderNull() ? string.Empty : EntityRow.Gender; } set { EntityRow.Gender = value; } }
		public string MaritalStatus { get { return EntityRow.IsMaritalStatusNull() ? string.Empty : EntityRow.MaritalStatus; } set { EntityRow.MaritalStatus = value; } }
		public string Nationality { get { return EntityRow.IsNationalityNull() ? string.Empty : EntityRow.Nationality; } set { EntityRow.Nationality = value; } }
		public string NINumber { get { return EntityRow.IsNINumberNull() ? string.Empty : EntityRow.NINumber; } set { EntityRow.NINumber = value; } }
		/// <summary>
		/// DateTime.MinValue doubles as the null marker, so a caller can't tell a stored MinValue
		/// from a missing date.
		/// </summary>
		public DateTime DateOfBirth { get { return EntityRow.IsDateOfBirthNull() ? DateTime.MinValue : EntityRow.DateOfBirth; } set { EntityRow.DateOfBirth = value; } }
		public string UniqueTaxReference { get { return EntityRow.IsUniqueTaxReferenceNull() ? string.Empty : EntityRow.UniqueTaxReference; } set { EntityRow.UniqueTaxReference = value; } }
		public string ClientCode { get { return EntityRow.IsClientCodeNull() ? string.Empty : EntityRow.ClientCode; } set { EntityRow.ClientCode = value; } }

		/// <summary>
		/// The full name when one is stored, else the given and family names.
		/// </summary>
		public string LegalName { get { return EntityRow.IsFullNameNull() ? (GivenNames + " " + FamilyName).Trim() : EntityRow.FullName; } }

		/// <summary>
		/// A new collection object on every read; keep the returned object rather than reading the
		/// property repeatedly in a loop.
		/// </summary>
		public IPersonPersonContactCollection Contacts { get { return new PersonPersonContactCollection(this); } }
		/// <summary>
		/// Explicit implementation for IContactableEntity, returning the same kind of collection as
		/// the public Contacts.
		/// </summary>
		IEntityContactCollection IContactableEntity.Contacts { get { return new PersonPersonContactCollection(this); } }
		public IBankAccountCollection BankAccounts { get { return new BankAccountChildCollection(this, "Person_BankAccount"); } }
		public IPersonInterPersonRelationshipCollection Relationships { get { return new PersonInterPersonRelationshipCollection(this); } }
		public ISoleTradeCollection SoleTrades { get { return new SoleTradeProprietorChildCollection(this, "Person_Proprietor"); } }
		public IBeneficiaryChildCollection Beneficiaryships { get { return new PersonBeneficiaryshipChildCollection(this, "Person_Beneficiary"); } }

		public DateTime DateModified { get { return EntityRow.IsDateModifiedNull() ? DateTime.MinValue : EntityRow.DateModified; } set { EntityRow.DateModified = value; } }
		public string EntityID { get { return EntityRow.IsEntityIDNull() ? string.Empty : EntityRow.EntityID; } set { EntityRow.EntityID = value; } }
		/// <summary>
		/// Fixed, since this class only ever wraps person rows.
		/// </summary>
		public DomainEntityType DomainEntityType { get { return DomainEntityType.Person; } }
		/// <summary>
		/// Read without a null check, unlike the other columns.
		/// </summary>
		public string DataSetID { get { return EntityRow.DataSetID; } set { EntityRow.DataSetID = value; } }

		public override string ToString()
		{
			// For example, with no FullName, GivenNames "Ann" and an empty FamilyName, LegalName
			// gives "Ann " trimmed to "Ann"; with both names empty it gives an empty string.
			return LegalName;
		}
	}

	public class PersonDomainCollection : DomainEntityCollection
	{
		public PersonDomainCollection(PracticeDataSet.PersonDataTable personDataTable) : base(personDataTable) { }

		/// <summary>
		/// Returns an array, so one EntityID can yield more than one person; the cast needs the
		/// base to have built a Person[].
		/// </summary>
		public new Person[] GetDomainEntity(string entityID) { return (Person[])base.GetDomainEntity(entityID); }
		public new Person this[string DataSetID] { get { return (Person)base[DataSetID]; } }
		/// <summary>
		/// Data view sort text: family name first, then given names within it.
		/// </summary>
		public override string DefaultSortOrder { get { return "FamilyName, GivenNames"; } }
		/// <summary>
		/// Tells the base which wrapper type to build for each row.
		/// </summary>
		protected override Type EntityType { get { return typeof(Person); } }
	}
}
