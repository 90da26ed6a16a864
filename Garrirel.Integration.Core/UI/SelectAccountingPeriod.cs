using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Garrirel.Integration.Common.AccountingData.Interfaces;
using Garrirel.Integration.Common.Messages;
using Garrirel.Integration.Core;
using Garrirel.Integration.Framework;
using Garrirel.Integration.Framework.Base;
using Garrirel.Integration.Framework.Base.Messages;
using Garrirel.Integration.Framework.Interfaces;
using Garrirel.Integration.Framework.Localization;

namespace Garrirel.Integration.Client.UI
{
	/// <summary>
	/// Lets the user choose one accounting period among those that the Accounts providers returned.
	/// </summary>
	public class SelectAccountingPeriod : Form
	{
		#region Variables
		private IntegrationManager _integrationManager;
		private AccountsDataMessageBase _message;
		private IEntityAccountsData _accountsMessage;
		private ListView _periods;
		#endregion

		#region Constructors
		/// <summary>
		/// Builds the chooser for a request. When <see cref="GetAccountingPeriodsDelegate"/> is set,
		/// the periods are fetched with it on load; otherwise the message is taken as the response,
		/// with any others in its "AdditionalResponses".
		/// </summary>
		public SelectAccountingPeriod(IntegrationManager integrationManager, AccountsDataMessageBase message)
		{
			_integrationManager = integrationManager;
			_message = message;

			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			ClientSize = new Size(400, 240);
			Text = Language.GetLocalizedFormString("SelectAccountingPeriod.Title");

			_periods = new ListView();
			_periods.Name = "periods";
			_periods.View = View.Details;
			_periods.FullRowSelect = true;
			_periods.MultiSelect = false;
			_periods.HideSelection = false;
			_periods.SetBounds(12, 12, 376, 184);
			_periods.Columns.Add(Language.GetLocalizedFormString("SelectAccountingPeriod.Provider"), 176);
			_periods.Columns.Add(Language.GetLocalizedFormString("SelectAccountingPeriod.StartDate"), 96);
			_periods.Columns.Add(Language.GetLocalizedFormString("SelectAccountingPeriod.EndDate"), 96);
			_periods.DoubleClick += delegate { if (_periods.SelectedItems.Count > 0) { DialogResult = DialogResult.OK; } };
			Controls.Add(_periods);

			Button ok = AddButton(DialogResult.OK, 232);
			ok.Click += delegate { if (_periods.SelectedItems.Count == 0) DialogResult = DialogResult.None; };
			AcceptButton = ok;
			CancelButton = AddButton(DialogResult.Cancel, 313);
			FormClosed += OnFormClosed;
		}
		#endregion

		#region Properties
		/// <summary>
		/// Fetches the periods for the request; set by the caller before the dialog is shown.
		/// </summary>
		public ServiceInvokationDelegate<AccountsDataMessageBase, IEntityAccountsData> GetAccountingPeriodsDelegate { get; set; }

		/// <summary>
		/// After the dialog closes: the response holding the chosen period, with that period set
		/// and Result Selected; the response with Result UserCancelation when the user cancelled;
		/// or the response unchanged when it held no period to choose.
		/// </summary>
		public IEntityAccountsData AccountsMessage
		{
			get { return _accountsMessage; }
		}
		#endregion

		#region Protected Methods
		/// <summary>
		/// Fetches the responses and lists their periods. A response without periods, such as a
		/// failure, closes the dialog at once.
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);

			IEntityAccountsData response;
			if (GetAccountingPeriodsDelegate != null)
				response = GetAccountingPeriodsDelegate(_message);
			else
				response = _message as IEntityAccountsData ?? new EntityAccountsDataMessage(_message);
			_accountsMessage = response;

			List<IEntityAccountsData> responses = new List<IEntityAccountsData>();
			responses.Add(response);
			IEnumerable additional = response["AdditionalResponses"] as IEnumerable;
			if (additional != null)
				foreach (IEntityAccountsData other in additional)
					responses.Add(other);

			foreach (IEntityAccountsData data in responses)
			{
				if (data.AccountsData == null || data.AccountsData.Periods == null)
					continue;
				string provider = ProviderName(data);
				foreach (IAccountsDataPeriod period in data.AccountsData.Periods)
				{
					ListViewItem item = new ListViewItem(new string[] { provider, period.StartDate.ToShortDateString(), period.EndDate.ToShortDateString() });
					item.Tag = new KeyValuePair<IEntityAccountsData, IAccountsDataPeriod>(data, period);
					_periods.Items.Add(item);
				}
			}

			if (_periods.Items.Count == 0)
				BeginInvoke(new MethodInvoker(delegate { DialogResult = DialogResult.Abort; }));
			else
				_periods.Items[0].Selected = true;
		}
		#endregion

		#region Private Methods
		private void OnFormClosed(object sender, FormClosedEventArgs e)
		{
			if (_accountsMessage == null || DialogResult == DialogResult.Abort)
				return;

			if (DialogResult == DialogResult.OK && _periods.SelectedItems.Count > 0)
			{
				KeyValuePair<IEntityAccountsData, IAccountsDataPeriod> choice = (KeyValuePair<IEntityAccountsData, IAccountsDataPeriod>)_periods.SelectedItems[0].Tag;
				_accountsMessage = choice.Key;
				_accountsMessage.Period = choice.Value;
				_accountsMessage["Result"] = MessageResult.Selected;
			}
			else
				_accountsMessage["Result"] = MessageResult.UserCancelation;
		}

		/// <summary>
		/// The instance name of the provider that sent a response, or its id when the provider is
		/// not installed.
		/// </summary>
		private string ProviderName(IEntityAccountsData data)
		{
			ProviderServiceBase provider = _integrationManager.GetProviderService(IntegrationService.AccountsData, data.ServiceProviderId);
			if (provider != null && !string.IsNullOrEmpty(provider.InstanceName))
				return provider.InstanceName;
			return data.ServiceProviderId;
		}

		private Button AddButton(DialogResult result, int x)
		{
			Button button = new Button();
			button.Name = result.ToString();
			button.Text = Language.GetLocalizedFormString("Button." + result.ToString());
			button.DialogResult = result;
			button.SetBounds(x, 206, 75, 23);
			Controls.Add(button);
			return button;
		}
		#endregion
	}
}
