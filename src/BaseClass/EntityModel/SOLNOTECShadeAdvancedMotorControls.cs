/*
 * Describes advanced shade motor settings: jog, lockout and maximum movement times stored as
 * longs, a remote switch mode, and four setter handlers. Each value has a has flag starting true.
 * The times start at zero, and each time sits beside a SOLNOTECRange that starts as a new
 * instance. The handler fields start null and each has its own has flag.
 */
using System;

namespace SOLNOTEC.BaseClass.EntityModel
{
	[SOLNOTECApi ("shadeAdvancedMotorControls")]
	public partial class SOLNOTECShadeAdvancedMotorControls {
		private bool hasJogTime_ = true;
		public bool hasJogTime {
			get { return this.hasJogTime_; }
			set { this.hasJogTime_ = value; }
		}
		
		/// <summary>
		/// The setter stores any long, including negative values or values outside jogTimeRange; no
		/// bound from the range is applied here.
		/// </summary>
		private long jogTime_;
		public long jogTime {
			get { return this.jogTime_; }
			set { this.jogTime_ = value; }
		}
		
		private SOLNOTECRange jogTimeRange_ = new SOLNOTECRange();
		public SOLNOTECRange jogTimeRange {
			get { return this.jogTimeRange_; }
			set { this.jogTimeRange_ = value; }
		}
		
		private bool hasLockoutTime_ = true;
		public bool hasLockoutTime {
			get { return this.hasLockoutTime_; }
			set { this.hasLockoutTime_ = value; }
		}
		
		/// <summary>
		/// As with jogTime, nothing here compares this value with lockoutTimeRange.
		/// </summary>
		private long lockoutTime_;
		public long lockoutTime {
			get { return this.lockoutTime_; }
			set { this.lockoutTime_ = value; }
		}
		
		private SOLNOTECRange lockoutTimeRange_ = new SOLNOTECRange();
		public SOLNOTECRange lockoutTimeRange {
			get { return this.lockoutTimeRange_; }
			set { this.lockoutTimeRange_ = value; }
		}
		
		private bool hasMaximumMovementTime_ = true;
		public bool hasMaximumMovementTime {
			get { return this.hasMaximumMovementTime_; }
			set { this.hasMaximumMovementTime_ = value; }
		}
		
		private long maximumMovementTime_;
		public long maximumMovementTime {
			get { return this.maximumMovementTime_; }
			set { this.maximumMovementTime_ = value; }
		}
		
		/// <summary>
		/// This is the range listed beside maximumMovementTime, although it is named
		/// movementTimeRange.
		/// </summary>
		private SOLNOTECRange movementTimeRange_ = new SOLNOTECRange();
		public SOLNOTECRange movementTimeRange {
			get { return this.movementTimeRange_; }
			set { this.movementTimeRange_ = value; }
		}
		
		private bool hasRemoteSwitchType_ = true;
		public bool hasRemoteSwitchType {
			get { return this.hasRemoteSwitchType_; }
			set { this.hasRemoteSwitchType_ = value; }
		}
		
		/// <summary>
		/// Starts at its enum's default value; onSetRemoteSwitchType takes the same enum type.
		/// </summary>
		private SOLNOTECShadeAdvancedMotorControlsRemoteSwitchMode remoteSwitchType_;
		public SOLNOTECShadeAdvancedMotorControlsRemoteSwitchMode remoteSwitchType {
			get { return this.remoteSwitchType_; }
			set { this.remoteSwitchType_ = value; }
		}
		
		/// <summary>
		/// Receives the requested time as a long; nothing in this class checks it against
		/// jogTimeRange.
		/// </summary>
		public Action < long > onSetJogTime;
		
		private bool hasSetJogTime_ = true;
		public bool hasSetJogTime {
			get { return this.hasSetJogTime_; }
			set { this.hasSetJogTime_ = value; }
		}
		
		public Action < long > onSetLockoutTime;
		
		private bool hasSetLockoutTime_ = true;
		public bool hasSetLockoutTime {
			get { return this.hasSetLockoutTime_; }
			set { this.hasSetLockoutTime_ = value; }
		}
		
		public Action < long > onSetMaximumMovementTime;
		
		private bool hasSetMaximumMovementTime_ = true;
		public bool hasSetMaximumMovementTime {
			get { return this.hasSetMaximumMovementTime_; }
			set { this.hasSetMaximumMovementTime_ = value; }
		}
		
		/// <summary>
		/// Null until assigned, like the three time handlers above; invoking it unassigned throws a
		/// NullReferenceException.
		/// </summary>
		public Action < SOLNOTECShadeAdvancedMotorControlsRemoteSwitchMode > onSetRemoteSwitchType;
		
		private bool hasSetRemoteSwitchType_ = true;
		public bool hasSetRemoteSwitchType {
			get { return this.hasSetRemoteSwitchType_; }
			set { this.hasSetRemoteSwitchType_ = value; }
		}
	
	}

}
