using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Garrirel.Integration.Common;
using Garrirel.Integration.Common.Messages;
using Garrirel.Integration.Core;
using Garrirel.Integration.Framework;
using Garrirel.Integration.Framework.Interfaces;
using Garrirel.Integration.Framework.Storage;
using Core = Garrirel.Integration.Core;

namespace Examples
{
	/// <summary>
	/// J20: dialogs &lt;config folder&gt; &lt;user&gt; [auto] starts integration with the files of
	/// the integration example, then: a tracker call with an empty password fails and opens the
	/// message-details box; Select opens the accounting-period choice filled from both accounts
	/// providers and prints the chosen period; ShowOptions opens the options dialog. Needs a
	/// display (DISPLAY=:99 with Xvfb). With "auto" each dialog is printed and its default
	/// button pressed after a second.
	/// </summary>
	public static class Dialogs
	{
		public static void Run(string[] args)
		{
			Directory.CreateDirectory(StorageLocations.ClientConfiguration);
			foreach(string file in new string[] { "Services.xml", "Configuration.xml", "Central.xml" })
				File.Copy(Path.Combine(args[0], file), Path.Combine(StorageLocations.ClientConfiguration, file), true);
			Core.Integration integration = Core.Integration.Initialize(new Integration.ExampleUserContextProvider(args[1]));
			if(args.Length > 2 && args[2] == "auto")
				AnswerDialogs();

			((IProxyManager)IntegrationManager.Instance.GetProxyManager(IntegrationService.Tracker)).UserCredentials = new UserToken(args[1], "", false, false);
			IEntityTrackerData tasks = integration.TrackerServiceManager.GetTasks(new TrackerMessage());
			Console.WriteLine("GetTasks: " + tasks.Result + ", dialog answered " + integration.TrackerServiceManager.ProcessMessage(ref tasks));

			IEntityAccountsData chosen = integration.AccountsServiceManager.Select(new AccountsDataMessage());
			Console.WriteLine(chosen == null ? "Select: cancelled" : "Select: " + chosen.ServiceProviderId + " " + chosen.Period.StartDate.ToString("yyyy-MM-dd") + " to " + chosen.Period.EndDate.ToString("yyyy-MM-dd"));

			integration.ConfigurationServiceManager.ShowOptions();
			integration.Dispose();
		}

		/// <summary>
		/// Prints each new dialog's title, texts and list rows, then presses its default button.
		/// </summary>
		private static void AnswerDialogs()
		{
			Form last = null;
			Timer timer = new Timer() { Interval = 1000 };
			timer.Tick += delegate
			{
				Form form = Application.OpenForms.Count == 0 ? null : Application.OpenForms[Application.OpenForms.Count - 1];
				if(form == null || form == last || !form.Visible)
					return;
				last = form;
				Console.WriteLine("[" + form.Text + "]");
				foreach(Control control in form.Controls)
				{
					if((control is Label || control is TextBox) && control.Text != "")
						Console.WriteLine("  " + control.Text.Replace(Environment.NewLine, " | "));
					if(control is ListView)
						foreach(ListViewItem item in ((ListView)control).Items)
							Console.WriteLine("  " + string.Join(" ", item.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text)));
				}
				((Button)form.AcceptButton).PerformClick();
			};
			timer.Start();
		}
	}
}
