using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace ZensaLix.Command.UI.Theme.Controls
{
    /// <summary>
    /// Content shown over a window: it is added to a panel of the window, and its close button
    /// (ApplicationCommands.Close) removes it again.
    /// </summary>
    public class Dialog : HeaderedContentControl
    {
        public Dialog()
        {
            Visibility = Visibility.Collapsed;
            CommandBindings.Add(new CommandBinding(ApplicationCommands.Close, (s, e) => (Parent as Panel)?.Children.Remove(this)));
        }

        /// <summary>Shows the dialog over every row of the Grid it was added to.</summary>
        public void Show()
        {
            Grid grid = Parent as Grid;
            if (grid != null)
                Grid.SetRowSpan(this, Math.Max(1, grid.RowDefinitions.Count));
            Visibility = Visibility.Visible;
        }
    }
}
