/*
 * Describes one function button: a label that starts empty, a hold time stored as a long starting
 * at zero, and an icon at its enum's default until set.
 */
namespace SOLNOTEC.BaseClass.EntityModel
{
	[SOLNOTECApi ("securitySystem:FunctionButton")]
	public class SOLNOTECSecuritySystemFunctionButton {
		private string Label_ = string.Empty;
		public string Label {
			get { return this.Label_; }
			set { this.Label_ = value; }
		}
		
		private long HoldTime_;
		public long HoldTime {
			get { return this.HoldTime_; }
			set { this.HoldTime_ = value; }
		}
		
		private SOLNOTECSecuritySystemFunctionButtonIcon Icon_;
		public SOLNOTECSecuritySystemFunctionButtonIcon Icon {
			get { return this.Icon_; }
			set { this.Icon_ = value; }
		}
	
	}

}
