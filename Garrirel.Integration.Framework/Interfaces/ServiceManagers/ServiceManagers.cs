using System.Windows.Forms;

using Garrirel.Integration.Framework.Base;
using Garrirel.Integration.Framework.Base.Messages;

namespace Garrirel.Integration.Framework.Interfaces.ServiceManagers
{
    /// <summary>
    /// Client calls to the tracker service. The owner overloads may show dialogs.
    /// </summary>
    public interface ITrackerServiceManager
    {
        IEntityTrackerData GetTasks(TrackerMessageBase message);
        IEntityTrackerData GetTemplates(TrackerMessageBase message);
        IEntityTrackerData CreateTask(TrackerMessageBase message);
        IEntityTrackerData CreateTask(TrackerMessageBase message, IWin32Window owner);
        IEntityTrackerData EditTask(TrackerMessageBase message);
        IEntityTrackerData EditTask(TrackerMessageBase message, IWin32Window owner);
        IEntityTrackerData InsertTask(TrackerMessageBase message);
        IEntityTrackerData InsertTask(TrackerMessageBase message, IWin32Window owner);
        DialogResult ProcessMessage(ref IEntityTrackerData message);
        DialogResult ProcessMessage(ref IEntityTrackerData message, IWin32Window owner);
    }

    /// <summary>
    /// Client calls to the accounts data services of all providers.
    /// </summary>
    public interface IAccountsServiceManager
    {
        IEntityAccountsData Select(AccountsDataMessageBase message);
        IEntityAccountsData Select(AccountsDataMessageBase message, IWin32Window owner);
        IEntityAccountsData GetAccountsData(AccountsDataMessageBase message);
        IEntityAccountsData GetAccountingPeriods(AccountsDataMessageBase message);
        DialogResult ProcessMessage(ref IEntityAccountsData message);
        DialogResult ProcessMessage(ref IEntityAccountsData message, IWin32Window owner);
    }

    /// <summary>
    /// The configuration provider chain and the options dialog.
    /// </summary>
    public interface IConfigurationServiceManager
    {
        void ShowOptions();
        void ShowOptions(IWin32Window owner);
        void ShowOptions(IWin32Window owner, FormHandler callback);
        void SetConfigurationProvider(ConfigurationProviderBase configurationProvider);
        void SetConfigurationProviderAndWrap(ConfigurationProviderBase configurationProvider);
        ConfigurationProviderBase GetConfigurationProvider();
        SynchronizationBehaviour SynchronizationBehaviour(SynchronizationType synchronizationEvent);
    }

    /// <summary>
    /// The user context of the integration.
    /// </summary>
    public interface IIntegrationServiceManager
    {
        void ClearUserContext();
        void SetUserContextProvider(IUserContextProvider userContextProvider);
    }

    /// <summary>
    /// Entity synchronization; its queue is disposed when the integration shuts down.
    /// </summary>
    public interface IEntityServiceManager
    {
        object SynchronizationQueue { get; }
    }
}
