/*
 * Describes a media stream as two keyed collections, decoders and encoders, plus plain records for
 * their settings and for audio and video parameters. SOLNOTECMediaStream holds the collections
 * with a has-flag for each, and has-flags with public handler delegates for seven commands; it
 * neither reads the flags nor invokes the handlers. The nested record types only store values, and
 * an encoder holds references to its audio and video data objects, not copies of them. Callers
 * fill the dictionaries and assign the handlers, and dispatching a command means invoking the
 * matching on-delegate.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace SOLNOTEC.BaseClass.EntityModel {
	[SOLNOTECApi("mediaStream")]
	public partial class SOLNOTECMediaStream {
		private bool hasdecoders = true;
		/// <summary>
		/// Keyed by string and starts empty. The getter hands out the live dictionary, so adding
		/// through decoders changes this object. Dictionary.Add throws when the key is already
		/// present, while the indexer overwrites that entry.
		/// </summary>
		private Dictionary<string, SOLNOTECMediaStreamDecoder> _decoders = new Dictionary<string, SOLNOTECMediaStreamDecoder>();
		private bool hasencoders = true;
		private Dictionary<string, SOLNOTECMediaStreamEncoder> _encoders = new Dictionary<string, SOLNOTECMediaStreamEncoder>();
		/// <summary>
		/// Command has-flags start true and do not depend on whether the matching handler is
		/// assigned. A fresh instance can therefore have a true flag while onSetDecodingLocation is
		/// still null.
		/// </summary>
		private bool hassetDecodingLocation = true;
		private bool hassetEncoderName = true;
		private bool hassetEncodingLocation = true;
		private bool hasstartDecoding = true;
		private bool hasstartEncoding = true;
		private bool hasstopDecoding = true;
		private bool hasstopEncoding = true;
		///<summary>Function pointer that handles setDecodingLocation.</summary>
		public Action<string,string> onSetDecodingLocation;
		///<summary>Function pointer that handles setEncoderName.</summary>
		public Action<string,string> onSetEncoderName;
		///<summary>Function pointer that handles setEncodingLocation.</summary>
		public Action<string,string> onSetEncodingLocation;
		///<summary>Function pointer that handles startDecoding.</summary>
		public Action<string,bool,bool> onStartDecoding;
		///<summary>Function pointer that handles startEncoding.</summary>
		public Action<string,bool,bool> onStartEncoding;
		///<summary>Function pointer that handles stopDecoding.</summary>
		public Action<string,bool,bool> onStopDecoding;
		///<summary>Function pointer that handles stopEncoding.</summary>
		public Action<string,bool,bool> onStopEncoding;
		/// <summary>
		/// Leaves all seven handler delegates null. A caller invoking one, such as onStartDecoding
		/// with its string and two bool arguments, must assign it first, or the call throws
		/// NullReferenceException.
		/// </summary>
		public SOLNOTECMediaStream() {
			}
		public bool hasDecoders {
			get{ return this.hasdecoders;}
			set{ this.hasdecoders = value;}
		}
		public Dictionary<string, SOLNOTECMediaStreamDecoder> decoders {
			get{ return this._decoders;}
			set{ this._decoders = value;}
		}
		public bool hasEncoders {
			get{ return this.hasencoders;}
			set{ this.hasencoders = value;}
		}
		public Dictionary<string, SOLNOTECMediaStreamEncoder> encoders {
			get{ return this._encoders;}
			set{ this._encoders = value;}
		}
		public bool hasSetDecodingLocation {
			get{ return this.hassetDecodingLocation;}
			set{ this.hassetDecodingLocation = value;}
		}
		public bool hasSetEncoderName {
			get{ return this.hassetEncoderName;}
			set{ this.hassetEncoderName = value;}
		}
		public bool hasSetEncodingLocation {
			get{ return this.hassetEncodingLocation;}
			set{ this.hassetEncodingLocation = value;}
		}
		public bool hasStartDecoding {
			get{ return this.hasstartDecoding;}
			set{ this.hasstartDecoding = value;}
		}
		public bool hasStartEncoding {
			get{ return this.hasstartEncoding;}
			set{ this.hasstartEncoding = value;}
		}
		public bool hasStopDecoding {
			get{ return this.hasstopDecoding;}
			set{ this.hasstopDecoding = value;}
		}
		public bool hasStopEncoding {
			get{ return this.hasstopEncoding;}
			set{ this.hasstopEncoding = value;}
		}
	}
	[SOLNOTECApi("mediaStream:AudioData")]
	public class SOLNOTECMediaStreamAudioData {
		/// <summary>
		/// Both start at 0, so a zero SampleRate or BitDepth on a read can mean either unset or
		/// reported as zero. The type does not tell the two apart.
		/// </summary>
		private long sampleRate;
		private long bitDepth;
		public SOLNOTECMediaStreamAudioData() {
			}
		public long SampleRate {
			get{ return this.sampleRate;}
			set{ this.sampleRate = value;}
		}
		public long BitDepth {
			get{ return this.bitDepth;}
			set{ this.bitDepth = value;}
		}
	}
	[SOLNOTECApi("mediaStream:Decoder")]
	public class SOLNOTECMediaStreamDecoder {
		private bool isDecodingAudio;
		private bool isDecodingVideo;
		/// <summary>
		/// Starts as an empty list, so until entries are added the decoder lists no supported
		/// encodings. The getter returns this same list for in-place edits.
		/// </summary>
		private List<SOLNOTECMediaStreamEncoding> supportedEncodings = new List<SOLNOTECMediaStreamEncoding>();
		private string location = String.Empty;
		public SOLNOTECMediaStreamDecoder() {
			}
		public bool IsDecodingAudio {
			get{ return this.isDecodingAudio;}
			set{ this.isDecodingAudio = value;}
		}
		public bool IsDecodingVideo {
			get{ return this.isDecodingVideo;}
			set{ this.isDecodingVideo = value;}
		}
		public List<SOLNOTECMediaStreamEncoding> SupportedEncodings {
			get{ return this.supportedEncodings;}
			set{ this.supportedEncodings = value;}
		}
		public string Location {
			get{ return this.location;}
			set{ this.location = value;}
		}
	}
	[SOLNOTECApi("mediaStream:Encoder")]
	public class SOLNOTECMediaStreamEncoder {
		private bool isEncodingAudio;
		private bool isEncodingVideo;
		private string name = String.Empty;
		private string location = String.Empty;
		/// <summary>
		/// Bitrate is stored whether or not SupportsBitrate is true, because the setter does not
		/// consult that flag. Reads should check SupportsBitrate before relying on Bitrate.
		/// </summary>
		private double bitrate;
		private bool supportsBitrate;
		private SOLNOTECMediaStreamEncoding audioEncoding;
		private SOLNOTECMediaStreamEncoding videoEncoding;
		/// <summary>
		/// VideoData and AudioData have no initializer and start null, unlike the string fields.
		/// Reading their members on a fresh encoder throws NullReferenceException until they are
		/// assigned.
		/// </summary>
		private SOLNOTECMediaStreamVideoData videoData;
		private SOLNOTECMediaStreamAudioData audioData;
		public SOLNOTECMediaStreamEncoder() {
			}
		public bool IsEncodingAudio {
			get{ return this.isEncodingAudio;}
			set{ this.isEncodingAudio = value;}
		}
		public bool IsEncodingVideo {
			get{ return this.isEncodingVideo;}
			set{ this.isEncodingVideo = value;}
		}
		public string Name {
			get{ return this.name;}
			set{ this.name = value;}
		}
		public string Location {
			get{ return this.location;}
			set{ this.location = value;}
		}
		public double Bitrate {
			get{ return this.bitrate;}
			set{ this.bitrate = value;}
		}
		public bool SupportsBitrate {
			get{ return this.supportsBitrate;}
			set{ this.supportsBitrate = value;}
		}
		public SOLNOTECMediaStreamEncoding AudioEncoding {
			get{ return this.audioEncoding;}
			set{ this.audioEncoding = value;}
		}
		public SOLNOTECMediaStreamEncoding VideoEncoding {
			get{ return this.videoEncoding;}
			set{ this.videoEncoding = value;}
		}
		public SOLNOTECMediaStreamVideoData VideoData {
			get{ return this.videoData;}
			set{ this.videoData = value;}
		}
		public SOLNOTECMediaStreamAudioData AudioData {
			get{ return this.audioData;}
			set{ this.audioData = value;}
		}
	}
	[SOLNOTECApi("mediaStream:VideoData")]
	public class SOLNOTECMediaStreamVideoData {
		/// <summary>
		/// The resolutions and the frame rate are doubles that start at 0.0. No range is enforced,
		/// so zero or negative values pass through the setters unchanged.
		/// </summary>
		private double horizontalResolution;
		private double verticalResolution;
		private double frameRate;
		private string displayMethod = String.Empty;
		public SOLNOTECMediaStreamVideoData() {
			}
		public double HorizontalResolution {
			get{ return this.horizontalResolution;}
			set{ this.horizontalResolution = value;}
		}
		public double VerticalResolution {
			get{ return this.verticalResolution;}
			set{ this.verticalResolution = value;}
		}
		public double FrameRate {
			get{ return this.frameRate;}
			set{ this.frameRate = value;}
		}
		public string DisplayMethod {
			get{ return this.displayMethod;}
			set{ this.displayMethod = value;}
		}
	}
}
