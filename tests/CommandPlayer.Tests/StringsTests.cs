/*
 * Sets a French UI culture and has LanguageHelper copy it into Strings.Culture. It then checks
 * that every string property resolves to non-empty text, and restores the caller's culture
 * afterwards.
 */
using System.Globalization;
using System.Linq;
using Xunit;
using ZensaLix.Command.UI.Localization;

namespace CommandPlayer.Tests
{
    public class StringsTests
    {
        [Fact]
        public void EveryStringResolvesInTheUiCultureThatLanguageHelperTakes()
        {
            CultureInfo before = CultureInfo.CurrentUICulture;
            try
            {
                CultureInfo.CurrentUICulture = new CultureInfo("fr-FR");
                LanguageHelper.Initialize();

                Assert.Equal("fr-FR", Strings.Culture.Name);
                // Expects English text under fr-FR: ResourceManager falls back to the neutral
                // resources when it finds no French entry.
                Assert.Equal("About", Strings.MainMenu_About);
                Assert.All(typeof(Strings).GetProperties().Where(p => p.PropertyType == typeof(string)),
                    p => Assert.False(string.IsNullOrEmpty((string)p.GetValue(null)), p.Name));
            }
            finally
            {
                CultureInfo.CurrentUICulture = before;
            }
        }
    }
}
