using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Garrirel.Integration.Framework.Base;
using Garrirel.Integration.Framework.Base.Messages;
using Garrirel.Integration.Framework.Localization;

namespace Garrirel.Integration.Client.UI
{
	/// <summary>
	/// Message box with a localized text and details that the user can expand.
	/// </summary>
	public class MoreDetailsMessageBox : Form
	{
		#region Variables
		private const int CollapsedHeight = 114;
		private const int ExpandedHeight = 226;
		private TextBox _details;
		private Button _moreDetails;
		#endregion

		#region Constructors
		/// <summary>
		/// Builds the box for a text already localized and formatted.
		/// </summary>
		public MoreDetailsMessageBox(string text, string details, MessageBoxIcon icon, MessageBoxButtons buttons)
		{
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			ClientSize = new Size(420, CollapsedHeight);

			Icon glyph = GetIcon(icon);
			if (glyph != null)
			{
				PictureBox picture = new PictureBox();
				picture.Name = "icon";
				picture.Image = glyph.ToBitmap();
				picture.SetBounds(12, 12, 32, 32);
				Controls.Add(picture);
			}

			Label label = new Label();
			label.Name = "text";
			label.Text = text;
			label.SetBounds(56, 12, 352, 60);
			Controls.Add(label);

			int x = 408;
			DialogResult[] results = GetResults(buttons);
			for (int i = results.Length - 1; i >= 0; i--)
			{
				Button button = new Button();
				button.Name = results[i].ToString();
				button.Text = Language.GetLocalizedFormString("Button." + results[i].ToString());
				button.DialogResult = results[i];
				x -= 80;
				button.SetBounds(x, 80, 75, 23);
				Controls.Add(button);
				if (i == 0)
					AcceptButton = button;
				if (results[i] == DialogResult.Cancel || results.Length == 1)
					CancelButton = button;
			}

			_details = new TextBox();
			_details.Name = "details";
			_details.Multiline = true;
			_details.ReadOnly = true;
			_details.ScrollBars = ScrollBars.Vertical;
			_details.Text = details;
			_details.SetBounds(12, 114, 396, 100);
			_details.Visible = false;
			Controls.Add(_details);

			if (!string.IsNullOrEmpty(details))
			{
				_moreDetails = new Button();
				_moreDetails.Name = "moreDetails";
				_moreDetails.Text = Language.GetLocalizedFormString("MoreDetailsMessageBox.MoreDetails");
				_moreDetails.SetBounds(12, 80, 110, 23);
				_moreDetails.Click += delegate { ShowDetails(!_details.Visible); };
				Controls.Add(_moreDetails);
			}
		}
		#endregion

		#region Public Methods
		/// <summary>
		/// Shows the localized text of a message box, with the expanded text, the given details and
		/// the message's result details behind the "More details" button.
		/// </summary>
		/// <param name="owner">Owner window, or null.</param>
		/// <param name="text">Main text.</param>
		/// <param name="expandedText">Explanation shown in the details.</param>
		/// <param name="icon">Icon beside the text.</param>
		/// <param name="buttons">Buttons offered.</param>
		/// <param name="message">Message whose result is reported, or null.</param>
		/// <param name="details">Further details, or null.</param>
		/// <returns>The button the user pressed.</returns>
		public static DialogResult Show(IWin32Window owner, MessageBoxText text, MessageBoxExpandedText expandedText, MessageBoxIcon icon, MessageBoxButtons buttons, MessageBase message, string details)
		{
			List<string> lines = new List<string>();
			AddLine(lines, Format(Language.GetLocalizedMessageString(expandedText), message, false));
			AddLine(lines, details);
			if (message != null && !string.IsNullOrEmpty(message.ResultDetails))
				AddLine(lines, Format(null, message, true));

			using (MoreDetailsMessageBox box = new MoreDetailsMessageBox(Format(Language.GetLocalizedMessageString(text), message, false), string.Join(Environment.NewLine, lines.ToArray()), icon, buttons))
			{
				IntegrationManagerBase manager = IntegrationManagerBase.Instance;
				if (manager != null && manager.GetUserContextProvider() != null)
					box.Text = manager.GetUserContextProvider().ProductName;
				else
					box.Text = Language.GetLocalizedFormString("MoreDetailsMessageBox.Title");
				return box.ShowDialog(owner);
			}
		}
		#endregion

		#region Private Methods
		/// <summary>
		/// Shows or hides the details.
		/// </summary>
		private void ShowDetails(bool show)
		{
			_details.Visible = show;
			ClientSize = new Size(ClientSize.Width, show ? ExpandedHeight : CollapsedHeight);
			_moreDetails.Text = Language.GetLocalizedFormString(show ? "MoreDetailsMessageBox.LessDetails" : "MoreDetailsMessageBox.MoreDetails");
		}

		/// <summary>
		/// Fills the service name, product and version into a text through the integration manager,
		/// or into the message's result details. Without a manager the text stays as it is.
		/// </summary>
		private static string Format(string text, MessageBase message, bool resultDetails)
		{
			IntegrationManagerBase manager = IntegrationManagerBase.Instance;
			if (manager == null || manager.GetUserContextProvider() == null)
				return resultDetails ? message.ResultDetails : text;
			try
			{
				return resultDetails ? manager.FormatResultDetails(message) : manager.FormatString(text, message);
			}
			catch (FormatException)
			{
				// Result details often carry exception text with braces.
				return resultDetails ? message.ResultDetails : text;
			}
		}

		private static void AddLine(List<string> lines, string line)
		{
			if (!string.IsNullOrEmpty(line))
				lines.Add(line);
		}

		private static Icon GetIcon(MessageBoxIcon icon)
		{
			switch (icon)
			{
				case MessageBoxIcon.Error: return SystemIcons.Error;
				case MessageBoxIcon.Warning: return SystemIcons.Warning;
				case MessageBoxIcon.Information: return SystemIcons.Information;
				case MessageBoxIcon.Question: return SystemIcons.Question;
			}
			return null;
		}

		private static DialogResult[] GetResults(MessageBoxButtons buttons)
		{
			switch (buttons)
			{
				case MessageBoxButtons.OKCancel: return new DialogResult[] { DialogResult.OK, DialogResult.Cancel };
				case MessageBoxButtons.AbortRetryIgnore: return new DialogResult[] { DialogResult.Abort, DialogResult.Retry, DialogResult.Ignore };
				case MessageBoxButtons.YesNoCancel: return new DialogResult[] { DialogResult.Yes, DialogResult.No, DialogResult.Cancel };
				case MessageBoxButtons.YesNo: return new DialogResult[] { DialogResult.Yes, DialogResult.No };
				case MessageBoxButtons.RetryCancel: return new DialogResult[] { DialogResult.Retry, DialogResult.Cancel };
			}
			return new DialogResult[] { DialogResult.OK };
		}
		#endregion
	}
}
