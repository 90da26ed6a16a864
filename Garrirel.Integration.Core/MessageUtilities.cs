/*
 * Turns the outcome of a processed message into user interaction, and the integration manager's
 * ProcessMessage hands its work straight to it. The two-argument ProcessMessage switches on
 * message.Result and message.ResultData. It shows a warning or error box, asks for logon details
 * or a file name, or returns quietly. When the user supplies what was missing, or chooses Retry,
 * it sets Result to HandleAutomaticallyAndProcess and returns OK, so the caller can resend the
 * same message object. MessageService reads the target service from the message's "Service" entry,
 * which is needed to find the proxy manager in the NotLoggedIn case.
 */
using System;
using System.Windows.Forms;
using Garrirel.Integration.Client.UI;
using Garrirel.Integration.Common;
using Garrirel.Integration.Framework;
using Garrirel.Integration.Framework.Base;
using Garrirel.Integration.Framework.Base.Messages;
using Garrirel.Integration.Framework.Interfaces;
using Garrirel.Integration.Framework.Localization;


namespace Garrirel.Integration.Core
{
    /// <summary>
    /// This is a utility class that provides standard messaging handling for shipped end user
    /// applications.
    /// </summary>
    public class MessageUtilities
    {
        /// <summary>
        /// Handle a message processing with a given prompt owner.
        /// </summary>
        /// <param name="message">Message to be processed.</param>
        /// <returns>A result of the process.</returns>
        public static DialogResult ProcessMessage(ref MessageBase message)
        {
            // A null owner leaves every dialog opened below without a parent window.
            return ProcessMessage(ref message, null);
        }

