/*
 * Runs the integration layer in-process against test providers. Env's static constructor writes
 * local and central configuration into temporary folders, and Start initializes one shared
 * Integration for all tests. Each server class hands out a Product that handles logon and returns
 * the single Facade, which keeps tasks and entities in memory for the whole run. The tests share
 * IntegrationManager.Instance, the storage locations and Env.Started, so parallel runs are
 * disabled, and tests that swap storage folders restore them in finally blocks.
 */
using System;
using System.Collections;
using System.Data;
using System.IO;
using System.Linq;
using Garrirel.Integration.Client;
using Garrirel.Integration.Common;
using Garrirel.Integration.Common.AccountingData;
using Garrirel.Integration.Common.Messages;
using Garrirel.Integration.Common.TrackerData;
using Garrirel.Integration.Core;
using Garrirel.Integration.Framework;
using Garrirel.Integration.Framework.Base;
using Garrirel.Integration.Framework.Base.Messages;
using Garrirel.Integration.Framework.Interfaces;
using Garrirel.Integration.Framework.Interfaces.Facades;
using Garrirel.Integration.Framework.Interfaces.ServiceManagers;
using Garrirel.Integration.Framework.Interfaces.Services;
using Garrirel.Integration.Framework.Storage;
using Garrirel.Integration.Server;
using Garrirel.Integration.Server.InProc;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class IntegrationTests
{
	[Fact]
	public void J14_InitializeLoadsLocalAndCentralSettingsAndDisposeEndsIt()
	{
		// Payroll is not in the local list; it comes from the central provider-services server,
		// whose facade offers it, and "CENTRAL" is what the central configuration server returns.
		Integration integration = Env.Start();
		Assert.Contains(IntegrationManager.Instance.GetProviderServices(IntegrationService.AccountsData), p => p.InstanceIdentifier == "Payroll");
		Assert.Equal("CENTRAL", IntegrationManager.Instance.GetConfigurationProvider().GetSystemConfiguration().Synchronization.Behaviour.LastKnownStateIdentifier);
		integration.Dispose();
		// Started is cleared so that the final Start initializes again and later tests get a live
		// instance.
		Env.Started = false;
		// After Dispose the old instance is unusable, and its service managers throw
		// ApplicationException.
		Assert.Throws<ApplicationException>(() => integration.TrackerServiceManager);
		Env.Start();
	}

	[Fact]
	public void J15_TaskCreatedThroughTheDefaultTrackerIsListed()
	{
		ITrackerServiceManager tracker = Env.Start().TrackerServiceManager;
		TrackerMessage create = new TrackerMessage();
		// The facade numbers new tasks from the shared tracker's count, so the ID depends on
		// earlier tests; the task is looked up by code instead.
		create.TrackerData.Tasks.Add(new TrackerDataTask() { Code = "J15" });
		Assert.Equal(MessageResult.Success, tracker.CreateTask(create).Result);
		IEntityTrackerData tasks = tracker.GetTasks(new TrackerMessage());
		// With no provider named, the configured primary "Practice" answers.
		Assert.Equal("Practice", tasks.ServiceProviderId);
		Assert.NotNull(tasks.TrackerData.Tasks.GetTaskByCode("J15"));
	}

	// Ledger and Payroll answer periods, Empty none; Payroll is the accounts master.
	[Theory]
	[InlineData(null, false, MessageResult.MultipleResult, "Payroll", 2)]
	[InlineData(null, true, MessageResult.Success, "Payroll", 2)]
	[InlineData("Ledger", false, MessageResult.Success, "Ledger", 0)]
	[InlineData("Nope", false, MessageResult.ServiceNotSupported, "Nope", 0)]
	public void J16_AccountsAnswersAreMergedAcrossProviders(string pinned, bool canHandle, MessageResult result, string chosen, int others)
	{
		// Without a pin, the master Payroll answers and Ledger and Empty come back as two extra
		// answers; the flag turns MultipleResult into Success without dropping them.
		AccountsDataMessage message = new AccountsDataMessage() { ServiceProviderId = pinned };
		if (canHandle) message["CanHandleAdditionalResponses"] = true;
		IEntityAccountsData answer = Env.Start().AccountsServiceManager.GetAccountsData(message);
		Assert.Equal(result, answer.Result);
		Assert.Equal(chosen, answer.ServiceProviderId);
		// Extra answers come back as a collection under AdditionalResponses, and a missing entry
		// counts as zero.
		Assert.Equal(others, answer["AdditionalResponses"] == null ? 0 : ((ICollection)answer["AdditionalResponses"]).Count);
	}

	[Fact]
	public void J17_EntityIsCreatedUpdatedAndReadBack()
	{
		Env.Start();
		// The broker proxy is taken for the named provider "Practice" rather than the default.
		ICommonEntityBrokerService broker = (ICommonEntityBrokerService)IntegrationManager.Instance.GetProxyManager(IntegrationService.CommonEntityBroker, "Practice");
		// The facade assigns IDs from its entity count, so the returned ID is used instead of a
		// fixed one.
		string id = broker.Create(new CommonEntityBrokerMessage() { EntityType = EntityType.Person, XpsDataSet = Facade.Person("Ann") }).EntityId;
		Assert.Equal(MessageResult.Success, broker.Update(new EntityUpdateMessage() { EntityId = id, XpsDataSet = Facade.Person("Bea") }).Result);
		// GetEntity returns a copy of the stored set, and cell [0][0] is the Name column, which
		// the update changed to "Bea".
		Assert.Equal("Bea", broker.GetEntity(new CommonEntityBrokerMessage() { EntityId = id }).XpsDataSet.Tables[0].Rows[0][0]);
	}

	[Fact]
	public void J18_RegisteredProvidersAreStoredAndDiscoveredAndBehaviourComesFromCentral()
	{
		Integration integration = Env.Start();
		IntegrationManager.Instance.RegisterProviderService(Env.Service("Archive", IntegrationService.Tracker, typeof(TrackerServer)));
		IntegrationManager.Instance.RegisterProviderService(Env.Service("Discovery", IntegrationService.ProviderServices, typeof(ProviderServicesServer)));
		// "Found" is in no stored list; the facade offers it only when asked through the
		// "Discovery" provider, so finding it shows that registered provider-services providers
		// are queried.
		Assert.NotNull(IntegrationManager.Instance.GetProviderService(IntegrationService.Tracker, "Found"));
		// A new local provider reads the stored configuration afresh, so seeing "Archive" shows
		// that the registration was written out.
		LocalConfigurationProvider reread = new LocalConfigurationProvider();
		Assert.Contains(reread.GetProviderServices().Cast<ProviderServiceBase>(), p => p.InstanceIdentifier == "Archive");
		reread.Dispose();
		// Accept comes from the EntityModified event in the central configuration.
		Assert.Equal(SynchronizationBehaviour.Accept, integration.ConfigurationServiceManager.SynchronizationBehaviour(SynchronizationType.EntityModified));
	}

	[Theory]
	[InlineData(null, MessageResult.Success)]
	[InlineData("secret", MessageResult.Success)]
	[InlineData("wrong", MessageResult.NotLoggedIn)]
	public void J19_InProcServerLogsOnThenRunsTheBusinessActions(string password, MessageResult result)
	{
		// Each case gets a fresh request context before the server is created.
		InProcBase.RequestContext = new RequestContext();
		using (TrackerServer server = new TrackerServer())
		{
			// With no credentials set, the call still succeeds because Product accepts guest
			// logons; "secret" passes Login and any other password fails it.
			if (password != null) server.SetCredentials(new UserToken("alice", password, false, false));
			Assert.Equal(result, server.GetTasks(new TrackerMessage()).Result);
		}
	}

	[Fact]
	public void CallsToAMissingProviderOrWithAFailedLogonComeBackWithResultAndDetails()
	{
		ITrackerServiceManager tracker = Env.Start().TrackerServiceManager;
		IEntityTrackerData missing = tracker.GetTasks(new TrackerMessage() { ServiceProviderId = "Missing" });
		Assert.Equal(MessageResult.ServiceNotSupported, missing.Result);
		// ResultData names the reason, and ResultDetails carries the explanatory text.
		Assert.Equal("ServiceNotInstalled", missing["ResultData"]);
		Assert.NotEmpty(missing.ResultDetails);
		IProxyManager proxyManager = (IProxyManager)IntegrationManager.Instance.GetProxyManager(IntegrationService.Tracker);
		// Wrong credentials on the tracker proxy manager make the next call fail logon; they are
		// reset straight away so later tests are unaffected.
		proxyManager.UserCredentials = new UserToken("alice", "wrong", false, false);
		IEntityTrackerData refused = tracker.GetTasks(new TrackerMessage());
		proxyManager.UserCredentials = null;
		Assert.Equal(MessageResult.NotLoggedIn, refused.Result);
		Assert.NotEmpty(refused.ResultDetails);
	}

	[Fact]
	public void DefaultProviderIsTheConfiguredPrimaryPreferringInProcThenInternal()
	{
		Env.Start();
		IntegrationManager manager = IntegrationManager.Instance;
		// Adds WebService and Internal entries for "Practice", which already has an InProc one,
		// and for "Dual", which has none.
		foreach (string id in new string[] { "Practice", "Dual" })
			foreach (Transport transport in new Transport[] { Transport.WebService, Transport.Internal })
				manager.RegisterProviderService(new ProviderService("Test", id, id, IntegrationService.Tracker, transport, id + transport));
		// Practice keeps its InProc entry as the default over the added transports.
		Assert.Equal(Transport.InProc, manager.GetDefaultProvider(IntegrationService.Tracker).Transport);
		// Dual has no InProc entry, so Internal wins over WebService.
		Assert.Equal(Transport.Internal, manager.GetProviderService(IntegrationService.Tracker, "Dual").Transport);
		// No DocumentData provider is configured, so there is no default.
		Assert.Null(manager.GetDefaultProvider(IntegrationService.DocumentData));
	}

	[Fact]
	public void ProxyManagersAreCachedByProviderServiceValue()
	{
		Env.Start();
		IntegrationManager manager = IntegrationManager.Instance;
		ProviderService tracker = (ProviderService)manager.GetProviderService(IntegrationService.Tracker, "Practice");
		object first = manager.GetProxyManager(tracker);
		// A clone with equal values returns the same cached proxy manager.
		Assert.Same(first, manager.GetProxyManager((ProviderService)tracker.Clone()));
		ProviderService elsewhere = (ProviderService)tracker.Clone();
		elsewhere.Location = "Nowhere.Server, Nowhere";
		// A changed location makes a separate cache entry, and calls through that proxy answer
		// ServiceNotInstalled instead of throwing.
		ITrackerService other = (ITrackerService)manager.GetProxyManager(elsewhere);
		Assert.NotSame(first, other);
		Assert.Equal("ServiceNotInstalled", other.GetTasks(new TrackerMessage()).ResultData);
		ProviderService unsupported = (ProviderService)tracker.Clone();
		unsupported.Transport = Transport.Remoting;
		// The Remoting transport gets no proxy manager at all.
		Assert.Null(manager.GetProxyManager(unsupported));
	}

	[Theory]
	[InlineData(Transport.InProc, "CENTRAL")]
	[InlineData(Transport.Remoting, "CACHED")]
	public void CentralConfigurationFallsBackToTheCachedCopy(Transport transport, string expected)
	{
		Env.Start();
		string common = StorageLocations.CommonApplicationData, user = StorageLocations.UserApplicationData;
		CentralConfigurationProvider central;
		try
		{
			// Fresh folders make the provider see only the cache file written here; the originals
			// are restored in finally so other tests keep Env's configuration.
			StorageLocations.CommonApplicationData = Env.NewFolder();
			StorageLocations.UserApplicationData = Env.NewFolder();
			// The cached copy carries "CACHED", so the result shows which source answered.
			using (StorageFile cache = new StorageFile(StorageLocations.GlobalConfigurationCache, typeof(SystemConfigurationMessage)))
				cache.Set(Formatters.ToSystemConfigurationMessage(Facade.Configuration("CACHED")));
			central = new CentralConfigurationProvider();
		}
		finally
		{
			StorageLocations.CommonApplicationData = common;
			StorageLocations.UserApplicationData = user;
		}
		ProviderServiceList services = new ProviderServiceList();
		services.Add(Env.Service("Central", IntegrationService.SystemConfiguration, typeof(ConfigurationServer)));
		// InProc reaches the central server and returns "CENTRAL"; Remoting gets no proxy, so the
		// provider falls back to the cache.
		services[0].Transport = transport;
		central.SetCentralServices(services);
		Assert.Equal(expected, central.GetSystemConfiguration().Synchronization.Behaviour.LastKnownStateIdentifier);
		central.Dispose();
	}

	// A subclass of the local provider keeps the list it is given, also over the central provider,
	// and so does a provider that wraps none.
	[Fact]
	public void ProviderServicesAreKeptByALocalSubclassAndByAProviderThatWrapsNone()
	{
		Env.Start();
		string common = StorageLocations.CommonApplicationData, user = StorageLocations.UserApplicationData;
		ConfigurationProvider[] providers;
		try
		{
			StorageLocations.CommonApplicationData = Env.NewFolder();
			StorageLocations.UserApplicationData = Env.NewFolder();
			// OwnLocal wraps a central provider built under the fresh folders, and OwnApplication
			// wraps none.
			providers = new ConfigurationProvider[] { new OwnLocal(new CentralConfigurationProvider()), new OwnApplication() };
		}
		finally
		{
			StorageLocations.CommonApplicationData = common;
			StorageLocations.UserApplicationData = user;
		}
		ProviderServiceList services = new ProviderServiceList();
		services.Add(Env.Service("Own", IntegrationService.Tracker, typeof(TrackerServer)));
		// Each provider in turn is given the list, read back and disposed.
		foreach (ConfigurationProvider provider in providers)
		{
			provider.SetProviderServices(services);
			Assert.Contains(provider.GetProviderServices().Cast<ProviderServiceBase>(), p => p.InstanceIdentifier == "Own");
			provider.Dispose();
		}
	}
}

