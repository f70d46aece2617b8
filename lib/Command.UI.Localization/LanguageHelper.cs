using System.Globalization;

namespace ZensaLix.Command.UI.Localization
{
    public static class LanguageHelper
    {
        /// <summary>Strings follow the current UI culture.</summary>
        public static void Initialize()
        {
            Strings.Culture = CultureInfo.CurrentUICulture;
        }
    }
}
