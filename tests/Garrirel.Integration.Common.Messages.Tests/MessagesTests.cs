/*
 * Checks that message types keep their values through XML: tracker tasks, an accounting period,
 * entity broker data with a practice data set, system configuration converted by Formatters, and
 * provider services with their properties. The remaining tests cover synchronization. Sync builds
 * a message for company C1 with officer P1, and its metadata also lists an officer P2 that is
 * absent from the data set; BuildChangeList or ManageAdditionalEntities then compares the data
 * with the metadata. The assertions show which dates give Modified, PreviouslyModified or a
 * failure, how an entity with no local id is queued for matching, how a dry run's metadata is
 * compared and that a clone keeps its own values.
 */
using System;
using Garrirel.Integration.Common;
using Garrirel.Integration.Common.AccountingData;
using Garrirel.Integration.Common.Messages;
using Garrirel.Integration.Common.Metadata;
using Garrirel.Integration.Common.TrackerData;
using Garrirel.Integration.Common.Xps.DomainModel;
using Garrirel.Integration.Common.Xps.DomainModel.Activity.BodyCorporate.Company;
using Garrirel.Integration.Common.Xps.DomainModel.People;
using Garrirel.Integration.Framework;
using Garrirel.Integration.Framework.Functions;
using Xunit;
using Meta = Garrirel.Integration.Common.Metadata.Metadata;

public class MessagesTests
{
	[Fact]
	public void MessagesRoundTripWithTheirValuesAndResult()
	{
		// EntityType is left unset and comes back as EntityType.Null.
		TrackerMessage tracker = new TrackerMessage { EntityId = "C1", TaxYear = 2024, TaskID = "T1", Result = MessageResult.Queued };
		tracker.TrackerData.Tasks.Add(new TrackerDataTask("T1") { Code = "RETURN" });
		TrackerMessage trackerBack = (TrackerMessage)Serialization.Deserialize(typeof(TrackerMessage), Serialization.Serialize(tracker));
		Assert.Equal(2024, trackerBack.TaxYear);
		Assert.Equal(EntityType.Null, trackerBack.EntityType);
		// The task is found by its Code and still carries the ID given to its constructor.
		Assert.Equal("T1", trackerBack.TrackerData.Tasks.GetTaskByCode("RETURN").TaskID);
		Assert.Equal(MessageResult.Queued, trackerBack.Result);

		AccountsDataMessage accounts = new AccountsDataMessage { EntityId = "C1", EntityType = EntityType.LimitedCompany, Result = MessageResult.Success };
		accounts.Period = new AccountsDataPeriod(new DateTime(2024, 4, 6), new DateTime(2025, 4, 5));
		AccountsDataMessage accountsBack = MessageSerialization.AccountsData.FromXml(MessageSerialization.AccountsData.ToXml(accounts));
		// Period is exposed through its interface, so the concrete type is needed to read EndDate.
		Assert.Equal(new DateTime(2025, 4, 5), ((AccountsDataPeriod)accountsBack.Period).EndDate);
		Assert.Equal(EntityType.LimitedCompany, accountsBack.EntityType);
		Assert.Equal(MessageResult.Success, accountsBack.Result);

		// The arguments are the selected entity id, its type, the related entities to include and
		// the service provider id, which comes back as ServiceProviderId.
		CommonEntityBrokerMessage entity = new CommonEntityBrokerMessage("P1", EntityType.Person, RelatedEntities.All, "SP1") { Result = MessageResult.Error, ResultData = "Invoke" };
		PracticeDomain domain = new PracticeDomain();
		domain.CreatePerson("Ann Smith").EntityID = "P1";
		entity.XpsDataSet = domain.DomainDataSet;
		CommonEntityBrokerMessage entityBack = MessageSerialization.CommonEntityBroker.FromXml(MessageSerialization.CommonEntityBroker.ToXml(entity));
		Assert.Equal("SP1", entityBack.ServiceProviderId);
		Assert.Equal(RelatedEntities.All, entityBack.RelatedEntities);
		Assert.Equal(MessageResult.Error, entityBack.Result);
		Assert.Equal("Invoke", entityBack.ResultData);
		// Wrapping the read-back message in EntityDataMessage finds P1 in the carried data set as
		// the selected entity.
		Assert.Equal("P1", new EntityDataMessage(entityBack).SelectedEntity.EntityID);
	}

