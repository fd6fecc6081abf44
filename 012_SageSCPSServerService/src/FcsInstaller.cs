/*
 * Registers the service with installer tooling. The constructor adds a process installer that runs
 * as LocalSystem and a service installer, and both are needed to install it.
 */
using System.ComponentModel;
using System.Configuration.Install;
using System.ServiceProcess;

namespace Sage.SCPSServer.Service
{
    [RunInstaller(true)]
    public class FcsInstaller : Installer
    {
        private ServiceProcessInstaller process;
        private ServiceInstaller service;

        public FcsInstaller()
        {
            process = new ServiceProcessInstaller();
            process.Account = ServiceAccount.LocalSystem;
            service = new ServiceInstaller();
            // Matches the ServiceName set by SCSWindowsService.
            service.ServiceName = "SCPSServer";
            service.Description = "Sage Common Presentation Service";
            Installers.Add(process);
            Installers.Add(service);
        }
    }
}
