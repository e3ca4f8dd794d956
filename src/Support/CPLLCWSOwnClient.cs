/*
 * Speaks the WebSocket protocol itself over a TcpClient, and swaps in an SslStream when the URI
 * scheme is wss. Connect has to succeed first: it sends the HTTP upgrade request with a random key
 * and the caller's headers, then checks the 101 status and the Sec-WebSocket-Accept value before
 * it marks the state open. After that, Send writes single masked text frames, and onReceiveMessage
 * reads frames until a final data frame completes a message. On the way it answers pings, and it
 * returns false with a reason on a close frame or at end of stream. Every read and write goes
 * through fstream, which the class reaches through the stream interfaces it implements itself.
 * Writes share fsendLock, so a pong from the receive loop and a Send from another thread cannot
 * interleave.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Security;
using System.Net.Sockets;
using System.Net.WebSockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading;

namespace SOLNOTEC.Support
{
    /// <summary>
    /// Own WebSocket client for CPLLCWS (UseOwnClient): RFC 6455 over a TCP stream, or a TLS stream for wss.
    /// Text frames out (masked), whole messages in; pings are answered, a close frame ends the message loop.
    /// </summary>
    internal class CPLLCWSOwnClient : ICPLLCWSClient, ICPLLCWSSecureStreamProvider, ICPLLCWSStream, ICPLLCWSShutDown
    {
        private const string cAcceptGuid = "258EAFA5-E914-47DA-95CA-C5AB0DC85B11";
        /// <summary>
        /// States of the close handshake. fstate is 0 before Connect, so every check for cOpen
        /// fails until a handshake has passed. A close received while open gives cCloseReceived, a
        /// close sent while open gives cCloseSent, and the other half of either gives cClosed.
        /// </summary>
        private const int cOpen = 1, cCloseReceived = 2, cCloseSent = 3, cClosed = 4;

        private readonly Action<string> fconsole;
        private readonly object fsendLock = new object();
        private TcpClient fclient;
        private Stream fstream;                 // NetworkStream, or the SslStream over it
        private volatile int fstate;

        public CPLLCWSOwnClient(Action<string> onConsole)
        {
            fconsole = onConsole;
        }

        // ---- ICPLLCWSSecureStreamProvider / ICPLLCWSStream / ICPLLCWSShutDown ----

        public ICPLLCWSStream onGetSecureWebSocketStream()
        {
            return this;
        }

        public bool onIsDataAvailable()
        {
            // Counts bytes waiting on the socket itself; with wss these bytes are still encrypted,
            // so the count is not what the SslStream will return.
            return fclient != null && fclient.Available > 0;
        }

        public object onGetStream()
        {
            return fstream;
        }

        public void onFlushStream()
        {
            fstream.Flush();
        }

        // ---- ICPLLCWSClient ----

        public void Connect(Uri uri, Dictionary<string, string> headers, int timeoutSeconds, CancellationToken canceler)
        {
            // One linked source bounds the whole handshake: it fires on the caller's cancel or
            // after timeoutSeconds, whichever comes first.
            using (var timeout = CancellationTokenSource.CreateLinkedTokenSource(canceler))
            {
                timeout.CancelAfter(TimeSpan.FromSeconds(timeoutSeconds));
                fclient = new TcpClient();
                fclient.ConnectAsync(uri.Host, uri.Port, timeout.Token).AsTask().GetAwaiter().GetResult();
                fstream = fclient.GetStream();
                if (uri.Scheme == "wss")
                {
                    // fstream is replaced before authenticating, so a later onShutDown disposes
                    // the SslStream even if TLS fails. Because leaveInnerStreamOpen is false, that
                    // also disposes the NetworkStream under it.
                    var secure = new SslStream(fstream, false);
                    fstream = secure;
                    secure.AuthenticateAsClientAsync(new SslClientAuthenticationOptions { TargetHost = uri.Host }, timeout.Token).GetAwaiter().GetResult();
                }

                var key = Convert.ToBase64String(RandomNumberGenerator.GetBytes(16));
                var request = new StringBuilder();
                request.Append("GET ").Append(uri.PathAndQuery).Append(" HTTP/1.1\r\n");
                request.Append("Host: ").Append(uri.IsDefaultPort ? uri.Host : uri.Host + ":" + uri.Port).Append("\r\n");
                request.Append("Upgrade: websocket\r\nConnection: Upgrade\r\n");
                request.Append("Sec-WebSocket-Key: ").Append(key).Append("\r\nSec-WebSocket-Version: 13\r\n");
                foreach (var header in headers)
                    request.Append(header.Key).Append(": ").Append(header.Value).Append("\r\n");
                request.Append("\r\n");

                var stream = (Stream)onGetSecureWebSocketStream().onGetStream();
                stream.WriteAsync(Encoding.ASCII.GetBytes(request.ToString()), timeout.Token).AsTask().GetAwaiter().GetResult();
                onFlushStream();

                // response head, up to the blank line (read byte by byte so no frame bytes are taken)
                var head = new StringBuilder();
                var one = new byte[1];
                while (!head.ToString().EndsWith("\r\n\r\n"))
                {
                    // The handshake is aborted if more than 16384 characters arrive without a
                    // blank line, or if the stream ends first.
                    if (head.Length > 16384 || stream.ReadAsync(one, 0, 1, timeout.Token).GetAwaiter().GetResult() == 0)
                        throw new WebSocketException(WebSocketError.HeaderError, "The server ended the connection during the handshake.");
                    head.Append((char)one[0]);
                }
                var lines = head.ToString().Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
                var status = lines[0].Split(' ');
                if (status.Length < 2 || status[1] != "101")
                    throw new WebSocketException(WebSocketError.NotAWebSocket, "The server returned status code '" + (status.Length > 1 ? status[1] : lines[0]) + "' when status code '101' was expected.");
                string accept;
                using (var sha = SHA1.Create())
                    accept = Convert.ToBase64String(sha.ComputeHash(Encoding.ASCII.GetBytes(key + cAcceptGuid)));
                var accepted = false;
                // Header names match case-insensitively, and the trimmed value must equal accept
                // exactly. If the header repeats, the last one decides; if it is missing, accepted
                // stays false.
                foreach (var line in lines)
                {
                    var colon = line.IndexOf(':');
                    if (colon > 0 && line.Substring(0, colon).Trim().Equals("Sec-WebSocket-Accept", StringComparison.OrdinalIgnoreCase))
                        accepted = line.Substring(colon + 1).Trim() == accept;
                }
                if (!accepted)
                    throw new WebSocketException(WebSocketError.HeaderError, "The server's Sec-WebSocket-Accept does not match.");
            }
            // Reached only after every check has passed; a failed Connect throws before this line
            // and leaves fstate as it was.
            fstate = cOpen;
            fconsole?.Invoke("k.Connect - Open");
        }

        public void Send(byte[] bytes, int timeoutSeconds, CancellationToken canceler)
        {
            if (fstate != cOpen)
                throw new WebSocketException(WebSocketError.InvalidState, "The WebSocket is not open.");
            writeFrame(0x1, bytes, timeoutSeconds, canceler);
        }

        public bool onReceiveMessage(MemoryStream accumulator, CancellationToken canceler, out string reason)
        {
            var head = new byte[14];
            while (true)
            {
                if (!readExactly(head, 0, 2, canceler))
                    return ended(out reason);
                var fin = (head[0] & 0x80) != 0;
                var opcode = head[0] & 0x0F;
                var masked = (head[1] & 0x80) != 0;
                long length = head[1] & 0x7F;
                if (length == 126)
                {
                    if (!readExactly(head, 2, 2, canceler))
                        return ended(out reason);
                    // Two-byte big-endian length, e.g. 0x01 0x2C gives 300.
                    length = (head[2] << 8) | head[3];
                }
                else if (length == 127)
                {
                    if (!readExactly(head, 2, 8, canceler))
                        return ended(out reason);
                    length = 0;
                    // Eight-byte big-endian length. A set top bit makes the long negative, and the
                    // next check rejects that just like anything over int.MaxValue.
                    for (var i = 2; i < 10; i++)
                        length = (length << 8) | head[i];
                }
                if (length < 0 || length > int.MaxValue)
                    throw new WebSocketException(WebSocketError.Faulted, "Frame too large.");
                var mask = new byte[4];
                // Server frames are normally unmasked, but a masked one is still decoded below.
                if (masked && !readExactly(mask, 0, 4, canceler))
                    return ended(out reason);
                var payload = new byte[length];
                if (!readExactly(payload, 0, payload.Length, canceler))
                    return ended(out reason);
                if (masked)
                    for (var i = 0; i < payload.Length; i++)
                        payload[i] ^= mask[i % 4];

                switch (opcode)
                {
                    case 0x0:   // continuation
                    case 0x1:   // text
                    case 0x2:   // binary
                        // Each fragment's data is appended, and the accumulator is not cleared
                        // here. A ping between fragments is answered without touching it, so the
                        // message keeps growing until a frame with fin set arrives.
                        accumulator.Write(payload, 0, payload.Length);
                        if (fin)
                        {
                            reason = null;
                            return true;
                        }
                        break;
                    case 0x8:   // close: the handshake is finished by onDisconnect()
                        // A close that arrives after our own (cCloseSent) completes the handshake.
                        if (fstate == cOpen)
                            fstate = cCloseReceived;
                        else
                            fstate = cClosed;
                        // The payload is a big-endian status code followed by UTF-8 text, e.g.
                        // 0x03 0xE8 then "bye" gives "1000 bye"; a payload under two bytes gives
                        // "close".
                        reason = payload.Length >= 2 ? ((payload[0] << 8) | payload[1]) + " " + Encoding.UTF8.GetString(payload, 2, payload.Length - 2) : "close";
                        return false;
                    case 0x9:   // ping -> pong with the same data
                        writeFrame(0xA, payload, 10, canceler);
                        break;
                    default:    // pong, reserved
                        break;
                }
            }
        }

        public void onDisconnect()
        {
            var state = fstate;
            if (state != cOpen && state != cCloseReceived)
                return;
            // From cOpen this moves to cCloseSent and waits for the server's close; from
            // cCloseReceived it answers the server's close and ends in cClosed.
            fstate = state == cOpen ? cCloseSent : cClosed;
            try
            {
                writeFrame(0x8, new byte[] { 0x03, 0xE8 }, 5, CancellationToken.None);   // 1000 normal closure
            }
            catch (Exception ex)
            {
                // The error is only logged. The state has already moved on, so a second call sends
                // nothing.
                fconsole?.Invoke("k.onDisconnect - " + ex.Message);
            }
        }

        public bool onIsConnected()
        {
            return fstate == cOpen;
        }

        public void onShutDown()
        {
            // No close frame is sent. Dispose errors are swallowed so that both disposals are
            // attempted.
            fstate = cClosed;
            try { fstream?.Dispose(); } catch { }
            try { fclient?.Dispose(); } catch { }
        }

        public void Dispose()
        {
            onShutDown();
        }

        // ---- frames ----

        private bool ended(out string reason)
        {
            fstate = cClosed;
            reason = "connection closed by the server";
            return false;
        }

        private bool readExactly(byte[] buffer, int offset, int count, CancellationToken canceler)
        {
            var stream = (Stream)onGetStream();
            while (count > 0)
            {
                // A read may return fewer bytes than asked, so this loops until count is 0; a read
                // of 0 means the stream ended.
                var read = stream.ReadAsync(buffer, offset, count, canceler).GetAwaiter().GetResult();
                if (read == 0)
                    return false;
                offset += read;
                count -= read;
            }
            return true;
        }

        private void writeFrame(int opcode, byte[] payload, int timeoutSeconds, CancellationToken canceler)
        {
            var length = payload.Length;
            var frame = new MemoryStream(length + 14);
            frame.WriteByte((byte)(0x80 | opcode));
            // The mask bit 0x80 is set on every client frame, e.g. a 5-byte payload gives 0x85,
            // and a 300-byte payload gives 0xFE 0x01 0x2C.
            if (length < 126)
                frame.WriteByte((byte)(0x80 | length));
            else if (length <= ushort.MaxValue)
            {
                frame.WriteByte(0x80 | 126);
                frame.WriteByte((byte)(length >> 8));
                frame.WriteByte((byte)length);
            }
            else
            {
                frame.WriteByte(0x80 | 127);
                for (var shift = 56; shift >= 0; shift -= 8)
                    frame.WriteByte((byte)((long)length >> shift));
            }
            var mask = RandomNumberGenerator.GetBytes(4);
            frame.Write(mask, 0, 4);
            for (var i = 0; i < length; i++)
                frame.WriteByte((byte)(payload[i] ^ mask[i % 4]));

            // The frame is built outside the lock, which covers only the write and flush of one
            // whole frame.
            lock (fsendLock)
            {
                using (var timeout = CancellationTokenSource.CreateLinkedTokenSource(canceler))
                {
                    timeout.CancelAfter(TimeSpan.FromSeconds(timeoutSeconds));
                    ((Stream)onGetStream()).WriteAsync(frame.GetBuffer(), 0, (int)frame.Length, timeout.Token).GetAwaiter().GetResult();
                    onFlushStream();
                }
            }
        }
    }
}
