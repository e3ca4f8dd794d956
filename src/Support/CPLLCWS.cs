/*
 * Keeps one WebSocket connection alive on a dedicated background thread. Link stores a ws or wss
 * address. Open starts a run that creates a native or an own client, retries failed connects with
 * a growing delay, raises onOpened, then reads messages until the socket ends or the run is
 * cancelled. Each run owns its cancellation source, its client and a once-only closed flag. The
 * shared _run field, guarded by locker, marks the current run, so a finishing thread does not
 * clear a newer one. Send, Close and Dispose read the current client under the same lock, and
 * sendLock keeps sends and the close handshake apart.
 */
using SOLNOTEC.Support;
using System;
using System.Collections.Generic;
using System.Diagnostics.Eventing.Reader;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Security;
using System.Net.Sockets;
using System.Net.WebSockets;
using System.Runtime.CompilerServices;
using System.Security.Authentication;
using System.Text;
using System.Threading;
using System.Timers;

namespace SOLNOTEC.Support
{
    /// <summary>
    /// Callbacks are plain delegate fields, raised on the connection thread or on the caller's
    /// thread; exceptions thrown by onOpened, onClosed, onError and onMessageReceived are caught
    /// and passed to onException.
    /// </summary>
    public class CPLLCWS : IDisposable
    {
        // ---- Events (assignable) ----
        public Action onOpened;
        public Action<string> onError;
        public Action onClosed;
        public Action<string> onMessageReceived;
        public Action<string, Exception> onException;

        // ---- Public API ----
        public bool Connected { get; set;  } = false;
        /// <summary>
        /// Zero or negative values are replaced where they are used: 10 for both timeouts and 30
        /// seconds for the retry cap.
        /// </summary>
        public int ConnectTimeout { get; set; } = 10;
        public int SendTimeout { get; set; } = 10;
        public int MaxRetryDelay { get; set; } = 30;
        /// <summary>
        /// Picks CPLLCWSOwnClient when true and CPLLCWSNativeClient otherwise; it is read again at
        /// each connect attempt.
        /// </summary>
        public bool UseOwnClient { get; set; } = false;

        public Action<string> onConsole;

        // ---- Internals ----
        private volatile bool disposed;
        private string url;

        // Lifecycle management
        private sealed class ConnectionRun
        {
            /// <summary>
            /// Cancelled by Close or Dispose to stop this run's backoff wait, its connect and its
            /// receive loop, and no other run's.
            /// </summary>
            public readonly CancellationTokenSource Cts = new CancellationTokenSource();
            public ICPLLCWSClient Client;    // either manual or native
            /// <summary>
            /// Changed from 0 to 1 with Interlocked.Exchange, so onClosed fires at most once per
            /// run, whether the connection thread or Close reaches it first.
            /// </summary>
            public int ClosedFired;          // 0/1 Interlocked
        }
        /// <summary>
        /// The current run, or null when idle; set and cleared only under locker.
        /// </summary>
        private ConnectionRun _run;
        private Thread connectionThread;

        private readonly object locker = new object();
        /// <summary>
        /// Admits one holder at a time, so a Send and the graceful disconnect never write to the
        /// socket together.
        /// </summary>
        private readonly SemaphoreSlim sendLock = new SemaphoreSlim(1, 1);
        
        private SOLNOTECTimer reconnectTimer;

        // ---- Headers support ----
        private readonly Dictionary<string, string> _requestHeaders =
            new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Headers are keyed case-insensitively, and a null or empty value removes the name.
        /// Changes take effect at the next connect attempt, because onStart copies the dictionary
        /// at each attempt.
        /// </summary>
        public void SetRequestHeader(string name, string value)
        {
            onConsole?.Invoke("SetRequestHeader -- Name : " + name);

            if (string.IsNullOrEmpty(name)) return;
            lock (locker)
            {
                if (string.IsNullOrEmpty(value))
                    _requestHeaders.Remove(name);
                else
                    _requestHeaders[name] = value;
            }
        }