/// <summary>
/// A plain subclass, so the test exercises how LocalConfigurationProvider treats subclasses that
/// wrap another provider.
/// </summary>
public class OwnLocal : LocalConfigurationProvider { public OwnLocal(ConfigurationProvider wrapped) : base(wrapped) { } }

/// <summary>
/// Its overrides store nothing and return null, so any provider services it reports must come from
/// the base class.
/// </summary>
public class OwnApplication : ApplicationConfigurationProvider
{
	protected override ProviderServicesMessage _getProviderServices() { return null; }
	protected override SystemConfigurationMessage _getSystemConfiguration() { return null; }
	protected override void _setSystemConfiguration(SystemConfigurationMessage systemConfiguration) { }
}

/// <summary>
/// Configuration files in a temporary folder, written by the providers themselves, then one
/// integration for all tests.
/// </summary>
public static class Env
{
	/// <summary>
	/// Public so that a test that disposes the integration can clear it and make Start initialize
	/// again.
	/// </summary>
	public static bool Started;

	/// <summary>
	/// The local list names the Practice tracker and broker and the Ledger and Empty accounts
	/// providers. The overriding primaries make Practice the tracker default and Payroll the
	/// accounts master, although Payroll arrives only from central. The central list points
	/// configuration and provider services at the in-process test servers, and each provider is
	/// disposed right after writing.
	/// </summary>
	static Env()
	{
		StorageLocations.CommonApplicationData = NewFolder();
		StorageLocations.UserApplicationData = NewFolder();
		ProviderServiceList local = new ProviderServiceList();
		local.Add(Service("Practice", IntegrationService.Tracker, typeof(TrackerServer)));
		local.Add(Service("Ledger", IntegrationService.AccountsData, typeof(AccountsServer)));
		local.Add(Service("Empty", IntegrationService.AccountsData, typeof(AccountsServer)));
		local.Add(Service("Practice", IntegrationService.CommonEntityBroker, typeof(EntityServer)));
		SystemConfiguration configuration = new SystemConfiguration();
		configuration.Synchronization.SynchronizationMasters.IsOverriding = true;
		configuration.Synchronization.SynchronizationMasters.PrimaryServiceProviders.Add(new Provider("Practice", IntegrationService.Tracker));
		configuration.Synchronization.SynchronizationMasters.PrimaryServiceProviders.Add(new Provider("Payroll", IntegrationService.AccountsData));
		LocalConfigurationProvider localProvider = new LocalConfigurationProvider();
		localProvider.SetProviderServices(local);
		localProvider.SetSystemConfiguration(configuration);
		localProvider.Dispose();
		ProviderServiceList central = new ProviderServiceList();
		central.Add(Service("Central", IntegrationService.SystemConfiguration, typeof(ConfigurationServer)));
		central.Add(Service("Central", IntegrationService.ProviderServices, typeof(ProviderServicesServer)));
		CentralConfigurationProvider centralProvider = new CentralConfigurationProvider();
		centralProvider.SetCentralServices(central);
		centralProvider.Dispose();
	}