	[Fact]
	public void SystemConfigurationTravelsAsAMessage()
	{
		SystemConfiguration configuration = new SystemConfiguration();
		configuration.Synchronization.Behaviour.LastKnownStateIdentifier = "S1";
		configuration.Synchronization.SynchronizationMasters.PrimaryServiceProviders.Add(new Provider("A1", IntegrationService.AccountsData));

		// Formatters turns the configuration into a message, the message goes through XML, and
		// Formatters then turns it back.
		SystemConfigurationMessage message = MessageSerialization.SystemConfiguration.FromXml(MessageSerialization.SystemConfiguration.ToXml(
			(SystemConfigurationMessage)Formatters.ToSystemConfigurationMessage(configuration)));
		SystemConfiguration back = (SystemConfiguration)Formatters.ToSystemConfiguration(message);

		Assert.Equal(MessageResult.Success, message.Result);
		Assert.Equal("S1", back.Synchronization.Behaviour.LastKnownStateIdentifier);
		// The rebuilt behaviour section points back at the configuration that owns it.
		Assert.Same(back, back.Synchronization.Behaviour.SystemConfiguration);
		Assert.Equal("A1", back.Synchronization.SynchronizationMasters.PrimaryServiceProviders[0].InstanceIdentifier);
		Assert.Null(Formatters.ToSystemConfiguration(null));
	}

	[Fact]
	public void ProviderServicesTravelWithTheirProperties()
	{
		ProviderServicesMessage message = new ProviderServicesMessage();
		ProviderService service = new ProviderService("d", "T1", "Tracker", IntegrationService.Tracker, Transport.WebService, "http://host/tracker.asmx");
		service.Properties["Timeout"] = 30;
		message.Providers.Add(service);

		ProviderServicesMessage back = MessageSerialization.ProviderServices.FromXml(MessageSerialization.ProviderServices.ToXml(message));

		Assert.Equal("http://host/tracker.asmx", back.Providers[0].Location);
		// Assert.Equal compares the boxed values here, so the property comes back as an int equal
		// to 30, not as text.
		Assert.Equal(30, back.Providers[0].Properties["Timeout"]);
	}

	/// <summary>
	/// Baseline date: P1 is always modified at this date, and tests pass it wherever nothing is
	/// meant to have changed.
	/// </summary>
	private static readonly DateTime Synced = new DateTime(2024, 1, 1);

	/// <summary>
	/// A sync message for company C1 (with officer P1) as the client knows them: both last
	/// modified at lastModified and last known at lastKnown.
	/// </summary>
	private static EntitySynchronizationDataMessage Sync(DateTime companyModified, DateTime lastModified, DateTime lastKnown, string localId)
	{
		PracticeDomain domain = new PracticeDomain();
		IPerson person = domain.CreatePerson("Ann Smith");
		person.EntityID = "P1";
		person.DateModified = Synced;
		ICompany company = domain.CreateCompany();
		company.EntityID = "C1";
		// This is the data-side date for C1; the change list's NewDate for the company is taken
		// from it.
		company.DateModified = companyModified;
		company.Officers.Add(person);
		CommonEntityBrokerMessage entity = new CommonEntityBrokerMessage("C1", EntityType.LimitedCompany, RelatedEntities.All, "SP1");
		entity.XpsDataSet = domain.DomainDataSet;

		Meta metadata = new Meta { ServiceProvider = "SP1" };
		// The subject item uses lastModified both as its last modified date and as its date last
		// modified as subject, and lastKnown as its last known date. An empty localId marks the
		// company as not yet imported.
		metadata.SubjectItem = new MetadataItem(localId, DomainEntityType.Company, "C1", EntityRelationship.None, DomainEntityType.Company, "C1", false, lastModified, lastKnown, "subject", "", Relevance.Normal, lastModified);
		metadata.SignificantRelationships.Add(new MetadataRelationship(DomainEntityType.Company, "C1", EntityRelationship.Officers));
		metadata.Items.Add(new MetadataItem("L-P1", DomainEntityType.Person, "P1", EntityRelationship.Officers, DomainEntityType.Company, "C1", false, Synced, Synced, "officer"));
		// P2 is listed as an officer in the metadata but is absent from the data set, and the
		// change list reports it as Modified with usage Added.
		metadata.Items.Add(new MetadataItem("L-P2", DomainEntityType.Person, "P2", EntityRelationship.Officers, DomainEntityType.Company, "C1", false, Synced, Synced, "gone"));
		EntitySynchronizationDataMessage sync = new EntitySynchronizationDataMessage(entity);
		// The metadata is handed to the bundle as serialized XML, not as an object.
		sync.MetadataBundle.SetSubjectEntity(metadata.Serialize());
		return sync;
	}

