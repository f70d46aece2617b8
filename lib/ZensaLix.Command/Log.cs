using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.CompilerServices;
using ZensaLix.Command.Data.LocalHost;

namespace ZensaLix.Command
{
    /// <summary>
    /// Writes lines to this run's log file, under the user's local application data:
    /// LogFolderPrefix\LogPrefix_AppInstanceGuid.log. The file is chosen when a line is written.
    /// </summary>
    public class Log
    {
        public enum LogLevel { Disabled, Fatal, Error, Warning, Info, Debug, Verbose }

        /// <summary>A line is written only when its level is at or under this one.</summary>
        public static LogLevel BaseLogLevel = LogLevel.Error;
        public static string LogFolderPrefix = "Log";
        public static string LogPrefix = "Log";

        private static readonly object Sync = new object();
        private readonly string _className;

        private Log(string className)
        {
            _className = className;
        }

        /// <summary>A Log for the class whose code calls this.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Log GetThisLog()
        {
            return new Log(new StackFrame(1).GetMethod().DeclaringType.FullName);
        }

        private static string LogFile
        {
            get
            {
                string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), LogFolderPrefix);
                return Path.Combine(folder, LogPrefix + "_" + LocalHostManager.AppInstanceGuid + ".log");
            }
        }

        public void Debug(string message)
        {
            Write(LogLevel.Debug, message);
        }

        public void Error(string message)
        {
            Write(LogLevel.Error, message);
        }

        public void Error(string message, string detail)
        {
            Write(LogLevel.Error, message + ": " + detail);
        }

        private void Write(LogLevel level, string message)
        {
            if (level > BaseLogLevel)
                return;
            string file = LogFile;
            lock (Sync)
            {
                Directory.CreateDirectory(Path.GetDirectoryName(file));
                File.AppendAllText(file, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + " " + level + " " + _className + ": " + message + Environment.NewLine);
            }
        }
    }
}