	public static string NewFolder()
	{
		// Returns a unique path under the temp folder without creating the folder.
		return Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
	}

	public static ProviderService Service(string id, IntegrationService service, Type server)
	{
		// Every test service is InProc, locates its server by assembly-qualified type name and
		// uses the same id for both identifiers.
		return new ProviderService("Test", id, id, service, Transport.InProc, server.AssemblyQualifiedName);
	}

	public static Integration Start()
	{
		// Initializes once per run unless a test has reset Started.
		if (!Started) Integration.Initialize(new TestUser());
		Started = true;
		return Integration.Instance;
	}
}

public class TestUser : UserContextProvider
{
	/// <summary>
	/// A fixed user context is used for every test.
	/// </summary>
	public TestUser() { _currentUserContext = new UserContext("alice"); }
}

/// <summary>
/// Each server builds a new Product per message, but every Product returns the same Facade, so data
/// persists across calls.
/// </summary>
public class TrackerServer : TrackerBase { public override IServiceProviderInstance GetProviderInstance(MessageBase m) { return new Product(); } }
public class AccountsServer : AccountsDataBase { public override IServiceProviderInstance GetProviderInstance(MessageBase m) { return new Product(); } }
public class EntityServer : CommonEntityBrokerBase { public override IServiceProviderInstance GetProviderInstance(MessageBase m) { return new Product(); } }
public class ConfigurationServer : Garrirel.Integration.Server.InProc.SystemConfigurationBase { public override IServiceProviderInstance GetProviderInstance(MessageBase m) { return new Product(); } }
public class ProviderServicesServer : ProviderServicesBase { public override IServiceProviderInstance GetProviderInstance(MessageBase m) { return new Product(); } }

