using System;
using System.IO;
using System.Windows.Forms;
using Garrirel.Integration.Framework.Localization;

namespace Garrirel.Integration.Client.UI
{
	/// <summary>
	/// Asks the user for an existing file.
	/// </summary>
	public static class SelectFile
	{
		/// <summary>
		/// Shows the open-file dialog, starting from a file name when one is given.
		/// </summary>
		/// <param name="owner">Owner window, or null.</param>
		/// <param name="filename">File name to start from, or null.</param>
		/// <returns>The chosen file name, or null when the user cancelled.</returns>
		public static string GetFilename(IWin32Window owner, string filename)
		{
			using (OpenFileDialog dialog = new OpenFileDialog())
			{
				dialog.Title = Language.GetLocalizedFormString("SelectFile.Title");
				dialog.Filter = Language.GetLocalizedFormString("SelectFile.Filter");
				dialog.CheckFileExists = true;
				if (!string.IsNullOrEmpty(filename))
				{
					string directory = Path.GetDirectoryName(filename);
					if (Directory.Exists(directory))
						dialog.InitialDirectory = directory;
					dialog.FileName = Path.GetFileName(filename);
				}
				if (dialog.ShowDialog(owner) != DialogResult.OK)
					return null;
				return dialog.FileName;
			}
		}
	}
}
