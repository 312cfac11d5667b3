using System;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using Insurer.Analytics.Services;
using Insurer.Analytics.ServiceReferences.SchemaManagerService;

namespace Insurer.Analytics.Tests
{
    /// <summary>The stand-in services, hosted in-process on a free port of 127.0.0.1.</summary>
    public sealed class StandInServices : IDisposable
    {
        public static readonly ServerRegistrationDto Server = new ServerRegistrationDto { Name = "Insurer", Description = "In-memory analysis server" };

        private readonly System.Collections.Generic.List<System.ServiceModel.ServiceHost> _hosts = new System.Collections.Generic.List<System.ServiceModel.ServiceHost>();

        /// <summary>
        /// Mono finds the contract of a configured endpoint by scanning the types of every loaded
        /// assembly, which fails on the assemblies built against WPF; its cache of configured
        /// contracts is given the client's contracts up front instead.
        /// </summary>
        static StandInServices()
        {
            // Mono's WCF client holds a pool thread for each call in flight and needs another to finish it.
            System.Threading.ThreadPool.SetMinThreads(32, 32);
            System.Reflection.Assembly serviceModel = typeof(System.ServiceModel.ServiceHost).Assembly;
            Type configUtil = serviceModel.GetType("System.ServiceModel.Configuration.ConfigUtil");
            Type namedConfigType = serviceModel.GetType("System.ServiceModel.Configuration.NamedConfigType");
            System.Reflection.FieldInfo cacheField = configUtil?.GetField("cached_named_config_types", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static);
            if (cacheField == null || namedConfigType == null)
                return;
            var cache = (System.Collections.IList)cacheField.GetValue(null);
            foreach (Type contract in new[] { typeof(ServiceReferences.SchemaManagerService.ISchemaManagerService), typeof(ServiceReferences.MembershipService.IMembershipService), typeof(ServiceReferences.DashboardService.IDashboardService),
                                              typeof(Infrastructure.WcfLoggingService.ILoggingService), typeof(IdentityModel.Services.ISignInService) })
            {
                object named = Activator.CreateInstance(namedConfigType, true);
                namedConfigType.GetProperty("Category").SetValue(named, Enum.ToObject(namedConfigType.GetProperty("Category").PropertyType, 1));
                namedConfigType.GetProperty("Name").SetValue(named, ((System.ServiceModel.ServiceContractAttribute)Attribute.GetCustomAttribute(contract, typeof(System.ServiceModel.ServiceContractAttribute))).ConfigurationName);
                namedConfigType.GetProperty("Type").SetValue(named, contract);
                cache.Add(named);
            }
        }

        public StandInServices()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            BaseAddress = "http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port + "/";
            listener.Stop();
            SchemaManager.RegisterServer(Server);
            _hosts.Add(Program.Host<Services.ISchemaManagerService>(SchemaManager, new Uri(BaseAddress), "SchemaManagerService"));
            _hosts.Add(Program.Host<Services.ILoggingService>(Logging, new Uri(BaseAddress), "LoggingService"));
            _hosts.Add(Program.Host<Services.IMembershipService>(Membership, new Uri(BaseAddress), "MembershipService"));
            _hosts.Add(Program.Host<Services.ISignInService>(SignIn, new Uri(BaseAddress), "SignInService"));
        }

        public string BaseAddress { get; private set; }

        public SchemaManagerService SchemaManager { get; } = new SchemaManagerService();

        public LoggingService Logging { get; } = new LoggingService();

        public MembershipService Membership { get; } = new MembershipService();

        public SignInService SignIn { get; } = new SignInService("jsmith");

        /// <summary>The host page's init params, pointing the client at these services.</summary>
        public System.Collections.Generic.Dictionary<string, string> InitParams
        {
            get { return new System.Collections.Generic.Dictionary<string, string> { { "DefaultCulture", "en-GB" }, { "RootServiceUrl", BaseAddress } }; }
        }

        public string Address(string service)
        {
            return BaseAddress + service + ".svc";
        }

        /// <summary>A schema manager client of these services whose calls may be made at once (see <see cref="FormatterLock"/>).</summary>
        public SchemaManagerServiceClient SchemaManagerClient()
        {
            var client = new SchemaManagerServiceClient("BasicHttpBinding_ISchemaManagerService", Address("SchemaManagerService"));
            FormatterLock.Apply(client.Endpoint);
            return client;
        }

        /// <summary>Starts a call and waits for the completion event that <paramref name="listen"/> subscribes to.</summary>
        public static TArgs Completed<TArgs>(Action<EventHandler<TArgs>> listen, Action start)
        {
            var completion = new TaskCompletionSource<TArgs>();
            listen((s, e) => completion.TrySetResult(e));
            start();
            if (!completion.Task.Wait(TimeSpan.FromSeconds(30)))
                throw new TimeoutException();
            return completion.Task.Result;
        }

        /// <summary>Waits for a condition that another thread makes true.</summary>
        public static void WaitFor(Func<bool> condition)
        {
            for (DateTime end = DateTime.Now.AddSeconds(30); !condition(); System.Threading.Thread.Sleep(20))
                if (DateTime.Now > end)
                    throw new TimeoutException();
        }

        public void Dispose()
        {
            _hosts.ForEach(h => h.Abort());
        }
    }
}
