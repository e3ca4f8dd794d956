// Stand-in of an outside WebSocket server (RFC 6455, ws:// or wss://) for CPLLCWS: it accepts an upgrade on any
// path, keeps each upgrade request's headers, pings its clients (and drops one that does not answer), and echoes
// every message back in the frame type it came in. Drop() cuts every connection without a close handshake,
// CloseAll() closes them with one. SignalRHub builds its hub protocol on it.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Net.WebSockets;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;

namespace NetServers
{
    public class WebSocketServer : StandIn
    {
        /// <summary>One client connection; sends are serialised on it.</summary>
        protected sealed class Connection
        {
            public WebSocket Socket;
            public HttpContext Context;
            public readonly SemaphoreSlim SendLock = new SemaphoreSlim(1, 1);
            public DateTime LastReceived = DateTime.UtcNow;
            public bool Ready;           // used by the hub: handshake done
        }

        private readonly ConcurrentDictionary<Connection, byte> connections = new ConcurrentDictionary<Connection, byte>();
        private readonly TimeSpan keepAlive;
        private int accepted;

        /// <summary>Headers of the last upgrade request.</summary>
        public Dictionary<string, string> LastHeaders { get; private set; } = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        /// <summary>Number of connections accepted so far.</summary>
        public int Accepted => Volatile.Read(ref accepted);

        /// <param name="port">Port on 127.0.0.1; 0 takes a free one.</param>
        /// <param name="certificate">Serves wss:// with it; null serves ws://.</param>
        /// <param name="keepAliveSeconds">Ping interval; a client must answer within the same time.</param>
        public WebSocketServer(int port = 0, X509Certificate2 certificate = null, int keepAliveSeconds = 5)
        {
            keepAlive = TimeSpan.FromSeconds(keepAliveSeconds);
            Start(port, certificate);
        }

        /// <summary>"ws://127.0.0.1:port/" or "wss://…".</summary>
        public string WebSocketAddress => (Tls ? "wss" : "ws") + "://" + Host + "/";

        protected override void Map(WebApplication app)
        {
            app.Run(Serve);
        }

        private async Task Serve(HttpContext context)
        {
            if (!context.WebSockets.IsWebSocketRequest)
            {
                context.Response.StatusCode = StatusCodes.Status400BadRequest;
                return;
            }
            if (!Admit(context))
            {
                context.Response.StatusCode = StatusCodes.Status401Unauthorized;
                return;
            }
            var headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (var header in context.Request.Headers)
                headers[header.Key] = header.Value.ToString();
            LastHeaders = headers;

            var socket = await context.WebSockets.AcceptWebSocketAsync(new WebSocketAcceptContext { KeepAliveInterval = keepAlive, KeepAliveTimeout = keepAlive });
            var connection = new Connection { Socket = socket, Context = context };
            connections[connection] = 0;
            Interlocked.Increment(ref accepted);
            try
            {
                OnOpened(connection);
                var buffer = new byte[8192];
                var message = new MemoryStream();
                while (true)
                {
                    var result = await socket.ReceiveAsync(buffer, Stopping);
                    if (result.MessageType == WebSocketMessageType.Close)
                    {
                        await Send(connection, null, WebSocketMessageType.Close);
                        break;
                    }
                    message.Write(buffer, 0, result.Count);
                    if (!result.EndOfMessage)
                        continue;
                    connection.LastReceived = DateTime.UtcNow;
                    await OnMessage(connection, message.ToArray(), result.MessageType);
                    message.SetLength(0);
                }
            }
            catch (Exception ex) when (ex is WebSocketException || ex is OperationCanceledException || ex is IOException || ex is ObjectDisposedException)
            {
                // dropped by either side, or the server stops
            }
            finally
            {
                connections.TryRemove(connection, out _);
                socket.Dispose();
            }
        }

        /// <summary>Whether an upgrade request is let in (all are, here).</summary>
        protected virtual bool Admit(HttpContext context) => true;

        /// <summary>A connection has opened.</summary>
        protected virtual void OnOpened(Connection connection) { }

        /// <summary>A whole message arrived: echo it.</summary>
        protected virtual Task OnMessage(Connection connection, byte[] message, WebSocketMessageType type) => Send(connection, message, type);

        /// <summary>Open connections.</summary>
        protected IEnumerable<Connection> Connections => connections.Keys;

        /// <summary>Sends one message (Close: the close frame) on a connection; a dead one is dropped.</summary>
        protected async Task Send(Connection connection, byte[] message, WebSocketMessageType type)
        {
            await connection.SendLock.WaitAsync();
            try
            {
                if (type == WebSocketMessageType.Close)
                {
                    if (connection.Socket.State == WebSocketState.Open || connection.Socket.State == WebSocketState.CloseReceived)
                        await connection.Socket.CloseOutputAsync(WebSocketCloseStatus.NormalClosure, "closing", CancellationToken.None);
                }
                else
                    await connection.Socket.SendAsync(message, type, true, CancellationToken.None);
            }
            catch (Exception ex) when (ex is WebSocketException || ex is IOException || ex is ObjectDisposedException)
            {
                connection.Socket.Abort();
            }
            finally
            {
                connection.SendLock.Release();
            }
        }

        /// <summary>Sends a text message to every open connection.</summary>
        public void SendAll(string text)
        {
            foreach (var connection in Connections)
                Send(connection, Encoding.UTF8.GetBytes(text), WebSocketMessageType.Text).Wait();
        }

        /// <summary>Cuts every connection at once, without a close handshake.</summary>
        public void Drop()
        {
            foreach (var connection in Connections)
                connection.Socket.Abort();
        }

        /// <summary>Closes every connection with a close handshake.</summary>
        public void CloseAll()
        {
            foreach (var connection in Connections)
                Send(connection, null, WebSocketMessageType.Close).Wait();
        }

        public override void Dispose()
        {
            Drop();
            base.Dispose();
        }
    }
}
