/*
 * Exercises the message property bag, the provider lists, proxy address derivation and bag storage
 * through minimal subclasses of the framework base types. Message is a bare MessageBase whose
 * values are round-tripped through Serialization's XML. The tests check that values keep their
 * types and key order, that unknown XML elements join the bag, and that unwritable or null values
 * are dropped. Service fixes one tracker web-service endpoint, which the list tests compare by
 * value and the proxy test derives addresses from.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using Garrirel.Integration.Framework;
using Garrirel.Integration.Framework.Base;
using Garrirel.Integration.Framework.Base.Messages;
using Garrirel.Integration.Framework.Functions;
using Garrirel.Integration.Framework.Storage;
using Xunit;

public class Message : MessageBase
{
}

public class Service : ProviderServiceBase
{
	/// <summary>
	/// Every instance is built from the same arguments, so separate instances stand for equal
	/// copies in the list tests.
	/// </summary>
	public Service() : base("d", "Tracker", "T1", IntegrationService.Tracker, Transport.WebService, "http://host/app/tracker.asmx") { }
}

public class Providers : ProviderListBase
{
	/// <summary>
	/// This factory returns null; the tests here only add, find and remove ready-made instances.
	/// </summary>
	protected override ProviderBase Create(string instanceIdentifier, IntegrationService service) { return null; }
}

public class Services : ProviderServiceListBase
{
	protected override ProviderServiceBase Create(string targetApplicationDomain, string instanceIdentifier, string instanceName, IntegrationService service, Transport transport, string location) { return null; }
}

public class WebServiceProxies : WebServiceProxyManagerBase
{
	public WebServiceProxies() : base(new Service()) { }
	/// <summary>
	/// These stubs suffice because the proxy test only reads and sets the two address properties.
	/// </summary>
	protected override bool _configureProxy(ref MessageBase message) { return true; }
	protected override object _createProxy() { return null; }
}

public class PropertyBagTests
{
	private static Message RoundTrip(MessageBase message)
	{
		// Serializes to XML and reads the result back as Message, so only what survives the XML
		// reaches the assertions.
		return (Message)Serialization.Deserialize(typeof(Message), Serialization.Serialize(message));
	}

	[Fact]
	public void ValuesKeepTheirTypesThroughXml()
	{
		Message message = new Message();
		message.Result = MessageResult.SuccessWithWarnings;
		message.ResultDetails = "details";
		message.ClientTimeStamp = new DateTime(2024, 5, 6, 7, 8, 9);
		message.Set("Count", 3);
		message.Set("Types", new EntityType[] { EntityType.Person, EntityType.Trust });
		DataSet data = new DataSet("D");
		data.Tables.Add("T").Columns.Add("C", typeof(int));
		data.Tables[0].Rows.Add(7);
		message.Set("Data", data);

		Message back = RoundTrip(message);

		Assert.Equal(MessageResult.SuccessWithWarnings, back.Result);
		Assert.Equal("details", back.ResultDetails);
		Assert.Equal(new DateTime(2024, 5, 6, 7, 8, 9), back.ClientTimeStamp);
		// A timestamp that was never set comes back as DateTime.MinValue.
		Assert.Equal(DateTime.MinValue, back.ServerTimeStamp);
		Assert.Equal(3, back.Get("Count"));
		Assert.Equal(new EntityType[] { EntityType.Person, EntityType.Trust }, (EntityType[])back.Get("Types"));
		Assert.Equal(7, ((DataSet)back.Get("Data")).Tables["T"].Rows[0]["C"]);
		// The standard members appear as bag keys ahead of the custom values, in the order they
		// were set.
		Assert.Equal(new object[] { "Result", "ResultDetails", "ClientTimeStamp", "Count", "Types", "Data" }, new List<object>(Cast(back.Properties.Keys)).ToArray());
	}

	private static IEnumerable<object> Cast(System.Collections.ICollection keys)
	{
		foreach (object key in keys) yield return key;
	}

	[Fact]
	public void UnknownElementsOfTheMessageAreFoldedIntoTheBag()
	{
		// Two foreign elements in the integration namespace are inserted before the closing tag,
		// and only Extra carries a Type attribute.
		string xml = Serialization.Serialize(new Message()).Replace("</Message>",
			"<Extra Type=\"System.Int32\" xmlns=\"http://www.garrirel.com/Integration/\">42</Extra><Plain xmlns=\"http://www.garrirel.com/Integration/\">text</Plain></Message>");
		Message back = (Message)Serialization.Deserialize(typeof(Message), xml);

		// The indexer finds nothing for a folded element, while Get returns its typed value, here
		// the Int32 42.
		Assert.Null(back["Extra"]);
		Assert.Equal(42, back.Get("Extra"));
		Assert.Equal("text", back.Get("Plain"));
	}

	[Theory]
	[InlineData("12", typeof(int), 12)]
	[InlineData("Trust", typeof(EntityType), EntityType.Trust)]
	[InlineData(7, typeof(EntityType), EntityType.Estate)]
	public void GetConvertsToTheRequestedType(object stored, Type type, object expected)
	{
		Message message = new Message();
		message.Set("Value", stored);
		Assert.Equal(expected, message.Get("Value", type));
		message.Set("Value", "not a number");
		// A value that cannot be converted gives null instead of throwing.
		Assert.Null(message.Get("Value", typeof(int)));
	}

	[Fact]
	public void ValuesThatCannotBeWrittenAreLeftOutAndNullsSkipped()
	{
		Message message = new Message();
		message.Set("Kept", "yes");
		// A Dictionary<string, int> cannot be written and is dropped, and the null ResultData is
		// skipped, so only Kept comes back.
		message.Set("Unwritable", new Dictionary<string, int>());
		message.ResultData = null;

		Message back = RoundTrip(message);

		Assert.Equal("yes", back.Get("Kept"));
		Assert.Equal(new object[] { "Kept" }, new List<object>(Cast(back.Properties.Keys)).ToArray());
	}

	[Fact]
	public void ValuesCanBeReplacedWhileTheKeysAreEnumerated()
	{
		Message message = RoundTrip(NewWithValues());
		// Values are reassigned through the indexer while the keys are enumerated, and the loop
		// must not fail on a modified collection.
		foreach (string key in message.Properties.Keys)
		{
			message[key] = message[key] + "!";
		}
		Assert.Equal("a!", message.Get("A"));

		// The copy is independent: changing B on it leaves the original's "b!".
		MessageBase copy = message.Copy();
		copy.Set("B", "changed");
		Assert.Equal("b!", message.Get("B"));
	}

	private static Message NewWithValues()
	{
		Message message = new Message();
		message.Set("A", "a");
		message.Set("B", "b");
		return message;
	}

	[Fact]
	public void AnEqualCopyOfAProviderIsFoundAndRemoved()
	{
		Providers providers = new Providers();
		providers.Add(new Service());
		Services services = new Services();
		services.Add(new Service());

		// A separate but equal Service is found at index 0 and removed from both lists.
		Assert.Equal(0, providers.IndexOf(new Service()));
		providers.Remove(new Service());
		services.Remove(new Service());

		Assert.Empty(providers);
		Assert.Empty(services);
	}

	[Fact]
	public void SecurityAddressFollowsTheServiceAddressUnlessSet()
	{
		WebServiceProxies proxies = new WebServiceProxies();
		Assert.Equal(new Uri("http://host/app/security.ashx"), proxies.SecurityUri);

		proxies.ServiceUri = new Uri("http://other/app/tracker.asmx");
		Assert.Equal(new Uri("http://other/app/security.ashx"), proxies.SecurityUri);

		// Once set explicitly, the security address no longer follows later service address
		// changes.
		proxies.SecurityUri = new Uri("http://tokens/security.ashx");
		proxies.ServiceUri = new Uri("http://third/app/tracker.asmx");
		Assert.Equal(new Uri("http://tokens/security.ashx"), proxies.SecurityUri);
	}

	[Fact]
	public void BagIsStoredAndReloadedByAStorageFile()
	{
		// A path without an extension in a fresh folder, which is deleted at the end.
		string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"), "UserSettings");
		SerializableDictionary settings = new SerializableDictionary();
		settings["Window"] = new int[] { 1, 2 };
		using (StorageFile file = new StorageFile(path, typeof(SerializableDictionary)))
		{
			file.Set(settings);
		}
		// A second instance on the same path must reload the value written by the first.
		using (StorageFile file = new StorageFile(path, typeof(SerializableDictionary)))
		{
			Assert.Equal(new int[] { 1, 2 }, ((SerializableDictionary)file.Get()).Get("Window"));
		}
		Directory.Delete(Path.GetDirectoryName(path), true);
	}
}
