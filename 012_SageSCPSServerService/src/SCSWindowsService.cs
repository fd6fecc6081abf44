/*
 * Runs as a Windows service that hosts two WCF services, Rights and Home, each in its own
 * ServiceHost. OnStart creates fresh hosts and opens Rights before Home. OnStop closes both hosts
 * and clears the fields.
 */
using System.ServiceModel;
using System.ServiceProcess;
using Sage.SCPSServer;

namespace Sage.SCPSServer.Service
{
    public class SCSWindowsService : ServiceBase
    {
        public ServiceHost serviceHostRights = null;
        public ServiceHost serviceHostHome = null;

        public SCSWindowsService()
        {
            // Name the Windows Service
            ServiceName = "SCPSServer";
        }

        public static void Main()
        {
            Run(new SCSWindowsService());
        }

        // Start the Windows service.
        protected override void OnStart(string[] args)
        {
            // Closes any hosts left from an earlier start before replacing them.
            if (serviceHostRights != null)
            {
                serviceHostRights.Close();
            }

            if (serviceHostHome != null)
            {
                serviceHostHome.Close();
            }

            serviceHostRights = new ServiceHost(typeof(Rights));
            serviceHostHome = new ServiceHost(typeof(Home));

            serviceHostRights.Open();
            // If Home fails to open, Rights is aborted and cleared so it is not left running
            // alone, and the error is rethrown so the start fails.
            try
            {
                serviceHostHome.Open();
            }
            catch
            {
                serviceHostRights.Abort();
                serviceHostRights = null;
                throw;
            }
        }
        protected override void OnStop()
        {
            if (serviceHostRights != null)
            {
                serviceHostRights.Close();
                serviceHostRights = null;
            }
            if (serviceHostHome != null)
            {
                serviceHostHome.Close();
                serviceHostHome = null;
            }
        }
    }
}
