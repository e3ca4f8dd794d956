using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using SOLNOTEC.Support;

namespace SOLNOTEC.Support {

    /// <class_summary>
    /// SOLNOTECSignalR is a 'simple' .NET SignalR client supporting the SOLNOTEC hub.
    /// It is not a generic or public-grade SignalR implementation: it speaks only the protocol
    /// subset SOLNOTEC uses and carries SignalR messages over a single WebSocket via CPLLCWS.
    /// Supported protocol subset and behaviors:
    /// - JSON messages in text frames, each terminated by the record separator (0x1E).
    /// - Once the WebSocket opens, the handshake {"protocol":"json","version":1} is sent.
    /// - A success response (no "error" field) marks the channel ready; a non-empty "error"
    /// field is logged and the message is skipped.
    /// - Type routing: 1 invocation, 6 ping (answered with {"type":6}), 7 close; others ignored.
    /// - <see cref="Link(string,string)"/> parses the access token's "exp" claim and records
    /// it as <see cref="expires"/> (55 minutes out if the token is unreadable).
    /// </class_summary>
    /// <see cref="https://learn.microsoft.com/en-us/aspnet/core/signalr/overview"/>
    /// <see cref="https://github.com/dotnet/aspnetcore/blob/main/src/SignalR/docs/specs/HubProtocol.md"/>
    /// <see cref="https://github.com/dotnet/aspnetcore/blob/main/src/SignalR/docs/specs/TransportProtocols.md"/>

    public class SOLNOTECSignalR : IDisposable {

        /// <summary>
        /// The record separator character terminating each SignalR JSON message frame.
        /// </summary>
        public const char cSeparator = '\x001E';

        private CPLLCWS fsocket;                                        // the underlying WebSocket (null when closed)
        private readonly object flock = new object();                   // general lock (for open/close)
        private bool fready = false;                                    // true once the success response has been received
        private DateTime fexpires = DateTime.MaxValue;                  // access token 'exp', or 55 minutes out; MaxValue until linked

        /// <summary>
        /// Debug/Event logging
        /// </summary>
        public Action<string> onConsole;
		
		/// <summary>
		/// General Exception handler
		/// </summary>
		public Action<string,Exception> onException;

        /// <summary>
        /// Fires (once, on the thread-pool thread that received the success response)
        /// after the hub's success response marks this channel ready for invocations.
        /// </summary>
        public Action onReady;

        /// <summary>
        /// Fires for each hub InvocationMessage (type 1) received: the invocation
        /// target name, and its arguments (a positional JArray). Exceptions
        /// thrown by the receiver are reported through onException.
        /// </summary>
        public Action<string,JArray> onInvocation;

        /// <summary>
        /// The channel has closed: the WebSocket disconnected or the hub sent a
        /// SignalR close message.
        /// </summary>
        public Action<string> onClosed;
        
        // -------------

        /// <summary>
        /// True once the hub's success response has been received ('ready' to process messages in a timely fashion).
        /// </summary>
        public bool isReady {
            get {
                return(fready);
            }
        }

        /// <summary>
        /// The expiry set by <see cref="Link(string,string)"/> (access token 'exp'
        /// claim, or 55 minutes out if unreadable), in UTC. DateTime.MaxValue until linked.
        /// </summary>
        public DateTime expires {
            get {
                return(fexpires);
            }
        }

        private void setExpires(DateTime value) { // flock held
            fexpires = value;
        }

        /// <summary>
        /// Link this instance to its WebSocket server
        /// </summary>
        /// <param name="url">Stream URL</param>
        /// <param name="accessToken">AccessToken obtained from a SOLNOTEC Login</param>
        public void Link(string url,string accessToken) {
            onConsole?.Invoke("CPLLCWS.Link()");
            lock (flock) {
                Close();

                // signalr URL -> normalized websocket URL; a non-empty access token takes the 'lt' (login-token) query parameter
                var  surl = (url ?? string.Empty).Replace("https://","wss://").Replace("http://","ws://");
                if (!string.IsNullOrEmpty(accessToken)) {
                    surl += ( surl.Contains("?") ? "&" : "?" ) + "lt=" + Uri.EscapeDataString(accessToken);
                }

                // expiry: the access token's 'exp' claim, or 55 minutes out if the token can't be read
                var exp            = (long?)SOLNOTECAzureB2C.claims(accessToken)["exp"] ?? 0L;
                setExpires(exp > 0L ? new DateTime(1970,1,1,0,0,0,DateTimeKind.Utc).AddSeconds(exp) : DateTime.UtcNow.AddMinutes(55.0));

                // link/open a new SignalR stream
                fsocket            = new CPLLCWS();
                fsocket.onConsole  = onConsole;
                fsocket.onException= onException;
                fsocket.onOpened   = transmitHandshake;
                fsocket.onMessageReceived = fReceived;
                fsocket.onClosed   = fClosed;
                fsocket.onError    = fOnError;
                fsocket.Link(surl);
            }
        }

