/*
 * Runs an integration client through tracker, accounts, entity broker, configuration and
 * provider-service calls, printing each result. The five server classes answer requests through
 * GetProviderInstance, which returns a new Product each time. Every Product has its own
 * ProductLogin but uses the single static Store as its facade, so tasks and entities created by
 * one call are still there for the calls after it. Provider services point at these server types
 * by assembly-qualified name over the InProc transport, as the Archive registration and Store's
 * Payroll entry do here. Run finishes by disposing the integration.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using Garrirel.Integration.Client;
using Garrirel.Integration.Common;
using Garrirel.Integration.Common.AccountingData;
using Garrirel.Integration.Common.Messages;
using Garrirel.Integration.Common.TrackerData;
using Garrirel.Integration.Common.TrackerData.Interfaces;
using Garrirel.Integration.Core;
using Garrirel.Integration.Framework;
using Garrirel.Integration.Framework.Base;
using Garrirel.Integration.Framework.Base.Messages;
using Garrirel.Integration.Framework.Interfaces;
using Garrirel.Integration.Framework.Interfaces.Facades;
using Garrirel.Integration.Framework.Interfaces.Services;
using Garrirel.Integration.Framework.Storage;
using Core = Garrirel.Integration.Core;
using InProc = Garrirel.Integration.Server.InProc;

namespace Examples
{
	/// <summary>
	/// J14-J19: integration &lt;config folder&gt; &lt;user&gt; &lt;password&gt; &lt;person&gt; &lt;task&gt;...
	/// copies Services.xml, Configuration.xml and Central.xml from the folder to where
	/// StorageLocations puts them, starts integration for the user, logs on to the tracker with
	/// the password, creates and lists the tasks, reads accounts data from both accounts providers,
	/// creates, gets and updates the person, registers a provider service, reads the
	/// synchronization behaviour, shows a call to a provider that is not installed and one whose
	/// log on fails, and disposes. The servers below stand in for the calling product.
	/// </summary>
	public static class Integration
	{
		/// <summary>
		/// Reads args[0] as the folder, args[1] as the user, args[2] as the password and args[3] as
		/// the person's name, so it needs at least four arguments. Task codes start at index 4;
		/// with exactly four arguments no task is created, and GetTasks lists only what the store
		/// already holds.
		/// </summary>
		public static void Run(string[] args)
		{
			string user = args[1];
			Directory.CreateDirectory(StorageLocations.ClientConfiguration);
			// The copy overwrites, so running again replaces the files copied last time.
			foreach(string file in new string[] { "Services.xml", "Configuration.xml", "Central.xml" })
				File.Copy(Path.Combine(args[0], file), Path.Combine(StorageLocations.ClientConfiguration, file), true);

			// The context provider sets the user and the product name "IntegrationExample" before
			// Initialize reads them.
			Core.Integration integration = Core.Integration.Initialize(new ExampleUserContextProvider(user));
			IntegrationManager manager = IntegrationManager.Instance;
			foreach(ProviderServiceBase service in manager.GetProviderServices())
				Console.WriteLine("Provider service: " + service.Service + " " + service.InstanceIdentifier + " (" + service.Transport + ")");

			IProxyManager tracker = (IProxyManager)manager.GetProxyManager(IntegrationService.Tracker);
			// These credentials apply to the tracker calls that follow, until the empty-password
			// token near the end replaces them.
			tracker.UserCredentials = new UserToken(user, args[2], false, false);
			// Each message carries one task, so the store numbers them in the order given: with
			// codes A and B on an empty store, A gets TaskID 1 and B gets 2.
			for(int i = 4; i < args.Length; i++)
			{
				TrackerMessage create = new TrackerMessage();
				create.TrackerData.Tasks.Add(new TrackerDataTask() { Code = args[i] });
				Print("CreateTask " + args[i], integration.TrackerServiceManager.CreateTask(create).Result, null);
			}
			// Store.GetTasks hands back its shared task list, so every task created above is
			// listed with its number.
			IEntityTrackerData tasks = integration.TrackerServiceManager.GetTasks(new TrackerMessage());
			Print("GetTasks from " + tasks.ServiceProviderId, tasks.Result, tasks.ResultDetails);
			foreach(TrackerDataTask task in tasks.TrackerData.Tasks)
				Console.WriteLine("  task " + task.TaskID + ": " + task.Code);

			IEntityAccountsData accounts = integration.AccountsServiceManager.GetAccountsData(new AccountsDataMessage());
			Print("GetAccountsData", accounts.Result, accounts.ResultDetails);
			List<IEntityAccountsData> answers = new List<IEntityAccountsData>() { accounts };
			// The "AdditionalResponses" entry holds the answers of any further accounts providers
			// and is null when only one answered. With the default provider and the central
			// Payroll entry, two answers print: Sales 1200.50 and Wages 800, both for the period
			// ending 2024-03-31.
			if(accounts["AdditionalResponses"] != null)
				answers.AddRange((List<IEntityAccountsData>)accounts["AdditionalResponses"]);
			// Walks period, group, rounding and item, printing one line per item.
			foreach(IEntityAccountsData answer in answers)
				foreach(AccountsDataPeriod period in answer.AccountsData.Periods)
					foreach(AccountsDataPeriodGroup group in period.Groups)
						foreach(AccountsDataPeriodGroupRounding rounding in group.Roundings)
							foreach(AccountsDataPeriodItem item in rounding.Items)
								Console.WriteLine("  " + answer.ServiceProviderId + " " + period.EndDate.ToString("yyyy-MM-dd") + " " + item.Code + " " + item.Value);

			ICommonEntityBrokerService broker = (ICommonEntityBrokerService)manager.GetProxyManager(IntegrationService.CommonEntityBroker);
			CommonEntityBrokerMessage person = new CommonEntityBrokerMessage() { EntityType = EntityType.Person, XpsDataSet = Store.Person(args[3]) };
			// The store numbers entities from one, so the first person created gets id "1".
			string id = broker.Create(person).EntityId;
			Console.WriteLine("GetEntity " + id + ": " + Store.Name(broker.GetEntity(new CommonEntityBrokerMessage() { EntityId = id }).XpsDataSet));
			// The update stores the upper-cased name, so the second GetEntity shows whether the
			// stored copy was replaced.
			EntityUpdateMessage update = new EntityUpdateMessage() { EntityId = id, XpsDataSet = Store.Person(args[3].ToUpperInvariant()) };
			Print("Update " + id, broker.Update(update).Result, null);
			Console.WriteLine("GetEntity " + id + ": " + Store.Name(broker.GetEntity(new CommonEntityBrokerMessage() { EntityId = id }).XpsDataSet));

			// Adds an Archive tracker provider served by TrackerServer; the list printed next
			// should include it alongside the configured ones.
			manager.RegisterProviderService(new ProviderService("Example", "Archive", "Archive", IntegrationService.Tracker, Transport.InProc, typeof(TrackerServer).AssemblyQualifiedName));
			foreach(ProviderServiceBase service in manager.GetProviderServices(IntegrationService.Tracker))
				Console.WriteLine("Tracker provider: " + service.InstanceIdentifier);
			// Store.GetSystemConfigurationSettings supplies one EntityModified event with the
			// behaviour Accept.
			Console.WriteLine("Synchronization behaviour when an entity is modified: " + integration.ConfigurationServiceManager.SynchronizationBehaviour(SynchronizationType.EntityModified));

			// "Missing" names no registered provider, so the printed result shows how an
			// uninstalled provider is reported.
			TrackerMessage missing = new TrackerMessage() { ServiceProviderId = "Missing" };
			IEntityTrackerData notInstalled = integration.TrackerServiceManager.GetTasks(missing);
			Print("GetTasks from Missing", notInstalled.Result, notInstalled.ResultDetails);
			// An empty password cannot match the password Store.Passwords holds for a known user,
			// so the next GetTasks shows a failed log on.
			tracker.UserCredentials = new UserToken(user, "", false, false);
			IEntityTrackerData notLoggedIn = integration.TrackerServiceManager.GetTasks(new TrackerMessage());
			Print("GetTasks as " + user + " without a password", notLoggedIn.Result, notLoggedIn.ResultDetails);

			integration.Dispose();
		}

		/// <summary>
		/// Appends the details in parentheses only when they are neither null nor empty.
		/// </summary>
		private static void Print(string call, MessageResult result, string details)
		{
			Console.WriteLine(call + ": " + result + (string.IsNullOrEmpty(details) ? "" : " (" + details + ")"));
		}

		/// <summary>
		/// Fills the base class's protected fields directly, so the user and product name are set
		/// as soon as the provider is constructed.
		/// </summary>
		public class ExampleUserContextProvider : UserContextProvider
		{
			public ExampleUserContextProvider(string user)
			{
				_currentUserContext = new UserContext(user);
				_productname = "IntegrationExample";
			}
		}

		#region The product's in-process servers
		/// <summary>
		/// Each server overrides only GetProviderInstance; the InProc base classes route the
		/// request to the returned instance.
		/// </summary>
		public class TrackerServer : InProc.TrackerBase
		{
			public override IServiceProviderInstance GetProviderInstance(MessageBase message) { return new Product(); }
		}

		public class AccountsServer : InProc.AccountsDataBase
		{
			public override IServiceProviderInstance GetProviderInstance(MessageBase message) { return new Product(); }
		}

		public class EntityServer : InProc.CommonEntityBrokerBase
		{
			public override IServiceProviderInstance GetProviderInstance(MessageBase message) { return new Product(); }
		}

		public class ConfigurationServer : InProc.SystemConfigurationBase
		{
			public override IServiceProviderInstance GetProviderInstance(MessageBase message) { return new Product(); }
		}

		public class ProviderServicesServer : InProc.ProviderServicesBase
		{
			public override IServiceProviderInstance GetProviderInstance(MessageBase message) { return new Product(); }
		}

		/// <summary>
		/// One provider instance per request: a log on and the shared store as facade.
		/// </summary>
		public class Product : IServiceProviderInstance
		{
			/// <summary>
			/// A fresh ProductLogin for each Product, so IsLoggedIn starts false on every instance.
			/// </summary>
			private readonly ProductLogin _login = new ProductLogin();
			public AuthenticationProviderBase AuthenticationProvider { get { return _login; } }
			public object BusinessFacade { get { return Store.Instance; } }
			/// <summary>
			/// Ping marks success without checking the log on.
			/// </summary>
			public void Ping(MessageBase message) { message.Result = MessageResult.Success; }
			public void Dispose() { }
		}

		/// <summary>
		/// Guests may log on; a user must give the password the store knows.
		/// </summary>
		public class ProductLogin : AuthenticationProviderBase
		{
			private bool _loggedIn;
			public override bool IsLoggedIn { get { return _loggedIn; } }
			public override bool Login(string userName, string password)
			{
				string known;
				// The assignment makes a failed attempt also clear an earlier successful log on. A
				// null user, a user missing from Passwords or a different password all give false.
				return _loggedIn = userName != null && Store.Passwords.TryGetValue(userName, out known) && known == password;
			}
			/// <summary>
			/// A guest log on always succeeds without any check.
			/// </summary>
			public override bool LoginAsGuest() { return _loggedIn = true; }
			/// <summary>
			/// Windows integrated log on is always refused.
			/// </summary>
			public override bool WindowsIntegratedLogin() { return false; }
			public override void Logout() { _loggedIn = false; }
		}

		/// <summary>
		/// The product's data, kept in memory as the calls create it.
		/// </summary>
		public class Store : ITrackerFacade, IAccountsDataFacade, ICommonEntityBrokerFacade, ISystemConfigurationFacade, IProviderServicesFacade
		{
			/// <summary>
			/// The one instance behind every Product's BusinessFacade, which is why data outlives
			/// each request.
			/// </summary>
			public static readonly Store Instance = new Store();
			public static readonly Dictionary<string, string> Passwords = new Dictionary<string, string>() { { "alice", "secret" } };
			private readonly TrackerData _tracker = new TrackerData();
			private readonly Dictionary<string, DataSet> _entities = new Dictionary<string, DataSet>();

			/// <summary>
			/// Marks success and returns the same message, so facade methods can end with return
			/// Done(message).
			/// </summary>
			private static T Done<T>(T message) where T : MessageBase
			{
				message.Result = MessageResult.Success;
				return message;
			}

			#region Tracker
			/// <summary>
			/// GetTasks and GetTemplates both answer the whole shared task list.
			/// </summary>
			public TrackerMessageBase GetTasks(TrackerMessageBase message) { message.TrackerData = _tracker; return Done(message); }
			public TrackerMessageBase GetTemplates(TrackerMessageBase message) { return GetTasks(message); }
			public TrackerMessageBase InsertTask(TrackerMessageBase message) { return CreateTask(message); }

			/// <summary>
			/// Adds the message's tasks, numbered in order; TaskID answers the last number.
			/// </summary>
			public TrackerMessageBase CreateTask(TrackerMessageBase message)
			{
				foreach(TrackerDataTask task in message.TrackerData.Tasks)
				{
					// The number is taken before Add, so numbers run on from the current count: a
					// store with two tasks that receives two more gives them 3 and 4.
					message.TaskID = task.TaskID = (_tracker.Tasks.Count + 1).ToString();
					_tracker.Tasks.Add(task);
				}
				return Done(message);
			}

			/// <summary>
			/// Gives the task of the message's TaskID the code and name of the message's task.
			/// </summary>
			public TrackerMessageBase EditTask(TrackerMessageBase message)
			{
				// An unknown TaskID gives Failure with no ResultData, unlike the entity calls.
				ITrackerDataTask task = _tracker.Tasks.GetTaskByID(message.TaskID, true);
				if(task == null)
				{
					message.Result = MessageResult.Failure;
					return message;
				}
				// Only the message's first task is read, so the message must carry at least one.
				task.Code = message.TrackerData.Tasks[0].Code;
				task.Name = message.TrackerData.Tasks[0].Name;
				return Done(message);
			}
			#endregion

			#region Accounts data
			/// <summary>
			/// Each accounts provider answers one item for the year to 31 March 2024.
			/// </summary>
			public AccountsDataMessageBase GetAccountsData(AccountsDataMessageBase message)
			{
				AccountsData data = new AccountsData();
				AccountsDataPeriod period = new AccountsDataPeriod(new DateTime(2023, 4, 1), new DateTime(2024, 3, 31));
				AccountsDataPeriodGroup group = new AccountsDataPeriodGroup("Income");
				AccountsDataPeriodGroupRounding rounding = new AccountsDataPeriodGroupRounding(1, true);
				// Only the provider id "Payroll" gets Wages 800; any other id, including null,
				// gets Sales 1200.50.
				rounding.Items.Add(message.ServiceProviderId == "Payroll" ? new AccountsDataPeriodItem("Wages", "Wages", 800m) : new AccountsDataPeriodItem("Sales", "Sales", 1200.50m));
				group.Roundings.Add(rounding);
				period.Groups.Add(group);
				data.Periods.Add(period);
				message.AccountsData = data;
				return Done(message);
			}

			/// <summary>
			/// Periods are answered with the full accounts data.
			/// </summary>
			public AccountsDataMessageBase GetAccountingPeriods(AccountsDataMessageBase message) { return GetAccountsData(message); }
			#endregion

			#region Entities
			public static DataSet Person(string name)
			{
				DataSet data = new DataSet("Person");
				data.Tables.Add("Person").Columns.Add("Name");
				data.Tables[0].Rows.Add(name);
				return data;
			}

			/// <summary>
			/// Reads the Name of the first row of the "Person" table, as Person builds it.
			/// </summary>
			public static string Name(DataSet person) { return (string)person.Tables["Person"].Rows[0]["Name"]; }

			public CommonEntityBrokerMessageBase GetEntity(CommonEntityBrokerMessageBase message)
			{
				DataSet data;
				if(!_entities.TryGetValue(message.EntityId, out data))
				{
					message.Result = MessageResult.Failure;
					message.ResultData = "EntityNotFound";
					return message;
				}
				// A copy is handed out, so the caller's changes do not reach the stored set.
				message.XpsDataSet = data.Copy();
				return Done(message);
			}

			public CommonEntityBrokerMessageBase Create(CommonEntityBrokerMessageBase message)
			{
				// Entities are never removed here, so count plus one always yields an unused id.
				message.EntityId = (_entities.Count + 1).ToString();
				_entities[message.EntityId] = message.XpsDataSet.Copy();
				return Done(message);
			}

			/// <summary>
			/// Edit answers exactly as GetEntity does.
			/// </summary>
			public CommonEntityBrokerMessageBase Edit(CommonEntityBrokerMessageBase message) { return GetEntity(message); }

			public EntityUpdateMessageBase Update(EntityUpdateMessageBase message)
			{
				// Only an existing id can be updated; otherwise the result is Failure with
				// "EntityNotFound".
				if(!_entities.ContainsKey(message.EntityId))
				{
					message.Result = MessageResult.Failure;
					message.ResultData = "EntityNotFound";
					return message;
				}
				_entities[message.EntityId] = message.XpsDataSet.Copy();
				return Done(message);
			}

			DataSet ICommonEntityBrokerFacade.Person
			{
				get
				{
					// Every stored set has the same Person table, so the merge gives one Person
					// table with a row for each stored entity.
					DataSet all = new DataSet();
					foreach(DataSet data in _entities.Values)
						all.Merge(data);
					return all;
				}
			}

			/// <summary>
			/// The other entity kinds are always empty.
			/// </summary>
			public DataSet Address { get { return new DataSet(); } }
			public DataSet LimitedCompany { get { return new DataSet(); } }
			public DataSet SoleTrade { get { return new DataSet(); } }
			public DataSet UnincorporatedPartnership { get { return new DataSet(); } }
			public DataSet Trust { get { return new DataSet(); } }
			public DataSet UnincorporatedCharity { get { return new DataSet(); } }
			public DataSet IncorporatedCharity { get { return new DataSet(); } }
			public DataSet Estate { get { return new DataSet(); } }
			public DataSet Practice { get { return new DataSet(); } }
			#endregion

			#region Central configuration and provider services
			/// <summary>
			/// The central configuration: accept changes to entities.
			/// </summary>
			public SystemConfigurationMessageBase GetSystemConfigurationSettings(SystemConfigurationMessageBase message)
			{
				SystemConfiguration central = new SystemConfiguration();
				central.Synchronization.Behaviour.SynchronizationEvents.Add(new SynchronizationEvent(SynchronizationType.EntityModified, SynchronizationBehaviour.Accept));
				message.Synchronization = central.Synchronization;
				message.General = central.General;
				return Done(message);
			}

			/// <summary>
			/// Accepts the settings and discards them.
			/// </summary>
			public SystemConfigurationMessageBase SetSystemConfigurationSettings(SystemConfigurationMessageBase message) { return Done(message); }

			/// <summary>
			/// The central list adds the payroll accounts provider.
			/// </summary>
			public ProviderServicesMessageBase GetProviderServices(ProviderServicesMessageBase message)
			{
				// Builds a new list on every call, holding only the Payroll accounts provider.
				message.Providers = new ProviderServiceList();
				message.Providers.Add(new ProviderService("Example", "Payroll", "Payroll", IntegrationService.AccountsData, Transport.InProc, typeof(AccountsServer).AssemblyQualifiedName));
				return Done(message);
			}
			#endregion
		}
		#endregion
	}
}
