using System;
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace ZensaLix.Command.UI.Theme.Controls
{
    /// <summary>
    /// A window drawn without the system title bar (WindowBorderlessStyle in Theme.xaml). The
    /// header row of its content is the title bar: a press there that no control takes drags the
    /// window, a double click maximizes or restores it. The caption buttons show while
    /// ShowCaptionButtons is true.
    /// </summary>
    public class WindowBorderless : Window
    {
        private static readonly Uri ThemeUri = new Uri("/Command.UI.Theme;component/Theme.xaml", UriKind.Relative);

        public static readonly DependencyProperty ShowCaptionButtonsProperty = DependencyProperty.Register(
            "ShowCaptionButtons", typeof(bool), typeof(WindowBorderless), new PropertyMetadata(true));

        public WindowBorderless()
        {
            // The theme goes into the application's resources: the window's own first merged
            // dictionary is left to the brand file.
            Application app = Application.Current;
            if (app != null && !app.Resources.MergedDictionaries.Any(d => d.Source == ThemeUri))
                app.Resources.MergedDictionaries.Add(new ResourceDictionary { Source = ThemeUri });

            CommandBindings.Add(new CommandBinding(SystemCommands.MinimizeWindowCommand, (s, e) => SystemCommands.MinimizeWindow(this)));
            CommandBindings.Add(new CommandBinding(SystemCommands.MaximizeWindowCommand, (s, e) => ToggleMaximized()));
            CommandBindings.Add(new CommandBinding(SystemCommands.CloseWindowCommand, (s, e) => SystemCommands.CloseWindow(this)));
        }

        public bool ShowCaptionButtons
        {
            get { return (bool)GetValue(ShowCaptionButtonsProperty); }
            set { SetValue(ShowCaptionButtonsProperty, value); }
        }

        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonDown(e);
            object header = TryFindResource("ApplicationHeaderHeight_Grid");
            if (!ShowCaptionButtons || !(header is GridLength) || e.GetPosition(this).Y >= ((GridLength)header).Value)
                return;
            if (e.ClickCount == 2)
                ToggleMaximized();
            else
                DragMove();
        }

        private void ToggleMaximized()
        {
            WindowState = WindowState == WindowState.Maximized ? WindowState.Normal : WindowState.Maximized;
        }
    }
}
