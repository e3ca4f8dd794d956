/*
 * Describes one indicator light: a label and a color held as strings that start empty, so the
 * color is free text, and a state at its enum default.
 */
namespace SOLNOTEC.BaseClass.EntityModel
{
	[SOLNOTECApi ("securitySystem:IndicatorLight")]
	public class SOLNOTECSecuritySystemIndicatorLight {
		private string Label_ = string.Empty;
		public string Label {
			get { return this.Label_; }
			set { this.Label_ = value; }
		}
		
		private string Color_ = string.Empty;
		public string Color {
			get { return this.Color_; }
			set { this.Color_ = value; }
		}
		
		private SOLNOTECSecuritySystemIndicatorLightState State_;
		public SOLNOTECSecuritySystemIndicatorLightState State {
			get { return this.State_; }
			set { this.State_ = value; }
		}
	
	}

}
