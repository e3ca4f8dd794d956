/*
 * Contract for a WebSocket client: connect with headers and a timeout, send bytes, receive whole
 * messages into a caller's stream, close politely, or shut down at once.
 */
using System.Collections.Generic;
using System.IO;
using System.Threading;

namespace SOLNOTEC.Support
{
    interface ICPLLCWSClient : System.IDisposable
    {
        void Connect(System.Uri uri, Dictionary<string,string> headers, int timeoutSeconds, CancellationToken canceler);
        void Send(byte[] bytes, int timeoutSeconds, CancellationToken canceler);
        bool onReceiveMessage(MemoryStream accumulator, CancellationToken canceler, out string reason);
        void onDisconnect();
        bool onIsConnected();
        void onShutDown(); // allow cancel/abort
    }
}
