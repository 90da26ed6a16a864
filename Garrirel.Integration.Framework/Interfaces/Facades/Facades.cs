/*
 * Declares the facade interfaces a provider implements for its business logic, and each business
 * actions class is built over one of them. Every call takes a request message and returns a
 * message of the same base type, matching the service interface of the same name. The one
 * difference is the entity broker facade: it has no GetEntityList or GetEntities, and exposes a
 * DataSet for each entity type instead.
 */
using System.Data;

using Garrirel.Integration.Framework.Base.Messages;

namespace Garrirel.Integration.Framework.Interfaces.Facades
{
    /// <summary>
    /// A provider's tracker implementation, called by the tracker business actions.
    /// </summary>
    public interface ITrackerFacade
    {
        TrackerMessageBase GetTasks(TrackerMessageBase message);
        TrackerMessageBase GetTemplates(TrackerMessageBase message);
        TrackerMessageBase CreateTask(TrackerMessageBase message);
        TrackerMessageBase EditTask(TrackerMessageBase message);
        TrackerMessageBase InsertTask(TrackerMessageBase message);
    }

    public interface IAccountsDataFacade
    {
        /// <summary>
        /// Accounts data and accounting periods share one message type in both directions.
        /// </summary>
        AccountsDataMessageBase GetAccountsData(AccountsDataMessageBase message);
        AccountsDataMessageBase GetAccountingPeriods(AccountsDataMessageBase message);
    }

    /// <summary>
    /// A provider's entity broker. The DataSet properties hold the entity list of each entity
    /// type; GetEntityList merges the ones requested.
    /// </summary>
    public interface ICommonEntityBrokerFacade
    {
        CommonEntityBrokerMessageBase GetEntity(CommonEntityBrokerMessageBase message);
        CommonEntityBrokerMessageBase Create(CommonEntityBrokerMessageBase message);
        CommonEntityBrokerMessageBase Edit(CommonEntityBrokerMessageBase message);
        /// <summary>
        /// Update alone uses the entity update message type, as the broker service's Update does.
        /// </summary>
        EntityUpdateMessageBase Update(EntityUpdateMessageBase message);

        DataSet Address { get; }
        DataSet LimitedCompany { get; }
        DataSet Person { get; }
        DataSet SoleTrade { get; }
        DataSet UnincorporatedPartnership { get; }
        DataSet Trust { get; }
        DataSet UnincorporatedCharity { get; }
        DataSet IncorporatedCharity { get; }
        DataSet Estate { get; }
        DataSet Practice { get; }
    }

    public interface IDocumentDataFacade
    {
        /// <summary>
        /// Document data has no message type of its own and travels as a plain MessageBase.
        /// </summary>
        MessageBase GetDocumentData(MessageBase message);
    }

    public interface ISystemConfigurationFacade
    {
        /// <summary>
        /// Reading and writing the settings both take and return the same message type.
        /// </summary>
        SystemConfigurationMessageBase GetSystemConfigurationSettings(SystemConfigurationMessageBase message);
        SystemConfigurationMessageBase SetSystemConfigurationSettings(SystemConfigurationMessageBase message);
    }

    public interface IProviderServicesFacade
    {
        ProviderServicesMessageBase GetProviderServices(ProviderServicesMessageBase message);
    }
}