        public void ClearRequestHeaders()
        {
            onConsole?.Invoke("ClearRequestHeaders");
            lock (locker) _requestHeaders.Clear();
        }

        /// <summary>
        /// Only checks that the address parses and uses ws or wss, then stores it; otherwise it
        /// reports through onException and returns false. A run already in progress keeps its
        /// address.
        /// </summary>
        public bool Link(string url)
        {
            try
            {
                onConsole?.Invoke("Link : " + url);
                var uri = new Uri(url);
                if (uri.Scheme != "ws" && uri.Scheme != "wss")
                    throw new ArgumentException("Link(U \"" + uri.Scheme + "\", must be 'ws' or 'wss')");

                this.url = url;
                return true;
            }
            catch (Exception ex)
            {
                onException?.Invoke("Link() - ", ex);
            }
            return false;
        }

        /// <summary>
        /// Starts at most one run: a second call while _run is set only logs and returns. The
        /// thread is a background thread, so it does not keep the process alive.
        /// </summary>
        public void Open()
        {
            if (disposed)
            {
                onConsole?.Invoke("Open() - Is Disposed, return");
                return;
            }

            if (string.IsNullOrEmpty(url))
            {
                onException?.Invoke("Open() - ", new InvalidOperationException("Call Link(url) before Open()."));
                return;
            }

            lock (locker)
            {
                if(_run != null)
                {
                    onConsole?.Invoke("Open - Thread is not null");
                    return;
                }
                var run = new ConnectionRun();
                // The lambda captures this run, so the thread keeps working on its own run even
                // after Close replaces _run.
                var thread = new Thread(() => onStart(run)) { IsBackground = true, Name = "CPLLCWS-Connector" };
                _run = run;
                connectionThread = thread;
                thread.Start();
            }

        }
        /// <summary>
        /// Runs on the connector thread for the whole life of one run: the connect loop, then the
        /// receive loop, then cleanup in finally.
        /// </summary>
        private void onStart(ConnectionRun run)
        {
            int attempt = 0;
            bool openedFiredForRun = false;

            try
            {
                Uri u = new Uri(url);
                // ServerCertificateValidationCallback is a static ServicePointManager setting, so
                // it applies to every connection in the process that uses it, not only to this
                // one.
                if (u.Scheme == "wss" && !UseOwnClient)
                {
                    // default behaviour for wss using native client
                    ServicePointManager.ServerCertificateValidationCallback =
                        (s, cert, chain, errors) => errors == SslPolicyErrors.None;
                }


                // ---- Connect with backoff (cancellable) ----
                while (true)
                {
                    if (run.Cts.IsCancellationRequested) return;

                    attempt++;
                    onConsole?.Invoke($"Open #{attempt} to {url} - Connect - Own Client : {UseOwnClient}");

                    ICPLLCWSClient client;
                    if (!UseOwnClient)
                    {
                        client = new CPLLCWSNativeClient(onConsole);
                    }
                    else
                    {
                        client = new CPLLCWSOwnClient(onConsole);
                    }

                    // Publish client so Send()/Close() can use it
                    Dictionary<string, string> headersSnapshot;
                    lock (locker)
                    {
                        // Publishing the client before Connect returns lets Close reach it and
                        // shut it down while the connect is still blocked.
                        run.Client = client;
                        headersSnapshot = new Dictionary<string, string>(_requestHeaders, StringComparer.OrdinalIgnoreCase);
                    }

                    // An exception that IsTransient rejects, or any exception after cancellation,
                    // skips the retry and ends the run through the outer catch.
                    try
                    {
                        client.Connect(u, headersSnapshot, ConnectTimeout > 0 ? ConnectTimeout : 10, run.Cts.Token);
                        break; // success
                    }
                    catch (Exception ex) when (IsTransient(ex) && !run.Cts.IsCancellationRequested)
                    {
                        // Dispose the failed client before we retry
                        this.onDisposeClient(run, client);

                        // Linear backoff with a cap; with the default cap of 30, attempt 1 waits 2
                        // s, attempt 5 waits 10 s, and attempt 15 or later waits 30 s.
                        var delay = Math.Min(attempt * 2, MaxRetryDelay > 0 ? MaxRetryDelay : 30);

                        var flat = Flatten(ex);

                        onConsole?.Invoke($"Open - Attempt : {attempt} - Error : {flat} - Retry in {delay} seconds");

                        onErrorSafe(flat);
                        // WaitOne on the token's handle returns true as soon as the run is
                        // cancelled, so Close cuts the wait short instead of sleeping out the full
                        // delay.
                        if (run.Cts.Token.WaitHandle.WaitOne(TimeSpan.FromSeconds(delay)))
                            return; // canceled during wait
                    }
                }

                if (run.Cts.IsCancellationRequested) return;

                // Set before onOpened, so from here on the finally block raises onClosed for this
                // run.
                openedFiredForRun = true;
                Connected = true;
                onConsole?.Invoke("Open - Connected");
                onActionSafe(onOpened, "onOpened()");

                // ---- Receive loop (runs in this same thread until it ends) ----
                onInboundLoop(run);
            }
            catch (OperationCanceledException) when (run.Cts.IsCancellationRequested)
            {
                // stopping due to Close/Dispose — ignore
            }
            catch (Exception ex)
            {
                // Errors after cancellation come from shutdown and are not reported.
                if (!run.Cts.IsCancellationRequested)
                    onException?.Invoke(
                        openedFiredForRun ? "Open() - Receive Loop - " : "Open() - ", ex);
            }
            finally
            {
                // Detach run (only if we're still the current one)
                ICPLLCWSClient clientToClose = null;

                lock (locker)
                {
                    clientToClose = run.Client;
                    run.Client = null;

                    // Only the current run may clear _run and Connected; if Close already detached
                    // this run and Open started a new one, this thread leaves the new run's state
                    // alone.
                    if (ReferenceEquals(_run, run))
                    {
                        _run = null;
                        connectionThread = null;
                        Connected = false;
                    }
                }

                // Dispose the client AFTER detaching
                try { clientToClose?.Dispose(); } catch { }

                // dispose this run’s resources (safe even for stale runs)
                try { run.Cts.Dispose(); } catch { }

                onConsole?.Invoke("Open() - Exit");

                // A run that never connected raises no onClosed from here; its failures were
                // already sent to onError.
                if (openedFiredForRun)
                    FireClosedOncePerRun(run);

            }
        }
        /// <summary>
        /// Drops the run's reference only if it still points to this client, so Send and Close
        /// cannot pick up a client that is being disposed.
        /// </summary>
        private void onDisposeClient(ConnectionRun run, ICPLLCWSClient client)
        {
            lock (locker)
            {
                if (ReferenceEquals(run.Client, client))
                    run.Client = null;
            }

            try { client.Dispose(); } catch { }
        }

