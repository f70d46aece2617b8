// Stands in for Telerik's RadMenu and RadMenuItem: own code written from their callers in src/,
// on WPF's Menu and MenuItem.
using System;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows;

namespace Telerik.Windows.Controls
{
    public class RadMenu : Menu { }

    /// <summary>
    /// A menu item whose Click and SubmenuOpened carry RadRoutedEventArgs.
    /// </summary>
    public class RadMenuItem : MenuItem
    {
        public static new readonly RoutedEvent ClickEvent = EventManager.RegisterRoutedEvent(
            "Click", RoutingStrategy.Bubble, typeof(EventHandler<RadRoutedEventArgs>), typeof(RadMenuItem));

        public static new readonly RoutedEvent SubmenuOpenedEvent = EventManager.RegisterRoutedEvent(
            "SubmenuOpened", RoutingStrategy.Bubble, typeof(EventHandler<RadRoutedEventArgs>), typeof(RadMenuItem));

        public new event EventHandler<RadRoutedEventArgs> Click
        {
            add { AddHandler(ClickEvent, value); }
            remove { RemoveHandler(ClickEvent, value); }
        }

        public new event EventHandler<RadRoutedEventArgs> SubmenuOpened
        {
            add { AddHandler(SubmenuOpenedEvent, value); }
            remove { RemoveHandler(SubmenuOpenedEvent, value); }
        }

        protected override void OnClick()
        {
            base.OnClick();
            RaiseEvent(new RadRoutedEventArgs(ClickEvent, this));
        }

        protected override void OnSubmenuOpened(RoutedEventArgs e)
        {
            base.OnSubmenuOpened(e);
            RaiseEvent(new RadRoutedEventArgs(SubmenuOpenedEvent, this));
        }
    }
}
