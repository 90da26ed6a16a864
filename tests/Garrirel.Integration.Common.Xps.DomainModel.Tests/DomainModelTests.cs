/*
 * Drives the practice domain model through one shared data set. The domain creates the entities,
 * and the tests link them through child collections, look them up by type and ID, filter them by
 * date periods and view them through a merged contact collection. Several tests expect a change
 * made through one wrapper or collection to show through every other view of the same data set.
 */
using System;
using System.Collections;
using System.Linq;
using Garrirel.Integration.Common.Xps.DomainModel;
using Garrirel.Integration.Common.Xps.DomainModel.Activity;
using Garrirel.Integration.Common.Xps.DomainModel.Activity.BodyCorporate.Company;
using Garrirel.Integration.Common.Xps.DomainModel.Activity.BodyCorporate.Company.FinancialInstitution;
using Garrirel.Integration.Common.Xps.DomainModel.Activity.UnincorporatedBody.Estate;
using Garrirel.Integration.Common.Xps.DomainModel.Activity.UnincorporatedBody.Partnership;
using Garrirel.Integration.Common.Xps.DomainModel.Activity.UnincorporatedBody.Trust;
using Garrirel.Integration.Common.Xps.DomainModel.Contacts;
using Garrirel.Integration.Common.Xps.DomainModel.People;
using Xunit;

public class DomainModelTests
{
	/// <summary>
	/// Turns any non-generic sequence into the display strings of its items, so expected names can
	/// be compared as an array.
	/// </summary>
	private static string[] Names(IEnumerable items)
	{
		return items.Cast<object>().Select(item => item.ToString()).ToArray();
	}

	[Fact]
	public void EntitiesAreCreatedFoundEditedAndNavigatedInOneDataSet()
	{
		PracticeDomain domain = new PracticeDomain();
		IPerson person = domain.CreatePerson("Ann Smith");
		person.EntityID = "P1";
		ICompany company = domain.CreateCompany();
		company.ActivityName = "Acme";
		company.EntityID = "C1";
		company.Officers.Add(person);
		ITrust trust = domain.CreateTrust();
		trust.EntityID = "T1";
		trust.Trustees.Add(person);
		trust.Trustees.Add(company);
		trust.Beneficiaries.Add(person);
		IPartnership partnership = domain.CreatePartnership();
		partnership.ActivityName = "Smith & Co";
		partnership.EntityID = "PS1";
		partnership.Partners.Add(person, 60);
		partnership.Partners.Add(company, 40);

		// A second domain over the same data set sees the entities created above, and the rename
		// made through it is expected in every later listing.
		PracticeDomain reopened = new PracticeDomain(domain.DomainDataSet);
		((ICompany)reopened.GetDomainEntity(DomainEntityType.Company, "C1")).ActivityName = "Acme Holdings";

		// The type indexer yields the company collection, whose ID lookup returns a list; index 0
		// is the only match for "C1".
		Assert.Equal(new[] { "Ann Smith" }, Names(((ICompany)reopened[DomainEntityType.Company].GetDomainEntity("C1")[0]).Officers));
		Assert.Equal(new[] { "Ann Smith", "Acme Holdings" }, ((ITrust)reopened.GetDomainEntity(DomainEntityType.Trust, "T1")).Trustees.Cast<ITrustee>().Select(t => t.Owner.ToString()));
		Assert.Equal(new[] { "Ann Smith" }, ((ITrust)reopened.GetDomainEntity(DomainEntityType.Trust, "T1")).Beneficiaries.Cast<IBeneficiary>().Select(b => b.Owner.ToString()));
		IPartnership found = (IPartnership)reopened.GetDomainEntity(DomainEntityType.Partnership, "PS1");
		// After an empty data set is swapped in, the domain no longer finds "PS1", yet the
		// partnership fetched before the swap still lists its partners and their percentages.
		reopened.DomainDataSet = new Garrirel.Integration.Common.Xps.DataSets.PracticeDataSet();
		Assert.Null(reopened.GetDomainEntity(DomainEntityType.Partnership, "PS1"));
		Assert.Equal(new[] { "Ann Smith 60", "Acme Holdings 40" }, found.Partners.Cast<IGeneralPartner>().Select(p => p.Owner + " " + p.PercentageOwned));
		// This is the company's side of the same link: the general-partner row added to the
		// partnership also appears under the company that owns it.
		Assert.Equal(new[] { "Smith & Co" }, company.Partnerships.Cast<IGeneralPartner>().Select(p => p.Partnership.ToString()));
	}

