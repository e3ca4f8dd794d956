// Stand-in of an outside SignalR hub for SOLNOTECSignalR: the JSON hub protocol (records ended by 0x1E) over a
// WebSocket reached directly, without a negotiate step. An upgrade whose "lt" query value is not the hub's token is
// refused (401). The hub answers the handshake {"protocol":"json","version":1} with {} (another protocol gets an
// error and a close), sends invocations (type 1) and pings (type 6, every keep-alive interval and on Ping()),
// counts the pings its clients send, and closes (type 7, then the WebSocket close) on Close() or when a client
// has sent nothing within the client timeout.
using System;
using System.Net.WebSockets;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Http;

namespace NetServers
{
    public sealed class SignalRHub : WebSocketServer
    {
        private const char RecordSeparator = '\x1E';
        private readonly string token;
        private readonly TimeSpan clientTimeout;
        private readonly Timer keepAliveTimer;
        private int clientPings;

        /// <summary>Pings received from clients.</summary>
        public int ClientPings => Volatile.Read(ref clientPings);

        /// <param name="token">The access token a client must bring as "lt"; null lets every client in.</param>
        /// <param name="keepAliveSeconds">Interval of the hub's pings.</param>
        /// <param name="clientTimeoutSeconds">A client silent this long is closed.</param>
        public SignalRHub(int port = 0, X509Certificate2 certificate = null, string token = null, int keepAliveSeconds = 15, int clientTimeoutSeconds = 30)
            : base(port, certificate, keepAliveSeconds)
        {
            this.token = token;
            clientTimeout = TimeSpan.FromSeconds(clientTimeoutSeconds);
            keepAliveTimer = new Timer(_ => KeepAlive(), null, TimeSpan.FromSeconds(keepAliveSeconds), TimeSpan.FromSeconds(keepAliveSeconds));
        }

        protected override bool Admit(HttpContext context) => token == null || context.Request.Query["lt"] == token;

        protected override async Task OnMessage(Connection connection, byte[] message, WebSocketMessageType type)
        {
            foreach (var record in Encoding.UTF8.GetString(message).Split(RecordSeparator, StringSplitOptions.RemoveEmptyEntries))
            {
                JsonNode json;
                try { json = JsonNode.Parse(record); } catch (JsonException) { json = null; }
                if (!connection.Ready)
                {
                    if ((string)json?["protocol"] == "json" && (int?)json?["version"] == 1)
                    {
                        connection.Ready = true;
                        await SendRecord(connection, new JsonObject());
                    }
                    else
                    {
                        await SendRecord(connection, new JsonObject { ["error"] = "Handshake was canceled: the requested protocol is not supported." });
                        await Send(connection, null, WebSocketMessageType.Close);
                    }
                    continue;
                }
                switch ((int?)json?["type"])
                {
                    case 6:
                        Interlocked.Increment(ref clientPings);
                        break;
                    case 7:
                        await Send(connection, null, WebSocketMessageType.Close);
                        break;
                }
            }
        }

        private Task SendRecord(Connection connection, JsonObject record)
        {
            return Send(connection, Encoding.UTF8.GetBytes(record.ToJsonString() + RecordSeparator), WebSocketMessageType.Text);
        }

        private void SendReady(Func<JsonObject> record)
        {
            foreach (var connection in Connections)
                if (connection.Ready)
                    SendRecord(connection, record()).Wait();
        }

        /// <summary>Invokes a client method on every connected client.</summary>
        public void Invoke(string target, params object[] arguments)
        {
            SendReady(() => new JsonObject { ["type"] = 1, ["target"] = target, ["arguments"] = JsonSerializer.SerializeToNode(arguments) });
        }

        /// <summary>Pings every connected client.</summary>
        public void Ping()
        {
            SendReady(() => new JsonObject { ["type"] = 6 });
        }

        /// <summary>Closes every connected client: a close record with the error, then the WebSocket close.</summary>
        public void Close(string error)
        {
            foreach (var connection in Connections)
                if (connection.Ready)
                    CloseConnection(connection, error);
        }

        private void CloseConnection(Connection connection, string error)
        {
            connection.Ready = false;
            SendRecord(connection, new JsonObject { ["type"] = 7, ["error"] = error, ["allowReconnect"] = false }).Wait();
            Send(connection, null, WebSocketMessageType.Close).Wait();
        }

        private void KeepAlive()
        {
            foreach (var connection in Connections)
            {
                if (!connection.Ready)
                    continue;
                if (DateTime.UtcNow - connection.LastReceived > clientTimeout)
                    CloseConnection(connection, "Server timeout elapsed without receiving a message from the client.");
                else
                    SendRecord(connection, new JsonObject { ["type"] = 6 }).Wait();
            }
        }

        public override void Dispose()
        {
            keepAliveTimer.Dispose();
            base.Dispose();
        }
    }
}