        /// <summary>
        /// Handle a message process with a given user (displaying) the result, using a specific
        /// owner for any dialogs that are needed to display during the process.
        /// </summary>
        /// <param name="message">Message to be processed.</param>
        /// <param name="owner">Owner of the dialog box.</param>
        /// <returns>DialogResult decribing how the message was processed.</returns>
        public static DialogResult ProcessMessage(ref MessageBase message, IWin32Window owner)
        {
            // Runs before any branch can open a dialog or logon form.
            ThreadSafety.CheckIfBackground("ProcessMessage");

            // A null message shows the MessageLost box with a null message and returns None, the
            // only path that yields None.
            if (message == null)
            {
                MoreDetailsMessageBox.Show(owner, MessageBoxText.MessageLost, MessageBoxExpandedText.MessageLost, MessageBoxIcon.Error, MessageBoxButtons.OK, message, "Message was lost");
                return DialogResult.None;
            }

            // Result values with no case here, for example HandleAutomaticallyAndProcess, skip
            // every dialog and reach the final return OK.
            switch (message.Result)
            {
                case MessageResult.Success:
                    return DialogResult.OK;

                case MessageResult.NotLoggedIn:
                    // MessageService throws when the message has no "Service" entry, and nothing
                    // here catches it. The provider id is read from the "ServiceProviderId" entry,
                    // not from the ServiceProviderId property.
                    IProxyManager pm = (IProxyManager)IntegrationManager.Instance.GetProxyManager(
                        IntegrationManager.Instance.GetProviderService(MessageService(message), (string)message.Get("ServiceProviderId")));
                    // With no proxy manager, the message is rewritten as a ServiceNotInstalled
                    // failure with localized details and no dialog, so the caller sees a failure
                    // and not a login problem.
                    if (pm == null)
                    {
                        message.Result = MessageResult.Failure;
                        message.ResultData = "ServiceNotInstalled";
                        message.ResultDetails = Language.GetLocalizedMessageString("ServiceNotInstalled");
                        return DialogResult.Abort;
                    }

                    // ResultData names the reason for the NotLoggedIn result; each branch returns,
                    // so none falls into LookupInOwner.
                    switch (message.ResultData)
                    {
                        case "Authentication":
                            MoreDetailsMessageBox.Show(owner, MessageBoxText.CanNotAuthenticateWithMasterService, MessageBoxExpandedText.CanNotAuthenticateWithMasterService, MessageBoxIcon.Warning, MessageBoxButtons.OK, message, null);
                            return DialogResult.Abort;

                        case "NotLoggedIn":
                            // Only proxy managers that report ApplicationAuthentication get a
                            // logon form; the others get a warning and Abort.
                            if (pm.ApplicationAuthentication)
                            {
                                // Credentials are stored on the proxy manager, not on the message.
                                // Cancelling the logon returns Cancel and leaves Result as
                                // NotLoggedIn.
                                UserToken user = LogonForm.GetLogonDetails(pm, owner);
                                if (user != null)
                                {
                                    // The new token replaces the proxy manager's credentials, and
                                    // the changed Result tells the caller to send the message
                                    // again.
                                    pm.UserCredentials = user;
                                    message.Result = MessageResult.HandleAutomaticallyAndProcess;
                                    return DialogResult.OK;
                                }
                                else
                                {
                                    return DialogResult.Cancel;
                                }
                            }
                            else
                            {
                                MoreDetailsMessageBox.Show(owner, MessageBoxText.NoUserCredentialsIssued, MessageBoxExpandedText.NoUserCredentialsIssued, MessageBoxIcon.Warning, MessageBoxButtons.OK, message, null);
                                return DialogResult.Abort;
                            }

                        case "RestrictedData":
                            MoreDetailsMessageBox.Show(owner, MessageBoxText.PermissionToAccessDataDenied, MessageBoxExpandedText.PermissionToAccessDataDenied, MessageBoxIcon.Warning, MessageBoxButtons.OK, message, null);
                            return DialogResult.Abort;

                        case "RestrictedAction":
                            MoreDetailsMessageBox.Show(owner, MessageBoxText.PermissionToPerformActionDenied, MessageBoxExpandedText.PermissionToPerformActionDenied, MessageBoxIcon.Warning, MessageBoxButtons.OK, message, null);
                            return DialogResult.Abort;

                        // Any other ResultData, including null, gets the generic
                        // authentication-failed warning.
                        default:
                            MoreDetailsMessageBox.Show(owner, MessageBoxText.AuthenticationFailed, MessageBoxExpandedText.AuthenticationFailed, MessageBoxIcon.Warning, MessageBoxButtons.OK, message, null);
                            return DialogResult.Abort;
                    }

                case MessageResult.LookupInOwner:
                case MessageResult.LookupAndInOwner:
                    // The comparison is by string value, so it matches ResultData exactly
                    // "EntityId".
                    if (message.ResultData == "EntityId")
                    {
                        MoreDetailsMessageBox.Show(owner, MessageBoxText.EntityNotImported, MessageBoxExpandedText.EntityNotImported, MessageBoxIcon.Warning, MessageBoxButtons.OK, message, null);
                        return DialogResult.Abort;
                    }
                    else
                        if (message.ResultData == "File")
                        {
                            // The not-found warning appears only when a file name was already set;
                            // with a null or empty name the user is just asked to pick one.
                            if (message.Get("File") != null && ((string)message.Get("File")) != "")
                                MoreDetailsMessageBox.Show(owner, MessageBoxText.FileNotFoundGeneralMessage, MessageBoxExpandedText.FileNotFoundGeneralMessage, MessageBoxIcon.Warning, MessageBoxButtons.OK, message, null);

                            // The chosen file name overwrites the "File" entry, and a null return
                            // counts as cancelled. For example, a missing "a.xml" triggers the
                            // warning, then the picker: choosing "b.xml" returns OK with Result
                            // set to resend, while cancelling returns Cancel.
                            message.Set("File", SelectFile.GetFilename(owner, (string)message.Get("File")));
                            if (message.Get("File") == null)
                                return DialogResult.Cancel;
                            else
                            {
                                message.Result = MessageResult.HandleAutomaticallyAndProcess;
                                return DialogResult.OK;
                            }

                        }
                        else
                            if (message.Result == MessageResult.LookupAndInOwner)
                                MoreDetailsMessageBox.Show(owner, MessageBoxText.CouldNotFindEntityOrConnect, MessageBoxExpandedText.CouldNotFindEntityOrConnect, MessageBoxIcon.Warning, MessageBoxButtons.OK, message, null);
                            else
                                MoreDetailsMessageBox.Show(owner, MessageBoxText.EntityNotFound, MessageBoxExpandedText.EntityNotFound, MessageBoxIcon.Warning, MessageBoxButtons.OK, message, null);

                    // The EntityId and entity-not-found branches also end with Abort, after their
                    // warning.
                    return DialogResult.Abort;

                case MessageResult.Failure:
                    // for display, primarily due to incompatibility
                    if (message.ResultData == "Incompatible")
                    {
                        // After the incompatibility error the caller still gets OK, while Result
                        // stays Failure.
                        MoreDetailsMessageBox.Show(owner, MessageBoxText.CouldNotPerformRequest, MessageBoxExpandedText.CouldNotPerformRequest, MessageBoxIcon.Error, MessageBoxButtons.OK, message, null);
                        return DialogResult.OK;
                    }

                    // Any other failure shows the MessageLost box with Retry and Cancel; Retry
                    // marks the message for resending, and Cancel returns Abort.
                    if (MoreDetailsMessageBox.Show(owner, MessageBoxText.MessageLost, MessageBoxExpandedText.MessageLost, MessageBoxIcon.Error, MessageBoxButtons.RetryCancel, message, null) == DialogResult.Retry)
                    {
                        message.Result = MessageResult.HandleAutomaticallyAndProcess;
                        return DialogResult.OK;
                    }
                    else
                        return DialogResult.Abort;
            }

            // Reached only by Result values that the switch does not handle.
            return DialogResult.OK;
        }

        /// <summary>
        /// Gets the integration service from a message
        /// </summary>
        public static IntegrationService MessageService(MessageBase message)
        {
            // The cast assumes the stored value is an IntegrationService; a missing entry raises a
            // plain Exception.
            if (message.Get("Service") != null)
                return (IntegrationService)message.Get("Service");
            else
                throw new Exception("Unknown message type");
        }

    }
}
