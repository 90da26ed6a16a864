using System;
using System.Drawing;
using System.Windows.Forms;
using Garrirel.Integration.Common;
using Garrirel.Integration.Framework.Interfaces;
using Garrirel.Integration.Framework.Localization;

namespace Garrirel.Integration.Client.UI
{
	/// <summary>
	/// Asks the user for a user name and password for one provider service.
	/// </summary>
	public class LogonForm : Form
	{
		#region Variables
		private TextBox _userName;
		private TextBox _password;
		#endregion

		#region Constructors
		/// <summary>
		/// Builds the form for the service of a proxy manager. The user name starts with the
		/// manager's current credentials, or else the user of the current context.
		/// </summary>
		public LogonForm(IProxyManager proxyManager)
		{
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			ClientSize = new Size(320, 136);
			Text = Language.GetLocalizedFormString("LogonForm.Title");

			string service = null;
			if (proxyManager.ProviderService != null)
				service = proxyManager.ProviderService.InstanceName ?? proxyManager.ProviderService.TargetApplicationDomain;
			Label prompt = new Label();
			prompt.Name = "prompt";
			prompt.Text = string.Format(Language.GetLocalizedFormString("LogonForm.Prompt"), service);
			prompt.SetBounds(12, 12, 296, 20);
			Controls.Add(prompt);

			string userName = null;
			if (proxyManager.UserCredentials != null && !proxyManager.UserCredentials.IsGuest)
				userName = proxyManager.UserCredentials.UserName;
			else if (proxyManager.UserContextProvider != null && proxyManager.UserContextProvider.CurrentUserContext != null)
				userName = proxyManager.UserContextProvider.CurrentUserContext.Username;

			_userName = AddField("userName", "LogonForm.UserName", 40);
			_userName.Text = userName;
			_password = AddField("password", "LogonForm.Password", 68);
			_password.PasswordChar = '*';

			AcceptButton = AddButton(DialogResult.OK, 152);
			CancelButton = AddButton(DialogResult.Cancel, 233);
			ActiveControl = string.IsNullOrEmpty(userName) ? _userName : _password;
		}
		#endregion

		#region Public Methods
		/// <summary>
		/// Asks for the credentials of the proxy manager's service.
		/// </summary>
		/// <param name="proxyManager">Manager of the service that needs a log on.</param>
		/// <param name="owner">Owner window, or null.</param>
		/// <returns>The credentials entered, or null when the user cancelled.</returns>
		public static UserToken GetLogonDetails(IProxyManager proxyManager, IWin32Window owner)
		{
			using (LogonForm form = new LogonForm(proxyManager))
			{
				if (form.ShowDialog(owner) != DialogResult.OK)
					return null;
				return new UserToken(form._userName.Text, form._password.Text, false, false);
			}
		}
		#endregion

		#region Private Methods
		private TextBox AddField(string name, string labelKey, int y)
		{
			Label label = new Label();
			label.Text = Language.GetLocalizedFormString(labelKey);
			label.SetBounds(12, y + 3, 90, 20);
			Controls.Add(label);

			TextBox box = new TextBox();
			box.Name = name;
			box.SetBounds(104, y, 204, 20);
			Controls.Add(box);
			return box;
		}

		private Button AddButton(DialogResult result, int x)
		{
			Button button = new Button();
			button.Name = result.ToString();
			button.Text = Language.GetLocalizedFormString("Button." + result.ToString());
			button.DialogResult = result;
			button.SetBounds(x, 101, 75, 23);
			Controls.Add(button);
			return button;
		}
		#endregion
	}
}