	[Fact]
	public void EveryEntityIsFoundAgainByItsOwnTypeAndEntityId()
	{
		PracticeDomain domain = new PracticeDomain();
		// One of each of the twelve kinds the domain can create, given distinct IDs E0 to E11 so
		// each lookup can match only its own entity.
		IDomainEntity[] entities = { domain.CreatePerson(), domain.CreateCompany(), domain.CreateFinancialInstitution(), domain.CreateSoleTrade(),
			domain.CreatePartnership(), domain.CreateTrust(), domain.CreateEstate(), domain.CreateTrade(), domain.CreatePostalContact(),
			domain.CreateEmailContact(), domain.CreateTelephoneContact(), domain.CreateURIContact() };
		for (int i = 0; i < entities.Length; i++)
			entities[i].EntityID = "E" + i;

		// Each lookup uses the type the entity reports about itself together with its ID.
		foreach (IDomainEntity entity in entities)
			Assert.Equal(entity, domain.GetDomainEntity(entity.DomainEntityType, entity.EntityID));
	}

	[Fact]
	public void EntityIdMayMatchSeveralRowsWhileDataSetIdMatchesOne()
	{
		PracticeDomain domain = new PracticeDomain();
		// The apostrophe in this ID must not stop the lookup below from matching it.
		domain.CreatePerson("Ann").EntityID = "O'Brien";
		IPerson bob = domain.CreatePerson("Bob");
		bob.EntityID = "X";
		// The two persons share EntityID "X", so the collection's own lookup returns both, in
		// creation order.
		IPerson cat = domain.CreatePerson("Cat");
		cat.EntityID = "X";
		PersonDomainCollection people = (PersonDomainCollection)domain.People;

		Assert.Equal("Ann", domain.GetDomainEntity(DomainEntityType.Person, "O'Brien").ToString());
		Assert.Equal(new[] { "Bob", "Cat" }, Names(people.GetDomainEntity("X")));
		Assert.Null(domain.GetDomainEntity(DomainEntityType.Person, "none"));
		// The indexer keys on DataSetID rather than EntityID.
		Assert.Equal(bob, people[bob.DataSetID]);
		Assert.Null(people["none"]);
		// Indexing the domain with Activity is expected to throw exactly Exception, since
		// Assert.Throws does not accept subclasses.
		Assert.Throws<Exception>(() => domain[DomainEntityType.Activity]);

		// Copying one DataSetID onto another row makes the key ambiguous, and the indexer then
		// throws InvalidOperationException instead of picking one row.
		cat.DataSetID = bob.DataSetID;
		Assert.Throws<InvalidOperationException>(() => people[bob.DataSetID]);
	}

	[Fact]
	public void PeriodsIntersectInclusivelyAndNullDatesAreOpen()
	{
		PracticeDomain domain = new PracticeDomain();
		ITrust trust = domain.CreateTrust();
		Trustee dated = (Trustee)trust.Trustees.Add(domain.CreatePerson("Dated"));
		dated.StartDate = new DateTime(2020, 1, 1);
		dated.EndDate = new DateTime(2020, 3, 31);
		trust.Trustees.Add(domain.CreatePerson("Open"));
		TrusteeDomainCollection trustees = (TrusteeDomainCollection)domain.Trustees;

		// 18:00 on 31 March still falls inside a period that ends that day, so end dates count for
		// the whole day; the undated trustee is listed first.
		Assert.Equal(new[] { "Open", "Dated" }, trustees.GetIntersection(new DateTime(2020, 3, 31, 18, 0, 0)).Select(t => t.Owner.ToString()));
		// From 1 April the dated trustee has ended; the undated one matches any date.
		Assert.Equal(new[] { "Open" }, trustees.GetIntersection(new DateTime(2020, 4, 1)).Select(t => t.Owner.ToString()));

		FinancialInstitution bank = (FinancialInstitution)domain.CreateFinancialInstitution();
		IActivityParentUndertaking undertaking = domain.CreateActivityParentUndertaking();
		// Setting Activity files this undertaking under the bank's ParentUndertakings, and a start
		// date with no end leaves the period open at the far end.
		undertaking.Activity = bank;
		undertaking.StartDate = new DateTime(2020, 1, 1);
		ActivityActivityParentUndertakingCollection undertakings = (ActivityActivityParentUndertakingCollection)bank.ParentUndertakings;
		// 2030 is after the start and no end is set, so it matches; the day before the start does
		// not.
		Assert.Single(undertakings.GetIntersection(new DateTime(2030, 1, 1)));
		Assert.Empty(undertakings.GetIntersection(new DateTime(2019, 12, 31)));
	}