	[Fact]
	public void ChangeListIsBuiltForTheEntitiesOfThePracticeDataSet()
	{
		EntitySynchronizationDataMessage sync = Sync(new DateTime(2024, 3, 1), Synced, Synced, "L-C1");

		// BuildChangeList fills in the message it is given and returns that same instance.
		Assert.Same(sync, Utilities.BuildChangeList(sync));

		Assert.True(sync.HasChanges);
		IChangeListItem company = sync.ChangeList.GetChanges(DomainEntityType.Company, "C1")[0];
		// The company's March date is after both January metadata dates, so C1 is Modified with
		// the March date as NewDate.
		Assert.Equal(DataChangedState.Modified, company.DataChange);
		Assert.Equal(new DateTime(2024, 3, 1), company.NewDate);
		Assert.Equal(DataChangedState.Unchanged, sync.ChangeList.GetChanges(DomainEntityType.Person, "P1")[0].DataChange);
		IChangeListItem missing = sync.ChangeList.GetChanges(DomainEntityType.Person, "P2")[0];
		Assert.Equal(DataChangedState.Modified, missing.DataChange);
		Assert.Equal(UsageChangedState.Added, missing.UsageChange);
	}

	/// <summary>
	/// Each row gives the company's DateModified, the subject's last modified and last known dates,
	/// and the expected outcome. All dates equal leave it Unchanged. A newer company date that the
	/// client already knows, or one whose last known date is unset, is PreviouslyModified. Row four
	/// (last modified February, last known January, company March), row five (last known April,
	/// after the company's March) and row six (last modified February, after the company's January)
	/// fail and stay Unchanged.
	/// </summary>
	[Theory]
	[InlineData("2024-01-01", "2024-01-01", "2024-01-01", DataChangedState.Unchanged, SuccessState.Success)]
	[InlineData("2024-03-01", "2024-01-01", "2024-03-01", DataChangedState.PreviouslyModified, SuccessState.Success)]
	[InlineData("2024-03-01", "2024-01-01", "0001-01-01", DataChangedState.PreviouslyModified, SuccessState.Success)]
	[InlineData("2024-03-01", "2024-02-01", "2024-01-01", DataChangedState.Unchanged, SuccessState.Failed)]
	[InlineData("2024-03-01", "2024-01-01", "2024-04-01", DataChangedState.Unchanged, SuccessState.Failed)]
	[InlineData("2024-01-01", "2024-02-01", "0001-01-01", DataChangedState.Unchanged, SuccessState.Failed)]
	public void SubjectStateFollowsTheDates(string companyModified, string lastModified, string lastKnown, DataChangedState data, SuccessState success)
	{
		EntitySynchronizationDataMessage sync = Sync(DateTime.Parse(companyModified), DateTime.Parse(lastModified), DateTime.Parse(lastKnown), "L-C1");
		Utilities.BuildChangeList(sync);
		IChangeListItem company = sync.ChangeList.GetChanges(DomainEntityType.Company, "C1")[0];
		Assert.Equal(data, company.DataChange);
		Assert.Equal(success, company.Succeeded);
	}

