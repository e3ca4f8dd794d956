/*
 * Checks the ToString texts and derived flags of plain device data objects, with no page or host
 * involved.
 */
using SOLNOTEC.BaseClass;
using Xunit;

public class DeviceDataTests
{
    [Fact]
    public void GeneratorShowsItsStateInToString()
    {
        var g = new SOLNOTECGeneratorDevice { status = SOLNOTECGeneratorStatus.exercising, hasBattery = true, batteryVolts = 12.6 };
        // Exercising counts as running.
        Assert.True(g.isRunning);
        Assert.Contains("Battery:12.6V", g.ToString());
    }

    [Fact]
    public void CameraStreamForecastAndSensorShowTheirValues()
    {
        var stream = new SOLNOTECCameraStream { id = "s1", url = "rtsp://127.0.0.1/1", audioEncoding = "aac", width = 640, height = 480 };
        Assert.True(stream.hasAudio);
        // Unset fields show their defaults: Default_Name, protocol http, the video encoding text
        // and FPS 0.
        Assert.Equal("Camera Stream. ID:s1 - Name:Default_Name - URL:rtsp://127.0.0.1/1 - Protocol:http - VideoEnc:YCbCr - 8-bit 4:2:2 Component series - AudioEnc:aac - Width:640 - Height:480 - FPS:0", stream.ToString());
        var forecast = new SOLNOTECWeatherForecast { conditions = "Sunny", high = 30, low = 20, precipChance = 40 };
        Assert.EndsWith(": Sunny, 30/20, 40%)", forecast.ToString());
        var sensor = new SOLNOTECWeatherSensor { id = "t1", name = "Pool", kind = SOLNOTECWeatherSensorKind.soilMoisture, isPresent = true, temperature = 21, value = 7 };
        // Humidity that was never set shows as -1.
        Assert.Equal("WeatherSensor(id=>t1 name=>Pool kind=>soilMoisture, temperature=>21, humidity=>-1, value=>7, isWet=>False)", sensor.ToString());
    }

    [Fact]
    public void WeatherShowsRainInMillimetresAndApplianceItsTimer()
    {
        var weather = new SOLNOTECWeatherDevice { hasRain = true, isRaining = true, rainToday = 2.5 };
        Assert.Contains("Rain=True/2.5mm", weather.ToString());
        var appliance = new SOLNOTECApplianceDevice { hasTimer = true, secondsRemaining = 90 };
        // With hasTimer set, the 90 remaining seconds appear, and the door shows n/a.
        Assert.Contains(" Seconds: 90 txt Door: n/a", appliance.ToString());
    }
}
