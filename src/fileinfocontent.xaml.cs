/*
 * Copies the case name, server name and file user name from a FileInfo into three text fields. The
 * parameterless constructor leaves them as the XAML defines.
 */
using System.Windows;
using System.Windows.Controls;

using ZensaLix.Command;
using Command = ZensaLix.Command;

namespace CommandPlayer
{
    /// <summary>
    /// Interaction logic for fileinfocontent.xaml
    /// </summary>
    internal partial class FileInfoContent : UserControl
    {
        public FileInfoContent()
        {
            InitializeComponent();
        }

        public FileInfoContent(Command.UI.Common.FileInfo fi)
        {
            InitializeComponent();
            // LoadFileInfo reads fi without checking it, so a null argument throws here.
            LoadFileInfo(fi);
        }

        void LoadFileInfo(Command.UI.Common.FileInfo fi)
        {
            this.CtlCaseName.Text = fi.CaseName;
            this.CtlFileServerName.Text = fi.ServerName;
            this.CtlFileUserName.Text = fi.FileUserName;
        }
    }
}
