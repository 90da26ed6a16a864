#pragma warning disable 1591

namespace CoTaxProMaintain.My
{
    
    
    /// <summary>
    ///    Provides strongly-typed language-neutral access to project settings through the 
    ///    project's default settings instance.
    /// </summary>
    [Microsoft.VisualBasic.HideModuleNameAttribute()]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal sealed class MySettingsProperty {
        
        [global::System.ComponentModel.Design.HelpKeywordAttribute("My.Settings")]
        internal static global::CoTaxProMaintain.My.MySettings Settings {
            get {
                return global::CoTaxProMaintain.My.MySettings.Default;
            }
        }
    }
}

#pragma warning restore 1591
