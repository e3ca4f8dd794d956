/*
 * Pairs an audio identifier and a video identifier as strings. Both start empty, and their setters
 * accept any string, including null.
 */
using Crestron.SimplSharp;
using SOLNOTEC.BaseClass.Http;
using SOLNOTEC.BaseClass.Http.Utility;
using SOLNOTEC.BaseClass.OpenAPI;

namespace SOLNOTEC.BaseClass.EntityModel
{
    [SOLNOTECApi("mediaDevice:ActiveRoute")]
    public class SOLNOTECMediaDeviceActiveRoute
    {
        private string _audio = string.Empty;
        private string _video = string.Empty;

        public string Audio { get { return _audio; } set { _audio = value; } }
        public string Video { get { return _video; } set { _video = value; } }

    }
}
