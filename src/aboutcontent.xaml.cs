using System;
using System.IO;
using System.Windows;
using System.Windows.Media.Animation;
using System.Windows.Documents;
using System.Windows.Controls;
using System.Reflection;
using Telerik.Windows.Controls;
using System.Windows.Media.Effects;
using System.Diagnostics;

using ZensaLix.Command.Data.LocalHost;
using Command = ZensaLix.Command;

namespace CommandPlayer
{
    public partial class AboutContent
    {
        /// <summary>
        /// Resource keys looked up in the dictionary loaded from brand.xaml; a brand file must
        /// define entries under these exact names.
        /// </summary>
        private static readonly ZensaLix.Command.Log LOG = ZensaLix.Command.Log.GetThisLog();
        public static string BRAND_INFO_LOGO_COMMAND_TEMPLATE = "LogoCommandTemplate";
        public static string BRAND_INFO_URL = "BrandURL";
        public static string BRAND_INFO_URL_TEXT = "BrandURLText";

        public AboutContent()
        {
            InitializeComponent();
            LoadBranding();
            LogGuid.Text = LocalHostManager.AppInstanceGuid;
        }

        #region Branding
        private void LoadBranding()
        {
            // Load up brand.xaml
            try
            {
                // BaseDirectory already ends with a separator, so the extra backslash gives a
                // doubled one in the path.
                string brand_file = AppDomain.CurrentDomain.BaseDirectory + "\\brand.xaml";

                System.IO.FileStream custom = new System.IO.FileStream(brand_file, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                // Any missing file or malformed XAML jumps to the catch, skipping the version
                // text, logo and link as well, not just the branding.
                ResourceDictionary desc = (ResourceDictionary)System.Windows.Markup.XamlReader.Load(custom);
                custom.Close();
                this.Resources.MergedDictionaries.Add(desc);

                string bitSize = string.Empty;
                // Only Amd64, IA64 and X86 get a suffix; an AnyCPU build reports MSIL and shows no
                // bitness.
                if (Assembly.GetExecutingAssembly().GetName().ProcessorArchitecture == ProcessorArchitecture.Amd64 || Assembly.GetExecutingAssembly().GetName().ProcessorArchitecture == ProcessorArchitecture.IA64)
                {
                    bitSize = " (64bit)";
                }
                else if (Assembly.GetExecutingAssembly().GetName().ProcessorArchitecture == ProcessorArchitecture.X86)
                {
                    bitSize = " (32bit)";
                }

                TxtVersion.Text = Command.UI.Localization.Strings.AboutPanel_PlayerVersion + Assembly.GetExecutingAssembly().GetName().Version.ToString() + bitSize;

                // MergedDictionaries[0] is assumed to be the brand dictionary added above, so
                // nothing may be merged before it.
                if (Resources.MergedDictionaries[0][BRAND_INFO_LOGO_COMMAND_TEMPLATE] != null && (((DataTemplate)Resources.MergedDictionaries[0][BRAND_INFO_LOGO_COMMAND_TEMPLATE]).HasContent))
                {
                    ImgLogoUserCtrl.Content = ((DataTemplate)Resources.MergedDictionaries[0][BRAND_INFO_LOGO_COMMAND_TEMPLATE]).LoadContent();
                }

                // Runs whether or not a logo was loaded; if the content is not a Viewbox the cast
                // throws into the catch, and the URL below is then never set.
                VisualStateManager.GoToElementState((FrameworkElement)((Viewbox)ImgLogoUserCtrl.Content), "White", false);

                // The link text is read only when a URL is present, so a brand file with text but
                // no URL leaves both empty.
                if (Resources.MergedDictionaries[0][BRAND_INFO_URL] != null)
                {
                    this.CtlCompanyUrl.NavigateUri = new Uri(Resources.MergedDictionaries[0][BRAND_INFO_URL] as string);
                    this.CtlCompanyUrlText.Text = Resources.MergedDictionaries[0][BRAND_INFO_URL_TEXT] as string;
                }
            }
            catch (Exception ex)
            {
                // Logged for every failure in this block, not only a missing file.
                LOG.Error("brand.xaml file not found");
            }

            // Load up license.rtf
            try
            {
                string lic_file = AppDomain.CurrentDomain.BaseDirectory + "\\license.rtf";

                // If Load throws, Close is skipped and the stream stays open until finalized.
                System.IO.FileStream custom = new System.IO.FileStream(lic_file, System.IO.FileMode.Open, System.IO.FileAccess.Read);

                TextRange rg = new TextRange(TxtLicense.Document.ContentStart, TxtLicense.Document.ContentEnd);
                rg.Load(custom, DataFormats.Rtf);

                custom.Close();
            }
            catch (Exception ex)
            {
                LOG.Error("license.rtf file not found");
            }
            #endregion
        }

        // CompanyURL
        private void ctlCompanyURL_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Process.Start(this.CtlCompanyUrl.NavigateUri.ToString());
            }
            catch (Exception ex)
            {
                LOG.Error("Exception opening Company URL (" + this.CtlCompanyUrl.NavigateUri + ")", ex.Message);
            }
        }
    }
}
