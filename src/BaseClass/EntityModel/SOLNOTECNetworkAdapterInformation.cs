/*
 * Holds network adapters as a string-keyed dictionary of plain records, each with a label, an
 * internal name and a MAC address. A has-flag starts true and is never read here.
 */
using System;
using System.Collections.Generic;

namespace SOLNOTEC.BaseClass.EntityModel {
	[SOLNOTECApi("networkAdapterInformation")]
	public class SOLNOTECNetworkAdapterInformation {
		private bool hasadapters = true;
		/// <summary>
		/// The getter returns the live dictionary, so callers add adapters in place. The dictionary
		/// key is separate from each adapter's Label and InternalName, and nothing here keeps them
		/// in step.
		/// </summary>
		private Dictionary<string, SOLNOTECNetworkAdapterInformationAdapter> _adapters = new Dictionary<string, SOLNOTECNetworkAdapterInformationAdapter>();
		public SOLNOTECNetworkAdapterInformation() {
			}
		public bool hasAdapters {
			get{ return this.hasadapters;}
			set{ this.hasadapters = value;}
		}
		public Dictionary<string, SOLNOTECNetworkAdapterInformationAdapter> adapters {
			get{ return this._adapters;}
			set{ this._adapters = value;}
		}
	}
	[SOLNOTECApi("networkAdapterInformation:Adapter")]
	public class SOLNOTECNetworkAdapterInformationAdapter {
		private string label = String.Empty;
		private string internalName = String.Empty;
		private string macAddress = String.Empty;
		public SOLNOTECNetworkAdapterInformationAdapter() {
			}
		public string Label {
			get{ return this.label;}
			set{ this.label = value;}
		}
		public string InternalName {
			get{ return this.internalName;}
			set{ this.internalName = value;}
		}
		public string MacAddress {
			get{ return this.macAddress;}
			set{ this.macAddress = value;}
		}
	}
}
