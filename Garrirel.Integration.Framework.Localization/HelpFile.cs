using System;
using System.Resources;
using System.Windows.Forms;
using System.IO;
using Garrirel.Integration.Framework.Functions;

namespace Garrirel.Integration.Framework.Localization
{
	/// <summary>
	/// When the application is shutting down, <see cref="HelpFile.Dispose"/> the help file.
	/// </summary>
	public class HelpFile
	{
        private static readonly object ACCESSLOCK = new object();
        
        // should only be needed once per application
        private static System.Resources.ResourceManager _helpMappingsManager = null;

        /// <summary>
        /// initializes localization, can safely be called more than once.
        /// </summary>
        public static void Initialize()
        {
            lock (ACCESSLOCK)
            {
                // The base name includes the current locale, e.g. "Default" gives
                // "Garrirel.Integration.Framework.Localization.Default.HelpMappings". Call again
                // after changing Locale.CurrentLocale.
                _helpMappingsManager = new ResourceManager(Strings.Append("Garrirel.Integration.Framework.Localization.", Locale.CurrentLocale, ".HelpMappings"), System.Reflection.Assembly.GetExecutingAssembly());
            }
        }

        /// <summary>
        /// Shows the help for a given topic.
        /// </summary>
        /// <param name="c"></param>
        /// <param name="key"></param>
        public static void ShowTopic(Control c, string key)
        {
            // _helpMappingsManager is set only by Initialize, so call that first. The key is
            // mapped through the resource table to the help topic.
            System.Windows.Forms.Help.ShowHelp(c, CHMFilename, _helpMappingsManager.GetString(key));
        }
        public static void ShowIndex(Control c)
        {
            System.Windows.Forms.Help.ShowHelp(c, CHMFilename, HelpNavigator.Index);
        }

        /// <summary>
        /// Gets the file name of the CHM help file.
        /// </summary>
        public static string CHMFilename
        {
            // Recomputed on each read from the common program files folder.
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonProgramFiles), @"Garrirel Shared\Help\DI.chm"); }
        }

        /// <summary>
        /// Releases all resources held by the help file.
        /// </summary>
        /// <remarks>This should be called when the application closes.</remarks>
        public static void Dispose()
        {
            lock (ACCESSLOCK)
            {
                if (_helpMappingsManager != null)
                {
                    _helpMappingsManager.ReleaseAllResources();
                }
            }
        }

        public static void SetupFormHelp(Control ControlWithHelp, HelpProvider F1Help)
        {
            F1Help.HelpNamespace = CHMFilename;
            string helpKeyword = F1Help.GetHelpKeyword(ControlWithHelp);
            // A designer keyword is a mapping key and is replaced by its mapped topic. Null or
            // empty keywords leave the control as it is.
            if (helpKeyword != null && helpKeyword != string.Empty)
                    F1Help.SetHelpKeyword(ControlWithHelp, _helpMappingsManager.GetString(helpKeyword));
        }
	}
}
