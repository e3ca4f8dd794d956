// Stand-in for the licence server (stubs/License): `dotnet License.Stub.dll [port]` listens on 127.0.0.1:port
// (default 8791, where the driver looks by default; 0 = a free port), prints the address it listens on, and refuses every key until stopped.
using System;
using System.Globalization;
using Microsoft.Extensions.Hosting;

namespace Stubs.License
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0], CultureInfo.InvariantCulture) : 8791;
            var app = LicenseServer.Start(port, out string baseUrl);
            Console.WriteLine(baseUrl);
            app.WaitForShutdownAsync().GetAwaiter().GetResult();
        }
    }
}
