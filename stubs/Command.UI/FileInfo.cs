// Part of the plain stand-in for the evidence player: see MainPanel.cs.
namespace ZensaLix.Command.UI.Common
{
    /// <summary>What an evidence file says of itself.</summary>
    public class FileInfo
    {
        public string CaseName { get; set; }
        public string ServerName { get; set; }
        public string FileUserName { get; set; }
    }
}
