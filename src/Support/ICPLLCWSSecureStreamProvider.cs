using System.Net.Security;

namespace SOLNOTEC.Support
{
    internal interface a
    {
        j onGetSecureWebSocketStream();
    }
}
