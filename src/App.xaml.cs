/*
 * Stores the process arguments in a static field and hooks the startup, exit and
 * dispatcher-exception handlers. On startup it sets the UI culture, the log folder prefix and
 * localization.
 */
using System.Windows;
using System.Threading;
using Command = ZensaLix.Command;

namespace CommandPlayer
{
    public partial class App
    {
        // this is the arguments that are passed by the OS
        public static string[] Args;

        protected override void OnStartup(StartupEventArgs e)
        {
            // Args is assigned before base.OnStartup, which raises the Startup event, so
            // App_Startup and anything it starts can already read it.
            Args = e.Args;
            base.OnStartup(e);
        }

        public App()
        {
            this.Startup += this.App_Startup;
            this.Exit += this.App_Exit;
            this.DispatcherUnhandledException += this.App_DispatcherUnhandledException;
        }

        void App_Startup(object sender, StartupEventArgs e)
        {
            // Update the thread to use the current culture
            Thread.CurrentThread.CurrentUICulture = Thread.CurrentThread.CurrentCulture;

            // Set log folder prefixes
            ZensaLix.Command.Log.LogFolderPrefix = "CommandPlayer_Log";
            // Runs after the UI culture and the log prefix are set.
            Command.UI.Localization.LanguageHelper.Initialize();
        }

        void App_Exit(object sender, ExitEventArgs e)
        {
        }

        void App_DispatcherUnhandledException(object sender, System.Windows.Threading.DispatcherUnhandledExceptionEventArgs e)
        {
        }
    }
}
