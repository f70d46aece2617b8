/*
 * Checks Log's level filter, line format and file naming by writing at several levels into a
 * uniquely named folder under local application data, then reading the file back.
 */
using System;
using System.IO;
using Xunit;
using ZensaLix.Command;
using ZensaLix.Command.Data.LocalHost;

namespace CommandPlayer.Tests
{
    public class LogTests
    {
        [Fact]
        public void WritesOnlyLinesAtOrUnderTheBaseLevelToThisRunsFile()
        {
            Log log = Log.GetThisLog();
            // The GUID folder keeps this test's file apart from any other and lets the finally
            // block delete it whole.
            Log.LogFolderPrefix = "CommandPlayerTests_" + Guid.NewGuid().ToString("N");
            Log.LogPrefix = "TestLog";
            string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), Log.LogFolderPrefix);
            string file = Path.Combine(folder, "TestLog_" + LocalHostManager.AppInstanceGuid + ".log");
            try
            {
                // Disabled is the lowest level, so even Error lies above it: Write returns before
                // creating the folder, and no file exists.
                Log.BaseLogLevel = Log.LogLevel.Disabled;
                log.Error("disabled");
                Assert.False(File.Exists(file));

                Log.BaseLogLevel = Log.LogLevel.Error;
                log.Debug("dropped");
                log.Error("kept", "detail");
                Log.BaseLogLevel = Log.LogLevel.Debug;
                log.Debug("written");

                string[] lines = File.ReadAllLines(file);
                Assert.Equal(2, lines.Length);
                // GetThisLog was called from this test method, so the caller frame yields the
                // test's full type name.
                Assert.Matches(@"^\d{4}-\d\d-\d\d \d\d:\d\d:\d\d\.\d{3} Error CommandPlayer\.Tests\.LogTests: kept: detail$", lines[0]);
                Assert.EndsWith(" Debug CommandPlayer.Tests.LogTests: written", lines[1]);
            }
            finally
            {
                if (Directory.Exists(folder))
                    Directory.Delete(folder, true);
            }
        }
    }
}
