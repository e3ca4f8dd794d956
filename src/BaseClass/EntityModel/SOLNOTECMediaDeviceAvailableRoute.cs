/*
 * Lists the audio and video sources a route can take, each as a string list that starts empty, and
 * a PermanentlyActive flag that starts false.
 */
using System.Collections.Generic;
using Crestron.SimplSharp;
using SOLNOTEC.BaseClass.Http;
using SOLNOTEC.BaseClass.Http.Utility;
using SOLNOTEC.BaseClass.OpenAPI;

namespace SOLNOTEC.BaseClass.EntityModel
{
    [SOLNOTECApi("mediaDevice:AvailableRoute")]
    public class SOLNOTECMediaDeviceAvailableRoute
    {
        /// <summary>
        /// Unlike the has-flags in the entity classes, this flag defaults to false.
        /// </summary>
        private bool _permanentlyActive = false;
        private List<string> _audioSources = new List<string> { };
        private List<string> _videoSources = new List<string> { };

        public List<string> AudioSources { get { return _audioSources; } set { _audioSources = value; } }
        public List<string> VideoSources { get { return _videoSources; } set { _videoSources = value; } }
        public bool PermanentlyActive { get { return _permanentlyActive; } set { _permanentlyActive = value; } }

    }
}
