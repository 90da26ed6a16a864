/*
 * Drives the client's dialogs through DialogDriver, which runs the caller on an STA thread and
 * answers each form as it appears. The first constructor builds one shared Integration: it points
 * storage at new temporary folders, registers Ledger and Payroll as in-process accounts providers,
 * and starts the integration with a UiUser. Each test then opens a screen through the client's own
 * calls and checks what the dialog showed and what came back in the message.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Garrirel.Integration.Client;
using Garrirel.Integration.Common;
using Garrirel.Integration.Common.AccountingData;
using Garrirel.Integration.Common.Messages;
using Garrirel.Integration.Core;
using Garrirel.Integration.Framework;
using Garrirel.Integration.Framework.Base;
using Garrirel.Integration.Framework.Base.Messages;
using Garrirel.Integration.Framework.Interfaces;
using Garrirel.Integration.Framework.Interfaces.Facades;
using Garrirel.Integration.Framework.Interfaces.ServiceManagers;
using Garrirel.Integration.Framework.Localization;
using Garrirel.Integration.Framework.Storage;
using Garrirel.Integration.Server.InProc;
using Xunit;

/// <summary>
/// Each screen of Garrirel.Integration.Client.UI, opened by its caller and answered as a user
/// would. Two in-process accounts providers, Ledger and Payroll, answer one period each.
/// </summary>
public class ClientUITests
{
	/// <summary>
	/// Static, so the setup runs once although xUnit creates an instance for each test.
	/// </summary>
	private static Integration _integration;

	public ClientUITests()
	{
		if (_integration != null) return;
		// New temporary folders keep configuration from any earlier run out of the tests.
		StorageLocations.CommonApplicationData = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
		StorageLocations.UserApplicationData = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
		ProviderServiceList services = new ProviderServiceList();
		foreach (string id in new string[] { "Ledger", "Payroll" })
			services.Add(new ProviderService("Test", id, id + " books", IntegrationService.AccountsData, Transport.InProc, typeof(UiAccountsServer).AssemblyQualifiedName));
		LocalConfigurationProvider local = new LocalConfigurationProvider();
		local.SetProviderServices(services);
		local.SetSystemConfiguration(new SystemConfiguration());
		// The provider list and system configuration are stored and the local provider disposed
		// before Initialize starts the integration.
		local.Dispose();
		_integration = Integration.Initialize(new UiUser());
	}

	[Fact]
	public void FailedCallShowsTheLocalizedTextAndDetailsAndRetryMarksTheMessage()
	{
		MessageBase message = new MessageBase();
		message.Result = MessageResult.Failure;
		message.ResultDetails = "Connection refused";
		string text = null, details = null;

		// Run returns ProcessMessage's dialog result; the answer reads both texts, then presses
		// Retry.
		DialogResult result = DialogDriver.Run(() => MessageUtilities.ProcessMessage(ref message), form =>
		{
			text = form.Controls["text"].Text;
			details = form.Controls["details"].Text;
			DialogDriver.Press(form, "Retry");
		});

		Assert.Equal(DialogResult.OK, result);
		// Retry sets the message to be handled automatically and processed again.
		Assert.Equal(MessageResult.HandleAutomaticallyAndProcess, message.Result);
		Assert.Equal("The message was lost.", text);
		// The details hold the localized expanded text followed by the failure's own
		// ResultDetails.
		Assert.Contains(Language.GetLocalizedMessageString(MessageBoxExpandedText.MessageLost), details);
		Assert.Contains("Connection refused", details);
	}

	[Fact]
	public void RefusedLogonAsksForCredentialsThatTheRetrySends()
	{
		IAccountsServiceManager accounts = _integration.AccountsServiceManager;
		IProxyManager payroll = (IProxyManager)IntegrationManager.Instance.GetProxyManager(IntegrationService.AccountsData, "Payroll");
		// A wrong password makes UiProduct.Login fail, so the call is answered NotLoggedIn.
		payroll.UserCredentials = new UserToken("alice", "wrong", false, false);
		IEntityAccountsData answer = accounts.GetAccountsData(new AccountsDataMessage() { ServiceProviderId = "Payroll" });
		Assert.Equal(MessageResult.NotLoggedIn, answer.Result);
		string user = null;

		// Handling NotLoggedIn opens a logon form with the user name filled in; the answer types
		// the accepted password and presses OK.
		DialogResult result = DialogDriver.Run(() => accounts.ProcessMessage(ref answer), form =>
		{
			user = form.Controls["userName"].Text;
			form.Controls["password"].Text = "secret";
			DialogDriver.Press(form, "OK");
		});
		// The retry carries the new credentials and succeeds.
		IEntityAccountsData retried = accounts.GetAccountsData(new AccountsDataMessage() { ServiceProviderId = "Payroll" });
		// Clears the credentials, because the proxy manager is shared with the other tests.
		payroll.UserCredentials = null;

		Assert.Equal(DialogResult.OK, result);
		Assert.Equal("alice", user);
		Assert.Equal(MessageResult.Success, retried.Result);
	}

	[Fact]
	public void PeriodChosenAmongTheProvidersComesBackInTheMessage()
	{
		string[] rows = null;

		// Select lists every period of both providers and returns the one chosen.
		IEntityAccountsData chosen = DialogDriver.Run(() => _integration.AccountsServiceManager.Select(new AccountsDataMessage()), form =>
		{
			ListView periods = (ListView)form.Controls["periods"];
			rows = periods.Items.Cast<ListViewItem>().Select(i => i.Text + " " + i.SubItems[1].Text).ToArray();
			periods.Items.Cast<ListViewItem>().First(i => i.Text == "Payroll books").Selected = true;
			DialogDriver.Press(form, "OK");
		});

		// Rows are sorted before comparing, so their order in the list does not matter; each row
		// is a provider name followed by its period start as a short date.
		Assert.Equal(new string[] { "Ledger books " + new DateTime(2023, 4, 1).ToShortDateString(), "Payroll books " + new DateTime(2022, 4, 6).ToShortDateString() }, rows.OrderBy(r => r));
		Assert.Equal("Payroll", chosen.ServiceProviderId);
		// This is the start date UiProduct gives for any provider other than Ledger.
		Assert.Equal(new DateTime(2022, 4, 6), chosen.Period.StartDate);
		Assert.Equal(MessageResult.Selected, chosen.Result);
	}

	[Fact]
	public void CancelledPeriodChoiceGivesNoMessage()
	{
		// Cancel gives null rather than a message.
		IEntityAccountsData chosen = DialogDriver.Run(() => _integration.AccountsServiceManager.Select(new AccountsDataMessage()), form => DialogDriver.Press(form, "Cancel"));
		Assert.Null(chosen);
	}

	[Fact]
	public void OptionsShowTheUserAndTheInstalledProviders()
	{
		string user = null;
		string[] services = null;

		// ShowOptions returns nothing, so the lambda returns 0 to satisfy Run's generic result.
		DialogDriver.Run(() => { _integration.ConfigurationServiceManager.ShowOptions(); return 0; }, form =>
		{
			user = form.Controls["user"].Text;
			// The second column of the services list holds the providers' display names.
			services = ((ListView)form.Controls["services"]).Items.Cast<ListViewItem>().Select(i => i.SubItems[1].Text).ToArray();
			form.Close();
		});

		Assert.Contains("alice", user);
		Assert.Equal(new string[] { "Ledger books", "Payroll books" }, services);
	}

	[Fact]
	public void MissingFileIsChosenAgainAndStoredInTheMessage()
	{
		string file = Path.GetTempFileName();
		MessageBase message = new MessageBase();
		// LookupInOwner, with ResultData naming the "File" key, makes ProcessMessage deal with the
		// path stored under that key.
		message.Result = MessageResult.LookupInOwner;
		message.ResultData = "File";
		message.Set("File", file);
		bool warned = false;

		DialogResult result = DialogDriver.Run(() => MessageUtilities.ProcessMessage(ref message), form =>
		{
			// Two kinds of form appear: a message box with a text control, checked for the
			// file-not-found text and closed with OK, and a chooser accepted through its accept
			// button.
			if (form.Controls["text"] != null)
			{
				warned = form.Controls["text"].Text == Language.GetLocalizedMessageString(MessageBoxText.FileNotFoundGeneralMessage);
				DialogDriver.Press(form, "OK");
			}
			else
				((Button)form.AcceptButton).PerformClick();
		});
		File.Delete(file);

		Assert.True(warned);
		Assert.Equal(DialogResult.OK, result);
		// The chosen path is stored back under the same key.
		Assert.Equal(file, message.Get("File"));
		Assert.Equal(MessageResult.HandleAutomaticallyAndProcess, message.Result);
	}
}

public class UiUser : UserContextProvider
{
	/// <summary>
	/// Sets the base class's context field, so the integration starts with a known current user.
	/// </summary>
	public UiUser() { _currentUserContext = new UserContext("alice"); }
}

/// <summary>
/// Accepts guests and the password "secret"; Ledger's year starts on 1 April 2023, Payroll's on
/// 6 April 2022.
/// </summary>
public class UiAccountsServer : AccountsDataBase
{
	/// <summary>
	/// Each call gets a new UiProduct.
	/// </summary>
	public override IServiceProviderInstance GetProviderInstance(MessageBase message) { return new UiProduct(); }

	public override MessageBase GetCapabilities(MessageBase message)
	{
		// Adds user logon to the capabilities before the base class answers.
		message["UserLogon"] = true;
		return base.GetCapabilities(message);
	}
}

public class UiProduct : AuthenticationProviderBase, IServiceProviderInstance, IAccountsDataFacade
{
	/// <summary>
	/// Logged-in flag; Login, LoginAsGuest and Logout set it.
	/// </summary>
	private bool _in;
	public AuthenticationProviderBase AuthenticationProvider { get { return this; } }
	public object BusinessFacade { get { return this; } }
	public void Ping(MessageBase message) { }
	public void Dispose() { }
	public override bool IsLoggedIn { get { return _in; } }
	/// <summary>
	/// Any user name is accepted; only the password decides.
	/// </summary>
	public override bool Login(string userName, string password) { return _in = password == "secret"; }
	public override bool LoginAsGuest() { return _in = true; }
	public override bool WindowsIntegratedLogin() { return false; }
	public override void Logout() { _in = false; }

	public AccountsDataMessageBase GetAccountsData(AccountsDataMessageBase message)
	{
		// Ledger gets its own start date; every other provider ID gets Payroll's.
		DateTime start = message.ServiceProviderId == "Ledger" ? new DateTime(2023, 4, 1) : new DateTime(2022, 4, 6);
		message.AccountsData = new AccountsData();
		// A period runs one year less a day; for example, a year starting on the 6th ends on the
		// 5th of the same month a year later.
		message.AccountsData.Periods.Add(new AccountsDataPeriod(start, start.AddYears(1).AddDays(-1)));
		message.Result = MessageResult.Success;
		return message;
	}

	/// <summary>
	/// Accounting periods are answered exactly like the accounts data.
	/// </summary>
	public AccountsDataMessageBase GetAccountingPeriods(AccountsDataMessageBase message) { return GetAccountsData(message); }
}
