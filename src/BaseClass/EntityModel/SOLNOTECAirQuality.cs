namespace SOLNOTEC.BaseClass.EntityModel
{
    using System.Collections.Generic;

    /// <summary>
    ///  The air quality a sensor reports: each reading with its has flag, and the warnings it
    ///  supports and those now active.
    /// </summary>
    public class SOLNOTECAirQuality
    {
        public bool isPresent { get; set; }
        public bool hasIndex { get; set; }
        public long index { get; set; }
        public bool hasVoc { get; set; }
        public long voc { get; set; }
        public bool hasCarbonDioxide { get; set; }
        public long carbonDioxide { get; set; }
        public bool hasCarbonMonoxide { get; set; }
        public long carbonMonoxide { get; set; }
        public bool hasRadon { get; set; }
        public long radon { get; set; }
        public bool hasPm10 { get; set; }
        public long pm10 { get; set; }
        public bool hasPm2p5 { get; set; }
        public long pm2p5 { get; set; }
        public List<string> supportedWarnings { get; set; } = new List<string>();
        public List<string> activeWarnings { get; set; } = new List<string>();
    }
}
