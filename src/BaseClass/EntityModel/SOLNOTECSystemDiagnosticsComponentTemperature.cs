/*
 * One entry in the componentTemperatures map, holding a label, a temperature as a double, and its
 * SOLNOTECTemperatureScaleUnits unit. It has no has-flags, and Units starts as that type's default
 * value.
 */
using SOLNOTEC.Utilities;

namespace SOLNOTEC.BaseClass.EntityModel
{
    [SOLNOTECApi("systemDiagnostics:ComponentTemperature")]
    public class SOLNOTECSystemDiagnosticsComponentTemperature
    {
        string _Label = string.Empty;
        public string Label { get { return this._Label; } set { this._Label = value; } }

        double _Temperature;
        public double Temperature { get { return this._Temperature; } set { this._Temperature = value; } }

        SOLNOTECTemperatureScaleUnits _Units;
        public SOLNOTECTemperatureScaleUnits Units { get { return this._Units; } set { this._Units = value; } }
    }
}
