/*
 * Records a suitability value and a has-flag for each of four devices: microphone, speaker, video
 * camera and video display. It has no callbacks, so it only carries state. Each flag starts true,
 * and each suitability starts at its type's default.
 */
using Crestron.SimplSharp;
using SOLNOTEC.BaseClass.Http;
using SOLNOTEC.BaseClass.Http.Utility;
using SOLNOTEC.BaseClass.OpenAPI;

namespace SOLNOTEC.BaseClass.EntityModel
{
    [SOLNOTECApi("mediaContentContext")]
    public class SOLNOTECMediaContentContext
    {
        private bool _hasMicrophone = true;
        /// <summary>
        /// The four suitability fields change only through their properties. With no initializer,
        /// each begins as the default for SOLNOTECMediaContentContextSuitability, which would be
        /// null for a reference type.
        /// </summary>
        private SOLNOTECMediaContentContextSuitability _microphone;
        private bool _hasSpeaker = true;
        private SOLNOTECMediaContentContextSuitability _speaker;
        private bool _hasVideoCamera = true;
        private SOLNOTECMediaContentContextSuitability _videoCamera;
        private bool _hasVideoDisplay = true;
        private SOLNOTECMediaContentContextSuitability _videoDisplay;

        public bool hasMicrophone { get { return _hasMicrophone; } set { _hasMicrophone = value; } }
        public SOLNOTECMediaContentContextSuitability microphone { get { return _microphone; } set { _microphone = value; } }
        public bool hasSpeaker { get { return _hasSpeaker; } set { _hasSpeaker = value; } }
        public SOLNOTECMediaContentContextSuitability speaker { get { return _speaker; } set { _speaker = value; } }
        public bool hasVideoCamera { get { return _hasVideoCamera; } set { _hasVideoCamera = value; } }
        public SOLNOTECMediaContentContextSuitability videoCamera { get { return _videoCamera; } set { _videoCamera = value; } }
        public bool hasVideoDisplay { get { return _hasVideoDisplay; } set { _hasVideoDisplay = value; } }
        public SOLNOTECMediaContentContextSuitability videoDisplay { get { return _videoDisplay; } set { _videoDisplay = value; } }

    }
}
