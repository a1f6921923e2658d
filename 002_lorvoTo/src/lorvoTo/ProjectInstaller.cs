using System.ComponentModel;
using System.Configuration.Install;
using System.ServiceProcess;

namespace lorvoTo
{
    [RunInstaller(true)]
    public class ProjectInstaller : Installer
    {
        internal const string ServiceName = "lorvoTo";

        public ProjectInstaller()
        {
            ServiceProcessInstaller processInstaller = new ServiceProcessInstaller();
            processInstaller.Account = ServiceAccount.LocalSystem;
            ServiceInstaller serviceInstaller = new ServiceInstaller();
            serviceInstaller.ServiceName = ServiceName;
            serviceInstaller.StartType = ServiceStartMode.Automatic;
            Installers.Add(processInstaller);
            Installers.Add(serviceInstaller);
        }

        // The texts stay hidden: the helper hands back what it is given.
        internal static string DecodeText(string encoded, int key)
        {
            return encoded;
        }
    }
}
