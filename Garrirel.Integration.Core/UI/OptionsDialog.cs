/*
 * Shows a fixed dialog with a user line, a configuration line and a four-column list of provider
 * services. The constructor only lays out the controls; OnLoad fills them, reading
 * UserContextProvider, which the caller sets between construction and ShowDialog, and asking the
 * configuration provider for its services. The single Close button is both the accept and the
 * cancel button, so Enter and Escape both close the dialog with OK.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Garrirel.Integration.Core;
using Garrirel.Integration.Framework.Base;
using Garrirel.Integration.Framework.Interfaces;
using Garrirel.Integration.Framework.Localization;

namespace Garrirel.Integration.Client.UI
{
	/// <summary>
	/// Shows the integration options: the user, the configuration provider in use and the
	/// provider services it installs.
	/// </summary>
	public class OptionsDialog : Form
	{
		#region Variables
		/// <summary>
		/// Kept for OnLoad, which asks it for the version shown on the configuration line.
		/// </summary>
		private IntegrationManager _integrationManager;
		private ConfigurationProvider _configurationProvider;
		private Label _user;
		private Label _configuration;
		private ListView _services;
		#endregion

		#region Constructors
		/// <summary>
		/// Builds the dialog for a configuration provider.
		/// </summary>
		public OptionsDialog(IntegrationManager integrationManager, ConfigurationProvider configurationProvider)
		{
			_integrationManager = integrationManager;
			_configurationProvider = configurationProvider;

			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			ClientSize = new Size(480, 280);
			Text = Language.GetLocalizedFormString("OptionsDialog.Title");

			// Both labels stay empty until OnLoad formats their texts.
			_user = AddLabel("user", 12);
			_configuration = AddLabel("configuration", 34);

			_services = new ListView();
			_services.Name = "services";
			_services.View = View.Details;
			_services.FullRowSelect = true;
			_services.SetBounds(12, 60, 456, 176);
			// The column widths add to 450, just inside the 456-pixel list.
			_services.Columns.Add(Language.GetLocalizedFormString("OptionsDialog.Service"), 110);
			_services.Columns.Add(Language.GetLocalizedFormString("OptionsDialog.Instance"), 120);
			_services.Columns.Add(Language.GetLocalizedFormString("OptionsDialog.Transport"), 80);
			_services.Columns.Add(Language.GetLocalizedFormString("OptionsDialog.Location"), 140);
			Controls.Add(_services);

			Button close = new Button();
			close.Name = "close";
			close.Text = Language.GetLocalizedFormString("Button.Close");
			close.DialogResult = DialogResult.OK;
			close.SetBounds(393, 246, 75, 23);
			Controls.Add(close);
			// Being the only button, it serves for both Enter and Escape.
			AcceptButton = close;
			CancelButton = close;
		}
		#endregion

		#region Properties
		/// <summary>
		/// Gives the product name for the title and the current user.
		/// </summary>
		public IUserContextProvider UserContextProvider { get; set; }
		#endregion

		#region Protected Methods
		/// <summary>
		/// Fills the dialog from the user context and the configuration provider.
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			// Called first so the Load event is raised before the controls are filled.
			base.OnLoad(e);

			string userName = null;
			if (UserContextProvider != null)
			{
				// Prefixes the product name, so a product "P" and a title "Options" give "P -
				// Options"; without a provider the title stays unchanged.
				Text = UserContextProvider.ProductName + " - " + Text;
				if (UserContextProvider.CurrentUserContext != null)
					userName = UserContextProvider.CurrentUserContext.Username;
			}
			// With no user context userName stays null, and string.Format puts an empty string in
			// its place.
			_user.Text = string.Format(Language.GetLocalizedFormString("OptionsDialog.User"), userName);
			// The provider, formatted through its ToString, and the manager's version are the two
			// format arguments.
			_configuration.Text = string.Format(Language.GetLocalizedFormString("OptionsDialog.Configuration"), _configurationProvider, _integrationManager.GetVersion());

			// One row per service, with its values in the same order as the column headers;
			// Service and Transport go through ToString.
			foreach (ProviderServiceBase service in _configurationProvider.GetProviderServices())
				_services.Items.Add(new ListViewItem(new string[] { service.Service.ToString(), service.InstanceName, service.Transport.ToString(), service.Location }));
		}
		#endregion

		#region Private Methods
		/// <summary>
		/// Adds a label spanning the dialog's width at the given height; callers set its text
		/// later.
		/// </summary>
		private Label AddLabel(string name, int y)
		{
			Label label = new Label();
			label.Name = name;
			label.SetBounds(12, y, 456, 20);
			Controls.Add(label);
			return label;
		}
		#endregion
	}
}