        /// <summary>
        /// Decides which connect failures are retried; AggregateException and
        /// OperationCanceledException count as transient, and the catch filter still stops retrying
        /// once the run is cancelled.
        /// </summary>
        private static bool IsTransient(Exception ex)
        {
            return ex is WebSocketException
                || ex is OperationCanceledException
                || ex is WebException
                || ex is IOException
                || ex is SocketException
                || ex is AuthenticationException
                || ex is AggregateException;
        }

        /// <summary>
        /// Joins the messages from outer to inner; an outer "Connect failed" wrapping "Timeout"
        /// gives "Connect failed -&gt; Timeout".
        /// </summary>
        private static string Flatten(Exception ex)
        {
            var sb = new StringBuilder(ex.Message);
            for (var inner = ex.InnerException; inner != null; inner = inner.InnerException)
                sb.Append(" -> " + inner.Message);
            
            return sb.ToString();
        }

        /// <summary>
        /// Sends one UTF-8 text message on the caller's thread. With no connected client the
        /// message is dropped, not queued, and if no run exists at all it calls Open so a later
        /// Send can succeed.
        /// </summary>
        public void Send(string message)
        {
            ICPLLCWSClient local;
            ConnectionRun run;

            lock (locker)
            {
                run = _run;
                local = run != null ? run.Client : null;
            }

            string clientState = local == null ? "NULL" : local.onIsConnected().ToString();

            onConsole?.Invoke($"Send - Client : {clientState} - Message : {message}");

            if (local == null || !local.onIsConnected())
            {
                onConsole?.Invoke($"Send - Client is not connected ");

                if (run == null && !disposed && !string.IsNullOrEmpty(url))
                    Open(); // one-shot kick

                return;
            }

            // Blocks until any other Send or graceful disconnect has finished.
            sendLock.Wait();
            try
            {
                var bytes = Encoding.UTF8.GetBytes(message ?? string.Empty);
                // Passing the run's token lets Close cancel a send that is under way.
                local.Send(bytes, SendTimeout > 0 ? SendTimeout : 10, run.Cts.Token);
            }
            catch (OperationCanceledException)
            {
                onConsole?.Invoke($"Send - Canceled ");
            }
            catch (Exception ex) when (ex is ObjectDisposedException || ex is IOException || ex is WebSocketException)
            {
                // Socket-level failures during a send are only logged here and are not passed to
                // onException.
                onConsole?.Invoke($"Send - Exception : {ex.Message}");
            }
            catch (Exception ex)
            {
                onException?.Invoke("Send()", ex);
            }
            finally { sendLock.Release(); }
        }

