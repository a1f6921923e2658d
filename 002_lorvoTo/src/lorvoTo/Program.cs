using System;
using System.ServiceProcess;
using System.Windows.Forms;

namespace lorvoTo
{
    static class Program
    {
        // true while the settings window runs; the service leaves it false
        internal static bool IsInteractive;

        [STAThread]
        static void Main()
        {
            // mono-service runs Main in a domain of its own; Windows' service host is not interactive
            bool desktop = Type.GetType("Mono.Runtime") == null ? Environment.UserInteractive : AppDomain.CurrentDomain.IsDefaultAppDomain();
            if (!desktop)
            {
                ServiceBase.Run(new UpdateService());
                return;
            }
            IsInteractive = true;
            Application.EnableVisualStyles();
            Application.Run(new SettingsForm());
        }
    }

    class UpdateService : ServiceBase
    {
        private readonly System.Timers.Timer timer = new System.Timers.Timer(60000);

        public UpdateService()
        {
            ServiceName = ProjectInstaller.ServiceName;
            timer.Elapsed += delegate { Tick(); };
        }

        protected override void OnStart(string[] args)
        {
            timer.Start();
        }

        protected override void OnStop()
        {
            timer.Stop();
        }

        internal static void Tick()
        {
            try
            {
                UpdateChecker.Initialize();
            }
            catch (DownloadException e)
            {
                EventLogWriter.TryWriteError(e.Message);
            }
        }
    }
}
