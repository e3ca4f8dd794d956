using System;

namespace SOLNOTEC.BaseClass
{
    //--------------------------------------------------------

    /// <summary>
    ///  A weather alert issued for the station's area, active until its end.
    /// </summary>
    public class SOLNOTECWeatherAlert
    {
        public string id { get; set; } = string.Empty;
        public string eventName { get; set; } = string.Empty;
        public string severity { get; set; } = string.Empty;
        public DateTime end { get; set; } = DateTime.MinValue;
    }
}
