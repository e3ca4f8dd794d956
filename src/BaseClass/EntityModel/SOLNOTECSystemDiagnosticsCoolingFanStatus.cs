/*
 * One entry in the coolingFans map, giving a label and the fan speed as both a percentage and RPM.
 * The two speeds are stored separately, and nothing here derives one from the other.
 */
using SOLNOTEC.Utilities;

namespace SOLNOTEC.BaseClass.EntityModel
{
    [SOLNOTECApi("systemDiagnostics:CoolingFanStatus")]
    public class SOLNOTECSystemDiagnosticsCoolingFanStatus
    {
        string _Label = string.Empty;
        public string Label { get { return this._Label; } set { this._Label = value; } }

        long _SpeedPercent;
        public long SpeedPercent { get { return this._SpeedPercent; } set { this._SpeedPercent = value; } }

        long _SpeedRpm;
        public long SpeedRpm { get { return this._SpeedRpm; } set { this._SpeedRpm = value; } }
    }
}
