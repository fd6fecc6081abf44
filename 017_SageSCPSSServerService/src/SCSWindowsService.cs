/*
 * Runs a WCF host for the Auth type as a Windows service, and registers that service at install
 * time. OnStart reads two base addresses from the ApplicationSettings config section, builds a
 * CorsEnabledServiceHost over them and opens it. OnStop closes the host and clears the shared
 * field. The installer registers the service under the same name the service class sets.
 */
using System;
using System.ComponentModel;
using System.Configuration.Install;
using System.ServiceModel;
using System.Collections.Specialized;
using System.Configuration;
using System.ServiceProcess;
using CorsEnabledService;
using Sage.SCASServer;

namespace Sage.SCPSSServer.Service
{
    public class SCSWindowsService : ServiceBase
    {
        public ServiceHost serviceHostAuth;

        public SCSWindowsService()
        {
            // Matches the name FcsInstaller registers.
            ServiceName = "SCASServer";
        }

        public static void Main()
        {
            Run(new SCSWindowsService());
        }

        protected override void OnStart(string[] args)
        {
            // Closes any host left from an earlier start before a new one replaces it.
            if (serviceHostAuth != null) {
                serviceHostAuth.Close();
            }

            NameValueCollection coll = (NameValueCollection)ConfigurationManager.GetSection("ApplicationSettings");
            // Both keys must exist; for a missing key the indexer returns null and ToString
            // throws, so start fails.
            string esapiurl = coll["httpservicehost"].ToString();
            string esapiurls = coll["httpsservicehost"].ToString();
            // One HTTP and one HTTPS base address; the opened host listens on both.
            Uri[] baseAddresses = new Uri[2] {new Uri(esapiurl), new Uri(esapiurls)};
            // Create a ServiceHost for the Auth type and 
            // provide the base addresses.
            serviceHostAuth = new CorsEnabledServiceHost(typeof(Auth), baseAddresses);

            // Open the ServiceHostBase to create listeners and start listening for messages.
            serviceHostAuth.Open();
        }

        protected override void OnStop()
        {
            if (serviceHostAuth != null)
            {
                serviceHostAuth.Close();
                // Cleared so a later OnStart or OnStop finds no stale host.
                serviceHostAuth = null;
            }
        }
    }

    [RunInstaller(true)]
    public class FcsInstaller : Installer
    {
        private ServiceProcessInstaller process;
        private ServiceInstaller service;

        public FcsInstaller()
        {
            process = new ServiceProcessInstaller();
            // The service process runs under the LocalSystem account.
            process.Account = ServiceAccount.LocalSystem;
            service = new ServiceInstaller();
            service.ServiceName = "SCASServer";
            service.Description = "Sage Common Authentification Service";
            
            Installers.Add(process);
            Installers.Add(service);
        }
    }
    
}
