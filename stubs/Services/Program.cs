// The stand-in back end: hosts the services the client calls as ServiceHosts with
// BasicHttpBinding at <BaseAddress><Name>.svc, the base address read from App.config.
using System;
using System.Configuration;
using System.ServiceModel;

namespace Insurer.Analytics.Services
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            var baseAddress = new Uri(args.Length > 0 ? args[0] : ConfigurationManager.AppSettings["BaseAddress"]);
            var schemaManager = new SchemaManagerService();
            schemaManager.RegisterServer(new ServiceReferences.SchemaManagerService.ServerRegistrationDto { Name = ConfigurationManager.AppSettings["AnalysisServer"], Description = "In-memory analysis server" });
            Host<ISchemaManagerService>(schemaManager, baseAddress, "SchemaManagerService");
            Host<ILoggingService>(new LoggingService(), baseAddress, "LoggingService");
            Host<IMembershipService>(new MembershipService(), baseAddress, "MembershipService");
            Host<ISignInService>(new SignInService(ConfigurationManager.AppSettings["SignedInUser"]), baseAddress, "SignInService");
            Console.WriteLine("Services listening at {0}; Ctrl+C stops them.", baseAddress);
            new System.Threading.ManualResetEvent(false).WaitOne();
        }

        public static ServiceHost Host<TContract>(object service, Uri baseAddress, string name)
        {
            // One base address for each host: hosts that share one clash over its listener prefix.
            var host = new ServiceHost(service, new Uri(baseAddress, name + ".svc"));
            FormatterLock.Apply(host.AddServiceEndpoint(typeof(TContract), new BasicHttpBinding { MaxReceivedMessageSize = int.MaxValue }, string.Empty));
            host.Open();
            return host;
        }
    }
}
