/*
 * Wraps one runtime ClientWebSocket and turns its asynchronous calls into blocking ones. Connect
 * applies the caller's headers and then connects within a time limit. Send writes whole text
 * messages. onReceiveMessage gathers frames into the caller's stream until a message ends or the
 * peer closes. onDisconnect starts a normal close, onShutDown aborts at once, and Dispose releases
 * the socket.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.WebSockets;
using System.Threading;

namespace SOLNOTEC.Support
{
    /// <summary>
    /// Native WebSocket client for CPLLCWS: hands on to the runtime's ClientWebSocket.
    /// </summary>
    internal class CPLLCWSNativeClient : ICPLLCWSClient
    {
        private readonly Action<string> fconsole;
        private readonly ClientWebSocket fsocket = new ClientWebSocket();
        /// <summary>
        /// The buffer is reused by every receive, so a message longer than 8192 bytes arrives over
        /// several reads.
        /// </summary>
        private readonly byte[] fbuffer = new byte[8192];

        public CPLLCWSNativeClient(Action<string> onConsole)
        {
            fconsole = onConsole;
        }

        public void Connect(Uri uri, Dictionary<string, string> headers, int timeoutSeconds, CancellationToken canceler)
        {
            // Request headers only take effect when they are set before ConnectAsync.
            foreach (var header in headers)
                fsocket.Options.SetRequestHeader(header.Key, header.Value);

            using (var timeout = CancellationTokenSource.CreateLinkedTokenSource(canceler))
            {
                // The linked source cancels on the caller's token or once timeoutSeconds have
                // passed, whichever comes first.
                timeout.CancelAfter(TimeSpan.FromSeconds(timeoutSeconds));
                fsocket.ConnectAsync(uri, timeout.Token).GetAwaiter().GetResult();
            }
            fconsole?.Invoke("f.Connect - " + fsocket.State);
        }

        public void Send(byte[] bytes, int timeoutSeconds, CancellationToken canceler)
        {
            using (var timeout = CancellationTokenSource.CreateLinkedTokenSource(canceler))
            {
                timeout.CancelAfter(TimeSpan.FromSeconds(timeoutSeconds));
                // Each call sends the whole array as a single text message marked final.
                fsocket.SendAsync(new ArraySegment<byte>(bytes), WebSocketMessageType.Text, true, timeout.Token).GetAwaiter().GetResult();
            }
        }

        public bool onReceiveMessage(MemoryStream accumulator, CancellationToken canceler, out string reason)
        {
            while (true)
            {
                // This read has no time limit and blocks until data arrives or the caller cancels.
                var result = fsocket.ReceiveAsync(new ArraySegment<byte>(fbuffer), canceler).GetAwaiter().GetResult();
                if (result.MessageType == WebSocketMessageType.Close)
                {
                    reason = result.CloseStatus + " " + result.CloseStatusDescription;
                    return false;
                }
                // Only result.Count bytes are valid in the shared buffer.
                accumulator.Write(fbuffer, 0, result.Count);
                if (result.EndOfMessage)
                {
                    reason = null;
                    return true;
                }
            }
        }

        public void onDisconnect()
        {
            var state = fsocket.State;
            // A close can only be started from Open or CloseReceived; in any other state nothing
            // is sent.
            if (state != WebSocketState.Open && state != WebSocketState.CloseReceived)
                return;
            try
            {
                // CloseOutputAsync sends the close frame without waiting for the peer's reply, and
                // it is limited to five seconds.
                using (var timeout = new CancellationTokenSource(TimeSpan.FromSeconds(5)))
                    fsocket.CloseOutputAsync(WebSocketCloseStatus.NormalClosure, string.Empty, timeout.Token).GetAwaiter().GetResult();
            }
            catch (Exception ex)
            {
                fconsole?.Invoke("f.onDisconnect - " + ex.Message);
            }
        }

        public bool onIsConnected()
        {
            return fsocket.State == WebSocketState.Open;
        }

        public void onShutDown()
        {
            fsocket.Abort();
        }

        public void Dispose()
        {
            fsocket.Dispose();
        }
    }
}