/// <summary>
/// A provider instance that logs on guests and anyone with the password "secret".
/// </summary>
public class Product : AuthenticationProviderBase, IServiceProviderInstance
{
	/// <summary>
	/// Logon state, set by Login and LoginAsGuest and cleared by Logout.
	/// </summary>
	private bool _in;
	public AuthenticationProviderBase AuthenticationProvider { get { return this; } }
	public object BusinessFacade { get { return Facade.Instance; } }
	public void Ping(MessageBase message) { }
	public void Dispose() { }
	public override bool IsLoggedIn { get { return _in; } }
	/// <summary>
	/// Stores and returns whether the password is "secret".
	/// </summary>
	public override bool Login(string userName, string password) { return _in = password == "secret"; }
	public override bool LoginAsGuest() { return _in = true; }
	public override bool WindowsIntegratedLogin() { return false; }
	public override void Logout() { _in = false; }
}

public class Facade : ITrackerFacade, IAccountsDataFacade, ICommonEntityBrokerFacade, ISystemConfigurationFacade, IProviderServicesFacade
{
	/// <summary>
	/// The single instance shared by every Product; its task and entity stores last for the whole
	/// test run.
	/// </summary>
	public static readonly Facade Instance = new Facade();
	private readonly TrackerData _tracker = new TrackerData();
	/// <summary>
	/// Entity data sets keyed by the ID string that Create assigns.
	/// </summary>
	private readonly Hashtable _entities = new Hashtable();

