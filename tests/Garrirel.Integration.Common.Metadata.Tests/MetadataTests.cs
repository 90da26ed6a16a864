/*
 * Tests the metadata that records, per service provider, a subject entity, the items related to it
 * and its significant relationships. Item and Entity build fixtures with fixed dates, and ClientC1
 * and CompanyCO1 form a client whose shared company has metadata of its own. The tests cover XML
 * round trips of metadata, id maps and matched entities, how items are keyed and looked up, how a
 * bundle fetches related entities through a handler, and how a change list filters by relevance
 * and keeps one entry per key.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using Garrirel.Integration.Common.Metadata;
using Garrirel.Integration.Common.Xps.DomainModel;
using Xunit;

public class MetadataTests
{
	const DomainEntityType Client = DomainEntityType.PracticeClient;
	const DomainEntityType Company = DomainEntityType.PracticeCompany;
	const DomainEntityType Person = DomainEntityType.PracticePerson;
	const EntityRelationship Contacts = EntityRelationship.Contacts;
	/// <summary>
	/// Fixed dates let round-tripped values be compared exactly. AsSubject is given only to subject
	/// items, so finding it shows that a subject item was returned.
	/// </summary>
	static readonly DateTime Modified = new DateTime(2001, 2, 3, 4, 5, 6);
	static readonly DateTime Known = new DateTime(2002, 2, 3, 4, 5, 6);
	static readonly DateTime AsSubject = new DateTime(2003, 1, 1);

	static MetadataItem Item(DomainEntityType type, string id, EntityRelationship relationship, DomainEntityType remoteType, string remoteId, bool shared)
	{
		// Every item gets the local id L plus its id, the shared Modified and Known dates and the
		// usage text usage.
		return new MetadataItem("L" + id, type, id, relationship, remoteType, remoteId, shared, Modified, Known, "usage");
	}

	static Metadata Entity(DomainEntityType type, string id, params MetadataItem[] items)
	{
		Metadata metadata = new Metadata { ServiceProvider = "SP" };
		metadata.SubjectItem = new MetadataItem("L" + id, type, id, EntityRelationship.None, type, id, false, Modified, Known, "usage", "v", Relevance.Normal, AsSubject);
		foreach (MetadataItem item in items)
		{
			metadata.Items.Add(item);
		}
		metadata.SignificantRelationships.Add(new MetadataRelationship(type, id, Contacts));
		return metadata;
	}

	/// <summary>Client C1 with contact P1 and the shared company CO1, which is significant in its own right.</summary>
	static Metadata ClientC1()
	{
		Metadata metadata = Entity(Client, "C1", Item(Person, "P1", Contacts, Client, "C1", false), Item(Company, "CO1", Contacts, Client, "C1", true));
		metadata.SignificantRelationships.Add(new MetadataRelationship(Company, "CO1", Contacts));
		return metadata;
	}

	static Metadata CompanyCO1()
	{
		return Entity(Company, "CO1", Item(Person, "P2", Contacts, Company, "CO1", false));
	}

	static T RoundTrip<T>(T value)
	{
		XmlSerializer serializer = new XmlSerializer(typeof(T));
		StringWriter writer = new StringWriter();
		serializer.Serialize(writer, value);
		return (T)serializer.Deserialize(new StringReader(writer.ToString()));
	}

	[Fact]
	public void MetadataIdMapAndMatchesRoundTripThroughXml()
	{
		IMetadata back = Metadata.Deserialize(ClientC1().Serialize());

		Assert.Equal("SP", back.ServiceProvider);
		Assert.Equal("C1", back.SubjectItem.EntityId);
		Assert.Equal(AsSubject, back.SubjectItem.LastModifiedAsSubject);
		Assert.Equal(2, back.Items.Count);
		// Items are indexed by entity type and id.
		Assert.True(back.Items[Company, "CO1"].IsShared);
		Assert.Equal(Known, back.Items[Person, "P1"].LastKnown);
		Assert.Equal(2, back.SignificantRelationships.Count);

		EntityIDMap map = new EntityIDMap();
		// The arguments are the remote id, the entity type and the local id, as the round-tripped
		// LocalID shows.
		map.Add(new EntityIDMapItem("CO1", Company, "L-CO1"));
		EntityIDMap mapBack = RoundTrip(map);
		Assert.Equal("L-CO1", mapBack[0].LocalID);
		Assert.Equal(Company, mapBack[0].EntityType);

		MatchedEntities matched = new MatchedEntities();
		matched.PracticeDomain.CreatePerson("Ann").EntityID = "X1";
		ImportingEntity importing = new ImportingEntity("X1", DomainEntityType.Person) { CanManage = true };
		importing.LocalEntities = new[] { new LocalEntity("L7") };
		matched.Add(importing);
		// Serialization carries the practice domain as well as the importing entities, so the
		// person created above is found again by type and id, and its ToString gives the name.
		MatchedEntities matchedBack = MatchedEntities.Deserialize(matched.Serialize());
		Assert.Equal("L7", matchedBack.ImportingEntities[0].LocalEntities[0].LocalId);
		Assert.Equal("Ann", matchedBack.PracticeDomain.GetDomainEntity(DomainEntityType.Person, "X1").ToString());
	}

	[Fact]
	public void ItemsAreFoundByRelationshipAndRemoteContext()
	{
		Metadata metadata = ClientC1();
		metadata.Items.Add(Item(Person, "P1", EntityRelationship.Relationships, Client, "C1", false));
		MetadataItem replacement = Item(Person, "P1", Contacts, Client, "C1", false);
		replacement.LocalId = "new";
		metadata.Items.Add(replacement);

		// Same entity, relationship and remote context replaces; another relationship is a second item.
		Assert.Equal(3, metadata.Items.Count);
		IMetadataItem[] contacts = metadata.GetMetadataItems(new MetadataRelationship(Client, "C1", Contacts));
		// CO1 comes before P1 even though P1 was added first, and the P1 returned is the
		// replacement.
		Assert.Equal(new[] { "CO1", "P1" }, Array.ConvertAll(contacts, i => i.EntityId));
		Assert.Equal("new", contacts[1].LocalId);
		// CO1's contacts are not in the client's metadata, so this returns an empty array; a
		// bundle instead throws for an entity it has no metadata for.
		Assert.Empty(metadata.GetMetadataItems(new MetadataRelationship(Company, "CO1", Contacts)));

		Assert.Same(metadata.SubjectItem, metadata.GetMetadataItem(Client, "C1"));
		// The probe differs from the replacement only in being shared and still finds it, so
		// IsShared takes no part in the match.
		Assert.Same(replacement, metadata.GetMetadataItem(Item(Person, "P1", Contacts, Client, "C1", true)));
		// The same entity and relationship with another remote context finds nothing.
		Assert.Null(metadata.GetMetadataItem(Item(Person, "P1", Contacts, Company, "CO1", false)));
	}

	[Fact]
	public void BundleFetchesEachRelatedEntityOnceAndRoutesLookups()
	{
		MetadataBundle bundle = new MetadataBundle();
		Assert.True(bundle.SetSubjectEntity(ClientC1().Serialize()));
		List<string> asked = new List<string>();
		// The handler is asked for each related entity's metadata, receives the user data passed
		// as the second argument, and answers by setting e.Metadata.
		Assert.True(bundle.SetRelatedEntities(delegate(object sender, IFindMetadataEventArgs e)
		{
			asked.Add(e.EntityType + " " + e.EntityId + " " + e.UserData);
			e.Metadata = CompanyCO1().Serialize();
		}, "user"));

		// The shared item and the relationship both name CO1: one request.
		Assert.Equal(new[] { "PracticeCompany CO1 user" }, asked);
		IMetadataItem shared = bundle.Items[Company, "CO1"];
		Assert.True(bundle.RelatedEntities.Contains(shared));
		// The shared item resolves to CO1's own subject item, which carries the AsSubject date.
		Assert.Equal(AsSubject, bundle.GetRelatedEntitySubjectItem(shared).LastModifiedAsSubject);

		IMetadataBundle back = MetadataBundle.CreateFromXml(bundle.Serialize());
		Assert.Equal(2, back.GetMetadataItems(new MetadataRelationship(Client, "C1", Contacts)).Length);
		Assert.Equal("P2", Assert.Single(back.GetMetadataItems(new MetadataRelationship(Company, "CO1", Contacts))).EntityId);
		// CO9 has no metadata in the bundle, and the lookup throws InvalidOperationException
		// rather than returning an empty array.
		Assert.Throws<InvalidOperationException>(() => back.GetMetadataItems(new MetadataRelationship(Company, "CO9", Contacts)));

		// A handler that finds nothing makes the whole fetch fail.
		Assert.False(bundle.SetRelatedEntities(delegate { }, null));
	}

	[Theory]
	[InlineData(Relevance.None, 0)]
	[InlineData(Relevance.Low, 1)]
	[InlineData(Relevance.Normal, 1)]
	public void ChangesWithoutRelevanceAreNotReported(Relevance relevance, int expected)
	{
		MetadataItem item = Item(Company, "CO1", Contacts, Client, "C1", true);
		item.Relevance = relevance;
		ChangeList list = new ChangeList();
		// The change is recorded whatever its relevance, as the lookup by type and id shows;
		// relevance None only hides it from the filtered queries and from HasChanges.
		list.Add(item, Modified, DataChangedState.Modified, UsageChangedState.Added, SuccessState.Failed, "why");

		Assert.Equal(expected, list.GetChanges(DataChangedState.Modified).Length);
		Assert.Equal(expected, list.GetChanges(UsageChangedState.Added).Length);
		Assert.Equal(expected, list.GetChanges(SuccessState.Failed).Length);
		Assert.Equal(expected, list.GetChanges(DataChangedState.Modified, SuccessState.Failed).Length);
		Assert.Equal(expected == 1, list.HasChanges);
		Assert.Single(list.GetChanges(Company, "CO1"));
	}

	[Fact]
	public void ChangeListKeepsOneItemPerKeyAndRoundTrips()
	{
		ChangeList list = new ChangeList();
		IMetadataItem subject = ClientC1().SubjectItem;
		list.Add(subject, DataChangedState.PreviouslyModified, UsageChangedState.NoChange);
		list.Add(Item(Person, "P1", Contacts, Client, "C1", false), DataChangedState.Unchanged, UsageChangedState.NoChange);
		Assert.True(list.HasChanges);
		// PreviouslyModified counts as a change but not as a new one.
		Assert.False(list.HasNewChanges);

		// Adding C1 again replaces its entry, which the test then expects at index 1, after P1,
		// with the new date and usage.
		list.Add(subject, Known, DataChangedState.ModifiedAsSubject, UsageChangedState.Removed);
		Assert.Equal(2, list.Count);
		Assert.Equal("C1", list[1].EntityId);
		Assert.True(list.HasNewChanges);

		ChangeList back = RoundTrip(list);
		Assert.Equal(UsageChangedState.Removed, back[1].UsageChange);
		Assert.Equal(Known, back[1].NewDate);
		// LastModifiedAsSubject is taken from the subject item and survives the round trip.
		Assert.Equal(AsSubject, back[1].LastModifiedAsSubject);
		Assert.True(back.Contains(Person, "P1"));
	}
}