        /// <summary>
        /// Reads one whole message into a fresh MemoryStream on each pass, until the run is
        /// cancelled, the client reports it is disconnected, or onReceiveMessage returns false with
        /// a reason.
        /// </summary>
        private void onInboundLoop(ConnectionRun run)
        {
            ICPLLCWSClient client;
            lock (locker) client = run.Client;
            if (client == null) return;

            try
            {
                while (!run.Cts.IsCancellationRequested && client.onIsConnected())
                {
                    using (var ms = new MemoryStream())
                    {
                        string reason;
                        if (!client.onReceiveMessage(ms, run.Cts.Token, out reason))
                        {
                            onConsole?.Invoke("onInboundLoop - Error or CLOSED : " + reason);
                            client.onDisconnect();

                            return;
                        }

                        // GetBuffer returns the underlying array, which can be longer than the
                        // data, so only the first Length bytes are decoded.
                        var payload = Encoding.UTF8.GetString(ms.GetBuffer(), 0, (int)ms.Length);
                        // A throwing handler is reported, and the loop goes on to the next
                        // message.
                        try { onMessageReceived?.Invoke(payload); }
                        catch (Exception ex) { onException?.Invoke("onMessageReceived handler", ex); }
                    }
                }
            }
            catch (OperationCanceledException) when (run.Cts.IsCancellationRequested)
            {
                // normal shutdown
            }
            catch (ObjectDisposedException) when (run.Cts.IsCancellationRequested)
            {
                // normal while closing
            }
            catch (Exception ex) when (
                ex is WebSocketException ||
                ex is IOException ||
                ex is ObjectDisposedException ||
                ex is SocketException)
            {
                // Socket errors after a user close are expected; otherwise the flattened text goes
                // to onError and the run ends, with onClosed raised by onStart's finally.
                if (run.Cts.IsCancellationRequested)
                    return; // user-initiated close

                var flatenned = Flatten( ex );
                onConsole?.Invoke($"onInboundLoop Closed - Flatten : {flatenned} Connection Closed 2 : Client.isConnected : {client.onIsConnected()}");
                onErrorSafe("onInboundLoop - onError - " + flatenned);
            }

        }

