using Garrirel.Integration.Framework.Interfaces.Facades;

namespace Garrirel.Integration.Framework.Base.BusinessActions
{
    /// <summary>
    /// The business actions the servers (web and in-process) create over a provider's facade. They
    /// add nothing to their bases; a product overrides the base methods in a class of its own.
    /// </summary>
    public class TrackerBusinessActions : TrackerBusinessActionsBase
    {
        public TrackerBusinessActions(ITrackerFacade facade) : base(facade) { }
    }

    public class AccountsDataBusinessActions : AccountsDataBusinessActionsBase
    {
        public AccountsDataBusinessActions(IAccountsDataFacade facade) : base(facade) { }
    }

    public class CommonEntityBrokerBusinessActions : CommonEntityBrokerBusinessActionsBase
    {
        public CommonEntityBrokerBusinessActions(ICommonEntityBrokerFacade facade) : base(facade) { }
    }

    public class DocumentDataBusinessActions : DocumentDataBusinessActionsBase
    {
        public DocumentDataBusinessActions(IDocumentDataFacade facade) : base(facade) { }
    }

    public class SystemConfigurationBusinessActions : SystemConfigurationBusinessActionsBase
    {
        public SystemConfigurationBusinessActions(ISystemConfigurationFacade facade) : base(facade) { }
    }

    public class ProviderServicesBusinessActions : ProviderServicesBusinessActionsBase
    {
        public ProviderServicesBusinessActions(IProviderServicesFacade facade) : base(facade) { }
    }
}
