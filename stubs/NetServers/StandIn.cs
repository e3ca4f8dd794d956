// Shared host of the stand-in servers in this folder: one Kestrel server bound to 127.0.0.1 on a given port
// (0 = a free one), plain HTTP or TLS with a given certificate. Each stand-in maps its own routes on it.
using System;
using System.Linq;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Hosting.Server;
using Microsoft.AspNetCore.Hosting.Server.Features;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;

namespace NetServers
{
    public abstract class StandIn : IDisposable
    {
        private WebApplication app;

        /// <summary>The port bound on 127.0.0.1.</summary>
        public int Port { get; private set; }

        /// <summary>True when the server speaks TLS.</summary>
        public bool Tls { get; private set; }

        /// <summary>"127.0.0.1:port", the host setting handed to a client.</summary>
        public string Host => "127.0.0.1:" + Port;

        /// <summary>The server's base address, e.g. "https://127.0.0.1:port/".</summary>
        public string Address => (Tls ? "https" : "http") + "://" + Host + "/";

        /// <summary>Signalled when the server stops; long-running answers end on it.</summary>
        protected System.Threading.CancellationToken Stopping => app.Lifetime.ApplicationStopping;

        protected void Start(int port, X509Certificate2 certificate)
        {
            var builder = WebApplication.CreateSlimBuilder(new WebApplicationOptions { Args = Array.Empty<string>() });
            builder.Logging.ClearProviders();
            builder.Services.Configure<HostOptions>(o => o.ShutdownTimeout = TimeSpan.FromSeconds(2));
            builder.WebHost.ConfigureKestrel(o => o.Listen(IPAddress.Loopback, port, listen =>
            {
                if (certificate != null)
                    listen.UseHttps(certificate);
            }));
            app = builder.Build();
            app.UseWebSockets();
            Map(app);
            app.StartAsync().GetAwaiter().GetResult();
            Tls = certificate != null;
            Port = new Uri(app.Services.GetRequiredService<IServer>().Features.Get<IServerAddressesFeature>().Addresses.First()).Port;
        }

        /// <summary>Maps the stand-in's routes.</summary>
        protected abstract void Map(WebApplication app);

        public virtual void Dispose()
        {
            if (app == null)
                return;
            try { app.StopAsync().Wait(TimeSpan.FromSeconds(5)); } catch { }
            try { app.DisposeAsync().AsTask().Wait(TimeSpan.FromSeconds(5)); } catch { }
            app = null;
        }
    }
}
