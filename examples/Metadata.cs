/*
 * Builds sample metadata for a client and a company from command-line ids, then writes it and
 * several related log types to XML, reads each back and prints a value from the result. Run does
 * the work top to bottom. Entity gives each Metadata a subject item and one Contacts relationship
 * on that same entity. Show echoes every XML text before it is parsed, so each round trip reads
 * exactly what was printed. RoundTrip serializes with an XmlSerializer for the static type. The
 * bundle step needs the client XML produced first and the company metadata captured by the
 * FindMetadata handler.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using Garrirel.Integration.Client.ImportLog;
using Garrirel.Integration.Common.Metadata;
using Garrirel.Integration.Common.Xps.DomainModel;
using Meta = Garrirel.Integration.Common.Metadata.Metadata;

namespace Examples
{
	/// <summary>
	/// Metadata (007) and import log (013). A client's metadata names a contact and a shared company;
	/// a bundle fetches the company's metadata through the FindMetadata handler. Then a change list,
	/// an entity id map and a matching session with an import exception. Each is written to XML,
	/// read back and printed.
	/// Usage: Metadata serviceProvider clientId contactId companyId officerId user
	/// </summary>
	public static class Metadata
	{
		public static void Run(string[] args)
		{
			// All six arguments are read by position below; with fewer, only the usage line is
			// printed and nothing is built.
			if(args.Length < 6)
			{
				Console.WriteLine("usage: Metadata <serviceProvider> <clientId> <contactId> <companyId> <officerId> <user>");
				return;
			}
			string provider = args[0], client = args[1], contact = args[2], company = args[3], officer = args[4], user = args[5];
			// One date serves as both dates of every item and as the change and session dates.
			DateTime today = DateTime.Today;

			Meta clientMetadata = Entity(provider, DomainEntityType.PracticeClient, client, today);
			clientMetadata.Items.Add(new MetadataItem("L-" + contact, DomainEntityType.PracticePerson, contact, EntityRelationship.Contacts, DomainEntityType.PracticeClient, client, false, today, today, "contact"));
			// The company item differs from the contact item in type, id and the true flag. In the
			// change list below, items whose IsShared is true get UsageChangedState.NoChange
			// instead of Added.
			clientMetadata.Items.Add(new MetadataItem("L-" + company, DomainEntityType.PracticeCompany, company, EntityRelationship.Contacts, DomainEntityType.PracticeClient, client, true, today, today, "contact"));
			// The company metadata is never printed on its own; it only reaches the bundle when
			// the FindMetadata handler returns it.
			Meta companyMetadata = Entity(provider, DomainEntityType.PracticeCompany, company, today);
			companyMetadata.Items.Add(new MetadataItem("L-" + officer, DomainEntityType.PracticePerson, officer, EntityRelationship.Contacts, DomainEntityType.PracticeCompany, company, false, today, today, "officer"));

			// The printed client XML is used twice: it is deserialized here and it is the bundle's
			// subject below.
			string xml = Show("Metadata", clientMetadata.Serialize());
			IMetadata metadata = Meta.Deserialize(xml);
			Console.WriteLine("read back: {0}, {1} items", metadata, metadata.Items.Count);

			MetadataBundle bundle = new MetadataBundle();
			bundle.SetSubjectEntity(xml);
			// The handler answers each FindMetadata request with the company's serialized metadata
			// when the requested id is the company id, and with null otherwise; found is the
			// call's result.
			bool found = bundle.SetRelatedEntities(delegate(object sender, IFindMetadataEventArgs e)
			{
				Console.WriteLine("FindMetadata {0} {1}", e.EntityType, e.EntityId);
				e.Metadata = e.EntityId == company ? companyMetadata.Serialize() : null;
			}, null);
			IMetadataBundle bundleBack = MetadataBundle.CreateFromXml(Show("MetadataBundle", bundle.Serialize()));
			// The lookup uses the same relationship shape that Entity registers for the company:
			// company type, company id, Contacts. If no item matches, this line prints nothing,
			// not even found.
			foreach(IMetadataItem item in bundleBack.GetMetadataItems(new MetadataRelationship(DomainEntityType.PracticeCompany, company, EntityRelationship.Contacts)))
			{
				Console.WriteLine("related entities found: {0}; contact of {1}: {2}", found, company, item.EntityId);
			}

			ChangeList changes = new ChangeList();
			EntityIDMap map = new EntityIDMap();
			// AllItems rather than Items is iterated, so each item it yields gets one change entry
			// and one id-map entry, in the same order.
			foreach(IMetadataItem item in metadata.AllItems)
			{
				// Every item is marked Modified; its usage state depends only on IsShared.
				changes.Add(item, today, DataChangedState.Modified, item.IsShared ? UsageChangedState.NoChange : UsageChangedState.Added);
				map.Add(new EntityIDMapItem(item.EntityId, item.EntityType, item.LocalId));
			}
			ChangeList changesBack = RoundTrip(changes, "ChangeList");
			Console.WriteLine("read back: {0}, added: {1}", changesBack, changesBack.GetChanges(UsageChangedState.Added).Length);
			EntityIDMap mapBack = RoundTrip(map, "EntityIDMap");
			// Entry 0 is the map entry of the first item AllItems returned.
			Console.WriteLine("read back: {0} -> {1}", mapBack[0].EntityId, mapBack[0].LocalID);

			PracticeDomain domain = new PracticeDomain();
			IDomainEntity importing = domain.CreatePerson(officer + " (imported)");
			importing.EntityID = officer;
			IDomainEntity local = domain.CreatePerson(officer);
			// The local person gets the "L-" prefixed id, the same local-id form the metadata
			// items use, so the match pairs the imported officer with its local copy.
			local.EntityID = "L-" + officer;
			MatchingSession session = new MatchingSession { StartDate = today, CurrentUser = user };
			session.EntityMatches.Add(new EntityMatch(importing, local));
			EntityMatchingLog log = new EntityMatchingLog();
			log.Add(session);
			// Index 0 of the log is the only session added, and EntityMatches[0] is its only
			// match.
			EntityMatch match = RoundTrip(log, "EntityMatchingLog")[0].EntityMatches[0];
			Console.WriteLine("read back: {0} {1} matched to {2}", match.ImportingEntity.EntityType, match.ImportingEntity.EntityID, match.LocalEntity.EntityID);

			ImportExceptionLog exceptions = new ImportExceptionLog(provider, user, "import of " + officer, importing);
			exceptions.AddException(Problem.MultipleChoice, Severity.Warning, importing, "EntityID", "matched to " + local.EntityID);
			ImportExceptionLog exceptionsBack = RoundTrip(exceptions, "ImportExceptionLog");
			Console.WriteLine("read back: {0}, severity {1}: {2}", exceptionsBack.Name, exceptionsBack.Exceptions[0].Severity, exceptionsBack.Exceptions[0].Description);
		}

		static Meta Entity(string provider, DomainEntityType type, string id, DateTime date)
		{
			Meta metadata = new Meta { ServiceProvider = provider };
			// The subject item points from the entity to itself with EntityRelationship.None and
			// local id "L-" + id.
			metadata.SubjectItem = new MetadataItem("L-" + id, type, id, EntityRelationship.None, type, id, false, date, date, "subject");
			metadata.SignificantRelationships.Add(new MetadataRelationship(type, id, EntityRelationship.Contacts));
			return metadata;
		}

		/// <summary>
		/// Returns its input unchanged so that it can wrap any serialize call inline.
		/// </summary>
		static string Show(string title, string xml)
		{
			Console.WriteLine("--- {0}\n{1}", title, xml);
			return xml;
		}

		/// <summary>
		/// The serializer is built for typeof(T), so the static type at the call site decides what
		/// is written and read.
		/// </summary>
		static T RoundTrip<T>(T value, string title)
		{
			XmlSerializer serializer = new XmlSerializer(typeof(T));
			StringWriter writer = new StringWriter();
			serializer.Serialize(writer, value);
			return (T)serializer.Deserialize(new StringReader(Show(title, writer.ToString())));
		}
	}
}
