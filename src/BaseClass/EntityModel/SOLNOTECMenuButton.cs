using System;

namespace SOLNOTEC.BaseClass.EntityModel {
	[SOLNOTECApi("menuButton")]
	public partial class SOLNOTECMenuButton {
		private bool hasback = true;
		private bool hasclear = true;
		private bool hasdown = true;
		private bool hasexit = true;
		private bool hashome = true;
		private bool hasinfo = true;
		private bool hasleft = true;
		private bool hasmenu = true;
		private bool hasoptions = true;
		private bool haspageDown = true;
		private bool haspageUp = true;
		private bool haspopupMenu = true;
		private bool hasright = true;
		private bool hassearch = true;
		private bool hasselect = true;
		private bool hassettings = true;
		private bool hastopMenu = true;
		private bool hasup = true;
		///<summary>Function pointer that handles back.</summary>
		public Action<SOLNOTECCommandFunction> onBack;
		///<summary>Function pointer that handles clear.</summary>
		public Action<SOLNOTECCommandFunction> onClear;
		///<summary>Function pointer that handles down.</summary>
		public Action<SOLNOTECCommandFunction> onDown;
		///<summary>Function pointer that handles exit.</summary>
		public Action<SOLNOTECCommandFunction> onExit;
		///<summary>Function pointer that handles home.</summary>
		public Action<SOLNOTECCommandFunction> onHome;
		///<summary>Function pointer that handles info.</summary>
		public Action<SOLNOTECCommandFunction> onInfo;
		///<summary>Function pointer that handles left.</summary>
		public Action<SOLNOTECCommandFunction> onLeft;
		///<summary>Function pointer that handles menu.</summary>
		public Action<SOLNOTECCommandFunction> onMenu;
		///<summary>Function pointer that handles options.</summary>
		public Action<SOLNOTECCommandFunction> onOptions;
		///<summary>Function pointer that handles pageDown.</summary>
		public Action<SOLNOTECCommandFunction> onPageDown;
		///<summary>Function pointer that handles pageUp.</summary>
		public Action<SOLNOTECCommandFunction> onPageUp;
		///<summary>Function pointer that handles popupMenu.</summary>
		public Action<SOLNOTECCommandFunction> onPopupMenu;
		///<summary>Function pointer that handles right.</summary>
		public Action<SOLNOTECCommandFunction> onRight;
		///<summary>Function pointer that handles search.</summary>
		public Action<SOLNOTECCommandFunction> onSearch;
		///<summary>Function pointer that handles select.</summary>
		public Action<SOLNOTECCommandFunction> onSelect;
		///<summary>Function pointer that handles settings.</summary>
		public Action<SOLNOTECCommandFunction> onSettings;
		///<summary>Function pointer that handles topMenu.</summary>
		public Action<SOLNOTECCommandFunction> onTopMenu;
		///<summary>Function pointer that handles up.</summary>
		public Action<SOLNOTECCommandFunction> onUp;
		public SOLNOTECMenuButton() {
			}
		public bool hasBack {
			get{ return this.hasback;}
			set{ this.hasback = value;}
		}
		public bool hasClear {
			get{ return this.hasclear;}
			set{ this.hasclear = value;}
		}
		public bool hasDown {
			get{ return this.hasdown;}
			set{ this.hasdown = value;}
		}
		public bool hasExit {
			get{ return this.hasexit;}
			set{ this.hasexit = value;}
		}
		public bool hasHome {
			get{ return this.hashome;}
			set{ this.hashome = value;}
		}
		public bool hasInfo {
			get{ return this.hasinfo;}
			set{ this.hasinfo = value;}
		}
		public bool hasLeft {
			get{ return this.hasleft;}
			set{ this.hasleft = value;}
		}
		public bool hasMenu {
			get{ return this.hasmenu;}
			set{ this.hasmenu = value;}
		}
		public bool hasOptions {
			get{ return this.hasoptions;}
			set{ this.hasoptions = value;}
		}
		public bool hasPageDown {
			get{ return this.haspageDown;}
			set{ this.haspageDown = value;}
		}
		public bool hasPageUp {
			get{ return this.haspageUp;}
			set{ this.haspageUp = value;}
		}
		public bool hasPopupMenu {
			get{ return this.haspopupMenu;}
			set{ this.haspopupMenu = value;}
		}
		public bool hasRight {
			get{ return this.hasright;}
			set{ this.hasright = value;}
		}
		public bool hasSearch {
			get{ return this.hassearch;}
			set{ this.hassearch = value;}
		}
		public bool hasSelect {
			get{ return this.hasselect;}
			set{ this.hasselect = value;}
		}
		public bool hasSettings {
			get{ return this.hassettings;}
			set{ this.hassettings = value;}
		}
		public bool hasTopMenu {
			get{ return this.hastopMenu;}
			set{ this.hastopMenu = value;}
		}
		public bool hasUp {
			get{ return this.hasup;}
			set{ this.hasup = value;}
		}
	}
}
