/*
 * Runs CPLLCiAqualink against an iAqualinkService started on a free port, with the client polling
 * every second. Each test builds a client through client, starts it with Configuration.start and
 * waits on its flags or callbacks. The service's Controller is where the test sets the data before
 * the client reads it, and where it checks afterwards that commands arrived. waitFor polls every
 * 50 ms for at most 200 tries, about ten seconds.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using SOLNOTEC.BaseClass.EntityModel;
using SOLNOTEC.Devices;
using Stubs.iAqualink;
using Xunit;

// The iAqualink client (CPLLCiAqualink) against the service stand-in, started on a free 127.0.0.1 port.
public class iAqualinkClientTests
{
    /// <summary>
    /// This is the key the service accepts. WrongKeyFiresInvalidLogin passes a different one.
    /// </summary>
    const string key = "test-key";

    static CPLLCiAqualink client(iAqualinkService service, string apikey, out SOLNOTECPoolControllerDevice device)
    {
        device = new SOLNOTECPoolControllerDevice();
        var client = new CPLLCiAqualink(device) { pollingSeconds = 1 };
        client.Configuration.setServer(service.Url);
        client.Configuration.setApikey(apikey);
        client.Configuration.setDeviceId(string.Empty);
        return client;
    }

    static void waitFor(Func<bool> done)
    {
        // After at most 200 tries of 50 ms, done is checked once more so that a timeout fails the
        // test.
        for (int i = 0; i < 200 && !done(); i++) Thread.Sleep(50);
        Assert.True(done());
    }

    static SOLNOTECPoolPart part(SOLNOTECPoolControllerDevice device, string id)
    {
        var controller = device.Capabilities.poolController;
        // Parts hang both under each pool and directly on the controller. Single throws if the id
        // is missing or appears twice.
        return controller.pools.SelectMany(j => j.Capabilities.pool.parts).Concat(controller.parts).Single(j => j.ID == id).Capabilities.poolPart;
    }

    [Fact]
    public async Task LoadsPoolsPartsAndValuesFromTheService()
    {
        // Port 0 lets the service take a free port, and await using stops it when the test ends.
        await using var service = await iAqualinkService.StartAsync(0, key);
        // The temperature is set before the client starts, so the first read already shows 79.
        service.Controller.PoolTemp = 79;
        using var aqualink = client(service, key, out var device);
        aqualink.Configuration.start();
        waitFor(() => aqualink.isLoaded && aqualink.isOnline);

        Assert.Equal(new[] { SOLNOTECPoolType.Pool, SOLNOTECPoolType.Spa }, device.Capabilities.poolController.pools.Select(j => j.Capabilities.pool.type));
        var water = part(device, "pool_water");
        Assert.Equal(79, water.value("waterTemperature").number);
        Assert.Equal("°F", water.value("waterTemperature").units);
        Assert.Equal(82, water.value("desiredWaterTemperature").number);
        Assert.True(part(device, "pool_pump").value("value").isOn);
        Assert.Equal(72, part(device, "air_temp").value("value").number);
        Assert.Equal("Pool Light", device.Capabilities.poolController.parts.Single(j => j.ID == "aux_3").Name);
    }

    [Fact]
    public async Task CommandsReachTheServiceAndComeBackOnTheNextRead()
    {
        await using var service = await iAqualinkService.StartAsync(0, key);
        using var aqualink = client(service, key, out var device);
        aqualink.Configuration.start();
        waitFor(() => aqualink.isLoaded);

        part(device, "pool_pump").value("value").onSetOn(true);      // already on: a toggle must not be sent
        var heater = part(device, "pool_heater").value("value");
        var setPoint = part(device, "spa_water").value("desiredWaterTemperature");
        var effect = part(device, "aux_3").value("effect");
        heater.onSetOn(true);
        setPoint.onSetNumber(98);
        effect.onSetText("Green");
        // The wait covers the later poll that brings all three new values back from the service.
        waitFor(() => heater.isOn && setPoint.number == 98 && effect.text == "Green");

        Assert.True(service.Controller.PoolPump);
        Assert.True(service.Controller.PoolHeater);
        Assert.Equal(98, service.Controller.SpaSetPoint);
        // Only the spa set point changed, so the pool's set point stays at 82.
        Assert.Equal(82, service.Controller.PoolSetPoint);
        // aux_3 is Aux[2] in the zero-based array, and the effect "Green" is stored there as light
        // value 3.
        Assert.Equal(3, service.Controller.Aux[2].Light);
        // With the heater on, the pool's controller status reads "requesting heat".
        Assert.Equal("requesting heat", part(device, "pool_water").value("poolControllerStatus").text);
    }

    [Fact]
    public async Task WrongKeyFiresInvalidLogin()
    {
        await using var service = await iAqualinkService.StartAsync(0, key);
        using var invalid = new ManualResetEventSlim();
        using var aqualink = client(service, "wrong", out _);
        aqualink.onInvalidLogin = invalid.Set;
        aqualink.Configuration.start();

        // The wait is bounded at ten seconds. The client is expected to be neither online nor
        // loaded after the rejection.
        Assert.True(invalid.Wait(10000));
        Assert.False(aqualink.isOnline);
        Assert.False(aqualink.isLoaded);
    }

    [Fact]
    public async Task StoppedServiceTurnsOfflineAndFiresUpdate()
    {
        await using var service = await iAqualinkService.StartAsync(0, key);
        using var offline = new ManualResetEventSlim();
        using var aqualink = client(service, key, out _);
        aqualink.Configuration.start();
        waitFor(() => aqualink.isLoaded && aqualink.isOnline);
        // The handler is attached only after the client is loaded and online, so updates sent
        // during start-up cannot set the event early.
        aqualink.onUpdate = _ => { if (!aqualink.isOnline) offline.Set(); };

        // After the service stops, the next poll fails, the client goes offline, and onUpdate
        // reports it.
        await service.StopAsync();
        Assert.True(offline.Wait(10000));
    }
}
