/*
 * Tests cascading system configuration. A configuration built from a parent and given a provider
 * reads each section from the parent until that section sets IsOverriding. A parent section with
 * AllowOverride false wins over that, while isolated levels, clones and levels without a provider
 * read their own values. Further tests round-trip a configuration through XML and fix the list
 * rules: one provider per service, several provider services per service with Merge adding only
 * new ones, and one synchronization event per type.
 */
using Garrirel.Integration.Common;
using Garrirel.Integration.Framework;
using Garrirel.Integration.Framework.Base;
using Garrirel.Integration.Framework.Functions;
using Xunit;

public class ConfigurationTests
{
	/// <summary>
	/// A provider only marks a configuration as part of a cascade; nothing else is read from it.
	/// </summary>
	private class Source : ConfigurationProviderBase
	{
		public override string Name { get { return "test"; } }
		public override ConfigurationProviderBase WrappedConfigurationProvider { get; set; }
		public override ProviderServiceListBase GetProviderServices() { return null; }
		public override ProviderServiceListBase GetProviderServices(bool force) { return null; }
		public override SystemConfigurationBase GetSystemConfiguration() { return null; }
		public override SystemConfigurationBase GetSystemConfiguration(bool force) { return null; }
		public override void SetSystemConfiguration(SystemConfigurationBase systemConfiguration) { }
		public override void SetProviderServices(ProviderServiceListBase providerServices) { }
	}

	private static SystemConfiguration Parent()
	{
		// Each value set here differs from a fresh configuration's, so the tests can tell whether
		// a child read its parent or itself.
		SystemConfiguration parent = new SystemConfiguration();
		parent.Synchronization.Behaviour.DisableSynchronization = true;
		parent.Synchronization.Behaviour.LastKnownStateIdentifier = "P";
		parent.Synchronization.Behaviour.SynchronizationEvents.Add(new SynchronizationEvent(SynchronizationType.EntityModified, SynchronizationBehaviour.Accept));
		parent.Synchronization.SynchronizationMasters.PrimaryServiceProviders.Add(new Provider("P1", IntegrationService.Tracker));
		return parent;
	}

	private static SystemConfiguration Child(SystemConfiguration parent)
	{
		SystemConfiguration child = new SystemConfiguration(parent);
		child.Provider = new Source();
		return child;
	}

	/// <summary>
	/// A level that does not override hands out its parent's objects, so its own lists are set,
	/// not read and changed.
	/// </summary>
	[Fact]
	public void ChildReadsParentUntilItOverrides()
	{
		SystemConfiguration child = Child(Parent());
		// This is set while the section does not override, so reads keep returning the parent's
		// true until it does.
		child.Synchronization.Behaviour.DisableSynchronization = false;
		ProviderList own = new ProviderList();
		own.Add(new Provider("C1", IntegrationService.AccountsData));
		child.Synchronization.SynchronizationMasters.PrimaryServiceProviders = own;

		Assert.True(child.Synchronization.Behaviour.DisableSynchronization);
		Assert.Equal("P", child.Synchronization.Behaviour.LastKnownStateIdentifier);
		Assert.Equal("P1", child.Synchronization.SynchronizationMasters.PrimaryServiceProviders[0].InstanceIdentifier);

		child.Synchronization.Behaviour.IsOverriding = true;
		child.Synchronization.SynchronizationMasters.IsOverriding = true;
		Assert.False(child.Synchronization.Behaviour.DisableSynchronization);
		// The child never set this identifier, so once overriding it reads its own default, an
		// empty string.
		Assert.Equal(string.Empty, child.Synchronization.Behaviour.LastKnownStateIdentifier);
		Assert.Equal("C1", child.Synchronization.SynchronizationMasters.PrimaryServiceProviders[0].InstanceIdentifier);
		// The child's own list replaces the parent's; P1 is not merged in.
		Assert.Equal(1, child.Synchronization.SynchronizationMasters.PrimaryServiceProviders.Count);
	}

