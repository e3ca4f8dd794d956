/*
 * Describes one camera video stream as a plain record of identity, address and format fields; a
 * camera holds these in its streams list. Every field starts with a default value, so none is null
 * until something assigns null. The only derived values are hasAudio, computed from the audio
 * encoding on every read, and the text built by ToString.
 */
using System;
using Crestron.SimplSharp;


namespace SOLNOTEC.BaseClass
{
    public class SOLNOTECCameraStream
    {

        #region Variables

        #region Private

        /// <summary>
        /// Identity and protocol start as fixed placeholder text rather than empty, so a stream
        /// whose driver never sets them still prints readable values.
        /// </summary>
        private string _id = "Default_Id";
        private string _name = "Default_Name";
        private string _url = string.Empty;
        private string _protocol = "http";
        private string _videoEncoding = "YCbCr - 8-bit 4:2:2 Component series";
        /// <summary>
        /// Empty by default, which keeps hasAudio false until an audio encoding is assigned.
        /// </summary>
        private string _audioEncoding = string.Empty;
        /// <summary>
        /// Width, height, frame rate and bitrate are all 0 until a driver sets them.
        /// </summary>
        private double _width;
        private double _height;
        private double _frameRate;
        private double _bitrate;
        /// <summary>
        /// Streams start active. isActive is a plain flag, and nothing in this type changes it.
        /// </summary>
        private bool _isActive = true;

        #endregion

        #region Accessors

        /// <summary>
        /// The ID of the Stream
        /// </summary>
        public string id
        {
            get { return _id; }
            set { _id = value; }
        }

        /// <summary>
        /// The Name of the Stream
        /// </summary>
        public string name
        {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>
        /// The URL of the Stream
        /// </summary>
        public string url
        {
            get { return _url; }
            set { _url = value; }
        }

        /// <summary>
        /// The Protocol of the Stream
        /// </summary>
        public string protocol
        {
            get { return _protocol; }
            set { _protocol = value; }
        }

        /// <summary>
        /// The Video Encoding of the Stream
        /// </summary>
        public string videoEncoding
        {
            get { return _videoEncoding; }
            set { _videoEncoding = value; }
        }

        /// <summary>
        /// The Audio Encoding of the Stream
        /// </summary>
        public string audioEncoding
        {
            get { return _audioEncoding; }
            set { _audioEncoding = value; }
        }

        /// <summary>
        /// The Video Width of the Stream
        /// </summary>
        public double width
        {
            get { return _width; }
            set { _width = value; }
        }

        /// <summary>
        /// The Video Height of the Stream
        /// </summary>
        public double height
        {
            get { return _height; }
            set { _height = value; }
        }

        /// <summary>
        /// The Video FrameRate of the Stream
        /// </summary>
        public double frameRate
        {
            get { return _frameRate; }
            set { _frameRate = value; }
        }

        /// <summary>
        /// The Video Bitrate of the Stream
        /// </summary>
        public double bitrate
        {
            get { return _bitrate; }
            set { _bitrate = value; }
        }

        /// <summary>
        /// Whether the Stream is Active
        /// </summary>
        public bool isActive
        {
            get { return _isActive; }
            set { _isActive = value; }
        }

        #endregion

        #region ReadOnly

        /// <summary>
        /// Whether the Stream has embedded Audio Stream
        /// </summary>
        public bool hasAudio
        {
            // Recomputed on every read. An audioEncoding of null or "" gives false, and any other
            // text, such as "aac", gives true. A blank " " also counts as audio, because only null
            // and empty are checked.
            get { return !string.IsNullOrEmpty(this.audioEncoding); }
        }

        #endregion

        #endregion

        #region Functions

        public override String ToString()
        {
            // Lists nine fields in a fixed order, leaving out bitrate and isActive. A default
            // stream prints ID:Default_Id, Name:Default_Name, an empty URL, Width:0 and Height:0.
            return string.Format("Camera Stream. ID:{0} - Name:{1} - URL:{2} - Protocol:{3} - VideoEnc:{4} - AudioEnc:{5} - Width:{6} - Height:{7} - FPS:{8}", this.id, this.name, this.url, this.protocol, this.videoEncoding, this.audioEncoding, this.width, this.height, this.frameRate);
        }

        #endregion

    }

}
