using System;
using System.Globalization;
using Garrirel.Integration.Common.AccountingData;
using Garrirel.Integration.Common.Messages;
using Garrirel.Integration.Common.Metadata;
using Garrirel.Integration.Common.TrackerData;
using Garrirel.Integration.Common.Xps.DomainModel;
using Garrirel.Integration.Common.Xps.DomainModel.Activity.BodyCorporate.Company;
using Garrirel.Integration.Common.Xps.DomainModel.People;
using Garrirel.Integration.Framework;
using Garrirel.Integration.Framework.Functions;
using Meta = Garrirel.Integration.Common.Metadata.Metadata;

namespace Examples
{
	/// <summary>
	/// Messages (002, 005): a tracker, an accounts and an entity message built from the arguments,
	/// each written to XML and read back; then the synchronization data of the entity message and
	/// the change list built for the company and its officer in its practice data set, also
	/// written and read back.
	/// Arguments: RESULT COMPANYID COMPANY PERSON TAXYEAR PERIODSTART PERIODEND SYNCED, where the
	/// dates are yyyy-MM-dd and SYNCED is the date the client last synchronized both entities.
	/// </summary>
	public static class Messages
	{
		public static void Run(string[] args)
		{
			CultureInfo inv = CultureInfo.InvariantCulture;
			MessageResult result = (MessageResult)Enum.Parse(typeof(MessageResult), args[0]);
			string companyId = args[1];
			DateTime start = DateTime.ParseExact(args[5], "yyyy-MM-dd", inv), end = DateTime.ParseExact(args[6], "yyyy-MM-dd", inv);
			DateTime synced = DateTime.ParseExact(args[7], "yyyy-MM-dd", inv);

			// Tracker: MessageSerialization has no tracker helper, so the serializer it uses is called.
			TrackerMessage tracker = new TrackerMessage();
			tracker.EntityId = companyId;
			tracker.EntityType = EntityType.LimitedCompany;
			tracker.TaxYear = int.Parse(args[4], inv);
			tracker.TaskID = "T1";
			tracker.TrackerData.Tasks.Add(new TrackerDataTask("T1") { Code = "RETURN", TaxYear = tracker.TaxYear, DueDate = end });
			tracker.Result = result;
			TrackerMessage trackerBack = (TrackerMessage)Serialization.Deserialize(typeof(TrackerMessage), Serialization.Serialize(tracker));
			Console.WriteLine("tracker: {0} {1} {2} task {3} due {4:yyyy-MM-dd}, result {5}", trackerBack.EntityType, trackerBack.EntityId, trackerBack.TaxYear,
				trackerBack.TrackerData.Tasks.GetTaskByCode("RETURN").TaskID, trackerBack.TrackerData.Tasks.GetTaskByCode("RETURN").DueDate, trackerBack.Result);

			AccountsDataMessage accounts = new AccountsDataMessage();
			accounts.EntityId = companyId;
			accounts.EntityType = EntityType.LimitedCompany;
			accounts.Period = new AccountsDataPeriod(start, end);
			AccountsData data = new AccountsData();
			data.Periods.Add(new AccountsDataPeriod(start, end));
			accounts.AccountsData = data;
			accounts.PriorPeriods = 1;
			accounts.Result = result;
			AccountsDataMessage accountsBack = MessageSerialization.AccountsData.FromXml(MessageSerialization.AccountsData.ToXml(accounts));
			Console.WriteLine("accounts: {0} {1} period {2}, {3} period(s) of data, prior {4}, result {5}", accountsBack.EntityType, accountsBack.EntityId,
				accountsBack.Period, ((AccountsData)accountsBack.AccountsData).Periods.Count, accountsBack.PriorPeriods, accountsBack.Result);

			PracticeDomain domain = new PracticeDomain();
			IPerson person = domain.CreatePerson(args[3]);
			person.EntityID = "P1";
			person.DateModified = synced;
			ICompany company = domain.CreateCompany();
			company.EntityID = companyId;
			company.ActivityName = args[2];
			company.DateModified = DateTime.Today;
			company.Officers.Add(person);
			CommonEntityBrokerMessage entity = new CommonEntityBrokerMessage(companyId, EntityType.LimitedCompany, RelatedEntities.All, "SP1");
			entity.XpsDataSet = domain.DomainDataSet;
			entity.Result = result;
			CommonEntityBrokerMessage entityBack = MessageSerialization.CommonEntityBroker.FromXml(MessageSerialization.CommonEntityBroker.ToXml(entity));
			Console.WriteLine("entity: {0} {1} from {2}, selected {3}, result {4}", entityBack.EntityType, entityBack.EntityId, entityBack.ServiceProviderId,
				new EntityDataMessage(entityBack).SelectedEntity, entityBack.Result);

			// The client's metadata: the company as subject with its officer, both last seen at SYNCED.
			Meta metadata = new Meta { ServiceProvider = "SP1" };
			metadata.SubjectItem = new MetadataItem("L-" + companyId, DomainEntityType.Company, companyId, EntityRelationship.None, DomainEntityType.Company, companyId, false, synced, synced, "subject", "", Relevance.Normal, synced);
			metadata.SignificantRelationships.Add(new MetadataRelationship(DomainEntityType.Company, companyId, EntityRelationship.Officers));
			metadata.Items.Add(new MetadataItem("L-P1", DomainEntityType.Person, "P1", EntityRelationship.Officers, DomainEntityType.Company, companyId, false, synced, synced, "officer"));
			EntitySynchronizationDataMessage sync = new EntitySynchronizationDataMessage(entityBack);
			sync.MetadataBundle.SetSubjectEntity(metadata.Serialize());

			Utilities.BuildChangeList(sync);
			Console.WriteLine("synchronization of {0}: has changes {1}", sync.SubjectEntity.SelectedEntity, sync.HasChanges);
			foreach (IChangeListItem change in sync.ChangeList)
			{
				Console.WriteLine("  {0} {1}: data {2}, usage {3}, {4} {5}", change.EntityType, change.EntityId, change.DataChange, change.UsageChange, change.Succeeded, change.Reason);
			}
			EntitySynchronizationDataMessage syncBack = MessageSerialization.EntitySynchronizationDataMessage.FromXml(MessageSerialization.EntitySynchronizationDataMessage.ToXml(sync));
			Console.WriteLine("read back: {0} changes, has changes {1}, subject {2}", syncBack.ChangeList.Count, syncBack.HasChanges, syncBack.SubjectEntityLocalID);
		}
	}
}