	[Fact]
	public void OverridingEventsKeepOwnTypesAndTakeTheParentsOthers()
	{
		SystemConfiguration child = Child(Parent());
		child.Synchronization.Behaviour.IsOverriding = true;
		// Overriding with no events of its own still yields the parent's Accept event for
		// EntityModified.
		Assert.Equal(SynchronizationBehaviour.Accept, child.Synchronization.Behaviour.SynchronizationEvents[SynchronizationType.EntityModified].SynchronizationBehaviour);

		SystemConfiguration other = Child(Parent());
		SynchronizationEventList events = new SynchronizationEventList();
		events.Add(new SynchronizationEvent(SynchronizationType.EntityModified, SynchronizationBehaviour.Reject));
		other.Synchronization.Behaviour.SynchronizationEvents = events;
		other.Synchronization.Behaviour.IsOverriding = true;
		Assert.Equal(SynchronizationBehaviour.Reject, other.Synchronization.Behaviour.SynchronizationEvents[SynchronizationType.EntityModified].SynchronizationBehaviour);
		// The child's Reject replaces the parent's event of the same type rather than sitting
		// beside it.
		Assert.Equal(1, other.Synchronization.Behaviour.SynchronizationEvents.Count);
	}

	[Fact]
	public void ParentThatForbidsOverridingWins()
	{
		SystemConfiguration parent = Parent();
		parent.Synchronization.Behaviour.AllowOverride = false;
		SystemConfiguration child = Child(parent);
		child.Synchronization.Behaviour.IsOverriding = true;
		child.Synchronization.Behaviour.DisableSynchronization = false;

		// The child's request to override reads back false because the parent forbids it, and the
		// child reports the parent's AllowOverride.
		Assert.False(child.Synchronization.Behaviour.IsOverriding);
		Assert.False(child.Synchronization.Behaviour.CanOverride);
		Assert.False(child.Synchronization.Behaviour.AllowOverride);
		Assert.True(child.Synchronization.Behaviour.DisableSynchronization);
		// AllowOverride is per section, so the parent's synchronization masters section still
		// allows overriding.
		Assert.True(child.Synchronization.SynchronizationMasters.CanOverride);
	}

	[Fact]
	public void IsolatedUnwrappedAndClonedLevelsUseTheirOwnValues()
	{
		SystemConfiguration child = Child(Parent());
		child.Synchronization.Behaviour.LastKnownStateIdentifier = null;
		// An isolated level reads only itself: DisableSynchronization is its own false, the null
		// it set stays null, and it does not wrap a parent.
		child.Isolated = true;
		Assert.False(child.Synchronization.Behaviour.DisableSynchronization);
		Assert.Null(child.Synchronization.Behaviour.LastKnownStateIdentifier);
		Assert.False(child.Synchronization.Behaviour.IsWrapping);

		child.Isolated = false;
		// The clone is taken after isolation is switched off, yet it comes back isolated and reads
		// its own false.
		SynchronizationBehaviourConfigurationBase clone = (SynchronizationBehaviourConfigurationBase)child.Synchronization.Behaviour.Clone();
		Assert.True(clone.IsIsolated);
		Assert.False(clone.DisableSynchronization);

		// Without a provider there is no cascade: the level always overrides.
		SystemConfiguration unprovided = new SystemConfiguration(Parent());
		Assert.True(unprovided.Synchronization.Behaviour.IsOverriding);
		Assert.False(unprovided.Synchronization.Behaviour.DisableSynchronization);
	}

	[Fact]
	public void GeneralSettingsFollowTheSameOverrideRule()
	{
		SystemConfiguration parent = Parent();
		SystemConfiguration child = Child(parent);
		child.General.IsOverriding = true;
		Assert.True(child.General.IsOverriding);
		parent.General.AllowOverride = false;
		// The parent's flag is read on each access, so forbidding overrides after the child chose
		// to override still turns the override off.
		Assert.False(child.General.IsOverriding);
		Assert.False(child.General.CanOverride);
	}

