namespace SOLNOTEC.SDK.Device
{
    public partial class CPLLCSDKDeviceWeather
    {
        // The tile's feedback while enabled: the temperature, or the conditions without one.
        private string uiIconFeedback()
        {
            return getDevice().hasTemperature ? formatTemperature(getDevice().temperature) : (getDevice().conditions ?? string.Empty);
        }
    }
}
