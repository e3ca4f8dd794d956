/*
 * Hands out the stream interface used for WebSocket reads and writes.
 */
using System.Net.Security;

namespace SOLNOTEC.Support
{
    internal interface ICPLLCWSSecureStreamProvider
    {
        ICPLLCWSStream onGetSecureWebSocketStream();
    }
}
