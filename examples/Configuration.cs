using System;
using Garrirel.Integration.Client;
using Garrirel.Integration.Common;
using Garrirel.Integration.Framework;
using Garrirel.Integration.Framework.Base;

namespace Examples
{
	/// <summary>
	/// System configuration (005, 019) and user context (001): builds a parent configuration and a
	/// child that wraps it, from the arguments, and prints the values each level reads.
	/// Arguments: PARENT CHILD [USER@PRODUCT]. PARENT and CHILD are comma lists of settings:
	/// disable, event=BEHAVIOUR (for EntityModified), master=SERVICE:ID, state=ID, override (the
	/// child overrides its parent), noallow (forbids overriding below), isolated; "-" for none.
	/// </summary>
	public static class Configuration
	{
		/// <summary>
		/// The child's configuration provider: only its presence matters, it marks the cascade.
		/// </summary>
		private class Source : ConfigurationProviderBase
		{
			public override string Name { get { return "example"; } }
			public override ConfigurationProviderBase WrappedConfigurationProvider { get; set; }
			public override ProviderServiceListBase GetProviderServices() { return new ProviderServiceList(); }
			public override ProviderServiceListBase GetProviderServices(bool force) { return new ProviderServiceList(); }
			public override SystemConfigurationBase GetSystemConfiguration() { return null; }
			public override SystemConfigurationBase GetSystemConfiguration(bool force) { return null; }
			public override void SetSystemConfiguration(SystemConfigurationBase systemConfiguration) { }
			public override void SetProviderServices(ProviderServiceListBase providerServices) { }
		}

		private class Host : UserContextProvider
		{
		}

		public static void Run(string[] args)
		{
			SystemConfiguration parent = new SystemConfiguration();
			Apply(parent, args[0]);
			SystemConfiguration child = new SystemConfiguration(parent);
			child.Provider = new Source();
			Apply(child, args[1]);
			Print("parent", parent);
			Print("child", child);

			if (args.Length > 2)
			{
				Host host = new Host();
				string[] identity = args[2].Split('@');
				host.CurrentUserContext = new UserContext(identity[0]);
				host.ProductName = identity.Length > 1 ? identity[1] : null;
				Console.WriteLine("user {0} in product {1}, icon {2}x{3}", host.CurrentUserContext.Username, host.ProductName, host.ProductIcon.Width, host.ProductIcon.Height);
			}
		}

		/// <summary>
		/// Lists are set whole: a level that does not override hands out its parent's lists.
		/// </summary>
		private static void Apply(SystemConfiguration configuration, string settings)
		{
			SynchronizationBehaviourConfigurationBase behaviour = configuration.Synchronization.Behaviour;
			SynchronizationMasterConfigurationBase masters = configuration.Synchronization.SynchronizationMasters;
			SynchronizationEventList events = new SynchronizationEventList();
			ProviderList providers = new ProviderList();
			foreach (string setting in settings.Split(','))
			{
				string[] p = setting.Split('=', ':');
				switch (p[0])
				{
					case "disable": behaviour.DisableSynchronization = true; break;
					case "event": events.Add(new SynchronizationEvent(SynchronizationType.EntityModified, (SynchronizationBehaviour)Enum.Parse(typeof(SynchronizationBehaviour), p[1]))); break;
					case "master": providers.Add(new Provider(p[2], (IntegrationService)Enum.Parse(typeof(IntegrationService), p[1]))); break;
					case "state": behaviour.LastKnownStateIdentifier = p[1]; break;
					case "override": behaviour.IsOverriding = masters.IsOverriding = configuration.General.IsOverriding = true; break;
					case "noallow": behaviour.AllowOverride = masters.AllowOverride = configuration.General.AllowOverride = false; break;
					case "isolated": configuration.Isolated = true; break;
				}
			}
			behaviour.SynchronizationEvents = events;
			masters.PrimaryServiceProviders = providers;
		}

		private static void Print(string name, SystemConfiguration configuration)
		{
			SynchronizationBehaviourConfigurationBase behaviour = configuration.Synchronization.Behaviour;
			SynchronizationMasterConfigurationBase masters = configuration.Synchronization.SynchronizationMasters;
			Console.WriteLine("{0}: wrapping={1} isolated={2} overriding={3} canOverride={4}", name, behaviour.IsWrapping, behaviour.IsIsolated, behaviour.IsOverriding, behaviour.CanOverride);
			Console.WriteLine("  disable synchronization = {0}", behaviour.DisableSynchronization);
			Console.WriteLine("  last known state = '{0}'", behaviour.LastKnownStateIdentifier);
			foreach (SynchronizationEventBase e in behaviour.SynchronizationEvents)
				Console.WriteLine("  event {0} = {1}", e.Type, e.SynchronizationBehaviour);
			foreach (ProviderBase provider in masters.PrimaryServiceProviders)
				Console.WriteLine("  master {0} = {1}", provider.Service, provider.InstanceIdentifier);
		}
	}
}
