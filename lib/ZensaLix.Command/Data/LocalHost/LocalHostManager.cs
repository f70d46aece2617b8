using System;

namespace ZensaLix.Command.Data.LocalHost
{
    public static class LocalHostManager
    {
        /// <summary>Made once for each run of the program; this run's log file carries it.</summary>
        public static string AppInstanceGuid { get; } = Guid.NewGuid().ToString();
    }
}
