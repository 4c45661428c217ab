/*
 * Registers the Windows service for installation under the LocalSystem account and starts it as
 * soon as installation finishes, using the service name the designer part read from the
 * connections XML.
 */
using System.Configuration.Install;
using System.ServiceProcess;

namespace TalriRel
{
    [System.ComponentModel.RunInstaller(true)]
    public partial class ProjectInstaller : System.Configuration.Install.Installer
    {

        public ProjectInstaller()
        {
            InitializeComponent();
            serviceProcessInstaller1.Account = System.ServiceProcess.ServiceAccount.LocalSystem;
            AfterInstall += ServiceInstaller_AfterInstall;
        }

        private void ServiceInstaller_AfterInstall(object sender, InstallEventArgs e)
        {
            using (ServiceController sc = new ServiceController(((ProjectInstaller)sender).serviceInstaller1.ServiceName))
            {
                sc.Start();
            }
        }
    }
}