        /// <summary>
        /// Open this event stream
        /// </summary>
        public void Open() {
            onConsole?.Invoke("CPLLCWS.Open()");
            lock (flock) {
                var ws = fsocket;
                if (ws == null) {
                    return;
                }
                ws.Open();
            }
        }

        /// <summary>
        /// Close this event stream
        /// </summary>
        public void Close() {
            onConsole?.Invoke("SOLNOTECSignalR.Close()");
            CPLLCWS ws;
            lock (flock) {
                ws        = fsocket; 
                fsocket   = null;
                fready    = false;
            }
            if (ws == null) {
                return;
            }
            ws.onClosed = null;
            try {
                ws.Dispose();
            } catch(Exception e) {
                onException?.Invoke("SOLNOTECSignalR.Close()",e);
            }
        }

        /// <summary>
        /// Close Anything that's open and release memory
        /// </summary>
        public void Dispose() {
            onConsole?.Invoke("SOLNOTECSignalR.Dispose()");
            onClosed = null;
            Close();
        }

        // --------------------

        /// <summary>
        /// Send the protocol handshake request {"protocol":"json","version":1} terminated by the record separator.
        /// </summary>
        private void transmitHandshake() {
            onConsole?.Invoke("CPLLCWS.xmitHandshake()");
            transmitRequest(new JObject { ["protocol"] = "json",["version"] = 1 });
        }

        /// <summary>
        /// Transmit a SignalR responce object, terminated by the record separator.
        /// </summary>
        /// <param name="pmessage">The SignalR message object (e.g. {"type":6})</param>
        private void transmitRequest(JObject pmessage) {
            CPLLCWS ws;
            lock (flock) {
                ws = fsocket;
            }
            ws?.Send(pmessage.ToString(Formatting.None) + cSeparator);
        }

        /// <summary>
        /// Process SignalR Close message
        /// </summary>
        /// <param name="preason"></param>
        private void processClose(string preason) {
            onConsole?.Invoke($"SOLNOTECSignalR.processClose({preason??"<null>"})");
            lock(flock) {
                fready = false; // no longer ready
            }
            onClosed?.Invoke(preason);
        }

        // websocket event handlers

        private void fReceived(string pmessage) {
            foreach (var item in (pmessage??string.Empty).Split(cSeparator)) { // SignalR message terminator separator
                var json = item.Trim();
                if(json.Length == 0) {
                    continue;
                }
                JObject response;
                try {
                    response = JObject.Parse(json); // must be valid JSON, otherwise ignore
                } catch {
                    onConsole?.Invoke($"SOLNOTECSignalR.onMessage(malformed json: {json})");
                    continue;
                }
                if (!fready) { // awaiting the handshake response
                    var jerror    = (string)response["error"];
                    if (!string.IsNullOrEmpty(jerror)) {
                        onConsole?.Invoke($"SOLNOTECSignalR.onMessage(error: {jerror})"); // hub rejected the connection
                        continue;
                    }
                    fready = true;
                    onConsole?.Invoke($"SOLNOTECSignalR.onMessage(success)");
                    try {
                        onReady?.Invoke();
                    } catch(Exception e) {
                        onException?.Invoke("SOLNOTECSignalR.onMessage(onReady)",e);
                    }
                    if (response["type"] == null) { // message with no other subject!
                        continue;
                    }
                    // now process the message content below, if any
                }
                switch ((int?)response["type"] ?? 0) {
                    case 1: // InvocationMessage (hub announcement [report] or messages)
                        try { // never let a receiver exception escape into the socket thread
                            onInvocation?.Invoke((string)response["target"] ?? string.Empty,response["arguments"] as JArray ?? new JArray());
                        } catch(Exception e) {
                            onException?.Invoke("SOLNOTECSignalR.onMessage(onInvocation)",e);
                        }
                        break;
                    case 6:       // Ping, need to respond in-kind (with our own ping) to avoid killing of this connection
                        transmitRequest(new JObject { ["type"] = 6 }); // stateless from the hub's perspective
                        break;
                    case 7:       // Close request from the hub
                        Close();
                        processClose("close response from hub: " + (string)response["error"]);
                        break;
                    default:
                        break;
                }
            }
        }
        private void fClosed() {
            processClose("websocket disconnected");
        }
        private void fOnError(string error) {
            onConsole?.Invoke("SOLNOTECSignalR.onError(" + error + ")");
        }

    }
}
