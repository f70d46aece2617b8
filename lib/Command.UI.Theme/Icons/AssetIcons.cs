using System.Windows.Controls;

namespace ZensaLix.Command.UI.Assets.Icons
{
    /// <summary>The About icon: a blank placeholder for its art.</summary>
    public class IconAbout : UserControl
    {
        public IconAbout()
        {
            Width = Height = 16;
        }
    }

    /// <summary>The file information icon: a blank placeholder for its art.</summary>
    public class IconFileInfo : UserControl
    {
        public IconFileInfo()
        {
            Width = Height = 16;
        }
    }
}
