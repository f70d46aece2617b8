using System.Globalization;
using System.Resources;

namespace ZensaLix.Command.UI.Localization
{
    /// <summary>
    /// The UI text of Strings.resx, looked up in Culture.
    /// </summary>
    public static class Strings
    {
        private static readonly ResourceManager Resources = new ResourceManager(typeof(Strings));

        /// <summary>Set by LanguageHelper.Initialize; null is the current UI culture.</summary>
        public static CultureInfo Culture { get; set; }

        public static string MainMenu_About { get { return Resources.GetString("MainMenu_About", Culture); } }
        public static string EvidenceInfo_InfoTitle { get { return Resources.GetString("EvidenceInfo_InfoTitle", Culture); } }
        public static string Common_Error { get { return Resources.GetString("Common_Error", Culture); } }
        public static string AboutPanel_PlayerVersion { get { return Resources.GetString("AboutPanel_PlayerVersion", Culture); } }
        public static string MainWindow_Cme_files { get { return Resources.GetString("MainWindow_Cme_files", Culture); } }
    }
}
