/*
 * Holds plain data for a media device node and for a node sub-container, with no logic beyond
 * field access. A node carries strings, two lists and a routing flag, and a sub-container carries
 * a name and an output route id. Nothing in these types links a node's SubContainerId to any
 * sub-container instance.
 */
using System;
using System.Collections.Generic;

namespace SOLNOTEC.BaseClass.EntityModel {
	[SOLNOTECApi("mediaDevice:Node")]
	public class SOLNOTECMediaDeviceNode {
		private string entity = String.Empty;
		private string name = String.Empty;
		/// <summary>
		/// Starts as an empty list, and the getter returns this same instance, so callers add to it
		/// in place. The setter will also accept null.
		/// </summary>
		private List<SOLNOTECMediaDeviceContentAttribute> contentAttributes = new List<SOLNOTECMediaDeviceContentAttribute>();
		private List<SOLNOTECIcon> icons = new List<SOLNOTECIcon>();
		private bool externallyRoutedOnly;
		private string subContainerId = String.Empty;
		public SOLNOTECMediaDeviceNode() {
			}
		public string Entity {
			get{ return this.entity;}
			set{ this.entity = value;}
		}
		public string Name {
			get{ return this.name;}
			set{ this.name = value;}
		}
		public List<SOLNOTECMediaDeviceContentAttribute> ContentAttributes {
			get{ return this.contentAttributes;}
			set{ this.contentAttributes = value;}
		}
		public List<SOLNOTECIcon> Icons {
			get{ return this.icons;}
			set{ this.icons = value;}
		}
		public bool ExternallyRoutedOnly {
			get{ return this.externallyRoutedOnly;}
			set{ this.externallyRoutedOnly = value;}
		}
		public string SubContainerId {
			get{ return this.subContainerId;}
			set{ this.subContainerId = value;}
		}
	}
	[SOLNOTECApi("mediaDevice:NodeSubContainer")]
	public class SOLNOTECMediaDeviceNodeSubContainer {
		private string name = String.Empty;
		private string associatedOutputRouteId = String.Empty;
		public SOLNOTECMediaDeviceNodeSubContainer() {
			}
		public string Name {
			get{ return this.name;}
			set{ this.name = value;}
		}
		public string AssociatedOutputRouteId {
			get{ return this.associatedOutputRouteId;}
			set{ this.associatedOutputRouteId = value;}
		}
	}
}
