/*
 * Gathers system diagnostics: two string-keyed dictionaries, one of component temperatures and one
 * of cooling-fan statuses, plus CPU and RAM usage percentages and uptime in minutes. Each member
 * has a has-flag starting true, and every value starts empty or zero. A new instance therefore
 * reports five diagnostics as present, all with empty or zero data.
 */
using System.Collections.Generic;
using SOLNOTEC.Utilities;

namespace SOLNOTEC.BaseClass.EntityModel
{
    [SOLNOTECApi("systemDiagnostics")]
    public class SOLNOTECSystemDiagnostics
    {
        bool _hasComponentTemperatures = true;
        public bool hasComponentTemperatures { get { return this._hasComponentTemperatures; } set { this._hasComponentTemperatures = value; } }

        /// <summary>
        /// Created empty and returned by reference. The key is a free string, and nothing here ties
        /// it to the entry's Label, so the two can differ.
        /// </summary>
        Dictionary<string, SOLNOTECSystemDiagnosticsComponentTemperature> _componentTemperatures = new Dictionary<string, SOLNOTECSystemDiagnosticsComponentTemperature>();
        public Dictionary<string, SOLNOTECSystemDiagnosticsComponentTemperature> componentTemperatures { get { return this._componentTemperatures; } set { this._componentTemperatures = value; } }

        bool _hasCoolingFans = true;
        public bool hasCoolingFans { get { return this._hasCoolingFans; } set { this._hasCoolingFans = value; } }

        Dictionary<string, SOLNOTECSystemDiagnosticsCoolingFanStatus> _coolingFans = new Dictionary<string, SOLNOTECSystemDiagnosticsCoolingFanStatus>();
        public Dictionary<string, SOLNOTECSystemDiagnosticsCoolingFanStatus> coolingFans { get { return this._coolingFans; } set { this._coolingFans = value; } }

        bool _hasCpuUsagePercent = true;
        public bool hasCpuUsagePercent { get { return this._hasCpuUsagePercent; } set { this._hasCpuUsagePercent = value; } }

        /// <summary>
        /// A plain long with no bounds check, so a writer can store values outside 0 to 100. The
        /// same holds for ramUsagePercent.
        /// </summary>
        long _cpuUsagePercent;
        public long cpuUsagePercent { get { return this._cpuUsagePercent; } set { this._cpuUsagePercent = value; } }

        bool _hasRamUsagePercent = true;
        public bool hasRamUsagePercent { get { return this._hasRamUsagePercent; } set { this._hasRamUsagePercent = value; } }

        long _ramUsagePercent;
        public long ramUsagePercent { get { return this._ramUsagePercent; } set { this._ramUsagePercent = value; } }

        bool _hasUptimeMinutes = true;
        public bool hasUptimeMinutes { get { return this._hasUptimeMinutes; } set { this._hasUptimeMinutes = value; } }

        /// <summary>
        /// Counted in whole minutes as a long; for example, one day of uptime is 1440.
        /// </summary>
        long _uptimeMinutes;
        public long uptimeMinutes { get { return this._uptimeMinutes; } set { this._uptimeMinutes = value; } }
    }
}
