/*
 * Runs the HTTP, WebSocket, SignalR and two sign-in clients from SOLNOTEC.Support against local
 * servers on the loopback address. Callbacks fire on other threads, so the tests collect them into
 * concurrent queues or captured locals and then poll those with Until. The shared
 * TrustedCertificate fixture supplies the certificate that is passed to the servers that take one.
 * ClosedPort provides a port that refuses connections, for the failure cases.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using NetServers;
using Newtonsoft.Json.Linq;
using SOLNOTEC.Support;
using Xunit;

// src/Support's network clients against the stand-ins in stubs/NetServers, all on 127.0.0.1.
public class NetworkClientTests : IClassFixture<TrustedCertificate>
{
    /// <summary>
    /// xUnit builds this fixture once for the whole class and hands the same instance to every test
    /// through the constructor.
    /// </summary>
    private readonly TrustedCertificate tls;
    public NetworkClientTests(TrustedCertificate tls) { this.tls = tls; }

    /// <summary>
    /// SpinUntil returns false when ten seconds pass without the condition holding, so wrapping it
    /// in Assert.True turns a hang into a failed test instead of a stuck run.
    /// </summary>
    private static bool Until(Func<bool> condition) => SpinWait.SpinUntil(condition, TimeSpan.FromSeconds(10));

    [Fact]
    public void HttpGetPostPutJsonWithCookiesAndRedirect()
    {
        using var server = new EchoServer("token", certificate: tls.Certificate);
        using var http = new SOLNOTECHttp(useCookies: true);
        Assert.True(http.Link(server.Address));
        // This request is made only so the server sets a session cookie. The redirect below then
        // checks that the cookie container kept the cookie and sent it again on the followed
        // request.
        http.getString("cookie?session=abc");
        // The client is expected to follow the redirect, so the echoed path is the target
        // "/echo/landed" and not "redirect".
        var got = http.getJSON<JObject>("redirect?to=/echo/landed");
        Assert.Equal("/echo/landed", (string)got["path"]);
        Assert.Equal("abc", (string)got["cookies"]["session"]);
        // The anonymous object is serialised as the body, and the echo returns the parsed body
        // under "json", so a = 7 comes back unchanged.
        Assert.Equal(7, (int)http.postJSON<JObject>("echo", new { a = 7 })["json"]["a"]);
        var put = http.putJSON<JObject>("echo", new { b = "x" });
        Assert.Equal("PUT", (string)put["method"]);
        Assert.Equal("x", (string)put["json"]["b"]);
    }

    [Fact]
    public void HttpExtraContentTypeReplacesTheMediaType()
    {
        using var server = new EchoServer("token");
        using var http = new SOLNOTECHttp();
        http.Link(server.Address);
        // Content-Type goes in through the extra-headers dictionary. The echoed headers show
        // exactly "application/json", which means it replaced the content's media type and did not
        // add a second value.
        var answer = JObject.Parse(http.postString("echo", "{}", new Dictionary<string, string> { { "Content-Type", "application/json" } }));
        Assert.Equal("application/json", (string)answer["headers"]["Content-Type"]);
    }

    [Fact]
    public void HttpReadsServerSentEvents()
    {
        using var server = new EchoServer("token");
        using var http = new SOLNOTECHttp();
        http.Link(server.Address);
        var events = new ConcurrentQueue<string>();
        string ended = null;
        // count=2 asks for two events. Each event is flattened to "name|data|id" so that order and
        // content can be compared in one assertion, and the second callback receives the reason
        // when the stream ends.
        Assert.True(http.openStream("events?count=2", (name, data, id) => events.Enqueue(name + "|" + data + "|" + id), reason => ended = reason));
        // The wait is on the end of the stream and not on the event count, so every event
        // delivered before the close is already queued when the comparison runs.
        Assert.True(Until(() => ended != null));
        Assert.Equal(new[] { "tick|tick 1|1", "tick|tick 2|2" }, events);
    }

    [Fact]
    public void HttpReportsRefusedConnectionUnauthorizedAndTimeout()
    {
        using var server = new EchoServer("token");
        using var http = new SOLNOTECHttp();
        bool refused = false, timedOut = false;
        http.onInvalidConnection = () => refused = true;
        http.onTimeout = () => timedOut = true;

        // Nothing listens on this port, so the connection is refused. The client reports this
        // through onInvalidConnection and records BadGateway on Response instead of throwing.
        http.Link("http://127.0.0.1:" + ClosedPort() + "/");
        http.getString("echo", 1);
        Assert.True(refused);
        Assert.Equal(HttpStatusCode.BadGateway, http.Response.StatusCode);

        http.Link(server.Address);
        // Without a bearer token the secure endpoint answers 401. getJSON then returns null, and
        // Response still holds the status.
        Assert.Null(http.getJSON<JObject>("secure", 1));
        Assert.Equal(HttpStatusCode.Unauthorized, http.Response.StatusCode);
        http.AddBearerAuthentication("token");
        Assert.NotNull(http.getJSON<JObject>("secure", 1));

        // The delayed endpoint is expected to outlast a timeout of 1. The client then fires
        // onTimeout and records RequestTimeout as the response status.
        http.TimeOut = 1;
        http.getString("delay/5", 1);
        Assert.True(timedOut);
        Assert.Equal(HttpStatusCode.RequestTimeout, http.Response.StatusCode);
    }

    [Fact]
    public void HttpInstancesLinkedToOneClientKeepTheirOwnCredentials()
    {
        using var server = new EchoServer("token");
        // Both wrappers sit on one underlying client from establishClient. If
        // AddBearerAuthentication changed that shared client, the last token set would win and one
        // of the two assertions below would fail.
        var shared = SOLNOTECHttp.establishClient();
        using var first = new SOLNOTECHttp();
        using var second = new SOLNOTECHttp();
        first.Link(shared, server.Address);
        second.Link(shared, server.Address);
        first.AddBearerAuthentication("token");
        second.AddBearerAuthentication("other");
        Assert.NotNull(first.getJSON<JObject>("secure", 1));
        Assert.Null(second.getJSON<JObject>("secure", 1));
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void WebSocketSendsReceivesAndReconnectsAfterADrop(bool ownClient)
    {
        // The theory runs once with the client's own client and once without it. keepAliveSeconds:
        // 1 sets the ping rhythm the later sleep relies on.
        using var server = new WebSocketServer(certificate: tls.Certificate, keepAliveSeconds: 1);
        using var ws = new CPLLCWS { UseOwnClient = ownClient };
        var received = new ConcurrentQueue<string>();
        int opened = 0;
        ws.onOpened = () => Interlocked.Increment(ref opened);
        ws.onMessageReceived = received.Enqueue;
        // Nothing else in the test reopens the socket, so answering onClosed with Close(true) is
        // what lets the drop below lead to a second open.
        ws.onClosed = () => ws.Close(true);
        // The header is set before Open so it goes out with the handshake, where the server
        // records it in LastHeaders.
        ws.SetRequestHeader("X-Client", "test");
        Assert.True(ws.Link(server.WebSocketAddress + "feed"));
        ws.Open();
        Assert.True(Until(() => opened == 1));
        Assert.Equal("test", server.LastHeaders["X-Client"]);
        ws.Send("hello");
        Assert.True(Until(() => received.Contains("hello")));
        Thread.Sleep(2500); // the server pings each second and drops a client that has not answered within a second
        // Still being connected, with opened still 1, shows that the pings were answered and the
        // client stayed on its first connection.
        Assert.True(ws.Connected);
        Assert.Equal(1, opened);

        // Drop cuts the link from the server side. The wait needs both a second open and
        // Connected, so a reconnect that fails straight away does not pass.
        server.Drop();
        Assert.True(Until(() => opened == 2 && ws.Connected));
        ws.Send("again");
        Assert.True(Until(() => received.Contains("again")));
    }

    [Fact]
    public void WebSocketReportsARefusedConnection()
    {
        using var ws = new CPLLCWS();
        string error = null;
        ws.onError = e => error = e;
        // The port is refused, so onError is expected to carry a message while Connected stays
        // false.
        ws.Link("ws://127.0.0.1:" + ClosedPort() + "/");
        ws.Open();
        Assert.True(Until(() => error != null));
        Assert.False(ws.Connected);
    }

    [Fact]
    public void SignalRReceivesAnInvocationAndAnswersAPing()
    {
        using var hub = new SignalRHub(token: "t0k3n");
        using var signalR = new SOLNOTECSignalR();
        var invocations = new ConcurrentQueue<string>();
        // args is a JSON array, and compact formatting turns Invoke("status", 1, "on") into
        // exactly status[1,"on"].
        signalR.onInvocation = (target, args) => invocations.Enqueue(target + args.ToString(Newtonsoft.Json.Formatting.None));
        signalR.Link(hub.Address + "hub", "t0k3n");
        signalR.Open();
        // The invocation is sent only after isReady is true, so it cannot reach a client that has
        // not finished connecting.
        Assert.True(Until(() => signalR.isReady));
        hub.Invoke("status", 1, "on");
        Assert.True(Until(() => invocations.Contains("status[1,\"on\"]")));
        hub.Ping();
        // ClientPings reaching 1 shows that the client answered the hub's ping with one of its
        // own.
        Assert.True(Until(() => hub.ClientPings == 1));
    }

    [Fact]
    public void SignalRReportsAHubCloseOnce()
    {
        using var hub = new SignalRHub();
        using var signalR = new SOLNOTECSignalR();
        var closed = new ConcurrentQueue<string>();
        var console = new ConcurrentQueue<string>();
        signalR.onClosed = closed.Enqueue;
        signalR.onConsole = console.Enqueue;
        // The hub was created without a token, so none is passed.
        signalR.Link(hub.Address, null);
        signalR.Open();
        Assert.True(Until(() => signalR.isReady));
        hub.Close("bye");
        // The "Open() - Exit" console line marks the end of the connection loop. Checking closed
        // only after it means a second close report during shutdown would show up as an extra
        // entry.
        Assert.True(Until(() => console.Contains("Open() - Exit")));
        Assert.Equal(new[] { "close response from hub: bye" }, closed);
    }

    [Fact]
    public void AzureB2CSignsInAndGetsAToken()
    {
        using var signIn = new AzureB2CSignIn("pool@example.com", "Secret1!", tls.Certificate);
        using var b2c = new SOLNOTECAzureB2C(signIn.Host, "tenant.onmicrosoft.com", "B2C_1_signin", "client", "app://auth", "openid offline_access");
        string saved = null;
        b2c.onToken = t => saved = t;
        b2c.Link("pool@example.com", "Secret1!");
        var token = b2c.access();
        // claims decodes the token's payload, and its "sub" is the user who signed in.
        Assert.Equal("pool@example.com", (string)SOLNOTECAzureB2C.claims(token)["sub"]);
        var first = saved;
        // onToken receives the same token that the token property keeps.
        Assert.Equal(b2c.token, first);
        // invalidate makes the next access obtain a token again, and a result other than "" means
        // success, since a failed sign-in returns "" (see the next test).
        b2c.invalidate();
        Assert.NotEqual("", b2c.access());
        Assert.NotEqual(first, saved); // refreshed: the stand-in hands out a new refresh token
    }

    [Fact]
    public void AzureB2CReportsAWrongPasswordAsAnInvalidLogin()
    {
        using var signIn = new AzureB2CSignIn("pool@example.com", "Secret1!", tls.Certificate);
        using var b2c = new SOLNOTECAzureB2C(signIn.Host, "tenant.onmicrosoft.com", "B2C_1_signin", "client", "app://auth", "openid");
        bool invalid = false;
        b2c.onInvalidLogin = () => invalid = true;
        b2c.Link("pool@example.com", "wrong");
        // A rejected password gives an empty string from access and fires onInvalidLogin.
        Assert.Equal("", b2c.access());
        Assert.True(invalid);
    }

    [Fact]
    public void Auth0RunsItsFlowUntilTheHiddenStringsStopIt()
    {
        using var signIn = new Auth0SignIn("pool@example.com", "Secret1!", tls.Certificate);
        using var auth0 = new SOLNOTECAuth0(signIn.Address, "client", "app://auth", "https://api", "openid offline_access") { useDPoP = true };
        var errors = new List<string>();
        auth0.onError = errors.Add;
        // The third argument joins "refresh|" with a new private key from CPLLCP256.create(), and
        // useDPoP is on. The test expects the flow to end with an empty result and exactly one
        // reported error.
        auth0.Link("pool@example.com", "Secret1!", "refresh|" + CPLLCP256.create().privateKey);
        Assert.Equal("", auth0.access());
        Assert.Single(errors); // the sign-in page is not where its hidden path says
    }

    private static int ClosedPort()
    {
        // Binding to port 0 lets the system choose a free port. Stopping the listener frees it
        // again, so a connection made right after is refused unless another process takes the port
        // in between.
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        var port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return port;
    }
}
