using System;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using Insurer.Analytics.Services;
using Insurer.Analytics.ServiceReferences.SchemaManagerService;

// Mono's WCF reads the client configuration unsafely when clients are made on several threads at
// once, so the test classes run one after another.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Insurer.Analytics.Tests
{
    /// <summary>The stand-in services, hosted in-process on a free port of 127.0.0.1.</summary>
    public sealed class StandInServices : IDisposable
    {
        public static readonly ServerRegistrationDto Server = new ServerRegistrationDto { Name = "Insurer", Description = "In-memory analysis server" };

        private readonly System.Collections.Generic.List<System.ServiceModel.ServiceHost> _hosts = new System.Collections.Generic.List<System.ServiceModel.ServiceHost>();

        public StandInServices()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            BaseAddress = "http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port + "/";
            listener.Stop();
            SchemaManager.RegisterServer(Server);
            _hosts.Add(Program.Host<Services.ISchemaManagerService>(SchemaManager, new Uri(BaseAddress), "SchemaManagerService"));
        }

        public string BaseAddress { get; private set; }

        public SchemaManagerService SchemaManager { get; } = new SchemaManagerService();

        public string Address(string service)
        {
            return BaseAddress + service + ".svc";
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

        public void Dispose()
        {
            _hosts.ForEach(h => h.Abort());
        }
    }
}
