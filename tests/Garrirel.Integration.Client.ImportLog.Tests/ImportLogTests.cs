/*
 * Tests the import logs: matching sessions and exception logs survive an XmlSerializer round trip,
 * an EntityMatch keeps copies of its two entities, and exception entries derive their context and
 * a default description.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using Garrirel.Integration.Client.ImportLog;
using Garrirel.Integration.Common.Xps.DomainModel;
using Garrirel.Integration.Common.Xps.DomainModel.People;
using Xunit;

public class ImportLogTests
{
	/// <summary>
	/// A fixed timestamp lets round-tripped values compare exactly.
	/// </summary>
	static readonly DateTime Modified = new DateTime(2004, 5, 6, 7, 8, 9);

	static IPerson Person(string id, string name)
	{
		// Persons come from the PracticeDomain factory, then get the given ID and the fixed
		// modified time.
		IPerson person = new PracticeDomain().CreatePerson(name);
		person.EntityID = id;
		person.DateModified = Modified;
		return person;
	}

	static T RoundTrip<T>(T value)
	{
		// Serializes to a string and reads it back with the same serializer, so each type tested
		// must be one XmlSerializer can handle.
		XmlSerializer serializer = new XmlSerializer(typeof(T));
		StringWriter writer = new StringWriter();
		serializer.Serialize(writer, value);
		return (T)serializer.Deserialize(new StringReader(writer.ToString()));
	}

	[Fact]
	public void MatchingSessionsAndExceptionsRoundTripThroughXml()
	{
		IPerson importing = Person("X1", "Ann Smith");
		MatchingSession session = new MatchingSession { StartDate = Modified, CurrentUser = "alice" };
		session.EntityMatches.Add(new EntityMatch(importing, Person("L7", "Ann Smith")));
		EntityMatchingLog log = new EntityMatchingLog();
		log.Add(session);

		// The log indexes its sessions; [0] is the one session added.
		MatchingSession back = RoundTrip(log)[0];
		Assert.Equal("alice", back.CurrentUser);
		Assert.Equal("X1", back.EntityMatches[0].ImportingEntity.EntityID);
		Assert.Equal("L7", back.EntityMatches[0].LocalEntity.EntityID);
		// The local entity comes back as a person, not just as its ID.
		Assert.Equal(DomainEntityType.Person, back.EntityMatches[0].LocalEntity.EntityType);
		Assert.Equal(Modified, back.EntityMatches[0].LocalEntity.DateModified);

		ImportExceptionLog exceptions = new ImportExceptionLog("Source", "alice", "import", importing);
		exceptions.AddException(Problem.NotUnique, Severity.Warning, importing, "Name", "Name is used twice");
		ImportExceptionLog exceptionsBack = RoundTrip(exceptions);
		Assert.Equal("Ann Smith", exceptionsBack.Name);
		Assert.Equal("X1", exceptionsBack.EntityId);
		Assert.Equal("Name is used twice", exceptionsBack.Exceptions[0].Description);
		// The log's severity follows the one warning added.
		Assert.Equal(Severity.Warning, exceptionsBack.Severity);
	}

	[Fact]
	public void MatchKeepsASnapshotOfBothEntities()
	{
		IPerson importing = Person("X1", "Ann");
		EntityMatch match = new EntityMatch(importing, Person("L7", "Ann"));
		// Changing the person after the match is made must not reach the match.
		importing.EntityID = "X2";
		importing.DateModified = DateTime.Today;

		Assert.Equal("X1", match.ImportingEntity.EntityID);
		Assert.Equal(Modified, match.ImportingEntity.DateModified);
	}

	[Fact]
	public void ExceptionsNameTheirContextAndDefaultTheirDescription()
	{
		IPerson person = Person("P1", "Bob");
		IPerson context = Person("C1", "Carol");
		ImportExceptionLog log = new ImportExceptionLog("Source", null, "import", person);
		// A log without exceptions has severity None.
		Assert.Equal(Severity.None, log.Severity);

		// The null description falls back to the problem's name split into words, so
		// NoUniqueValueAvailable becomes "No Unique Value Available"; the empty one gives "Too
		// Long".
		log.AddException(Problem.NoUniqueValueAvailable, Severity.Error, context, person, "Code", "CODE", null);
		log.AddException(Problem.TooLong, Severity.Information, person, "Name", "");

		// The context reads as the entity type and the quoted name; when a context entity is
		// passed it is used rather than the person.
		Assert.Equal("Person, \"Carol\"", log.Exceptions[0].Context);
		Assert.Equal("No Unique Value Available", log.Exceptions[0].Description);
		Assert.Equal("Person, \"Bob\"", log.Exceptions[1].Context);
		Assert.Equal("Too Long", log.Exceptions[1].Description);
		// The Error stays after a later Information entry, so a lower severity does not replace a
		// higher one.
		Assert.Equal(Severity.Error, log.Severity);
		// A null user reads as "(Unspecified)".
		Assert.Equal("(Unspecified)", log.User);
	}
}