	[Fact]
	public void AnActivityWithoutDatesIsJudgedByItsTrades()
	{
		PracticeDomain domain = new PracticeDomain();
		IPartnership trading = domain.CreatePartnership();
		trading.ActivityName = "Trading";
		ITrade trade = domain.CreateTrade("Shop");
		// The partnership itself gets no dates; the trade attached to it carries the whole of
		// 2020.
		trade.StartDate = new DateTime(2020, 1, 1);
		trade.EndDate = new DateTime(2020, 12, 31);
		trade.Activity = trading;
		IPartnership closed = domain.CreatePartnership();
		closed.ActivityName = "Closed";
		closed.EndDate = new DateTime(2019, 12, 31);
		domain.CreatePartnership().ActivityName = "Open";
		PartnershipDomainCollection partnerships = (PartnershipDomainCollection)domain.Partnerships;

		// With no start of its own, the partnership reports its trade's start date.
		Assert.Equal(new DateTime(2020, 1, 1), trading.StartDate);
		// On 1 June 2020 "Trading" matches through its trade and "Open" matches because it has no
		// dates, while "Closed" ended in 2019; the sort makes the returned order irrelevant.
		Assert.Equal(new[] { "Open", "Trading" }, Names(partnerships.GetIntersection(new DateTime(2020, 6, 1)).OrderBy(p => p.ActivityName)));
		// By 2021 the trade has ended, so only the undated partnership is left.
		Assert.Equal(new[] { "Open" }, Names(partnerships.GetIntersection(new DateTime(2021, 1, 1))));
	}

	[Fact]
	public void ContactsMergeTheFourContactKinds()
	{
		PracticeDomain domain = new PracticeDomain();
		IContact[] contacts = { domain.CreateURIContact("http://example.org"), domain.CreateEmailContact("ann@example.org"),
			domain.CreateTelephoneContact("01227 000000"), domain.CreatePostalContact("1 High St, CT1 1AA") };
		// One shared EntityID across the four kinds lets a single filter on the merged view match
		// all of them.
		foreach (IContact contact in contacts)
			contact.EntityID = "E";
		ContactCollection merged = (ContactCollection)domain.Contacts;

		// Enumeration and ToArray give different orders and both are pinned: the postal address
		// comes first when enumerated, the URI first in the array.
		Assert.Equal(new[] { "1 High St... CT1 1AA", "01227 000000", "ann@example.org", "http://example.org" }, Names(merged));
		Assert.Equal(new[] { "http://example.org", "01227 000000", "ann@example.org", "1 High St... CT1 1AA" }, Names(merged.ToArray()));
		Assert.Equal(4, merged.Select("EntityID = 'E'").Length);
		// Contains matches the contact object, not its display text.
		Assert.True(merged.Contains(contacts[1]));
		Assert.False(merged.Contains("ann@example.org"));

		// An email contact added through the merged view lands in the email table, raising that
		// collection to two and the merged count to five.
		merged.Add(new EmailContact(domain) { Address = "bob@example.org" });
		Assert.Equal(2, domain.EmailContacts.Count);
		Assert.Equal(5, merged.Count);
		// Clear empties every underlying table, and the merged view stays live, so a contact
		// created afterwards appears in it.
		merged.Clear();
		Assert.Equal(0, ((ICollection)domain.Contacts).Count);
		domain.CreateEmailContact("cat@example.org");
		Assert.Equal(new[] { "cat@example.org" }, Names(merged));
	}

	[Fact]
	public void PostalAddressLabelSplitsOnCommasAndLinesAndTakesThePostCodeLast()
	{
		PracticeDomain domain = new PracticeDomain();
		// The commas and the CRLF all split the label; the last part, "CT1 1AA", becomes the post
		// code and the rest become address lines.
		IPostalContact address = domain.CreatePostalContact("1 High St, Canterbury\r\nKent, CT1 1AA");

		Assert.Equal(new[] { "1 High St", "Canterbury", "Kent" }, address.AddressLines);
		Assert.Equal("CT1 1AA", address.PostCode);
		Assert.Equal(string.Join(Environment.NewLine, "1 High St", "Canterbury", "Kent", "CT1 1AA"), address.AddressLabel);
		// The short form is the first line, an ellipsis, then the post code.
		Assert.Equal("1 High St... CT1 1AA", address.ToString());
		// XQuery takes an XPath-style path over the postal rows, and this predicate finds the
		// address by its post code.
		Assert.Equal(address, ((PostalContactDomainCollection)domain.PostalContacts).XQuery("PostalContact[PostCode='CT1 1AA']").Single());

		address.Town = "Canterbury";
		// Neither of the next two labels changes the post code: all their parts stay address
		// lines, including the trailing "Kent" in the second.
		address.AddressLabel = "Flat 2, high street";
		Assert.Equal(new[] { "Flat 2", "high street" }, address.AddressLines);
		Assert.Equal("CT1 1AA", address.PostCode);
		address.AddressLabel = "Flat 2, High Street, Kent";
		Assert.Equal(new[] { "Flat 2", "High Street", "Kent" }, address.AddressLines);
		Assert.Equal("CT1 1AA", address.PostCode);
		Assert.Equal(address, ((PostalContactDomainCollection)domain.PostalContacts).XQuery("PostalContact[PostCode='CT1 1AA']").Single());

		// Clearing the label empties the lines and sets the post code to an empty string; reading
		// the label back then gives only the Town set above.
		address.AddressLabel = null;
		Assert.Empty(address.AddressLines);
		Assert.Equal("", address.PostCode);
		Assert.Equal("Canterbury", address.AddressLabel);
	}