	[Fact]
	public void ConfigurationTreeRoundTripsThroughXml()
	{
		// The parent has no parent or provider of its own, so every value read back is its own.
		SystemConfiguration back = (SystemConfiguration)Serialization.Deserialize(typeof(SystemConfiguration), Serialization.Serialize(Parent()));

		Assert.True(back.Synchronization.Behaviour.DisableSynchronization);
		Assert.Equal("P", back.Synchronization.Behaviour.LastKnownStateIdentifier);
		Assert.Equal(SynchronizationBehaviour.Accept, back.Synchronization.Behaviour.SynchronizationEvents[0].SynchronizationBehaviour);
		Assert.Equal(IntegrationService.Tracker, back.Synchronization.SynchronizationMasters.PrimaryServiceProviders[0].Service);
	}

	[Fact]
	public void ProviderListKeepsOneProviderPerService()
	{
		ProviderList list = new ProviderList();
		list.Add(new Provider("A", IntegrationService.Tracker));
		Provider b = new Provider("B", IntegrationService.Tracker);
		// A second provider for the same service replaces the first in place, and Add returns that
		// index.
		Assert.Equal(0, list.Add(b));
		Assert.Same(b, list[0]);

		ProviderList other = new ProviderList();
		other.Add(new Provider("C", IntegrationService.Tracker));
		other.Add(new Provider("D", IntegrationService.AccountsData));
		list.Merge(other);
		Assert.Equal(2, list.Count);
		Assert.Equal("C", list[list.IndexOf(IntegrationService.Tracker)].InstanceIdentifier);
		// Merge replaces Tracker's B with C and appends a D that is a different object from the
		// one held by other.
		Assert.NotSame(other[1], list[1]);
	}

	[Fact]
	public void ProviderServiceListAllowsSeveralPerServiceAndMergesOnlyNewOnes()
	{
		ProviderServiceList list = new ProviderServiceList();
		list.Add(new ProviderService("d", "A", "a", IntegrationService.Tracker, Transport.WebService, "http://a/"));
		list.Add(new ProviderService("d", "B", "b", IntegrationService.Tracker, Transport.InProc, "x"));

		ProviderServiceList other = new ProviderServiceList();
		other.Add(new ProviderService("d", "A", "a", IntegrationService.Tracker, Transport.WebService, "http://a/"));
		other.Add(new ProviderService("d", "A", "a", IntegrationService.Tracker, Transport.WebService, "http://other/"));
		// The exact copy of A is skipped and the entry differing only in location is added, giving
		// three entries; two Tracker services were already allowed side by side.
		list.Merge(other);

		Assert.Equal(3, list.Count);
		Assert.Equal("http://other/", list[2].Location);
		Assert.Equal(3, ((ProviderServiceList)list.Clone()).Count);
	}

	[Fact]
	public void EventListKeepsTheFirstEventOfAType()
	{
		SynchronizationEventList list = new SynchronizationEventList();
		list.Add(new SynchronizationEvent(SynchronizationType.EntityModified, SynchronizationBehaviour.Accept));
		// Add returns the index of the existing EntityModified event and leaves that event as it
		// was, so the first one added is kept.
		Assert.Equal(0, list.Add(new SynchronizationEvent(SynchronizationType.EntityModified, SynchronizationBehaviour.Reject)));
		Assert.Equal(SynchronizationBehaviour.Accept, list[SynchronizationType.EntityModified].SynchronizationBehaviour);

		// Setting by type replaces the event without adding one.
		list[SynchronizationType.EntityModified] = new SynchronizationEvent(SynchronizationType.EntityModified, SynchronizationBehaviour.Prompt);
		Assert.Equal(1, list.Count);
		Assert.Equal(SynchronizationBehaviour.Prompt, list[0].SynchronizationBehaviour);
	}
}