	/// <summary>
	/// Marks the message successful and returns it, so each facade method can end in a single
	/// return.
	/// </summary>
	private static T Done<T>(T message) where T : MessageBase { message.Result = MessageResult.Success; return message; }

	/// <summary>
	/// One table "Person" with one column "Name" and one row.
	/// </summary>
	public static DataSet Person(string name)
	{
		DataSet data = new DataSet();
		data.Tables.Add("Person").Columns.Add("Name");
		data.Tables[0].Rows.Add(name);
		return data;
	}

	/// <summary>
	/// Builds a configuration whose last known state is the given tag and which accepts
	/// EntityModified events.
	/// </summary>
	public static SystemConfiguration Configuration(string state)
	{
		SystemConfiguration configuration = new SystemConfiguration();
		configuration.Synchronization.Behaviour.LastKnownStateIdentifier = state;
		configuration.Synchronization.Behaviour.SynchronizationEvents.Add(new SynchronizationEvent(SynchronizationType.EntityModified, SynchronizationBehaviour.Accept));
		return configuration;
	}

	/// <summary>
	/// Hands back the whole shared tracker whatever the message asks for; templates and edits reuse
	/// this.
	/// </summary>
	public TrackerMessageBase GetTasks(TrackerMessageBase message) { message.TrackerData = _tracker; return Done(message); }
	public TrackerMessageBase GetTemplates(TrackerMessageBase message) { return GetTasks(message); }
	public TrackerMessageBase EditTask(TrackerMessageBase message) { return GetTasks(message); }
	public TrackerMessageBase InsertTask(TrackerMessageBase message) { return CreateTask(message); }
	public TrackerMessageBase CreateTask(TrackerMessageBase message)
	{
		foreach (TrackerDataTask task in message.TrackerData.Tasks)
		{
			// IDs follow the shared task count: with two tasks stored, the next one gets "3".
			task.TaskID = (_tracker.Tasks.Count + 1).ToString();
			_tracker.Tasks.Add(task);
		}
		return Done(message);
	}