	[Fact]
	public void ChildCollectionsFollowTheirRelations()
	{
		PracticeDomain domain = new PracticeDomain();
		IPerson ann = domain.CreatePerson("Ann");
		ICompany company = domain.CreateCompany();
		company.ActivityName = "Acme";
		// A new officership starts with the default OfficerType value.
		Assert.Equal(new OfficerType(), new Officership(domain).OfficerType);

		IPostalContact office = domain.CreatePostalContact("1 High St, CT1 1AA");
		((ActivityActivityContactCollection)company.Contacts).Add(office, ContactType.Unknown, ann, "Director");
		// The four-argument Add records contact, person and position and links the row back to the
		// company, which the next assertion checks in that order.
		IActivityContact activityContact = company.Contacts.Cast<IActivityContact>().Single();
		Assert.Equal(new object[] { office, ann, "Director", company }, new object[] { activityContact.Contact, activityContact.Person, activityContact.Position, activityContact.Activity });

		ActivityAdvisorCollection advisors = (ActivityAdvisorCollection)company.Advisors;
		// The same activity contact is added twice, once with type 1 and once with the default;
		// both rows are kept, and filtering by type 1 returns only the first.
		advisors.Add(activityContact, (AdvisorType)1);
		advisors.Add(activityContact);
		Assert.Equal(2, advisors.Count);
		Assert.Equal(ann, advisors.GetAdvisors((AdvisorType)1).Single().Person);

		IEstate estate = domain.CreateEstate();
		estate.ActivityName = "Estate of Bob";
		((ExecutorCollection)estate.Executors).Add(ann);
		IPartnership partnership = domain.CreatePartnership();
		((GeneralPartnerOwnerChildCollection)((Estate)estate).Partnerships).Add(partnership, 25);
		Assert.Equal(ann, estate.Executors.Cast<IExecutor>().Single().Owner);
		// The estate added as a 25 percent partner shows up as the partner's owner through
		// OwnerAllTypes.
		Assert.Equal(new[] { "Estate of Bob" }, partnership.Partners.Cast<GeneralPartner>().Select(p => p.OwnerAllTypes.ToString()));

		ITrust trust = domain.CreateTrust();
		Beneficiary beneficiary = (Beneficiary)trust.Beneficiaries.Add(ann);
		((EntitlementCollection)beneficiary.Entitlements).Add(domain.CreateEntitlement());
		Assert.Equal(1, beneficiary.Entitlements.Count);
		// Adding the person as a beneficiary also records a beneficiaryship on the person object.
		Assert.Equal(1, ((Person)ann).Beneficiaryships.Count);
		trust.Trustees.Add(ann);
		((TrusteeCollection)trust.Trustees).Clear();
		// Clearing the trust's trustee collection removes the rows from the whole domain, not just
		// from the trust's view.
		Assert.Equal(0, domain.Trustees.Count);

		FinancialInstitution bank = (FinancialInstitution)domain.CreateFinancialInstitution();
		// Bank and account are linked only by the matching sort code 401234; the test expects the
		// account to resolve to this bank and the bank to list it as a client account.
		bank.SortCode = 401234;
		IBankAccount account = domain.CreateBankAccount();
		account.SortCode = 401234;
		((BankAccountChildCollection)trust.BankAccounts).Add(account);
		Assert.Equal(account, trust.BankAccounts.Cast<IBankAccount>().Single());
		Assert.Equal(bank, account.FinancialInstitution);
		Assert.Equal(account, bank.ClientBankAccounts.Single());

		IActivityParentUndertaking owned = domain.CreateActivityParentUndertaking();
		owned.Activity = company;
		((ActivityParentUndertaking)owned).Owner = bank;
		// The company is the undertaking's activity and the bank is its owner, so it counts among
		// the bank's ActivityUndertakings but not among its ParentUndertakings.
		Assert.Equal(1, bank.ActivityUndertakings.Count);
		Assert.Equal(0, bank.ParentUndertakings.Count);
	}
}
