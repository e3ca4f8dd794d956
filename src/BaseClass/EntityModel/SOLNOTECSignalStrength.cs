/*
 * Reports signal strength three ways, dBm, percentage and a strength string, each behind a
 * has-flag, plus a strengthValues list with no flag. Numbers start at 0, the string starts empty
 * and the list starts empty, so none is null on a new instance.
 */
using System.Collections.Generic;
using SOLNOTEC.Utilities;

namespace SOLNOTEC.BaseClass.EntityModel
{
    [SOLNOTECApi("signalStrength")]
    public class SOLNOTECSignalStrength
    {
        bool _hasDBm = true;
        public bool hasDBm { get { return this._hasDBm; } set { this._hasDBm = value; } }

        long _dBm;
        public long dBm { get { return this._dBm; } set { this._dBm = value; } }

        bool _hasPercentage = true;
        public bool hasPercentage { get { return this._hasPercentage; } set { this._hasPercentage = value; } }

        long _percentage;
        public long percentage { get { return this._percentage; } set { this._percentage = value; } }

        bool _hasStrength = true;
        public bool hasStrength { get { return this._hasStrength; } set { this._hasStrength = value; } }

        string _strength = string.Empty;
        public string strength { get { return this._strength; } set { this._strength = value; } }

        /// <summary>
        /// The getter returns the list itself, so callers that add to it change this object. The
        /// setter can replace the list with null.
        /// </summary>
        List<string> _strengthValues = new List<string>();
        public List<string> strengthValues { get { return this._strengthValues; } set { this._strengthValues = value; } }
    }
}