        /// <summary>
        /// Detaches the current run under the lock, then stops it outside the lock, so the thread
        /// join does not hold locker. With reset true and not disposed, it creates a timer that
        /// calls Open through onReconnectTimer.
        /// </summary>
        public void Close(bool reset = false)
        {
            onConsole?.Invoke($"Close - Reset {reset}");

            try
            {
                ConnectionRun run;
                Thread thread;

                lock (locker)
                {
                    run = _run;
                    thread = connectionThread;

                    _run = null;
                    connectionThread = null;
                }

                // Close raises onClosed itself, even for a run that never connected, whereas
                // onStart's finally does so only after onOpened; the shared flag limits it to one
                // call.
                if (run != null)
                {
                    // cancel IO + stop loops
                    onDisconnectRun(run, thread);

                    // prevent further Send() attempts on this run
                    Connected = false;

                    // fire onClosed once for this run so the caller can sync state
                    FireClosedOncePerRun(run);
                }

                if (reset && !disposed) { 
                    lock (locker)
                    {
                        // Disposing the previous timer first leaves at most one reconnect timer
                        // pending.
                        reconnectTimer?.Dispose();
                        reconnectTimer = new SOLNOTECTimer(onReconnectTimer, 1, false, false);
                    }
                }
            }
            catch(Exception ex)
            {
                onException?.Invoke("Close - ", ex);
            }
        }
        /// <summary>
        /// The order matters: graceful disconnect while the socket is still up, then cancel, then a
        /// forced shutdown to free a receive blocked in native IO, then wait for the thread.
        /// </summary>
        private void onDisconnectRun(ConnectionRun run, Thread thread)
        {
            ICPLLCWSClient client;
            lock (locker) { client = run.Client; }

            // give any in-flight Send() a chance to finish (connection still alive here)
            if (client != null && client.onIsConnected() && sendLock.Wait(TimeSpan.FromSeconds(2)))
            {
                // WebSocket requires close handshake to be sequential
                try { client.onDisconnect(); }
                finally { sendLock.Release(); }
            }

            // cancellation so inbound loop can exit
            try { run.Cts.Cancel(); }
            catch { }

            // kill native receive if it’s blocked
            try { if (client != null) client.onShutDown(); } catch { }

            // Skips the join when called from the connector thread itself, for example from an
            // onMessageReceived handler, since a thread cannot wait for its own exit; otherwise it
            // waits at most 3 seconds.
            if (thread != null && !ReferenceEquals(thread, Thread.CurrentThread))
            {
                if (!thread.Join(TimeSpan.FromSeconds(3)))
                {
                    // Hung native IO or stuck handler
                    onConsole?.Invoke($"onDisconnectRun - Thread did not exit");
                }
            }
        }
        private void FireClosedOncePerRun(ConnectionRun run)
        {
            if (Interlocked.Exchange(ref run.ClosedFired, 1) != 0) return;
            onActionSafe(onClosed, "onClosed()");
        }

        /// <summary>
        /// Keeps a throwing onError handler from breaking the retry loop or the receive loop.
        /// </summary>
        private void onErrorSafe(string error)
        {
            try { onError?.Invoke(error); }
            catch (Exception ex) { onException?.Invoke("onError()", ex); }
        }

        private void onActionSafe(Action action, string title)
        {
            if (action != null)
            {
                try { action(); }
                catch (Exception ex) { onException?.Invoke(title, ex); }
            }
        }

        /// <summary>
        /// Unlike Close, marks the run as already closed before stopping it, so disposal raises no
        /// onClosed, and it cancels any pending reconnect timer.
        /// </summary>
        public void Dispose()
        {
            if (disposed) return;
            disposed = true;
            onConsole?.Invoke("Dispose");

            try
            {
                ConnectionRun run;
                Thread thread;

                lock (locker)
                {
                    reconnectTimer?.Dispose(); 
                    reconnectTimer = null;

                    run = _run;
                    thread = connectionThread;

                    _run = null;
                    connectionThread = null;
                }

                if (run != null)
                {
                    // ensures closed handling doesn’t re-trigger things
                    Interlocked.Exchange(ref run.ClosedFired, 1);

                    onDisconnectRun(run, thread);
                }

                Connected = false;
            }
            catch (Exception ex)
            {
                onException?.Invoke("Dispose", ex);
            }

        }

        /// <summary>
        /// Runs from the timer set up by Close(true); Open returns without effect if a run is
        /// already active.
        /// </summary>
        private void onReconnectTimer()
        {
            onConsole?.Invoke($"OnReconnectTimer");

            if (!disposed)
            {
                Open();
            }
        }
    }

}
