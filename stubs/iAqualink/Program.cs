/*
 * Stand-in for the iAqualink web service, for trying and testing the plug-in on this machine.
 * It is not the real service: a small HTTP server on 127.0.0.1 that holds one pool-and-spa
 * controller in memory and answers the service's public interface (see iAqualinkService.cs).
 *
 *   dotnet run --project stubs/iAqualink -- PORT APIKEY
 *
 * Then point the plug-in's server at http://127.0.0.1:PORT and its API key at APIKEY.
 */
using System;
using System.Threading.Tasks;

namespace Stubs.iAqualink
{
    public static class Program
    {
        public static async Task<int> Main(string[] args)
        {
            if (args.Length < 2 || !int.TryParse(args[0], out int port) || port < 0 || port > 65535)
            {
                Console.Error.WriteLine("usage: iAqualink PORT APIKEY");
                return 2;
            }
            await using var service = await iAqualinkService.StartAsync(port, args[1]);
            Console.WriteLine("iAqualink stand-in listening on " + service.Url + " (Ctrl+C stops it)");
            await service.WaitForShutdownAsync();
            return 0;
        }
    }
}
