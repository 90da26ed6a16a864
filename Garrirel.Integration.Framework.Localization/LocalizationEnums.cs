/*
 * Two enums whose member names serve as message resource keys: Language turns a MessageBoxText
 * member into its name and a MessageBoxExpandedText member into its name plus ".Expanded". Because
 * keys come from ToString, renaming a member changes the key it reads, and the resources must be
 * renamed with it.
 */
namespace Garrirel.Integration.Framework.Localization
{
	/// <summary>
	/// Only names link this enum to MessageBoxExpandedText, and several members here, such as
	/// GridDataBinding, BadData and Custom, have no expanded counterpart.
	/// </summary>
	public enum MessageBoxText
	{
        ResetLastKnownStateIdentifier,
		GridDataBinding,
		InteractiveEditNotSupported,
		BadData,
        DifferentEntityTypeSelected,
		NoEntityDataProviders,
        UsingWindowsAuthentication,
        CouldNotLoadFile,
        ParameterMissing,
        InvalidParameter,
		ServiceDidNotReturnData,
		SaveUpdateIssues,
		SaveUpdateIssuesFail,
		Incompatible,
		Custom,
		EntityNotFound,
		AccountsDataServiceFailed,
		CommonEntityBrokerServiceFailed,
		NoUpliftProvider,
		ProviderServicesFailure,
		CommonEntityBrokerServiceNotInstalled,
		AccountsDataServiceNotInstalled,
        TrackerServiceNotInstalled,
        AuthenticationFailed,
        UnableToAuthenticate,

        PermissionDenied,
        PermissionToAccessDataDenied,
        PermissionToPerformActionDenied,

        // Message processing
        MessageLost,
        NotLoggedIn,
        NoUserCredentialsIssued,
        CanNotAuthenticateWithMasterService,
        EntityNotImported,
        FileNotFoundGeneralMessage,
        CouldNotFindEntityOrConnect,
        CouldNotPerformRequest,
    }
    /// <summary>
    /// Members with the same name sit at different numeric values in the two enums:
    /// SaveUpdateIssues is 11 in MessageBoxText and 9 here, so converting between them has to go by
    /// name, not by casting the number.
    /// </summary>
    public enum MessageBoxExpandedText
    {
        /// <summary>
        /// None is value 0 and so the default of an unset field of this type; looking it up reads
        /// the key "None.Expanded".
        /// </summary>
        None,
        ResetLastKnownStateIdentifier,
        InteractiveEditNotSupported,
		DifferentEntityTypeSelected,
        NoEntityDataProviders,
        UsingWindowsAuthentication,
        ParameterMissing,
        InvalidParameter,
        ServiceDidNotReturnData,
        SaveUpdateIssues,
        /// <summary>
        /// TechnicalError has no MessageBoxText member of the same name.
        /// </summary>
        TechnicalError,
        CouldNotLoadFile,
        EntityNotFound,

        // Tracking
        Incompatible,

        AccountsDataServiceFailed,
        CommonEntityBrokerServiceFailed,

        // Uplift Manager
        NoUpliftProvider,

        // Calculators
        ProviderServicesFailure,

        ///Loading Categories failed on Calculators
        CommonEntityBrokerServiceNotInstalled,
        AccountsDataServiceNotInstalled,

        // Communications
        TrackerServiceNotInstalled,

        //Authentication
        UnableToAuthenticate,

        PermissionDenied,
        PermissionToAccessDataDenied,
        PermissionToPerformActionDenied,

        // Message processing
        MessageLost,
        NoUserCredentialsIssued,
        CanNotAuthenticateWithMasterService,
        AuthenticationFailed,
        EntityNotImported,
        FileNotFoundGeneralMessage,
        CouldNotFindEntityOrConnect,
        CouldNotPerformRequest
    }
}