	public AccountsDataMessageBase GetAccountsData(AccountsDataMessageBase message)
	{
		message.AccountsData = new AccountsData();
		// Every provider except "Empty" gets one period, 1 April 2023 to 31 March 2024.
		if (message.ServiceProviderId != "Empty") message.AccountsData.Periods.Add(new AccountsDataPeriod(new DateTime(2023, 4, 1), new DateTime(2024, 3, 31)));
		return Done(message);
	}
	public AccountsDataMessageBase GetAccountingPeriods(AccountsDataMessageBase message) { return GetAccountsData(message); }

	/// <summary>
	/// Returns a copy, so callers cannot change the stored set.
	/// </summary>
	public CommonEntityBrokerMessageBase GetEntity(CommonEntityBrokerMessageBase message) { message.XpsDataSet = ((DataSet)_entities[message.EntityId]).Copy(); return Done(message); }
	public CommonEntityBrokerMessageBase Edit(CommonEntityBrokerMessageBase message) { return GetEntity(message); }
	public CommonEntityBrokerMessageBase Create(CommonEntityBrokerMessageBase message)
	{
		// IDs follow the entity count, so the first create returns "1".
		message.EntityId = (_entities.Count + 1).ToString();
		_entities[message.EntityId] = message.XpsDataSet;
		return Done(message);
	}
	/// <summary>
	/// Replaces the set stored under the given ID.
	/// </summary>
	public EntityUpdateMessageBase Update(EntityUpdateMessageBase message) { _entities[message.EntityId] = message.XpsDataSet; return Done(message); }
	public DataSet Address { get { return null; } }
	public DataSet LimitedCompany { get { return null; } }
	DataSet ICommonEntityBrokerFacade.Person { get { return null; } }
	public DataSet SoleTrade { get { return null; } }
	public DataSet UnincorporatedPartnership { get { return null; } }
	public DataSet Trust { get { return null; } }
	public DataSet UnincorporatedCharity { get { return null; } }
	public DataSet IncorporatedCharity { get { return null; } }
	public DataSet Estate { get { return null; } }
	public DataSet Practice { get { return null; } }

	public SystemConfigurationMessageBase GetSystemConfigurationSettings(SystemConfigurationMessageBase message)
	{
		// Always answers with the state "CENTRAL", copying its synchronization and general
		// sections into the message.
		SystemConfiguration configuration = Configuration("CENTRAL");
		message.Synchronization = configuration.Synchronization;
		message.General = configuration.General;
		return Done(message);
	}
	public SystemConfigurationMessageBase SetSystemConfigurationSettings(SystemConfigurationMessageBase message) { return Done(message); }

	/// <summary>
	/// The central list offers the payroll accounts; the "Discovery" provider offers a tracker.
	/// </summary>
	public ProviderServicesMessageBase GetProviderServices(ProviderServicesMessageBase message)
	{
		message.Providers = new ProviderServiceList();
		if (message.ServiceProviderId == "Discovery") message.Providers.Add(Env.Service("Found", IntegrationService.Tracker, typeof(TrackerServer)));
		else message.Providers.Add(Env.Service("Payroll", IntegrationService.AccountsData, typeof(AccountsServer)));
		return Done(message);
	}
}
