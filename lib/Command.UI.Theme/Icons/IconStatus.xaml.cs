/*
 * Moves the icon to the visual state named by State, without transitions, and returns the stored
 * name when read.
 */
using System.Windows;

namespace ZensaLix.Command.UI.Theme.Icons
{
    public partial class IconStatus
    {
        private string _state;

        public IconStatus()
        {
            InitializeComponent();
        }

        public string State
        {
            get { return _state; }
            set { _state = value; VisualStateManager.GoToState(this, value, false); }
        }
    }
}
