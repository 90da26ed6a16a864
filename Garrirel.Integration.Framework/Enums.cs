using System;

namespace Garrirel.Integration.Framework
{
    /// <summary>
    /// Values are explicit and not contiguous (the charities are 99 and 100). Code converting to or
    /// from int depends on these numbers.
    /// </summary>
    public enum EntityType
    {
        /// <summary>
        /// Zero, so an unset EntityType field reads as Null.
        /// </summary>
        Null = 0,
        Address = 1,
        Person = 2,
        SoleTrade = 3,
        UnincorporatedPartnership = 4,
        LimitedCompany = 5,
        Trust = 6,
        Estate = 7,
        Practice = 8,
        FinancialInstitution = 9,
        /// <summary>
        /// A client of the practice of any kind: a company, sole trade or partnership.
        /// </summary>
        Client = 10,
        Settlor = 11,
        UnincorporatedCharity = 99,
        IncorporatedCharity = 100
    }

    public enum IntegrationService
    {
        SystemConfiguration = 0,
        ProviderServices = 1,
        CommonEntityBroker = 2,
        AccountsData = 3,
        DocumentData = 4,
        Tracker = 5,
        /// <summary>
        /// Served in-process by the common entity broker.
        /// </summary>
        XbrlRendering = 6
    }

    /// <summary>
    /// There is no member for 0 or 8. An unset field therefore holds an unnamed value.
    /// </summary>
    public enum IntegrationState
    {
        EntityUpdated = 1,
        EntityLastUpdated = 2,
        EntityUpdating = 3,
        UpdateAvailable = 4,
        Resolutions = 5,
        EntityNotLinked = 6,
        Checking = 7,
        IntegrationDisabled = 9,
        SynchronizationDisabled = 10,
        EntityDeleted = 11,
        IntegrationIdle = 12,
        LicenceInvalid = 13,
        Readonly = 14
    }

    public enum MessageResult
    {
        /// <summary>
        /// Zero, so an unset result is Pending. MessageBase.Result also returns Pending when the
        /// key is absent.
        /// </summary>
        Pending = 0,
        Success = 1,
        /// <summary>
        /// GetEntities treats this like any other non-Success result and copies it to the outer
        /// message.
        /// </summary>
        SuccessWithWarnings = 2,
        TryAgain = 3,
        MissingParams = 4,
        InvalidParams = 5,
        AuthenticationFailure = 6,
        Failure = 7,
        UserCancelation = 8,
        Error = 9,
        OperationFailed = 10,
        Exception = 11,
        /// <summary>
        /// Accepted for later processing; configuration providers treat it like Success.
        /// </summary>
        Queued = 12,
        /// <summary>
        /// Several providers answered; the others are in "AdditionalResponses".
        /// </summary>
        MultipleResult = 13,
        Selected = 14,
        LookupInOwner = 15,
        LookupAndInOwner = 16,
        HandleAutomaticallyAndProcess = 17,
        ServiceNotSupported = 18,
        NotLoggedIn = 19
    }

    public enum RelatedEntities
    {
        None = 0,
        Preview = 1,
        All = 2
    }

    public enum RepositoryState
    {
        Empty = 0,
        Request = 1,
        Unread = 2,
        Read = 3
    }

    /// <summary>
    /// There is no zero member, and values jump from 4 to 10.
    /// </summary>
    public enum ServiceCapabilities
    {
        Encryption = 1,
        GuestLogon = 2,
        UserLogon = 3,
        WindowsAuthentication = 4,
        EditEntity = 10,
        CreateEntity = 11
    }

    /// <summary>
    /// Enum defining the client side process progress.
    /// </summary>
    public enum Steps
    {
        /// <summary>
        /// Zero, so default(Steps) means no step reached yet.
        /// </summary>
        None = 0,
        Step1 = 1,
        Step2 = 2,
        Step3 = 3,
        Step4 = 4,
        Step5 = 5,
        Step6 = 6
    }

    public enum SynchronizationBehaviour
    {
        AlwaysPrompt = 0,
        Prompt = 1,
        Accept = 2,
        Reject = 3
    }

    public enum SynchronizationType
    {
        EntityModified = 1
    }

    /// <summary>
    /// Shares its name with System.Threading.ThreadState. Files importing both namespaces must
    /// qualify it.
    /// </summary>
    public enum ThreadState
    {
        Idle = 0,
        Executing = 1,
        Cancelling = 2,
        Cancelled = 3
    }

    public enum Transport
    {
        WebService = 0,
        InProc = 1,
        SoapTcp = 2,
        Remoting = 3,
        MessageQueue = 4,
        Internal = 5
    }
}
