// Starts one stand-in server from the command line and keeps it up until stdin ends or "quit" is typed.
//   NetServers echo      [--port N] [--tls] [--token T]
//   NetServers websocket [--port N] [--tls] [--keep-alive S]          stdin: send TEXT | close | drop
//   NetServers signalr   [--port N] [--tls] [--token T] [--keep-alive S] [--client-timeout S]
//                                                                    stdin: invoke TARGET [JSON-ARRAY] | ping | close [ERROR]
//   NetServers b2c   --user NAME --password PASSWORD [--port N]      (always TLS)
//   NetServers auth0 --user NAME --password PASSWORD [--port N]      (always TLS)
// --tls (and b2c, auth0) makes a certificate for 127.0.0.1 and trusts it for this user while the server runs.
using System;
using System.Collections.Generic;
using System.Text.Json;

namespace NetServers
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            var options = new Dictionary<string, string>();
            for (var i = 1; i < args.Length; i++)
                if (args[i].StartsWith("--"))
                    options[args[i].Substring(2)] = i + 1 < args.Length && !args[i + 1].StartsWith("--") ? args[++i] : "";
            string Option(string name, string otherwise) => options.TryGetValue(name, out var value) ? value : otherwise;
            var port = int.Parse(Option("port", "0"));
            var kind = args.Length > 0 ? args[0] : "";
            var signIn = kind == "b2c" || kind == "auth0";
            if (signIn && (!options.ContainsKey("user") || !options.ContainsKey("password")))
                kind = "";

            using (var certificate = options.ContainsKey("tls") || signIn ? new TrustedCertificate() : null)
            {
                StandIn server;
                switch (kind)
                {
                    case "echo": server = new EchoServer(Option("token", "token"), port, certificate?.Certificate); break;
                    case "websocket": server = new WebSocketServer(port, certificate?.Certificate, int.Parse(Option("keep-alive", "5"))); break;
                    case "signalr":
                        server = new SignalRHub(port, certificate?.Certificate, Option("token", null), int.Parse(Option("keep-alive", "15")), int.Parse(Option("client-timeout", "30")));
                        break;
                    case "b2c": server = new AzureB2CSignIn(Option("user", ""), Option("password", ""), certificate.Certificate, port); break;
                    case "auth0": server = new Auth0SignIn(Option("user", ""), Option("password", ""), certificate.Certificate, port); break;
                    default:
                        Console.Error.WriteLine("usage: NetServers echo|websocket|signalr|b2c|auth0 [--port N] [--tls] [--token T] [--user NAME --password PASSWORD]");
                        return 2;
                }
                using (server)
                {
                    Console.WriteLine("listening on " + (server is WebSocketServer ws ? ws.WebSocketAddress : server.Address));
                    string line;
                    while ((line = Console.ReadLine()) != null && line != "quit")
                        Command(server, line.Trim());
                }
            }
            return 0;
        }

        private static void Command(StandIn server, string line)
        {
            var words = line.Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
            var verb = words.Length > 0 ? words[0] : "";
            if (server is SignalRHub hub)
            {
                if (verb == "invoke" && words.Length > 1)
                    hub.Invoke(words[1], words.Length > 2 ? JsonSerializer.Deserialize<object[]>(words[2]) : Array.Empty<object>());
                else if (verb == "ping")
                    hub.Ping();
                else if (verb == "close")
                    hub.Close(line.Length > 5 ? line.Substring(6) : null);
            }
            else if (server is WebSocketServer ws)
            {
                if (verb == "send")
                    ws.SendAll(line.Length > 4 ? line.Substring(5) : "");
                else if (verb == "close")
                    ws.CloseAll();
                else if (verb == "drop")
                    ws.Drop();
            }
        }
    }
}
