/*
 * Hosts the product-side web services and a token issuer on a free loopback port, points the
 * client integration at them through provider files, and then drives calls through the integration
 * proxies. Run starts the AsmxServer with the WebServicesExtension SOAP extension and copies the
 * configuration. It then writes the provider files, initializes integration and sets credentials.
 * After that it makes the tracker, accounts and entity-broker calls, followed by a wrong-password
 * call and calls with a token from security.ashx. WriteProviders turns "instance/service" strings
 * into provider entries whose locations match the served file names. Print reports a reply's
 * result. Each service class takes its provider instance and logon capabilities from Product.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Web.Services;
using System.Xml.Serialization;
using AsmxHost;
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
using Garrirel.Integration.Framework.Interfaces.Services;
using Garrirel.Integration.Framework.Localization;
using Garrirel.Integration.Framework.Storage;
using Microsoft.Web.Services2;
using Microsoft.Web.Services2.Security;
using Core = Garrirel.Integration.Core;
using Web = Garrirel.Integration.Server.WebServices;

namespace Examples
{
	/// <summary>
	/// J21: webservices &lt;config folder&gt; &lt;user&gt; &lt;password&gt; &lt;person&gt; &lt;task&gt;...
	/// serves the product's web services on a free port of 127.0.0.1, writes Services.xml (tracker,
	/// accounts and entity broker) and Central.xml (configuration and provider services) pointing at
	/// them with transport WebService, copies Configuration.xml from the folder, starts integration,
	/// logs on to the three services with the user name and password (sent as WS-Security user
	/// name tokens), creates and lists the tasks, reads accounts data, creates, gets and updates the
	/// person, shows a call whose password is wrong, and lists the tasks again with a security context
	/// token from security.ashx (the token-service option), first with the wrong password. The
	/// services below stand in for the calling product; their facade is the integration example's
	/// store.
	/// </summary>
	public static class WebServices
	{
		public static void Run(string[] args)
		{
			// Port 0 lets the system choose a free port. The listener is stopped at once, so the
			// port is only read here and is then free for the server.
			TcpListener free = new TcpListener(IPAddress.Loopback, 0);
			free.Start();
			string prefix = "http://127.0.0.1:" + ((IPEndPoint)free.LocalEndpoint).Port + "/";
			free.Stop();
			// Keys are the paths served. AsmxServer.Start registers any type that implements
			// IHttpHandler as a handler at its key and writes an .asmx file for each of the
			// others.
			Dictionary<string, Type> services = new Dictionary<string, Type>()
			{
				{ "Tracker.asmx", typeof(TrackerService) }, { "AccountsData.asmx", typeof(AccountsDataService) },
				{ "CommonEntityBroker.asmx", typeof(EntityService) }, { "Configuration.asmx", typeof(ConfigurationService) },
				{ "ProviderServices.asmx", typeof(ProviderServicesService) }, { "security.ashx", typeof(SecurityContextTokenIssuer) }
			};
			// Disposing the server at the end of this block closes the listener, unloads the
			// application and deletes the temporary folder it wrote.
			using(AsmxServer server = AsmxServer.Start(prefix, services, typeof(WebServicesExtension)))
			{
				Console.WriteLine("Serving " + string.Join(", ", services.Keys) + " on " + prefix);
				Directory.CreateDirectory(StorageLocations.ClientConfiguration);
				// The directory is created first because File.Copy does not create it; an existing
				// Configuration.xml is overwritten.
				File.Copy(Path.Combine(args[0], "Configuration.xml"), Path.Combine(StorageLocations.ClientConfiguration, "Configuration.xml"), true);
				// Each entry is "instance/service". The service part must match a key above
				// without ".asmx", since WriteProviders builds the location from it.
				WriteProviders("Services.xml", prefix, "Practice/Tracker", "Ledger/AccountsData", "Practice/CommonEntityBroker");
				WriteProviders("Central.xml", prefix, "Central/Configuration", "Central/ProviderServices");

				string user = args[1];
				// This runs only after both provider files and the configuration have been
				// written, so the provider services listed next can come from them.
				Core.Integration integration = Core.Integration.Initialize(new Integration.ExampleUserContextProvider(user));
				IntegrationManager manager = IntegrationManager.Instance;
				foreach(ProviderServiceBase service in manager.GetProviderServices())
					Console.WriteLine("Provider service: " + service.Service + " " + service.InstanceIdentifier + " (" + service.Transport + " " + service.Location + ")");
				// The tracker proxy is kept so that its credentials and encryption can be changed
				// for the last three calls.
				IProxyManager tracker = (IProxyManager)manager.GetProxyManager(IntegrationService.Tracker);
				// Only these three proxies get the user's token; the configuration and
				// provider-services proxies are left as they are.
				foreach(IntegrationService service in new IntegrationService[] { IntegrationService.Tracker, IntegrationService.AccountsData, IntegrationService.CommonEntityBroker })
					((IProxyManager)manager.GetProxyManager(service)).UserCredentials = new UserToken(user, args[2], false, false);

				// Arguments from index 4 on are task codes, one CreateTask call each; with exactly
				// four arguments no task is created.
				for(int i = 4; i < args.Length; i++)
				{
					TrackerMessage create = new TrackerMessage();
					create.TrackerData.Tasks.Add(new TrackerDataTask() { Code = args[i] });
					Print("CreateTask " + args[i], integration.TrackerServiceManager.CreateTask(create));
				}
				IEntityTrackerData tasks = integration.TrackerServiceManager.GetTasks(new TrackerMessage());
				Print("GetTasks from " + tasks.ServiceProviderId, tasks);
				if(tasks.TrackerData != null)
					foreach(TrackerDataTask task in tasks.TrackerData.Tasks)
						Console.WriteLine("  task " + task.TaskID + ": " + task.Code);

				IEntityAccountsData accounts = integration.AccountsServiceManager.GetAccountsData(new AccountsDataMessage());
				Print("GetAccountsData", accounts);
				List<IEntityAccountsData> answers = new List<IEntityAccountsData>() { accounts };
				// Replies from further providers arrive under "AdditionalResponses" as a
				// List<IEntityAccountsData>, and they are printed together with the first reply.
				if(accounts["AdditionalResponses"] != null)
					answers.AddRange((List<IEntityAccountsData>)accounts["AdditionalResponses"]);
				// Prints every item of every rounding, group and period as provider, period end,
				// code and value; answers without AccountsData are skipped.
				foreach(IEntityAccountsData answer in answers)
					if(answer.AccountsData != null)
						foreach(AccountsDataPeriod period in answer.AccountsData.Periods)
							foreach(AccountsDataPeriodGroup group in period.Groups)
								foreach(AccountsDataPeriodGroupRounding rounding in group.Roundings)
									foreach(AccountsDataPeriodItem item in rounding.Items)
										Console.WriteLine("  " + answer.ServiceProviderId + " " + period.EndDate.ToString("yyyy-MM-dd") + " " + item.Code + " " + item.Value);

				// The broker proxy is called directly through ICommonEntityBrokerService rather
				// than through a service manager on integration.
				ICommonEntityBrokerService broker = (ICommonEntityBrokerService)manager.GetProxyManager(IntegrationService.CommonEntityBroker);
				CommonEntityBrokerMessageBase created = broker.Create(new CommonEntityBrokerMessage() { EntityType = EntityType.Person, XpsDataSet = Integration.Store.Person(args[3]) });
				Print("Create " + args[3], created);
				// The get and update steps need the id returned by a successful create, so they
				// are skipped on any other result.
				if(created.Result == MessageResult.Success)
				{
					string id = created.EntityId;
					Console.WriteLine("GetEntity " + id + ": " + Integration.Store.Name(broker.GetEntity(new CommonEntityBrokerMessage() { EntityId = id }).XpsDataSet));
					// The update sends the same person with the name upper-cased, so the two
					// GetEntity lines show the name before and after.
					Print("Update " + id, broker.Update(new EntityUpdateMessage() { EntityId = id, XpsDataSet = Integration.Store.Person(args[3].ToUpperInvariant()) }));
					Console.WriteLine("GetEntity " + id + ": " + Integration.Store.Name(broker.GetEntity(new CommonEntityBrokerMessage() { EntityId = id }).XpsDataSet));
				}

				// Only the tracker proxy gets the wrong password, so the next two GetTasks calls
				// show the rejected logon.
				tracker.UserCredentials = new UserToken(user, args[2] + "-wrong", false, false);
				Print("GetTasks as " + user + " with a wrong password", integration.TrackerServiceManager.GetTasks(new TrackerMessage()));
				((WebServiceProxyManagerBase)tracker).Encryption = EncryptionOption.TokenService;
				Print("GetTasks with a token from security.ashx and a wrong password", integration.TrackerServiceManager.GetTasks(new TrackerMessage()));
				// Restoring the right password makes the final token-service call succeed where
				// the previous one was refused.
				tracker.UserCredentials = new UserToken(user, args[2], false, false);
				Print("GetTasks with a token from security.ashx", integration.TrackerServiceManager.GetTasks(new TrackerMessage()));
				// Integration is disposed while the server is still running, before the using
				// block disposes the server.
				integration.Dispose();
			}
		}

		/// <summary>
		/// Writes a provider services file of web service providers, each given as instance/service.
		/// </summary>
		private static void WriteProviders(string file, string prefix, params string[] providers)
		{
			// The message is marked Success before it is written to the provider file.
			ProviderServicesMessage message = new ProviderServicesMessage() { Providers = new ProviderServiceList(), Result = MessageResult.Success };
			foreach(string provider in providers)
			{
				// "Practice/Tracker" gives instance "Practice", used for two of the constructor's
				// arguments, and service "Tracker" at prefix + "Tracker.asmx".
				string[] parts = provider.Split('/');
				// "Configuration" does not parse as an IntegrationService name, so it maps to
				// SystemConfiguration. Every other service part must be an exact enum name, or
				// Enum.Parse throws.
				IntegrationService service = parts[1] == "Configuration" ? IntegrationService.SystemConfiguration : (IntegrationService)Enum.Parse(typeof(IntegrationService), parts[1]);
				message.Providers.Add(new ProviderService("Example", parts[0], parts[0], service, Transport.WebService, prefix + parts[1] + ".asmx"));
			}
			File.WriteAllText(Path.Combine(StorageLocations.ClientConfiguration, file), MessageSerialization.ProviderServices.ToXml(message));
		}

		private static void Print(string call, object reply)
		{
			// Every reply passed here must derive from MessageBase, or the cast throws
			// InvalidCastException.
			MessageBase message = (MessageBase)reply;
			Console.WriteLine(call + ": " + message.Result + (string.IsNullOrEmpty(message.ResultDetails) ? "" : " (" + message.ResultDetails + ")"));
		}

		#region The product's web services
		/// <summary>
		/// What every service does: a provider instance per request over the integration example's
		/// store, and capabilities that let users and guests log on.
		/// </summary>
		public static class Product
		{
			/// <summary>
			/// Runs once, before Product is first used by any service in the application.
			/// </summary>
			static Product()
			{
				Language.Initialize();
			}

			/// <summary>
			/// A new provider instance is created for each call, so no state carries over between
			/// requests in this class.
			/// </summary>
			public static IServiceProviderInstance Instance()
			{
				return new Integration.Product();
			}

			/// <summary>
			/// Sets both logon flags on the incoming message and returns that same message, which
			/// each service then passes to its base GetCapabilities.
			/// </summary>
			public static MessageBase Capabilities(MessageBase message)
			{
				message["UserLogon"] = true;
				message["GuestLogon"] = true;
				return message;
			}
		}

		/// <summary>
		/// The five service classes share this namespace and differ only in their base class. Each
		/// overrides GetProviderInstance and GetCapabilities to delegate to Product.
		/// </summary>
		[WebService(Namespace = "http://www.garrirel.com/Integration/")]
		public class TrackerService : Web.TrackerBase
		{
			public override IServiceProviderInstance GetProviderInstance(MessageBase message) { return Product.Instance(); }
			/// <summary>
			/// XmlInclude lets the XML serializer accept an IntegrationMessage where the signature
			/// declares MessageBase.
			/// </summary>
			[WebMethod, XmlInclude(typeof(IntegrationMessage))]
			public override MessageBase GetCapabilities(MessageBase message) { return base.GetCapabilities(Product.Capabilities(message)); }
		}

		[WebService(Namespace = "http://www.garrirel.com/Integration/")]
		public class AccountsDataService : Web.AccountsDataBase
		{
			public override IServiceProviderInstance GetProviderInstance(MessageBase message) { return Product.Instance(); }
			[WebMethod, XmlInclude(typeof(IntegrationMessage))]
			public override MessageBase GetCapabilities(MessageBase message) { return base.GetCapabilities(Product.Capabilities(message)); }
		}

		[WebService(Namespace = "http://www.garrirel.com/Integration/")]
		public class EntityService : Web.CommonEntityBrokerBase
		{
			public override IServiceProviderInstance GetProviderInstance(MessageBase message) { return Product.Instance(); }
			[WebMethod, XmlInclude(typeof(IntegrationMessage))]
			public override MessageBase GetCapabilities(MessageBase message) { return base.GetCapabilities(Product.Capabilities(message)); }
		}

		[WebService(Namespace = "http://www.garrirel.com/Integration/")]
		public class ConfigurationService : Web.SystemConfigurationServiceBase
		{
			public override IServiceProviderInstance GetProviderInstance(MessageBase message) { return Product.Instance(); }
			[WebMethod, XmlInclude(typeof(IntegrationMessage))]
			public override MessageBase GetCapabilities(MessageBase message) { return base.GetCapabilities(Product.Capabilities(message)); }
		}

		[WebService(Namespace = "http://www.garrirel.com/Integration/")]
		public class ProviderServicesService : Web.ProviderServicesServiceBase
		{
			public override IServiceProviderInstance GetProviderInstance(MessageBase message) { return Product.Instance(); }
			[WebMethod, XmlInclude(typeof(IntegrationMessage))]
			public override MessageBase GetCapabilities(MessageBase message) { return base.GetCapabilities(Product.Capabilities(message)); }
		}
		#endregion
	}
}
