/*
 * Builds the about panel. It shows the player version with its bitness and the instance GUID, and
 * merges an optional brand.xaml resource dictionary from the application folder to supply a logo
 * and a link. It also loads license.rtf into the license box. The two file loads are independent:
 * a failure in one is logged and the rest of the panel still fills in. Clicking the link hands its
 * URI to a new process.
 */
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
        private static readonly ZensaLix.Command.Log LOG = ZensaLix.Command.Log.GetThisLog();
        /// <summary>
        /// These are the resource keys looked up in the merged brand dictionary. They are public
        /// and not readonly, so other code can change them before a panel is constructed.
        /// </summary>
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
            // Stays empty for architectures other than the three checked, such as MSIL or None, so
            // the version then shows with no bitness suffix.
            string bitSize = string.Empty;
            if (Assembly.GetExecutingAssembly().GetName().ProcessorArchitecture == ProcessorArchitecture.Amd64 || Assembly.GetExecutingAssembly().GetName().ProcessorArchitecture == ProcessorArchitecture.IA64)
            {
                bitSize = " (64bit)";
            }
            else if (Assembly.GetExecutingAssembly().GetName().ProcessorArchitecture == ProcessorArchitecture.X86)
            {
                bitSize = " (32bit)";
            }

            TxtVersion.Text = Command.UI.Localization.Strings.AboutPanel_PlayerVersion + Assembly.GetExecutingAssembly().GetName().Version.ToString() + bitSize;

            // Load up brand.xaml
            try
            {
                string brand_file = AppDomain.CurrentDomain.BaseDirectory + "\\brand.xaml";

                // A missing file or malformed XAML jumps to the catch, skipping the logo and link.
                ResourceDictionary rd;
                using (System.IO.FileStream fs = new System.IO.FileStream(brand_file, System.IO.FileMode.Open, System.IO.FileAccess.Read))
                {
                    rd = (ResourceDictionary)System.Windows.Markup.XamlReader.Load(fs);
                }
                this.Resources.MergedDictionaries.Add(rd);

                // A value under this key that is not a DataTemplate makes the cast throw. The
                // catch logs it, and the URL lines below are then skipped.
                if (Resources.MergedDictionaries[0][BRAND_INFO_LOGO_COMMAND_TEMPLATE] != null && (((DataTemplate)Resources.MergedDictionaries[0][BRAND_INFO_LOGO_COMMAND_TEMPLATE]).HasContent))
                {
                    ImgLogoUserCtrl.Content = ((DataTemplate)Resources.MergedDictionaries[0][BRAND_INFO_LOGO_COMMAND_TEMPLATE]).LoadContent();
                }

                // Only a Viewbox logo has the "White" state; without one the URL is still set.
                if (ImgLogoUserCtrl.Content is Viewbox)
                    VisualStateManager.GoToElementState(((Viewbox)ImgLogoUserCtrl.Content), "White", false);

                if (Resources.MergedDictionaries[0][BRAND_INFO_URL] != null)
                {
                    // new Uri throws on a relative or malformed string, and on null when the value
                    // is not a string. Either case goes to the catch with the link text left
                    // unset.
                    this.CtlCompanyUrl.NavigateUri = new Uri(Resources.MergedDictionaries[0][BRAND_INFO_URL] as string);
                    this.CtlCompanyUrlText.Text = Resources.MergedDictionaries[0][BRAND_INFO_URL_TEXT] as string;
                }
            }
            catch (Exception ex)
            {
                LOG.Error("Exception loading brand.xaml", ex.Message);
            }

            // Load up license.rtf
            try
            {
                string lic_file = AppDomain.CurrentDomain.BaseDirectory + "\\license.rtf";

                using (System.IO.FileStream fs = new System.IO.FileStream(lic_file, System.IO.FileMode.Open, System.IO.FileAccess.Read))
                {
                    // The range spans the whole document, so loading replaces any existing content
                    // with the RTF.
                    TextRange rg = new TextRange(TxtLicense.Document.ContentStart, TxtLicense.Document.ContentEnd);
                    rg.Load(fs, DataFormats.Rtf);
                }
            }
            catch (Exception ex)
            {
                LOG.Error("Exception loading license.rtf", ex.Message);
            }
            #endregion
        }

        // CompanyURL
        private void ctlCompanyURL_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Passes the URI string to Process.Start so the system's default handler opens it.
                // Any failure is logged rather than shown to the user.
                Process.Start(this.CtlCompanyUrl.NavigateUri.ToString());
            }
            catch (Exception ex)
            {
                LOG.Error("Exception opening Company URL (" + this.CtlCompanyUrl.NavigateUri + ")", ex.Message);
            }
        }
    }
}
