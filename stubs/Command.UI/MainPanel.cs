// A plain stand-in for the evidence player, Command.UI's MainPanel, which decodes and plays a Command
// evidence file and can't be had here. It plays nothing: it takes an evidence file as text lines
// CaseName=..., ServerName=..., UserName=... (CaseName is required), shows the file's name and has a
// full-screen button. Only the members that CommandPlayer's MainWindow calls are here.
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using ZensaLix.Command.UI.Theme.Controls;

namespace ZensaLix.Command.UI.Panels
{
    public class MainPanel : UserControl, IDisposable
    {
        public delegate void PluginOnlineHandler(Boolean fileOpened);
        public delegate void FileOpenedHandler(Boolean isFileOpened, String msg);
        public delegate void ModalDialogHandler(string title, object icon, Object content);
        public delegate void EnterFullScreenHandler(Boolean isFullScreen);

        public event PluginOnlineHandler PluginOnline;
        public event FileOpenedHandler FileOpened;
        public event ModalDialogHandler ModalDialog;
        public event EnterFullScreenHandler EnterFullScreen;

        private readonly TextBlock _fileName = new TextBlock { HorizontalAlignment = HorizontalAlignment.Center, VerticalAlignment = VerticalAlignment.Center };
        private FileStream _opened;

        public MainPanel()
        {
            Button fullScreen = new Button { Content = "Full screen", HorizontalAlignment = HorizontalAlignment.Right, Margin = new Thickness(10) };
            fullScreen.Click += (s, e) => EnterFullScreenMethod(this, true);
            DockPanel root = new DockPanel();
            DockPanel.SetDock(fullScreen, Dock.Bottom);
            root.Children.Add(fullScreen);
            root.Children.Add(_fileName);
            Content = root;
            Loaded += OnFirstLoaded;
        }

        public Common.FileInfo OpenedFileInfo { get; private set; }

        public bool IsInFullScreen { get; private set; }

        // The panel goes online once, after it first loads (a window that changes its template loads
        // it again), as a player would once it has started.
        private void OnFirstLoaded(object sender, RoutedEventArgs e)
        {
            Loaded -= OnFirstLoaded;
            Dispatcher.BeginInvoke(new Action(() => PluginOnline?.Invoke(true)));
        }

        public bool OpenFile(string path)
        {
            Dispose();
            OpenedFileInfo = null;
            string error;
            try
            {
                var values = File.ReadAllLines(path).Select(line => line.Split(new[] { '=' }, 2)).Where(pair => pair.Length == 2)
                    .GroupBy(pair => pair[0].Trim()).ToDictionary(group => group.Key, group => group.Last()[1].Trim());
                if (values.ContainsKey("CaseName"))
                {
                    string server, user;
                    values.TryGetValue("ServerName", out server);
                    values.TryGetValue("UserName", out user);
                    _opened = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read);
                    OpenedFileInfo = new Common.FileInfo { CaseName = values["CaseName"], ServerName = server, FileUserName = user };
                    _fileName.Text = Path.GetFileName(path);
                    FileOpened?.Invoke(true, null);
                    return true;
                }
                error = path + " is not an evidence file: it has no CaseName line.";
            }
            catch (Exception ex)
            {
                error = "Cannot open " + path + ": " + ex.Message;
            }
            FileOpened?.Invoke(false, error);
            return false;
        }

        public void EnterFullScreenMethod(object sender, Boolean isFullScreen)
        {
            IsInFullScreen = isFullScreen;
            EnterFullScreen?.Invoke(isFullScreen);
        }

        /// <summary>The player settings that the command-line switches set in the environment.</summary>
        public Dialog PreferencesDialog()
        {
            string[] names = { "DECODING_THREADS", "DEBUG", "DISABLE_SMOOTH_REVERSE", "SMOOTH_REVERSE_BUFF_SIZE", "HARDWARE_ACCELERATION" };
            return new Dialog
            {
                Header = "Preferences",
                Content = new TextBlock { Text = string.Join(Environment.NewLine, names.Select(name => name + " = " + (Environment.GetEnvironmentVariable(name) ?? "(not set)"))) },
            };
        }

        /// <summary>
        /// The stand-in can't check a real signature: it shows the SHA-256 of the opened file, then
        /// raises FileOpened(true, null), which ends the verification in the window.
        /// </summary>
        public void VerifyFile()
        {
            string path = _opened.Name;
            Task.Run(() =>
            {
                using (SHA256 sha = SHA256.Create())
                using (FileStream stream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                    return BitConverter.ToString(sha.ComputeHash(stream)).Replace("-", "");
            }).ContinueWith(hash =>
            {
                string text = hash.IsFaulted ? hash.Exception.InnerException.Message : "SHA-256: " + hash.Result;
                ModalDialog?.Invoke("Verify", null, new Dialog { Header = Path.GetFileName(path), Content = new TextBlock { Text = text } });
                FileOpened?.Invoke(true, null);
            }, TaskScheduler.FromCurrentSynchronizationContext());
        }

        public void Dispose()
        {
            _opened?.Dispose();
            _opened = null;
        }
    }
}
