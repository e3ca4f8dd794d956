/*
 * Describes a move to a Target level over a Duration, with an optional Start level that stays null
 * unless set.
 */
using System;
using Newtonsoft.Json;
using SOLNOTEC.BaseClass.OpenAPI;

namespace SOLNOTEC.BaseClass.EntityModel
{
    [SOLNOTECApi("crestron:LevelTransition")]
    public class SOLNOTECLevelTransition
    {
        private double _target;
        private long _duration;
        private Nullable<double> _start;

        public double Target { get { return _target; } set { _target = value; } }
        public long Duration { get { return _duration; } set { _duration = value; } }
        public Nullable<double> Start { get { return _start; } set { _start = value; } }
    }
}
