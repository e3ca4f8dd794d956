/*
 * Drives a fixed-size list of relays behind generated setup pages and a status tile. Commands from
 * the relay list go one of two ways. On a live device they reach the bound relay objects on
 * thread-pool threads. Otherwise they only flip a simulated on/off state held by the list itself.
 * Pulse commands switch a relay off and schedule it back on after pulseSeconds, using one timer
 * slot per relay guarded by timerLock. An optional HVAC sensor drives one heat relay and one cool
 * relay from its mode, temperature and setpoints. RetrieveAttributes loads pulseSeconds, modeOn
 * and the mode relay numbers and opens name refreshes, so the mode, pulse and naming logic depends
 * on it having run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Crestron.DeviceDrivers.SDK.EntityModel;
using SOLNOTEC.SDK.Extension;
using SOLNOTEC.Support;
using SOLNOTEC.BaseClass;

namespace SOLNOTEC.SDK.Device
    {
    public class CPLLCSDKDeviceListRelays : ICPLLCDevice, ICPLLCDeviceExtension, IDisposable
        {
		public const string ioCycle      = "cycleSeconds";
        public const string ioSensor     = "sensorOn";
        public const string ioLow        = "lowRelay";
		public const string ioHigh       = "highRelay";
		public const string ioModeHeat   = "modeHeat";
        public const string ioModeCool   = "modeCool";
        public const string ioModeDual   = "modeDual";
		public const string ceStandbyOn  = "standbyOn";
		public const  string ceStandbyOff = "standbyOff";

		/// <summary>
		/// Because ?? binds tighter than ?:, this yields consoleAction when the owner is testing or
		/// there is no owner, and null otherwise, which silences every onConsole call in this class
		/// outside testing.
		/// </summary>
		public Action<string> onConsole { get { return getOwner()?.isTesting ?? true ? consoleAction : null; }                set { consoleAction = value; } }

		private Action<string>                       consoleAction;
		public  Action<string,Exception>             onException;
		public  Action                               addAttributes;
		/// <summary>
		/// Raised after a relay command has been carried out, with the relay index and the command
		/// string, in both live and simulated mode.
		/// </summary>
		public  Action<int,string>                   onCommand;
		/// <summary>
		/// Raised with the relay index and the list's run minutes just before a relay is switched
		/// on, and only when the list has a timer.
		/// </summary>
		public  Action<int,long>                     onRunTime;
		public  Action<bool>                         onStandby;

		private SOLNOTECBaseDevice                      baseDevice;
		private ICPLLCOwner                          deviceOwner;
		private CPLLCSDKDeviceSettings               deviceSettings;
		private CPLLCSDKExtensionUIScreen            uiScreen;
		private CPLLCSDKExtensionUIEnableDisable     uiEnableDisable;
		private CPLLCSDKExtensionUIPinCode           uiPinCode;
		private CPLLCSDKExtensionUIPrompts           uiPrompts;
        private CPLLCSDKExtensionUIListRelays        uiListRelays;
		private CPLLCSDKExtensionUIHVAC              uiHVAC;
		private CPLLCSDKExtensionUIToggleSwitch      uiStandby;
		private SOLNOTECChangeEvent                     standbyEvent;
		/// <summary>
		/// Slot i backs list row i. A null slot means no relay is bound, so commands for that row
		/// fall through to simulation when settings say this is not a device.
		/// </summary>
		private SOLNOTECRelayDevice[]                   relayDevices;
		/// <summary>
		/// Secondary relays per list row, keyed by row index. They are read and replaced only under
		/// timerLock because thread-pool commands look them up concurrently.
		/// </summary>
		private readonly Dictionary<int,List<SOLNOTECRelayDevice>> subRelays = new Dictionary<int,List<SOLNOTECRelayDevice>>();
        /// <summary>
        /// Parallel to relayDevices. Entry i holds the pending pulse timer for row i, or null, and
        /// is only swapped or disposed under timerLock.
        /// </summary>
        private SOLNOTECTimer[]                         pulseTimers;
		/// <summary>
		/// Delay before a pulsed relay comes back on. RetrieveAttributes keeps it within 1 to 300,
		/// falling back to 5.
		/// </summary>
		private int                                  pulseSeconds = 5;
		private readonly object                      timerLock = new object();
        private CPLLCHVACDevice                      hvacSensor;
        /// <summary>
        /// Copy of the sensor's full mode set taken at construction. createModeParameters rebuilds
        /// hvacSensor.modes from it, so modes removed there can come back later.
        /// </summary>
        private Dictionary<string,string>            sensorModes;
		private bool                                 modeOn;
		/// <summary>
		/// One-based relay numbers for heating and cooling, where 0 means none. Subtract 1 to index
		/// relayDevices.
		/// </summary>
		private int                                  modeHeatIO;
		private int                                  modeCoolIO;
		/// <summary>
		/// The heat and cool activity from the previous mode pass. modeIO uses them to switch a
		/// relay off once when its mode stops being active.
		/// </summary>
		private bool                                 lastHeatMode;
		private bool                                 lastCoolMode;
		private SOLNOTECTimer                           modeTimer;
		private readonly object                      modeLock = new object();
		/// <summary>
		/// Custom row names keyed by row index, guarded by nameLock. They reach the list only when
		/// updateDefaultNames runs.
		/// </summary>
		private readonly Dictionary<int,string>      defaultNames = new Dictionary<int,string>();
		private readonly object                      nameLock = new object();
		/// <summary>
		/// Set once RetrieveAttributes has pushed names. Until then refreshNames does nothing, so
		/// early naming calls only fill defaultNames.
		/// </summary>
		private bool                                 namesRetrieved;
		private string                               iconNoneOn;
		private bool                                 standbyAvailable;
		public  CPLLCSDKExtensionUIListRelays        List    { get { return getListRelays();         } }
		public  string                               IconNoneOn  { get { return iconNoneOn;              }             set { iconNoneOn = value; } }
        public  bool                                 hasStandby  { get { return standbyAvailable;        }             set { standbyAvailable = value; } }
        /// <summary>
        /// Reports false whenever standby is not offered, even though the toggle object always
        /// exists.
        /// </summary>
        public  bool                                 isStandby   { get { return hasStandby ? getStandbyToggle()?.Value ?? false : false; }             }

        /// <summary>
        /// A blank item throws before the try block. Any failure after that is only reported
        /// through onException.
        /// </summary>
        public CPLLCSDKDeviceListRelays(ICPLLCOwner owner,SOLNOTECBaseDevice device,string item,int number = 48,CPLLCHVACDevice sensor = null) { if(string.IsNullOrWhiteSpace(item)) throw new ArgumentException("Item not set!","item");
            try {
            setDevice(device); setOwner(owner); setSettings(owner.Settings); hvacSensor = sensor;
			if(getSettings().hasEnableDisable)                                                                       setEnableDisable(new CPLLCSDKExtensionUIEnableDisable(getOwner(),"Enable / Disable",0)); 			
			setScreen(new CPLLCSDKExtensionUIScreen(getOwner(),getDevice(),getSettings()                  ,10));
            setPinCode(new CPLLCSDKExtensionUIPinCode(getOwner(),getDevice(),getSettings()                ,20));
			setPrompts(new CPLLCSDKExtensionUIPrompts(getOwner(),getDevice(),getSettings()                ,30,false));			
			setListRelays(new CPLLCSDKExtensionUIListRelays(getOwner(), getSettings().coverType, 100, item, number));
			// The relay array is clamped to 0..50 slots, for example number 60 gives 50 slots and
			// -3 gives 0. pulseTimers is sized to match so both can share an index.
			relayDevices = new SOLNOTECRelayDevice[Math.Max(0,Math.Min(number,50))];
			pulseTimers =    new SOLNOTECTimer[relayDevices.Length];
			// The standby toggle is always built. hasStandby only decides whether its properties,
			// actions, events and UI are exposed.
			setStandbyToggle(new CPLLCSDKExtensionUIToggleSwitch(getOwner(),"Standby",90,"standbyOn","standbyOff") { hasSequence = true,hasSave = false });
			if(hvacSensor != null) {
			// Copy the modes before createModeParameters clears and refills hvacSensor.modes, so
			// the full set survives for later rebuilds.
			sensorModes  = new Dictionary<string,string>(hvacSensor.modes);
            setHVAC(new CPLLCSDKExtensionUIHVAC(getOwner(),hvacSensor,getSettings()                       ,40,false)); }
            }
            catch(Exception e) { onException?.Invoke("CONSTRUCTOR ERROR:" + getDevice().Name + " failure!",e); throw; } }

		internal void                                setDevice(SOLNOTECBaseDevice b)                                   { baseDevice       = b; }
		internal SOLNOTECBaseDevice                     getDevice()                                                    { return baseDevice;       }
		internal void                                setOwner(ICPLLCOwner b)                                        { deviceOwner      = b; }
		internal ICPLLCOwner                         getOwner()                                                     { return deviceOwner;      }
		internal void                                setSettings(CPLLCSDKDeviceSettings b)                          { deviceSettings   = b; }
		internal CPLLCSDKDeviceSettings              getSettings()                                                  { return deviceSettings;   }
		private  void                                setScreen(CPLLCSDKExtensionUIScreen b)                         { uiScreen         = b; }
		private  CPLLCSDKExtensionUIScreen           getScreen()                                                    { return uiScreen;         }
		private  void                                setEnableDisable(CPLLCSDKExtensionUIEnableDisable b)           { uiEnableDisable  = b; }
		private  CPLLCSDKExtensionUIEnableDisable    getEnableDisable()                                             { return uiEnableDisable;  }
		private  void                                setPinCode(CPLLCSDKExtensionUIPinCode b)                       { uiPinCode        = b; }
		private  CPLLCSDKExtensionUIPinCode          getPinCode()                                                   { return uiPinCode;        }
		private  void                                setPrompts(CPLLCSDKExtensionUIPrompts b)                       { uiPrompts        = b; }
		private  CPLLCSDKExtensionUIPrompts          getPrompts()                                                   { return uiPrompts;        }
		private  void                                setListRelays(CPLLCSDKExtensionUIListRelays b)                 { uiListRelays     = b; }
        private  CPLLCSDKExtensionUIListRelays       getListRelays()                                                { return uiListRelays;     }
		private  void                                setHVAC(CPLLCSDKExtensionUIHVAC b)                             { uiHVAC           = b; }
        private  CPLLCSDKExtensionUIHVAC             getHVAC()                                                      { return uiHVAC;           }
		private  void                                setStandbyToggle(CPLLCSDKExtensionUIToggleSwitch b)            { uiStandby        = b; }
        private  CPLLCSDKExtensionUIToggleSwitch     getStandbyToggle()                                             { return uiStandby;        }
		private  void                                setStandbyEvent(SOLNOTECChangeEvent b)                            { standbyEvent     = b; }
		private  SOLNOTECChangeEvent                    getStandbyEvent()                                              { return standbyEvent;     }

		/// <summary>
		/// Cancels every pending pulse timer and the mode timer before disposing the UI extensions,
		/// so no timer callback lands on a disposed list.
		/// </summary>
		public void Dispose() { foreach(var x in pulseTimers) x?.Dispose(); modeTimer?.Dispose(); getEnableDisable()?.Dispose(); getScreen()?.Dispose(); getPinCode()?.Dispose(); getPrompts()?.Dispose(); getListRelays()?.Dispose(); getHVAC()?.Dispose(); getStandbyToggle()?.Dispose(); }
		/// <summary>
		/// Subscribes to each extension's callbacks before calling its Link, so events raised
		/// during linking are already handled. It then pushes the initial UI.
		/// </summary>
		public void Link()        { try { onConsole?.Invoke(string.Format("{0}link extension:{1} testing:{2}","CPLLCSDKDeviceListRelays ",getDevice().Name,getSettings().isTesting));
			
			// Without an enable/disable control the page is shown permanently enabled.
			if(getEnableDisable() != null) { getEnableDisable().onConsole  = consoleAction; getEnableDisable().onException  += onException; getEnableDisable().onValueChanged += enableDisableChanged; } else enableDisableUI(true);            				
			
			getScreen().onConsole  = consoleAction; getScreen().onException  += onException;
			getPinCode().onConsole  = consoleAction; getPinCode().onException  += onException; getPinCode().Link(getSettings().isTesting); getPinCode().onPinLocked += pinLocked; getPinCode().onPinUnLocked += pinUnlocked;
			getPrompts().onConsole  = consoleAction; getPrompts().onException  += onException;			
			// Plain assignment here, unlike the += used for the screen, PIN and prompts, so any
			// onException handler set earlier on the list is replaced.
			getListRelays().onConsole  = consoleAction; getListRelays().onException   = onException; getListRelays().onCommand = handleCommand;  getListRelays().onSubCommand = handleSubCommand; getListRelays().Link(getSettings().isTesting);

            getStandbyToggle().onConsole  = consoleAction; getStandbyToggle().onException  = onException; getStandbyToggle().onValueChanged = handleStandby; getStandbyToggle().Link(getSettings().isTesting);
			
            if(getHVAC() != null) { getHVAC().onConsole = consoleAction; getHVAC().onException = onException; getHVAC().onButtonPressed = hvacButtonPressed; getHVAC().Link(getSettings().isTesting); }
			            
			// updateUIInitialize marks the owner initialized, so the following updateUI skips its
			// own lazy initialization.
			updateUIInitialize();
			updateUI();			
            }				
			catch(Exception e) { onException?.Invoke("LINK ERROR:" + getDevice().Name + " failure!",e); } }

        public void licenseStateChanged(bool state)	
            { onConsole?.Invoke(string.Format("{0}licenseStateChanged name:{1} state:{2}","CPLLCSDKDeviceListRelays ",getDevice().Name,state));
			updateLicenseState(state); }

		private void updateLicenseState(bool licensed)
			{ onConsole?.Invoke(string.Format($"{"CPLLCSDKDeviceListRelays "}licenseStateChanged name:{getDevice().Name} state:{licensed} available:{getDevice().isAvailable}"));
			if(!getOwner().Properties       .ContainsKey(SOLNOTECOwnerProperty.LICENSESTATE)) return;
			// The owner's license flag is shown as true only when both the license and the device
			// are available. For example, licensed but offline shows false.
			((SOLNOTECProperty<bool>)getOwner().Properties[SOLNOTECOwnerProperty.LICENSESTATE]).Value = licensed && getDevice().isAvailable; }
			
// Establish =============================================================================================================================================================

        public void establishAttributes(Crestron.DeviceDrivers.SDK.EntityModel.DelegateDataDrivenConfigurationController.ApplyConfigurationItemValuesFunc func) { try {	
			onConsole?.Invoke(string.Format($"{"CPLLCSDKDeviceListRelays "}establishAttributesUI name:{getDevice().Name} testing:{getOwner().isTesting} hasUI:{getSettings().hasUi}"));
			// Every attribute added between beginExtension and endExtension(func) forms one
			// configuration set handed back through func.
			getOwner().beginExtension(true,false);
						
			getScreen().establishAttributes();
			getPinCode().establishAttributes();
			getPrompts().establishAttributes();		
            addAttributes?.Invoke();
			// The pulse length setting appears only when the list supports cycling. It defaults to
			// 5 and is bounded 1..300, matching the clamp in RetrieveAttributes.
			if(getListRelays().hasCycle)  getOwner().nd.addNumber ("textCycle" ,"iCycleControlsRelayCycleSeconds","iCycleControlsRelayCycleDesc",5,1,300,false,false);			
			getListRelays().establishAttributes();
            if(getHVAC() != null) { getOwner().nd.addBoolean("modeOn"       ,"modeActive"               ,"modeActiveDesc"   ,false,false,false);
                                // The option lists start with "None" followed by each row label,
                                // so the chosen text can be matched back to a one-based relay
                                // number or 0.
                                getOwner().nd.addList   ("modeHeat"     ,"modeHeatRelay"            ,relayDescription("modeHeatRelay")  ,"None",createRelayArray(),false);
                                getOwner().nd.addList   ("modeCool"     ,"modeCoolRelay"            ,relayDescription("modeCoolRelay")  ,"None",createRelayArray(),false);
                                // Each checkbox is added only if the sensor offers a mode with
                                // that name, compared without regard to case.
                                addSensorParameter("stateHeatRelay"     ,"heat"                     ,"modeHeat");                                                                                           
                                addSensorParameter("stateCoolRelay"     ,"cool"                     ,"modeCool");
                                addSensorParameter("stateStandbyRelay"  ,"standby"                  ,"Standby");
								getHVAC().establishAttributes(); }
			getEnableDisable()?.establishAttributes(); getOwner().endExtension(func); }
			catch(Exception e) { onException?.Invoke("SOLNOTEC.SDK.Device.CPLLCSDKDeviceListRelays " + getDevice().Name + " establishAttributes failure!",e); } }

		public void RetrieveAttributes() { onConsole?.Invoke($"CPLLCSDKDeviceListRelays {getDevice().Name} Retrieve Attributes");
			
			// Copying hasPinCode into settings lets uiRelayEnabled build the header with or
			// without a PIN.
			getPinCode()?.retrieveAttributes(); getSettings().hasPin = getPinCode()?.hasPinCode ?? false;
			getScreen()?.retrieveAttributes(); getPrompts()?.retrieveAttributes();
            // Without cycling the length is 5. Otherwise values below 1 become 5 and values above
            // 300 become 300, for example 0 → 5, 12 → 12, 450 → 300.
            var cycle = getListRelays().hasCycle ? (int)getOwner().nd.getLong("textCycle") : 5; pulseSeconds = cycle < 1 ? 5 : Math.Min(cycle, 300);
			if(getHVAC() != null) { modeOn = getOwner().nd.getBool("modeOn");
                                modeHeatIO = retrieveSensorParameter("modeHeat");
                                // createModeParameters needs the checkbox values just read, and it
                                // runs before the HVAC extension reads its own attributes against
                                // the trimmed mode set.
                                modeCoolIO = retrieveSensorParameter("modeCool"); createModeParameters(); getHVAC().retrieveAttributes();                               
			                    // If trimming removed the sensor's current mode, it falls back to
			                    // a mode named Standby in any case, or to an empty string when
			                    // there is none.
			                    if(!hasModeMatch(hvacSensor.currentMode)) hvacSensor.currentMode = findModeMatch("Standby",null) ?? string.Empty; }
			// Names are pushed and the list re-read under nameLock, so a concurrent refreshNames
			// cannot interleave. namesRetrieved then opens later refreshes.
			lock(nameLock) { updateDefaultNames(); getListRelays().retrieveAttributes(); namesRetrieved = true; }
			updateIODevices();

            // In simulation, unbound rows that are off are re-set off with availability true, so
            // they can be toggled without hardware.
            if(!getSettings().isDevice) for(int i = 0; i < relayDevices.Length; i++) { if(relayDevices[i] == null && !getListRelays().isOn(i)) getListRelays().setState(i,false,true); }

			// Re-applies the page for the stored enable state, or for enabled when there is no
			// enable/disable control.
			getEnableDisable()?.retrieveAttributes(); if(getEnableDisable() != null) enableDisableUI(getEnableDisable().State); else enableDisableUI(true); }

        private string relayDescription(string i)
			{ onConsole?.Invoke("CPLLCSDKDeviceListRelays " + getDevice().Name + " findMode ");
			return "Select a " + getListRelays().Item.ToLower() + " that " + i + " the " + getListRelays().Item.ToLower() + ".\nCommon choices would be Temp, Temperature, Humid, Humidity."; }

        private string[] createRelayArray()
            { onConsole?.Invoke("CPLLCSDKDeviceListRelays " + getDevice().Name + " createRelayArray ");
		    // Index 0 is "None" and index n+1 is row n, so the option position equals the
		    // one-based relay number.
		    return new string[] { "None" }.Concat(from n in Enumerable.Range(0, relayDevices.Length) select relayLabel(n)).ToArray(); }
			
		private void addSensorParameter(string id,string mode,string sensor)
			{ onConsole?.Invoke("CPLLCSDKDeviceListRelays " + getDevice().Name + " addSensorParameter label:" + id + " name:" + mode);
			// A name not found in the construction-time mode set adds nothing, so the matching
			// state checkbox never exists.
			if(findModeMatch(mode,sensorModes) == null) return;
            getOwner().nd.addBoolean(id,mode + "Sensor","Mode " + mode + " Relay is used as the section of the " + sensor + " sensor when active.",true,false,false); }
        
        private void createModeParameters()
            { onConsole?.Invoke("CPLLCSDKDeviceListRelays " + getDevice().Name + " createModeParameters ");
			var removed = new List<string>();			
			// An unchecked box drops that mode from the sensor.
			if(!getOwner().nd.getBool("stateHeatRelay")) removed.Add("heat");
			if(!getOwner().nd.getBool("stateCoolRelay")) removed.Add("cool");
			if(!getOwner().nd.getBool("stateStandbyRelay")) removed.Add("standby");
            hvacSensor.modes.Clear();
            // Keys are compared in lower case against heat, cool and standby. Every other mode from
            // the snapshot is always kept.
            foreach(var entry in sensorModes) { if(!removed.Contains(entry.Key.ToLower())) { hvacSensor.modes[entry.Key] = entry.Value; } }
            getHVAC().updateModes(); }

        private bool hasModeMatch(string mode) 
            { onConsole?.Invoke("CPLLCSDKDeviceListRelays " + getDevice().Name + " findModeMatch:" + mode);
            return findModeMatch(mode,null) != null; }

        private string findModeMatch(string mode,Dictionary<string,string> modes)
            { onConsole?.Invoke("CPLLCSDKDeviceListRelays " + getDevice().Name + " findModeMatch:" + mode);
            // Returns the dictionary's own spelling of the key, matched without regard to case, or
            // null when absent. A null dictionary means the sensor's current modes.
            return (modes ?? hvacSensor.modes).Keys.FirstOrDefault(k => string.Equals(mode,k,StringComparison.OrdinalIgnoreCase)); }

        private int retrieveSensorParameter(string key)
            { onConsole?.Invoke("CPLLCSDKDeviceListRelays " + getDevice().Name + " retrieveSensorParameter a:" + key);
            // A stored label matches a row label first, giving index+1. Otherwise a plain number
            // within 1..length is accepted, and anything else gives 0. For example, with 8 rows
            // "3" gives 3, "9" gives 0 and "None" gives 0 unless a row is labelled None.
            var value = getOwner().nd.getString(key).Trim();
            for(int i = 0; i < relayDevices.Length; i++) { if(string.Equals(value,getListRelays().ioLabel(i),StringComparison.OrdinalIgnoreCase)) return i + 1; }          
            return int.TryParse(value,out int number) && number >= 1 && number <= relayDevices.Length ? number : 0; }
#region Parent
		/// <summary>
		/// The license property is created here with Value true, so updateLicenseState finds it and
		/// can later lower it.
		/// </summary>
		public void establishProperties() {	try { onConsole?.Invoke($"{"CPLLCSDKDeviceListRelays "}establishProperties name:{getDevice().Name}");     getOwner().Base.establishPropertiesUI(); getOwner().Base.establishPropertiesMain(); CPLLCSDKDeviceProperties.establish(getOwner(), SOLNOTECOwnerProperty.ICON, SOLNOTECOwnerProperty.VALUE, SOLNOTECOwnerProperty.LABEL, SOLNOTECOwnerProperty.TITLE, SOLNOTECOwnerProperty.CONTENT, SOLNOTECOwnerProperty.SPINNER); getOwner().Properties[SOLNOTECOwnerProperty.LICENSESTATE] = new SOLNOTECProperty<bool>(getOwner(),SOLNOTECOwnerProperty.LICENSESTATE,null,null,null,null,false,true,false,null,null,null,null,null) { Value = true }; getEnableDisable()?.establishProperties(); getPinCode()?.establishProperties(); getListRelays()?.establishProperties(); getHVAC()?.establishProperties(); if(hasStandby) getStandbyToggle().establishProperties(); }
			catch(Exception e) { onException?.Invoke("establishProperties Error:" + getDevice().Name + " - establishProperties",e); } }

		public void establishActions()
			{ onConsole?.Invoke($"{"CPLLCSDKDeviceListRelays "}establishActions name:{getDevice().Name} modeOn:{modeOn}");			
            // HVAC actions exist only when mode control was switched on in the stored settings,
            // and standby actions only when standby is offered.
            getEnableDisable()?.establishActions(); getPinCode()?.establishActions(); getListRelays()?.establishActions(); if(modeOn) getHVAC()?.establishActions(); if(hasStandby) getStandbyToggle()?.establishActions(); }
			
		public void setRelay(int index,SOLNOTECRelayDevice relay) {
            onConsole?.Invoke($"{"CPLLCSDKDeviceListRelays "}setRelay name{getDevice().Name} index:{index} relay:{relay?.Name}");
			// Indexes outside the clamped array are ignored silently. The row's display and the
			// tile are refreshed at once.
			if(index < 0 || index >= relayDevices.Length) return;
			relayDevices[index] = relay;
			updateIODevice(index); updateStatus(); }

        public bool setSubRelays(int index,IList<SOLNOTECRelayDevice> relays)
            { onConsole?.Invoke($"{"CPLLCSDKDeviceListRelays "}setSubRelays name{getDevice().Name} index:{index} relays:{relays?.Count}");
            if(!getListRelays().hasSubItems || index < 0 || index >= relayDevices.Length) return false;
            // Null entries are dropped and a null list clears the row's secondary relays. The copy
            // is stored so later caller changes do not affect it.
            var copy = (relays ?? new List<SOLNOTECRelayDevice>()).Where(r => r != null).ToList();
            lock (timerLock) { subRelays[index] = copy; }
            var changed = getListRelays().setSubItems(index,copy.Select(r => r.Name).ToList());
            updateSubRelays(index);
            // Returns whether the list's secondary items changed, and rebuilds the page only then
            // and only after initialization.
            if(changed && getOwner().isInitialized) enableDisableUI(getEnableDisable()?.State ?? true); return changed; }

		private void handleSubCommand(int index, int secondary, string command)
		    { onConsole?.Invoke($"{"CPLLCSDKDeviceListRelays "}handleSubCommand name{getDevice().Name} device:{index} secondary:{secondary} command:{command} isDevice:{getSettings().isDevice}"); getPinCode()?.timerExtend();
			// In simulation secondary commands are ignored, but the PIN timer has already been
			// extended.
			if(!getSettings().isDevice) return; SOLNOTECRelayDevice relay;
            lock (timerLock) { relay = subRelays.TryGetValue(index,out var relays) && secondary >= 0 && secondary < relays.Count ? relays[secondary] : null; }
            if (relay == null) return;
            // Only on, off and press switch a secondary relay, and press toggles from its current
            // state. The full refresh runs for any command that reaches here.
            ThreadPool.QueueUserWorkItem((o) => { switch(command) { case IOCommand.REQUEST_ON:                                                relay.setOn();                                              break;
				                                                   case IOCommand.REQUEST_OFF:                                               relay.setOff();                                             break;
				                                                   case IOCommand.REQUEST_PRESS:                                             if(relay.isOn) relay.setOff(); else relay.setOn();                  break; }
                                              update(); }); }

        private void updateSubRelays(int i)
            { List<SOLNOTECRelayDevice> relays; lock (timerLock) { if(!subRelays.TryGetValue(i,out relays)) return; }
            // Rows without stored secondary relays are skipped. Otherwise each secondary's on and
            // available state is copied into the list.
            for(int j = 0; j < relays.Count; j++) getListRelays().setSubState(i,j,relays[j].isOn,relays[j].isAvailable); }

		public bool setDeviceName(int index,string name) { onConsole?.Invoke($"{"CPLLCSDKDeviceListRelays "}setDeviceName name{getDevice().Name} index:{index} name:{name}"); if(index < 0 || index >= relayDevices.Length) return false;
			var trimmed = name?.Trim() ?? string.Empty;	
			// The name is trimmed before comparing. Returns false when it matches the stored name,
			// for example " Pump " against "Pump". An empty name removes the custom entry. The
			// list is not updated until refreshNames.
			lock (nameLock) { if(!defaultNames.TryGetValue(index,out var current)) current = string.Empty; if(current == trimmed) return false;
                         if(trimmed == string.Empty) defaultNames.Remove(index); else defaultNames[index] = trimmed; } return true; }
		
		public void refreshNames() {
            onConsole?.Invoke($"{"CPLLCSDKDeviceListRelays "}refreshNames name{getDevice().Name} initialize:{namesRetrieved}");
			// Names are pushed and re-read under nameLock. Actions and events are then
			// re-established so they pick up the new labels before the page is rebuilt.
			try { lock (nameLock) { if(!namesRetrieved) return; updateDefaultNames(); getListRelays().retrieveAttributes(); } getListRelays().establishActions(); if(getSettings().hasEvents) getListRelays().establishEvents(); updateIODevices(); enableDisableUI(getEnableDisable()?.State ?? true); }
            catch(Exception e) { onException?.Invoke("Refresh Names Error:" + getDevice().Name + " device",e); } }

		private void updateDefaultNames() { onConsole?.Invoke($"{"CPLLCSDKDeviceListRelays "}updateDefaultNames name{getDevice().Name} count:{defaultNames.Count}");
			getListRelays().clearDefaultNames();
			foreach(var x in defaultNames) getListRelays().setDefaultName(x.Key,x.Value);
			// Applied after the custom names, so a row used as the heat or cool relay always shows
			// the mode label instead.
			if(modeOn) { if(modeHeatIO > 0) getListRelays().setDefaultName(modeHeatIO-1,"modeHeatRelay"); if(modeCoolIO > 0) getListRelays().setDefaultName(modeCoolIO-1,"modeCoolRelay"); } }

        private void handleCommand(int index,string command)
		    { onConsole?.Invoke($"{"CPLLCSDKDeviceListRelays "}handleCommand name{getDevice().Name} device:{index} command:{command} isDevice:{getSettings().isDevice}"); getPinCode()?.timerExtend();
            // No bound relay and no device routes to simulation. A bound relay on a device runs on
            // the thread pool. No relay on a device, or a relay without a device, does nothing. An
            // out-of-range index also ends in simulation, which rechecks the range.
            var relay = index >= 0 && index < relayDevices.Length ? relayDevices[index] : null; if(relay == null && !getSettings().isDevice) { handleCommandPulse(index,command); return; } if(relay == null || !getSettings().isDevice) return;
            ThreadPool.QueueUserWorkItem((o) => executeCommand(index,relay,command)); }

        private void executeCommand(int index,SOLNOTECRelayDevice relay,string command)
            { onConsole?.Invoke($"{"CPLLCSDKDeviceListRelays "}executeCommand name{getDevice().Name} device:{index} command:{command}");
            // On, off and press first cancel any pending pulse, so a scheduled switch-on cannot
            // undo the command.
            try { switch(command) { case IOCommand.REQUEST_ON:                                                disposeTimer(index); handleCommandOn(index,relay); break;
                                    case IOCommand.REQUEST_OFF:                                               disposeTimer(index); relay.setOff(); break;
                                    case IOCommand.REQUEST_PRESS:                                             disposeTimer(index); if(relay.isOn) relay.setOff(); else handleCommandOn(index,relay); break;
                                    case IOCommand.REQUEST_PULSE:                                             pulseRelay(index,relay); break; }
                  // The refresh and the onCommand callback run only if the switch did not throw.
                  update(); onCommand?.Invoke(index,command); }
            catch(Exception e) { onException?.Invoke("CPLLCSDKDeviceListRelays " + getDevice().Name + " - Unable to send command.",e); } }

        private void handleCommandOn(int index,SOLNOTECRelayDevice relay)
            { onConsole?.Invoke($"{"CPLLCSDKDeviceListRelays "}handleCommandOn name{getDevice().Name} device:{index}");
            // The run-time callback fires before the relay switches on.
            if(getListRelays().hasTimer) onRunTime?.Invoke(index,getListRelays().getRunMinutes(index)); relay.setOn(); }

        private void handleCommandPulse(int index,string command)
            { onConsole?.Invoke($"{"CPLLCSDKDeviceListRelays "}handleCommandPulse name{getDevice().Name} device:{index} command:{command}");
			try { if(index < 0 || index >= relayDevices.Length) return; var on = getListRelays().isOn(index);
                  switch(command) { case IOCommand.REQUEST_ON:                                                disposeTimer(index);  on = true;  break;
                                    case IOCommand.REQUEST_OFF:                                               disposeTimer(index);  on = false; break;
                                    case IOCommand.REQUEST_PRESS:                                             disposeTimer(index);  on = !on;   break;
                                    // A simulated pulse shows the row off now. After pulseSeconds
                                    // it re-enters with REQUEST_ON, which cancels this timer and
                                    // shows the row on.
                                    case IOCommand.REQUEST_PULSE: disposeTimer(index); on = false; lock (timerLock) { pulseTimers[index] = new SOLNOTECTimer(() => handleCommandPulse(index,IOCommand.REQUEST_ON),pulseSeconds,false,false); } break; }
                  // Commands not listed leave the row in its current state but still store it,
                  // refresh the tile and raise onCommand.
                  getListRelays().setState(index,on,true); updateStatus();  onCommand?.Invoke(index,command); }
            catch(Exception e) { onException?.Invoke("CPLLCSDKDeviceListRelays " + getDevice().Name + " - Unable to send command.",e); } }

        private void pulseRelay(int index,SOLNOTECRelayDevice relay)
            { onConsole?.Invoke($"{"CPLLCSDKDeviceListRelays "}handleCommandPulse name{getDevice().Name} device:{index} pulse:{pulseSeconds}");
            // Switches off at once and schedules the switch-on. The previous timer is disposed
            // first, so repeated pulses restart the delay rather than stacking.
            disposeTimer(index); relay.setOff(); lock (timerLock) { pulseTimers[index] = new SOLNOTECTimer(() => pulseRelayOn(index,relay),pulseSeconds,false,false); } }

        private void pulseRelayOn(int index,SOLNOTECRelayDevice relay)
		   { onConsole?.Invoke($"{"CPLLCSDKDeviceListRelays "}handleCommandPulseOn name{getDevice().Name} device:{index}");
			 // Clears its own timer slot before switching on, then refreshes so the list and tile
			 // show the relay on.
			 try { disposeTimer(index); relay.setOn(); update(); }
			 catch(Exception e) { onException?.Invoke("CPLLCSDKDeviceListRelays " + getDevice().Name + " - Unable to send command.",e); } }

        /// <summary>
        /// Disposes and clears the slot under timerLock, so a command and a firing timer cannot
        /// both act on the same entry.
        /// </summary>
        private void disposeTimer(int index)
            { onConsole?.Invoke($"{"CPLLCSDKDeviceListRelays "}disposeTimer name:{getDevice().Name} device:{index}"); lock (timerLock) { pulseTimers[index]?.Dispose(); pulseTimers[index] = null; } }

        private void handleStandby(bool state)
            { onConsole?.Invoke($"{"CPLLCSDKDeviceListRelays "}handleStandby name:{getDevice().Name} state:{state} isDevice:{getSettings().isDevice}"); getPinCode()?.timerExtend(); updateStatus(); onStandby?.Invoke(state);
            // In simulation only the status and the event are updated. On a device the toggle
            // value is re-applied and a full refresh runs on the thread pool before the event
            // fires.
            if(!getSettings().isDevice) { getStandbyEvent()?.Update(state); return; }
            ThreadPool.QueueUserWorkItem((o) => { getStandbyToggle().setValue(state); update(); getStandbyEvent()?.Update(state); } ); }

		public void setStandby(bool on)
			{ onConsole?.Invoke($"{"CPLLCSDKDeviceListRelays "}setStandby name{getDevice().Name} on:{on}"); if(!hasStandby) return;
            getStandbyToggle().setValue(on); getStandbyEvent()?.Update(on); updateStatus(); }

        public void establishEvents() { try { onConsole?.Invoke($"{"CPLLCSDKDeviceListRelays "}destablishEvents name:{getDevice().Name}");
            // Enable/disable and PIN events are always established. Everything after this line
            // depends on the settings' hasEvents.
            getEnableDisable()?.establishEvents(); getPinCode()?.establishEvents(); if(!getSettings().hasEvents) return;
			getListRelays()?.establishEvents();
			// The standby event is built only the first time. Later calls re-establish the
			// existing one instead of creating another.
			if(hasStandby) { if(getStandbyEvent() == null) { setStandbyEvent(new SOLNOTECChangeEvent(getOwner(),"iStandby","Standby Event","iStandbyDesc or Action","Enter or Cancel Standby.")); getStandbyEvent().onConsole = consoleAction; getStandbyEvent().onException = onException; } else getStandbyEvent().establishEvents(); }            
            if(modeOn)              getHVAC()?.establishEvents(); }

            catch(Exception e) { onException?.Invoke("CPLLCSDKDeviceListRelays " + getDevice().Name + " establishEvents failure!",e); } }
#endregion
#region Modes
        private void modeEnableTimer()
            { onConsole?.Invoke($"{"CPLLCSDKDeviceListRelays "}modeEnableTimer name{getDevice().Name} modeOn:{modeOn}");
            // Each HVAC button press replaces the pending timer, so a run of presses leads to one
            // update about 1 unit later, the same unit as pulseSeconds.
            if(!modeOn) return; lock(timerLock) { modeTimer?.Dispose(); modeTimer = new SOLNOTECTimer(modeTimerElapsed,1,false,false); } }

        private void modeUpdate()
            { onConsole?.Invoke($"{"CPLLCSDKDeviceListRelays "}modeUpdate name{getDevice().Name} mode:{modeOn} isDevice:{getSettings().isDevice}");
            try { if(!modeOn || hvacSensor == null || !getSettings().isDevice) return;
            lock(modeLock) { var mode = (hvacSensor.currentMode ?? string.Empty).ToLower();
                // Standby counts as both heating and cooling, with both compared against the auto
                // setpoint rather than the heat and cool setpoints.
                var standby = mode == "standby";
                var heating = mode == "heat" || mode == "dual" || standby; var cooling = mode == "cool" || mode == "dual" || standby;
                var temp = hvacSensor.currentTemp;
                var heatSetpoint = standby ? hvacSensor.auto.value : hvacSensor.heat.value;
                var coolSetpoint = standby ? hvacSensor.auto.value : hvacSensor.cool.value;
                onConsole?.Invoke($"{"CPLLCSDKDeviceListRelays "}modeUpdate name{getDevice().Name} state:{mode} temp:{temp} modeHeatIO:{modeHeatIO} heatLow:{heatSetpoint} modeCoolIO:{modeCoolIO} coolLow:{coolSetpoint} available:{hvacSensor.isAvailable}");
                // When the sensor is unavailable nothing switches, and the last-mode flags keep
                // their old values.
                if(!hvacSensor.isAvailable) return;
                // Heat turns on below its setpoint and off above it, and is left alone at
                // equality. For example, with setpoint 70, temp 68 gives on, 72 gives off and 70
                // leaves the relay unchanged. Cool uses the reverse comparisons.
                modeIO(modeHeatIO,heating,lastHeatMode,temp < heatSetpoint,temp > heatSetpoint);
                modeIO(modeCoolIO,cooling,lastCoolMode,temp > coolSetpoint,temp < coolSetpoint);
                // Recording the modes lets the next pass switch off a relay whose mode has just
                // become inactive, for example heat → cool turns the heat relay off once.
                lastHeatMode = heating; lastCoolMode = cooling; } }
            catch(Exception e) { onException?.Invoke("CPLLCSDKDeviceListRelays " + getDevice().Name + " - Modes",e); } }

        private void modeIO(int io,bool active,bool wasActive,bool switchOn,bool switchOff)
            { onConsole?.Invoke($"{"CPLLCSDKDeviceListRelays "}modeIO name{getDevice().Name} io:{io} on:{active} set:{wasActive} off:{switchOn} fb:{switchOff}");
            // io is one-based and 0 means no relay. An unbound slot is skipped.
            if(io < 1)                                return; var relay = relayDevices[io - 1]; if(relay == null) return; bool? target = null;
            // While active, switchOn requests on and switchOff requests off. When inactive, a relay
            // is forced off only if its mode was active last pass. Otherwise target stays null and
            // the relay is untouched.
            if(active) { if(switchOn) target = true; else if(switchOff) target = false; }
            else if(wasActive) { target = false; }
			// A switch is sent only when the desired state differs from the relay's state. Any
			// pending pulse on that relay is cancelled so it cannot reverse the thermostat.
			if(target.HasValue && relay.isOn != target.Value) { onConsole?.Invoke($"{"CPLLCSDKDeviceListRelays "}modeCommand name{getDevice().Name} io:{io} state:{target}"); disposeTimer(io - 1); if(target.Value) relay.setOn(); else relay.setOff(); } }
#endregion
        public void handleInitialization() { try { onConsole?.Invoke($"{"CPLLCSDKDeviceListRelays "}handleInitialization name:{getDevice().Name}");
			// Refreshes sensor values first, when mode control is on, so the tile built by
			// updateStatus uses current HVAC data.
			if(modeOn) getHVAC()?.updateDeviceValues(); updateIODevices(); updateStatus(); } catch(Exception e) { onException?.Invoke("establishProperty Error:" + getDevice().Name + " initialize failure",e); } }

            private void updateIODevices() { onConsole?.Invoke("CPLLCSDKDeviceListRelays " + getDevice().Name + " updateIODevices"); for(int i = 0; i < relayDevices.Length; i++) updateIODevice(i); }
            private void updateIODevice(int i)
            { var relay = relayDevices[i]; if(relay != null) getListRelays()?.setState(i,relay.isOn,relay.isAvailable); if(getListRelays() != null && getListRelays().hasSubItems) updateSubRelays(i); }               
            private void updateStatus()
            { var onCount = getListRelays()?.countOn() ?? 0; var text = (getListRelays() == null || getListRelays().Count== 0) ? string.Empty : $"{onCount}/{getListRelays().Count} {getListRelays().TileOn}";
				// When nothing is on, the tile uses IconNoneOn if non-empty and shows "Standby"
				// while in standby. Otherwise it uses the configured close icon.
				var icon = (onCount == 0) && IconNoneOn != null && IconNoneOn != string.Empty ? IconNoneOn : getSettings().iconClose; if(onCount == 0 && isStandby) text = "Standby";
                // With mode control on, the HVAC label and icon replace the relay summary
                // entirely.
                if(modeOn && getHVAC() != null) { text = getHVAC().getLabel(); icon = getHVAC().getIcon(); }
            onConsole?.Invoke($"UIStatusRelay " + getDevice().Name + " " + icon + " " + text);
            // Batched so the four properties change together. VALUE and LABEL always carry the
            // same text.
            using(getOwner().Base.PropertyChangeTracker.StartBatchedUpdate(false)) {
            ((SOLNOTECProperty<string>)getOwner().Properties[SOLNOTECOwnerProperty.ICON]).Value = icon; ((SOLNOTECProperty<string>)getOwner().Properties[SOLNOTECOwnerProperty.VALUE]).Value = text; ((SOLNOTECProperty<string>)getOwner().Properties[SOLNOTECOwnerProperty.LABEL]).Value = text; ((SOLNOTECProperty<string>)getOwner().Properties[SOLNOTECOwnerProperty.TITLE]).Value = getSettings().uiTitle; } }
        public void enableDisableUI(bool state)
            { onConsole?.Invoke($"{"CPLLCSDKDeviceListRelays "}establishEnableDisableUI name:{getDevice().Name} state:{state}"); var content = state ? uiRelayEnabled() : uiRelayDisabled();
            var spinner = state ? string.Empty : "true";
            var label = state ? string.Empty : "Disabled";
            using(getOwner().Base.PropertyChangeTracker.StartBatchedUpdate(false)) {
            ((SOLNOTECProperty<string>)getOwner().Properties[SOLNOTECOwnerProperty.CONTENT]).Value = content; ((SOLNOTECProperty<string>)getOwner().Properties[SOLNOTECOwnerProperty.SPINNER]).Value = spinner;
            ((SOLNOTECProperty<string>)getOwner().Properties[SOLNOTECOwnerProperty.VALUE]).Value = label; ((SOLNOTECProperty<string>)getOwner().Properties[SOLNOTECOwnerProperty.LABEL]).Value = label; }
            if(state) updateStatus();  }
        private string uiRelayEnabled()
            { onConsole?.Invoke($"{"CPLLCSDKDeviceListRelays "}UIRelayEnabled name{getDevice().Name} isHome:{getSettings().hasHome} isRoom:{getSettings().hasRoom} isClick:{getSettings().hasClick} isTileOnly:{getSettings().hasTileOnly} isPin:{getSettings().hasPin}");
            // Page order is PIN, standby, HVAC controls, relay list, then HVAC sync, followed by
            // the list's own sub-pages and alerts in the footer.
            return CPLLCSDKUIX.uiHeader(getSettings().hasHome,getSettings().hasRoom,getSettings().hasClick,getSettings().hasTileOnly,getSettings().hasPin) + CPLLCSDKUIX.uiPageBegin("Relay Settings",true) + getPinCode()?.createUI(15) +
                (hasStandby                 ? getStandbyToggle()?.createUI(12)     : string.Empty) +
                (modeOn                     ? getHVAC()?.createUI(12,false) : string.Empty) +
					getListRelays()?.createUI(12) + (modeOn ? getHVAC()?.createSyncUI(12) : string.Empty) +
				CPLLCSDKUIX.uiPageEnd() + getListRelays()?.createPages() + CPLLCSDKUIX.uiFooter(getListRelays()?.createAlerts(6) ?? string.Empty); }
		private string uiRelayDisabled()
			{ onConsole?.Invoke("CPLLCSDKDeviceListRelays " + getDevice().Name + " UIRelayDisabled");
			// The disabled page omits the PIN and click options from the header.
			return CPLLCSDKUIX.uiHeader(getSettings().hasHome,getSettings().hasRoom) + CPLLCSDKUIX.uiPageBegin("Relay Settings",true) + CPLLCSDKUIX.uiPageEnd() + CPLLCSDKUIX.uiFooter(string.Empty); }
		public void update()
			{ updateLicenseState(getOwner().isLicensed); onConsole?.Invoke($"{"CPLLCSDKDeviceListRelays "}update name{getDevice().Name} modeOn{modeOn}");
			// Thermostat logic runs only when mode control is on. Values are refreshed before
			// modeUpdate, which needs current temperature and setpoints.
			if(modeOn && getHVAC() != null) { getHVAC().updateDeviceValues(); modeUpdate(); } updateIODevices(); updateUI(); updateStatus(); }
		public void updateUIInitialize() {   onConsole?.Invoke("CPLLCSDKDeviceListRelays "      + getDevice().Name + " updateUIInitialize title:" + getSettings().uiTitle);                     
            using(getOwner().Base.PropertyChangeTracker.StartBatchedUpdate(false)) {
            ((SOLNOTECProperty<string>)getOwner().Properties[SOLNOTECOwnerProperty.TITLE]).Value = getSettings().uiTitle;
			getEnableDisable()?.initializeUI();
            getPinCode()?.initializeUI(); getListRelays()?.initializeUI(); if(hasStandby) getStandbyToggle()?.initializeUI("Standby"); if(modeOn) getHVAC()?.initializeUI(); }
            // Initialization is flagged only after the initial state and status are pushed.
            // setSubRelays and updateUI check this flag.
            updateIODevices(); updateStatus(); getOwner().isInitialized = true; }
		public void updateUI()
			{ updateLicenseState(getOwner().isLicensed);
			try {
			// Nothing is refreshed while the base device reports an error, the owner is
			// initializing, or the license is missing.
			var hide = getOwner().Base._hasError || getOwner().initializing || !getOwner().isLicensed;
			onConsole?.Invoke($"{"CPLLCSDKDeviceListRelays "}updateUI name{getDevice().Name} hide:{getOwner().Base._hasError} initializing:{getOwner().initializing} licensed:{getOwner().isLicensed} enabled:{getOwner().isEnabled}");
			if(hide) return; if(!getOwner().isInitialized) updateUIInitialize();
            using(getOwner().Base.PropertyChangeTracker.StartBatchedUpdate(false)) { getPinCode()?.updateUI(true,true); if(modeOn) getHVAC()?.updateUI(true,true); }
            // The status tile is refreshed here only for HVAC, since its label and icon depend on
            // sensor values.
            if(modeOn) updateStatus(); }
            catch(Exception e) { onException?.Invoke("updateUI Error:" + getDevice().Name + " update failure",e); } }

		private void enableDisableChanged(bool state)
			{ onConsole?.Invoke($"{"CPLLCSDKDeviceListRelays "}enableDisableChanged name:{getDevice().Name} state:{state}");
			enableDisableUI(state); }

		private void pinLocked()
			{ onConsole?.Invoke("CPLLCSDKDeviceListRelays " + getDevice().Name + " pinLocked");
			// Mirrors the PIN state into settings so the next page rebuild shows or hides the PIN
			// control.
			getSettings().hasPin = getPinCode().hasPinCode; }

		private void pinUnlocked()
			{ onConsole?.Invoke("CPLLCSDKDeviceListRelays " + getDevice().Name + " pinUnlocked");
			getSettings().hasPin = getPinCode().hasPinCode; }

		private void hvacButtonPressed()
			{ getPinCode()?.timerExtend(); modeEnableTimer(); }

		private string relayLabel(int i)
			{ return getListRelays().ioLabel(i); }

		/// <summary>
		/// Runs the full refresh, including the thermostat pass, once the button debounce expires.
		/// </summary>
		private void modeTimerElapsed()
			{ update(); }
			}
    }
