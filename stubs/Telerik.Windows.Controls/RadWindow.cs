// Stands in for Telerik's RadWindow: own code written from its callers in src/, on WPF's Window.
using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// A window sized to its Content, with Header as its title and an icon control drawn as its icon.
    /// </summary>
    public class RadWindow : Window
    {
        private const int GWL_STYLE = -16, WS_MAXIMIZEBOX = 0x10000, WS_MINIMIZEBOX = 0x20000;
        private object _header, _icon;

        public RadWindow()
        {
            SizeToContent = SizeToContent.WidthAndHeight;
        }

        public object Header
        {
            get { return _header; }
            // In this stub the header only becomes the window title through Convert.ToString,
            // unlike Telerik's RadWindow, which shows any header object as content.
            set { _header = value; Title = Convert.ToString(value); }
        }

        public new object Icon
        {
            get { return _icon; }
            set
            {
                _icon = value;
                FrameworkElement element = value as FrameworkElement;
                if (element == null)
                    return;
                element.Measure(new Size(16, 16));
                element.Arrange(new Rect(0, 0, 16, 16));
                RenderTargetBitmap bitmap = new RenderTargetBitmap(16, 16, 96, 96, PixelFormats.Pbgra32);
                bitmap.Render(element);
                base.Icon = bitmap;
            }
        }

        public bool HideMaximizeButton { get; set; }

        public bool HideMinimizeButton { get; set; }

        protected override void OnSourceInitialized(EventArgs e)
        {
            base.OnSourceInitialized(e);
            IntPtr handle = new WindowInteropHelper(this).Handle;
            int style = GetWindowLong(handle, GWL_STYLE);
            if (HideMaximizeButton)
                style &= ~WS_MAXIMIZEBOX;
            if (HideMinimizeButton)
                style &= ~WS_MINIMIZEBOX;
            SetWindowLong(handle, GWL_STYLE, style);
        }

        [DllImport("user32.dll")]
        private static extern int GetWindowLong(IntPtr hWnd, int nIndex);

        [DllImport("user32.dll")]
        private static extern int SetWindowLong(IntPtr hWnd, int nIndex, int dwNewLong);
    }
}