	[Fact]
	public void SubjectNotYetImportedIsNewAndQueuedForMatching()
	{
		// With an empty local id the company is New and shared, and the message queues it for
		// matching along with a practice domain that holds its data.
		EntitySynchronizationDataMessage sync = Sync(new DateTime(2024, 3, 1), Synced, Synced, "");
		Utilities.BuildChangeList(sync);

		IChangeListItem company = sync.ChangeList.GetChanges(DomainEntityType.Company, "C1")[0];
		Assert.Equal(DataChangedState.New, company.DataChange);
		Assert.True(company.IsShared);
		Assert.Equal("C1", sync.MatchedEntities.ImportingEntities[0].EntityId);
		Assert.NotNull(sync.MatchedEntities.PracticeDomain.GetDomainEntity(DomainEntityType.Company, "C1"));
	}

	[Fact]
	public void ClientComparesItsMetadataWithTheDryRun()
	{
		EntitySynchronizationDataMessage sync = Sync(Synced, Synced, Synced, "L-C1");
		Meta dryRun = new Meta { ServiceProvider = "SP1" };
		dryRun.SubjectItem = new MetadataItem("L-C1", DomainEntityType.Company, "C1", EntityRelationship.None, DomainEntityType.Company, "C1", false, Synced, Synced, "subject", "", Relevance.Normal, Synced);
		dryRun.SignificantRelationships.Add(new MetadataRelationship(DomainEntityType.Company, "C1", EntityRelationship.Officers));
		// The dry run dates P1 in May, later than the message's metadata, so P1 is reported
		// Modified; P2 is absent from the dry run and comes out Removed.
		dryRun.Items.Add(new MetadataItem("L-P1", DomainEntityType.Person, "P1", EntityRelationship.Officers, DomainEntityType.Company, "C1", false, new DateTime(2024, 5, 1), Synced, "officer"));
		// P3 is shared and has no local id. It is reported Added, and because the handler below
		// allows it to be managed, its resolution is Resolve.
		dryRun.Items.Add(new MetadataItem("", DomainEntityType.Person, "P3", EntityRelationship.Officers, DomainEntityType.Company, "C1", true, Synced, Synced, "new officer"));
		MetadataBundle bundle = new MetadataBundle();
		bundle.SetSubjectEntity(dryRun.Serialize());
		// P3's own metadata is carried in the bundle's related entities.
		Meta officer = new Meta { ServiceProvider = "SP1" };
		officer.SubjectItem = new MetadataItem("", DomainEntityType.Person, "P3", EntityRelationship.None, DomainEntityType.Person, "P3", false, Synced, Synced, "subject");
		bundle.RelatedEntities.Add(officer);
		// The shared officer, not yet imported here, is queued for matching; the handler can manage it.
		sync.OnMatchEntities += delegate(object sender, IFindMatchingEntitiesEventArgs e) { e.MatchedEntities.ImportingEntities[0].CanManage = true; };

		sync.ManageAdditionalEntities(bundle);

		Assert.Equal(DataChangedState.Unchanged, sync.ChangeList.GetChanges(DomainEntityType.Company, "C1")[0].DataChange);
		Assert.Equal(DataChangedState.Modified, sync.ChangeList.GetChanges(DomainEntityType.Person, "P1")[0].DataChange);
		Assert.Equal(UsageChangedState.Removed, sync.ChangeList.GetChanges(DomainEntityType.Person, "P2")[0].UsageChange);
		IChangeListItem added = sync.ChangeList.GetChanges(DomainEntityType.Person, "P3")[0];
		Assert.Equal(UsageChangedState.Added, added.UsageChange);
		Assert.Equal(EntityResolution.Resolve, added.Resolution);
		Assert.True(added.IsShared);
		// The message keeps the dry-run bundle under the key DryRunMetadata.
		Assert.Same(bundle, sync.Get("DryRunMetadata"));
	}

	[Fact]
	public void ACloneKeepsItsValuesApartFromTheOriginal()
	{
		EntitySynchronizationDataMessage sync = Sync(Synced, Synced, Synced, "L-C1");
		// The copy constructor gives the clone its own result data and change list, so setting
		// ResultData on the clone leaves the source's null.
		EntitySynchronizationDataMessage clone = new EntitySynchronizationDataMessage(sync);
		clone.ResultData = "clone";

		Assert.Equal("C1", clone.SubjectEntity.EntityId);
		Assert.Null(sync.ResultData);
		Assert.NotSame(clone.ChangeList, sync.ChangeList);
	}
}
