using SOLNOTEC.BaseClass;
using Xunit;

public class DeviceDataTests
{
    [Fact]
    public void GeneratorShowsItsStateInToString()
    {
        var g = new SOLNOTECGeneratorDevice { status = SOLNOTECGeneratorStatus.exercising, hasBattery = true, batteryVolts = 12.6 };
        Assert.True(g.isRunning);
        Assert.Contains("Battery:12.6V", g.ToString());
    }
}
