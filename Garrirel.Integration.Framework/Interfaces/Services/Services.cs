using Garrirel.Integration.Framework.Base.Messages;

namespace Garrirel.Integration.Framework.Interfaces.Services
{
    /// <summary>
    /// A server-side service: finds the provider instance that serves a request.
    /// </summary>
    public interface IService
    {
        IServiceProviderInstance GetProviderInstance(MessageBase message);
    }

    /// <summary>
    /// Calls every service answers: its capabilities and a ping.
    /// </summary>
    public interface IIntegrationService
    {
        MessageBase GetCapabilities(MessageBase message);
        MessageBase Ping(MessageBase message);
    }

    /// <summary>
    /// Tracker tasks and templates.
    /// </summary>
    public interface ITrackerService
    {
        TrackerMessageBase GetTasks(TrackerMessageBase message);
        TrackerMessageBase GetTemplates(TrackerMessageBase message);
        TrackerMessageBase CreateTask(TrackerMessageBase message);
        TrackerMessageBase EditTask(TrackerMessageBase message);
        TrackerMessageBase InsertTask(TrackerMessageBase message);
    }

    /// <summary>
    /// Accounts data and accounting periods.
    /// </summary>
    public interface IAccountsDataService
    {
        AccountsDataMessageBase GetAccountsData(AccountsDataMessageBase message);
        AccountsDataMessageBase GetAccountingPeriods(AccountsDataMessageBase message);
    }

    /// <summary>
    /// Entities of the common entity broker.
    /// </summary>
    public interface ICommonEntityBrokerService
    {
        CommonEntityBrokerMessageBase GetEntity(CommonEntityBrokerMessageBase message);
        CommonEntityBrokerMessageBase GetEntityList(CommonEntityBrokerMessageBase message);
        EntitySynchronizationMessageBase GetEntities(EntitySynchronizationMessageBase message);
        CommonEntityBrokerMessageBase Create(CommonEntityBrokerMessageBase message);
        CommonEntityBrokerMessageBase Edit(CommonEntityBrokerMessageBase message);
        EntityUpdateMessageBase Update(EntityUpdateMessageBase message);
    }

    /// <summary>
    /// Document data, as an untyped message.
    /// </summary>
    public interface IDocumentDataService
    {
        MessageBase GetDocumentData(MessageBase message);
    }

    /// <summary>
    /// The central system configuration.
    /// </summary>
    public interface ISystemConfigurationService
    {
        SystemConfigurationMessageBase GetSystemConfigurationSettings(SystemConfigurationMessageBase message);
        SystemConfigurationMessageBase SetSystemConfigurationSettings(SystemConfigurationMessageBase message);
    }

    /// <summary>
    /// The provider services a service knows of.
    /// </summary>
    public interface IProviderServicesService
    {
        ProviderServicesMessageBase GetProviderServices(ProviderServicesMessageBase message);
    }
}
