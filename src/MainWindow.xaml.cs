/*
 * Hosts the viewer's main window. On load it reads command-line switches, opens evidence files
 * chosen from a dialog, dropped on the window or named on the command line, and reflects the
 * results in the title and header controls. Files go through PanelMain.OpenFile, and Filename
 * keeps the name only when that call returns true, raising change notices for Filename and the
 * bound MainWindowTitle. A command-line file waits in _commandLineFilename until the panel raises
 * PluginOnline with true. The panel's FileOpened event switches between the panel and LowGrid and
 * resets the authentication controls that BtnAuth_Click changes.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.ComponentModel;
using Microsoft.Win32;
using ZensaLix.Command;
using Telerik.Windows.Controls;
using System.IO;
using System.Windows.Markup;
using UI = ZensaLix.Command.UI;

namespace CommandPlayer
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : UI.Theme.Controls.WindowBorderless, INotifyPropertyChanged
    {
        #region Constants

        /// <summary>
        /// The prefix is handed to Log in the constructor, before any logging happens; the four
        /// keys below are looked up in the resource dictionary loaded from brand.xaml.
        /// </summary>
        private const String LOG_PREFIX                    = "CommandPlayerLog";
        private const String BRAND_INFO_LOGO_COMMAND_TEMPLATE = "LogoCommandTemplate";
        private const String BRAND_INFO_LOGO_COMPANY_TEMPLATE = "LogoCompanyTemplate";
        private const String BRAND_INFO_URL                = "BrandURL";
        private const String BRAND_INFO_URL_TEXT           = "BrandURLText";

        #endregion

        #region Properties

        /// <summary>
        /// Set by ParseArgs from the last argument that matches no switch, and opened only when the
        /// panel later reports PluginOnline with true.
        /// </summary>
        private string _commandLineFilename = "";
        public string Filename { 
            get { 
                return m_Filename; 
            } 
            // The setter also raises a change for MainWindowTitle, because the title is computed
            // from m_Filename and has no backing field of its own.
            set { 
                m_Filename = value; 
                OnPropertyChanged("MainWindowTitle");
                OnPropertyChanged("Filename");
            } 
        }

        private string m_Filename = "";

        /// <summary>
        /// Holds the window state from before full screen so that leaving full screen can restore
        /// it; until full screen is first entered it keeps the WindowState default, Normal.
        /// </summary>
        private WindowState _oldState;

        private string m_MainWindowTitle = "Command Player";
        /// <summary>
        /// Set by the -p switch; it adds " Portable" to the title, starts the open dialog in the
        /// application folder and hides the Help menu item.
        /// </summary>
        private Boolean _isPortable = false;
        public Boolean ShowAuthIcon { 
            get { return _showAuthIcon; } 
            set { _showAuthIcon = value; OnPropertyChanged("ShowAuthIcon"); } }

        /// <summary>
        /// Computed on each read; for example, in portable mode with m_Filename "C:\cases\a.cme"
        /// the result is "Command Player Portable - a.cme".
        /// </summary>
        public String MainWindowTitle {
            get
            {
                String theTitle = m_MainWindowTitle;

                if ( _isPortable )
                    theTitle += " Portable";

                // Path.GetFileName can throw on a path with invalid characters; the empty catch
                // then leaves the title without a file name.
                try
                {
                    if ( !String.IsNullOrEmpty( m_Filename ) )
                        theTitle += " - " + System.IO.Path.GetFileName( m_Filename );
                }
                catch ( Exception ) { }

                return theTitle;
            }
        }
        private Boolean _showAuthIcon = false;
        #endregion

        #region Private Fields

        /// <summary>
        /// Static, so one logger serves every MainWindow instance for its error and debug messages.
        /// </summary>
        private static Log LOG = Log.GetThisLog();
        #endregion

        #region Constructors

        public MainWindow()
        {
            // The log level and prefix are set first, so anything logged during construction
            // already uses them; a -l: or /loglevel= switch can raise the level later, in
            // MainWindow_Loaded.
            Log.BaseLogLevel = Log.LogLevel.Error;

            Log.LogPrefix = LOG_PREFIX;

            this.Loaded += new RoutedEventHandler(MainWindow_Loaded);

            // DataContext is set before InitializeComponent so that bindings such as the title and
            // ShowAuthIcon resolve against this window once the XAML is built.
            this.DataContext = this;

            InitializeComponent();

            // Panel events are subscribed only after InitializeComponent, because PanelMain exists
            // only once the XAML has been built.
            PanelMain.PluginOnline += new UI.Panels.MainPanel.PluginOnlineHandler(panelMain_PluginOnline);
            PanelMain.FileOpened += new UI.Panels.MainPanel.FileOpenedHandler(panelMain_FileOpened);
            PanelMain.ModalDialog += new UI.Panels.MainPanel.ModalDialogHandler(PanelMain_ModalDialog);
            // LoadBranding also needs the named controls it fills, such as LogoViewer and
            // CtlCompanyUrl, so it too runs after InitializeComponent.
            this.LoadBranding();

            PanelMain.EnterFullScreen += new UI.Panels.MainPanel.EnterFullScreenHandler(panelMain_EnterFullScreen);
            WaitAuth.State = "Working";
            WaitAuth.State = "InHeader";
        }

        /// <summary>
        /// Hosts a dialog from the panel inside this window instead of a separate window; content
        /// that is null or not a Dialog is ignored without a message.
        /// </summary>
        private void PanelMain_ModalDialog(string title, object icon, Object content)
        {
            if (content == null)
                return;
            UI.Theme.Controls.Dialog dialog = content as UI.Theme.Controls.Dialog;

            if (dialog == null)
                return;

            dialog.VerticalAlignment = VerticalAlignment.Center;
            dialog.HorizontalAlignment = HorizontalAlignment.Center;
            LayoutRoot.Children.Add(dialog);
            dialog.Show();
        }

        /// <summary>
        /// With true, the panel replaces LowGrid and the authentication button appears. With false,
        /// LowGrid returns and the authentication controls are hidden.
        /// </summary>
        void panelMain_FileOpened(Boolean isFileOpened, String msg)
        {
            if (isFileOpened)
            {
                this.PanelMain.Visibility = Visibility.Visible;
                this.LowGrid.Visibility = Visibility.Collapsed;
                this.BtnAuth.Visibility = Visibility.Visible;
                this.WaitAuth.Visibility = Visibility.Collapsed;
                this.ShowAuthIcon = true;
            }
            else
            {
                this.PanelMain.Visibility = Visibility.Collapsed;
                this.LowGrid.Visibility = Visibility.Visible;

                // An empty or null msg means the failure is shown only by the layout change, with
                // no error window.
                if (!String.IsNullOrEmpty(msg))
                {
                    UI.Theme.Icons.IconStatus errorIcon = new UI.Theme.Icons.IconStatus()
                    {
                        State = "Warning",
                    };
                    errorIcon.State = "InHeader";

                    RadWindow radWindow = new RadWindow();
                    radWindow.Owner = this;
                    radWindow.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                    radWindow.Content = new TextBlock() { Text = msg, Margin = new Thickness(10), TextWrapping = TextWrapping.Wrap };
                    radWindow.Header = UI.Localization.Strings.Common_Error;
                    radWindow.Icon = errorIcon;
                    radWindow.HideMaximizeButton = true;
                    radWindow.ResizeMode = ResizeMode.NoResize;
                    radWindow.HideMinimizeButton = true;
                    radWindow.MinWidth = 300;

                    // ShowDialog blocks until the user closes the error window, so the
                    // authentication controls are hidden only after that.
                    radWindow.ShowDialog();
                }

                this.BtnAuth.Visibility = Visibility.Collapsed;
                this.WaitAuth.Visibility = Visibility.Collapsed;
                this.ShowAuthIcon = false;
            }
        }

        /// <summary>
        /// Only a true argument acts, and only when a file was named on the command line; the open
        /// is queued on the Dispatcher and runs after this handler returns.
        /// </summary>
        void panelMain_PluginOnline(Boolean fileOpened)
        {
            if (fileOpened)
            {
                if (!String.IsNullOrEmpty(_commandLineFilename))
                {
                    this.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        OpenFile(_commandLineFilename);
                    }), null);
                }
            }
        }

        /// <summary>
        /// Arguments are parsed here, not in the constructor, so a file named on them waits until
        /// the panel signals PluginOnline.
        /// </summary>
        void MainWindow_Loaded(object sender, RoutedEventArgs e)
        {
            String[] args = System.Environment.GetCommandLineArgs();
            ParseArgs(args);
            // -p changes the title, whose binding was read before the arguments were parsed.
            OnPropertyChanged("MainWindowTitle");
        }

        /// <summary>
        /// Index 0 holds the executable path, so the loop starts at 1. Each environment switch sets
        /// its variable only when the variable is not already defined, so a value present in the
        /// environment takes precedence over the switch.
        /// </summary>
        private void ParseArgs(String[] args)
        {
            if (args == null)
                return;

            if (args.Length > 0)
                LOG.Debug("Args : " + String.Join("", args));
            for (int i = 1; i < args.Length; i++)
            {
                // Example: "-l:debug" splits on ':' to "debug", which maps to Debug; "-l:" alone
                // yields an empty string, which makes GetLogLevelFromString throw, so the level
                // falls back to Info.
                if (args[i].StartsWith("-l:"))
                {
                    Log.LogLevel level = Log.LogLevel.Info;
                    try
                    {
                        level = GetLogLevelFromString(args[i].Split(':')[1]);
                    }
                    catch (Exception)
                    {
                        LOG.Error("Exception setting the LogLevel : Disabled, Fatal, Error, Warning, Info, Debug, Verbose");
                    }
                    Log.BaseLogLevel = level;
                }
                else if (args[i].StartsWith("/loglevel="))
                {
                    Log.LogLevel level = Log.LogLevel.Info;
                    try
                    {
                        level = GetLogLevelFromString(args[i].Split('=')[1]);
                    }
                    catch (Exception)
                    {
                        LOG.Error("Exception setting the LogLevel : Disabled, Fatal, Error, Warning, Info, Debug, Verbose");
                    }
                    Log.BaseLogLevel = level;
                }
                else if (args[i].CompareTo("-p") == 0)
                {
                    if (System.Environment.GetEnvironmentVariable("DECODING_THREADS") == null)
                        System.Environment.SetEnvironmentVariable("DECODING_THREADS", "1");

                    _isPortable = true;
                }
                else if (args[i].CompareTo("-DEBUG") == 0)
                {
                    if (System.Environment.GetEnvironmentVariable("DEBUG") == null)
                        System.Environment.SetEnvironmentVariable("DEBUG", "True");
                }
                else if (args[i].CompareTo("-rd") == 0)
                {
                    if (System.Environment.GetEnvironmentVariable("DISABLE_SMOOTH_REVERSE") == null)
                        System.Environment.SetEnvironmentVariable("DISABLE_SMOOTH_REVERSE", "True");
                }
                else if (args[i].StartsWith("-rs:"))
                {
                    // A value that int.Parse rejects, such as "-rs:abc", is logged and the switch
                    // is skipped, leaving SMOOTH_REVERSE_BUFF_SIZE unset.
                    int iBufferSize = 0;
                    try
                    {
                        iBufferSize = int.Parse(args[i].Split(':')[1]);
                    }
                    catch (Exception)
                    {
                        LOG.Error("Exception setting the Buffer Size for Reverse playback");
                        continue;
                    }

                    if (System.Environment.GetEnvironmentVariable("SMOOTH_REVERSE_BUFF_SIZE") == null)
                        System.Environment.SetEnvironmentVariable("SMOOTH_REVERSE_BUFF_SIZE", iBufferSize.ToString());
                }
                else if (args[i].CompareTo("-hw") == 0)
                {
                    if (System.Environment.GetEnvironmentVariable("HARDWARE_ACCELERATION") == null)
                        System.Environment.SetEnvironmentVariable("HARDWARE_ACCELERATION", "True");
                }
                else
                    _commandLineFilename = args[i];
            }
        }


        /// <summary>
        /// Matching ignores case because the input is upper-cased first; any other text throws, and
        /// both callers catch that and keep Info.
        /// </summary>
        private Log.LogLevel GetLogLevelFromString(String str)
        {
            Log.LogLevel result = Log.LogLevel.Info;
            switch (str.ToUpperInvariant())
            {
                case ("DEBUG"):
                    result = Log.LogLevel.Debug;
                    break;
                case ("DISABLED"):
                    result = Log.LogLevel.Disabled;
                    break;
                case ("ERROR"):
                    result = Log.LogLevel.Error;
                    break;
                case ("FATAL"):
                    result = Log.LogLevel.Fatal;
                    break;
                case ("INFO"):
                    result = Log.LogLevel.Info;
                    break;
                case ("VERBOSE"):
                    result = Log.LogLevel.Verbose;
                    break;
                case ("WARNING"):
                    result = Log.LogLevel.Warning;
                    break;
                default:
                    throw new Exception("Exception setting the LogLevel : Disabled, Fatal, Error, Warning, Info, Debug, Verbose");
            }

            return result;
        }

        #endregion

        #region Widget Event Handlers

        /// <summary>
        /// Disposing the panel here releases its resources as the window begins to close.
        /// </summary>
        private void MainWindow_Closing(object sender, CancelEventArgs e)
        {
            PanelMain.Dispose();
        }

        /// <summary>
        /// Entering saves the window state, collapses the header row to zero height, maximizes and
        /// switches to the full-screen style. Leaving restores the header height, the saved state
        /// and the normal style.
        /// </summary>
        void panelMain_EnterFullScreen(Boolean isFullScreen)
        {
            ShowCaptionButtons = !isFullScreen;
            if (isFullScreen)
            {
                _oldState = WindowMain.WindowState;
                RowHeader.Height = new GridLength(0);

                WindowMain.WindowState = WindowState.Maximized;

                SetResourceReference(Window.StyleProperty, "WindowBorderlessStyle_Fullscreen");
            }
            else
            {
                // The header height is read back from the ApplicationHeaderHeight_Grid resource as
                // text and parsed with double.Parse; if the resource is missing, FindResource
                // throws here.
                RowHeader.Height = new GridLength(double.Parse(FindResource("ApplicationHeaderHeight_Grid").ToString()));

                WindowMain.WindowState = _oldState;



                SetResourceReference(Window.StyleProperty, "WindowBorderlessStyle");

            }
        }

        private void RadButton_Click(object sender, RoutedEventArgs e)
        {
            OpenFile();
        }

        /// <summary>
        /// Returns without opening anything when the dialog is cancelled, because ShowDialog then
        /// yields false.
        /// </summary>
        private void OpenFile()
        {
            OpenFileDialog dlg = new OpenFileDialog();
            if (_isPortable)
            {
                dlg.InitialDirectory = AppDomain.CurrentDomain.BaseDirectory;
            }

            dlg.DefaultExt = ".cme";
            dlg.Filter = UI.Localization.Strings.MainWindow_Cme_files + " (*.cme)|*.cme";

            bool? result = dlg.ShowDialog();

            if (result == true)
            {
                OpenFile(dlg.FileName);
            }
        }

        /// <summary>
        /// Only the first dropped file is opened; the open is queued on the Dispatcher so the drop
        /// event finishes before the panel starts loading.
        /// </summary>
        private void WindowMain_PreviewDropFile(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                string[] files = (string[])e.Data.GetData(DataFormats.FileDrop);
                this.Dispatcher.BeginInvoke(new Action(() =>
                {
                    OpenFile(files[0]);
                }), null);
            }
        }

        /// <summary>
        /// Filename is cleared before the open, so the title drops the old name while the panel
        /// works. On failure it stays empty, which also disables the Evidence Info menu item.
        /// </summary>
        private void OpenFile(string filename)
        {
            Filename = string.Empty;

            Filename = (this.PanelMain.OpenFile(filename)) ? filename : "";
        }

        private void menuOpen_Click(object sender, Telerik.Windows.RadRoutedEventArgs e)
        {
            OpenFile();
        }

        /// <summary>
        /// The About window closes itself as soon as it loses activation, through
        /// brandedAbout_Deactivated.
        /// </summary>
        private void menuAbout_Click(object sender, Telerik.Windows.RadRoutedEventArgs e)
        {
            RadWindow brandedAbout = new RadWindow();
            brandedAbout.Owner = this;
            brandedAbout.WindowStartupLocation = WindowStartupLocation.CenterOwner;

            brandedAbout.Content = new AboutContent();

            brandedAbout.Header = UI.Localization.Strings.MainMenu_About;

            brandedAbout.Icon = new UI.Assets.Icons.IconAbout();
            brandedAbout.HideMaximizeButton = true;

            brandedAbout.ResizeMode = ResizeMode.NoResize;
            brandedAbout.HideMinimizeButton = true;
            brandedAbout.Deactivated += new EventHandler(brandedAbout_Deactivated);

            // Open Modal
            brandedAbout.ShowDialog();
        }

        /// <summary>
        /// The handler detaches itself before closing, so it does not run again for the same
        /// window.
        /// </summary>
        void brandedAbout_Deactivated(object sender, EventArgs e)
        {
            ((RadWindow)sender).Deactivated -= brandedAbout_Deactivated;
            ((RadWindow)sender).Close();
        }

        private void menuEvidenceInfo_Click(object sender, Telerik.Windows.RadRoutedEventArgs e)
        {
          RadWindow evidenceInfo = new RadWindow();
          evidenceInfo.Owner = this;
          evidenceInfo.WindowStartupLocation = WindowStartupLocation.CenterOwner;

          // The info window shows whatever PanelMain.OpenedFileInfo holds when the menu is
          // clicked; the menu item is enabled only while Filename is non-empty.
          evidenceInfo.Content = new FileInfoContent(PanelMain.OpenedFileInfo);



          evidenceInfo.Header = UI.Localization.Strings.EvidenceInfo_InfoTitle;

          evidenceInfo.Icon = new UI.Assets.Icons.IconFileInfo();
          evidenceInfo.HideMaximizeButton = true;

          evidenceInfo.ResizeMode = ResizeMode.NoResize;
          evidenceInfo.HideMinimizeButton = true;

          // Open Modal
          evidenceInfo.ShowDialog();
        }

        /// <summary>
        /// Hosts the preferences dialog the same way as PanelMain_ModalDialog; a null result shows
        /// nothing.
        /// </summary>
        private void menuPreferences_Click(object sender, Telerik.Windows.RadRoutedEventArgs e)
        {
            UI.Theme.Controls.Dialog dialog = PanelMain.PreferencesDialog();

            if (dialog == null)
                return;

            dialog.VerticalAlignment = VerticalAlignment.Center;
            dialog.HorizontalAlignment = HorizontalAlignment.Center;
            LayoutRoot.Children.Add(dialog);

            dialog.Show();
        }

        private void menuHelp_Click(object sender, Telerik.Windows.RadRoutedEventArgs e)
        {
            String filename = String.Empty;
            try
            {
                filename = AppDomain.CurrentDomain.BaseDirectory + "\\CommandPlayer.pdf";

                // Process.Start with a document path opens it in the program associated with PDF
                // files; any failure, such as a missing file, is only logged.
                System.Diagnostics.Process.Start(filename);
            }
            catch (Exception ex)
            {
                LOG.Error("Exception opening PDF guide (" + filename + ")", ex.Message);
            }
        }

        private void ctlCompanyURL_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // NavigateUri is set only when brand.xaml supplies a BrandURL. If it is unset,
                // ToString on null throws, and the exception is logged.
                System.Diagnostics.Process.Start(CtlCompanyUrl.NavigateUri.ToString());
            }
            catch (Exception ex)
            {
                LOG.Error("Company Url error: " + ex.Message);
            }
        }
        #endregion

        #region KeyDown

        /// <summary>
        /// Escape leaves full screen through the panel's own method instead of changing the layout
        /// here; other keys, and Escape outside full screen, are ignored.
        /// </summary>
        private void Window_KeyDown(object sender, KeyEventArgs e)
        {
            if (PanelMain.IsInFullScreen)
            {
                if (e.Key == Key.Escape)
                {
                    PanelMain.EnterFullScreenMethod(sender, false);
                }
            }
        }

        #endregion KeyDown

        #region Branding

        /// <summary>
        /// Loads brand.xaml from the application folder and merges it into the window's resources.
        /// Each lookup reads from the first merged dictionary, and a key that is absent returns
        /// null and is skipped.
        /// </summary>
        private void LoadBranding()
        {
            try
            {
                String brandFile = AppDomain.CurrentDomain.BaseDirectory + "\\brand.xaml";
                ResourceDictionary rd;
                using (FileStream fs = new FileStream(brandFile, FileMode.Open, FileAccess.Read))
                    rd = (ResourceDictionary)XamlReader.Load(fs);
                this.Resources.MergedDictionaries.Add(rd);

                // Resources
                if (this.Resources.MergedDictionaries[0][BRAND_INFO_LOGO_COMMAND_TEMPLATE] != null)
                {
                    // A template is applied only when it has content; LoadContent creates a new
                    // element tree from it for the content control.
                    if (((DataTemplate)this.Resources.MergedDictionaries[0][BRAND_INFO_LOGO_COMMAND_TEMPLATE]).HasContent)
                        LogoViewer.Content = ((DataTemplate)this.Resources.MergedDictionaries[0][BRAND_INFO_LOGO_COMMAND_TEMPLATE]).LoadContent();
                }
                if (this.Resources.MergedDictionaries[0][BRAND_INFO_LOGO_COMPANY_TEMPLATE] != null)
                {
                    if (((DataTemplate)this.Resources.MergedDictionaries[0][BRAND_INFO_LOGO_COMPANY_TEMPLATE]).HasContent)
                        ImgLogoUserCtrl.Content = ((DataTemplate)this.Resources.MergedDictionaries[0][BRAND_INFO_LOGO_COMPANY_TEMPLATE]).LoadContent();
                }
                // A company logo that is a Viewbox is switched to its "White" visual state; other
                // content is left as is.
                if (ImgLogoUserCtrl.Content is Viewbox)
                    VisualStateManager.GoToElementState(((Viewbox)ImgLogoUserCtrl.Content), "White", false);
                if (this.Resources.MergedDictionaries[0][BRAND_INFO_URL] != null)
                {
                    // BrandURLText is read only when BrandURL is present. A malformed URL throws
                    // UriFormatException, and the catch below then skips the rest of the branding.
                    CtlCompanyUrl.NavigateUri = new Uri((String)this.Resources.MergedDictionaries[0][BRAND_INFO_URL]);
                    CtlCompanyUrlText.Text = (String)this.Resources.MergedDictionaries[0][BRAND_INFO_URL_TEXT];
                }
            }
            catch (Exception ex)
            {
                // On any failure the window keeps its default look.
                LOG.Error("Exception loading brand.xaml", ex.Message);
            }
        }
        #endregion

        #region Commons

        /// <summary>
        /// Raise property changed event
        /// </summary>
        /// <param name="name"></param>
        protected void OnPropertyChanged(string name)
        {
            // The delegate is copied to a local first, so a handler that unsubscribes between the
            // null check and the call cannot cause a null invocation.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(name));
            }
        }

        /// <summary>
        /// INotifyPropertyChanged implementation
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        #endregion common

        #region MenuItems

        private void RadMenuItemMainMenu_SubmenuOpened(object sender, Telerik.Windows.RadRoutedEventArgs e)
        {
            // Evidence Info is re-evaluated each time the menu opens, so it is enabled only while
            // a file is open.
            this.MenuEvidenceInfo.IsEnabled = !String.IsNullOrEmpty(Filename);
        }
        private void mainButton_Loaded(object sender, RoutedEventArgs e)
        {
            if (_isPortable)
                this.MenuHelp.Visibility = System.Windows.Visibility.Collapsed;
        }
    #endregion

    /// <summary>
    /// Starts verification of the open file and replaces the button with the wait indicator; the
    /// next FileOpened event resets both controls.
    /// </summary>
    private void BtnAuth_Click(object sender, RoutedEventArgs e)
    {
      this.PanelMain.VerifyFile();
            this.BtnAuth.Visibility = Visibility.Collapsed;
            this.WaitAuth.Visibility = Visibility.Visible;
    }
    }
}
