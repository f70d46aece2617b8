using System;
using System.Windows.Controls;
using System.Windows.Media;
using Telerik.Windows.Controls;

namespace ZensaLix.Command.UI.Theme.Controls
{
    /// <summary>
    /// An item of the main menu.
    /// </summary>
    public class RadMenuItemMainMenu : RadMenuItem
    {
        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);
            // The top item has no header: a blank placeholder, where the menu's art would go, is
            // what the user clicks.
            if (Header == null)
                Header = new Border { Width = 24, Height = 24, Background = Brushes.Transparent };
        }
    }
}
