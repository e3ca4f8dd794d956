/*
 * Models a network port's state as value fields, each paired with a has-flag that starts true.
 * Enable and disable commands are plain public fields too: a has-flag and a handler delegate for
 * each. The class neither invokes onEnable or onDisable nor changes isEnabled, so a handler has to
 * update isEnabled itself for reads to show the change.
 */
using System;

namespace SOLNOTEC.BaseClass.EntityModel {
	[SOLNOTECApi("networkPort")]
	public partial class SOLNOTECNetworkPort {
		private bool hasisEnabled = true;
		private bool _isEnabled;
		private bool hasisLinkUp = true;
		private bool _isLinkUp;
		private bool hasnumber = true;
		/// <summary>
		/// A long that starts at 0, with no numbering base or range enforced. A 0 on a fresh port
		/// is just this default.
		/// </summary>
		private long _number;
		private bool hasphysicalStatus = true;
		private SOLNOTECNetworkPortEthernetPhysicalProperties _physicalStatus;
		private bool hasdisable = true;
		private bool hasenable = true;
		///<summary>Function pointer that handles disable.</summary>
		public Action onDisable;
		///<summary>Function pointer that handles enable.</summary>
		public Action onEnable;
		public SOLNOTECNetworkPort() {
			}
		public bool hasIsEnabled {
			get{ return this.hasisEnabled;}
			set{ this.hasisEnabled = value;}
		}
		public bool isEnabled {
			get{ return this._isEnabled;}
			set{ this._isEnabled = value;}
		}
		public bool hasIsLinkUp {
			get{ return this.hasisLinkUp;}
			set{ this.hasisLinkUp = value;}
		}
		public bool isLinkUp {
			get{ return this._isLinkUp;}
			set{ this._isLinkUp = value;}
		}
		public bool hasNumber {
			get{ return this.hasnumber;}
			set{ this.hasnumber = value;}
		}
		public long number {
			get{ return this._number;}
			set{ this._number = value;}
		}
		public bool hasPhysicalStatus {
			get{ return this.hasphysicalStatus;}
			set{ this.hasphysicalStatus = value;}
		}
		public SOLNOTECNetworkPortEthernetPhysicalProperties physicalStatus {
			get{ return this._physicalStatus;}
			set{ this._physicalStatus = value;}
		}
		public bool hasDisable {
			get{ return this.hasdisable;}
			set{ this.hasdisable = value;}
		}
		public bool hasEnable {
			get{ return this.hasenable;}
			set{ this.hasenable = value;}
		}
	}
}
