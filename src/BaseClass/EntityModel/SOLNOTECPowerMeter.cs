namespace SOLNOTEC.BaseClass.EntityModel
{
    using System;

    /// <summary>
    ///  The power metering of a device: what it reports, and whether its energy count can be reset.
    /// </summary>
    public class SOLNOTECPowerMeter
    {
        public bool isPresent { get; set; }
        public bool canResetEnergy { get; set; }
        public bool hasVoltage { get; set; }
        public double voltage { get; set; }
        public bool hasAmperage { get; set; }
        public double amperage { get; set; }
        public bool hasPower { get; set; }
        public double power { get; set; }
        public bool hasEnergy { get; set; }
        public double energy { get; set; }
        public bool hasFrequency { get; set; }
        public double frequency { get; set; }
        public Action onResetEnergy { get; set; }
    }
}
