using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Crestron.DeviceDrivers.SDK.EntityModel;
using SOLNOTEC.BaseClass;
using SOLNOTEC.SDK.Extension;

namespace SOLNOTEC.SDK.Device
{
/// <summary>
/// Generic appliance UI device extension for SDK-based devices.
/// </summary>
public partial class CPLLCSDKDeviceAppliance : ICPLLCDevice, ICPLLCDeviceExtension, IDisposable
{
    // Change event keys.
    public const string ceStarted = "ceCycleStarted";
    public const string ceEnded = "ceCycleEnded";
    public const string cePaused = "ceCyclePaused";
    public const string ceResumed = "ceCycleResumed";
    public const string ceFinished = "ceCycleFinished";
    public const string ceUnloaded = "ceLoadRemoved";
    public const string ceDoorOpened = "ceDoorOpened";
    public const string ceDoorClosed = "ceDoorClosed";
    public const string ceOffline = "ceOffline";
    public const string ceOnline = "ceOnline";
    public const string ceAlert = "ceAlert";
    public const string ceSetting = "ceSet";

    /// <summary>
    /// Called by the device driver to write messages to the console.
    /// </summary>
    private Action<string> _onConsole;
    public Action<string> onConsole
    {
        get { return getOwner()?.isTesting ?? true ? _onConsole : null; }
        set { _onConsole = value; }
    }

    /// <summary>
    /// Called when an internal exception occurs.
    /// </summary>
    public Action<string, Exception> onException;

    /// <summary>
    /// Called when the base class needs to add properties and attributes.
    /// </summary>
    public Action addAttributes;

    /// <summary>
    /// Internal appliance device.
    /// </summary>
    private SOLNOTECApplianceDevice _device;
    internal SOLNOTECApplianceDevice getDevice()
    {
        return _device;
    }
    internal void setDevice(SOLNOTECApplianceDevice value)
    {
        _device = value;
    }

    /// <summary>
    /// Internal extension owner.
    /// </summary>
    private ICPLLCOwner _owner;
    internal ICPLLCOwner getOwner()
    {
        return _owner;
    }
    internal void setOwner(ICPLLCOwner value)
    {
        _owner = value;
    }

    /// <summary>
    /// Internal device settings.
    /// </summary>
    private CPLLCSDKDeviceSettings _settings;
    internal CPLLCSDKDeviceSettings getSettings()
    {
        return _settings;
    }
    internal void setSettings(CPLLCSDKDeviceSettings value)
    {
        _settings = value;
    }

    /// <summary>
    /// Internal extension UI screen.
    /// </summary>
    private CPLLCSDKExtensionUIScreen _screen;
    private CPLLCSDKExtensionUIScreen getScreen()
    {
        return _screen;
    }
    private void setScreen(CPLLCSDKExtensionUIScreen value)
    {
        _screen = value;
    }

    /// <summary>
    /// Internal extension UI enable/disable.
    /// </summary>
    private CPLLCSDKExtensionUIEnableDisable _enableDisable;
    private CPLLCSDKExtensionUIEnableDisable getEnableDisable()
    {
        return _enableDisable;
    }
    private void setEnableDisable(CPLLCSDKExtensionUIEnableDisable value)
    {
        _enableDisable = value;
    }

    /// <summary>
    /// Internal extension UI pin code.
    /// </summary>
    private CPLLCSDKExtensionUIPinCode _pinCode;
    private CPLLCSDKExtensionUIPinCode getPinCode()
    {
        return _pinCode;
    }
    private void setPinCode(CPLLCSDKExtensionUIPinCode value)
    {
        _pinCode = value;
    }

    /// <summary>
    /// Internal extension UI text list.
    /// </summary>
    private CPLLCSDKExtensionUITextList _textList;
    private CPLLCSDKExtensionUITextList getTextList()
    {
        return _textList;
    }
    private void setTextList(CPLLCSDKExtensionUITextList value)
    {
        _textList = value;
    }

    /// <summary>
    /// Internal extension UI start button.
    /// </summary>
    private CPLLCSDKExtensionUIButton _uiStart;
    private CPLLCSDKExtensionUIButton getStartButton()
    {
        return _uiStart;
    }
    private void setStartButton(CPLLCSDKExtensionUIButton value)
    {
        _uiStart = value;
    }

    /// <summary>
    /// Internal extension UI stop button.
    /// </summary>
    private CPLLCSDKExtensionUIButton _uiStop;
    private CPLLCSDKExtensionUIButton getStopButton()
    {
        return _uiStop;
    }
    private void setStopButton(CPLLCSDKExtensionUIButton value)
    {
        _uiStop = value;
    }

    private readonly List<CPLLCSDKApplianceToggle> _toggles = new List<CPLLCSDKApplianceToggle>();
    private readonly List<CPLLCSDKApplianceSlider> _sliders = new List<CPLLCSDKApplianceSlider>();
    private readonly List<CPLLCSDKApplianceCommandGroup> _commandGroups = new List<CPLLCSDKApplianceCommandGroup>();
    private readonly List<CPLLCSDKApplianceMode> _modeDropDowns = new List<CPLLCSDKApplianceMode>();

    /// <summary>
    /// Extension UI program choice drop-down list.
    /// </summary>
    private CPLLCSDKExtensionUIDropDown _programs;

    /// <summary>
    /// Change events.
    /// </summary>
    private SOLNOTECChangeEvent _eventStarted;
    private SOLNOTECChangeEvent _eventPaused;
    private SOLNOTECChangeEvent _eventFinished;
    private SOLNOTECChangeEvent _eventDoorOpened;
    private SOLNOTECChangeEvent _eventOffline;

    /// <summary>
    /// Constructor.
    /// </summary>
    public CPLLCSDKDeviceAppliance(ICPLLCOwner owner, SOLNOTECApplianceDevice device)
    {
        try
        {
            // Get device and owner.
            setDevice(device);
            setOwner(owner);
            setSettings(owner.Settings);

            // Initialize the UI.
            if (getSettings().hasEnableDisable)
                setEnableDisable(new CPLLCSDKExtensionUIEnableDisable(getOwner(), "Enabled", 0));
            setScreen(new CPLLCSDKExtensionUIScreen(getOwner(), getDevice(), getSettings(), 10));
            setPinCode(new CPLLCSDKExtensionUIPinCode(getOwner(), getDevice(), getSettings(), 20));
            setStartButton(createButton(40, "Start", "sysoff"));
            setStopButton(createButton(41, "Stop", "Stop"));
            setTextList(new CPLLCSDKExtensionUITextList(getOwner(), "Appliance Status", 100, 20, false, false));

            // Initialize toggle switches.
            var numControl = 60;
            foreach (var setting in getDevice().settings.Where(x => x.type == SOLNOTECApplianceSettingType.boolean).Take(10))
            {
                _toggles.Add(new CPLLCSDKApplianceToggle
                {
                    setting = setting,
                    toggle = new CPLLCSDKExtensionUIToggleSwitch(getOwner(), setting.name, numControl++, "Toggle", "Off")
                    {
                        hasSequence = true, hasSave = false,
                    },
                });
            }

            // Initialize sliders.
            numControl = 70;
            foreach (var setting in getDevice().settings.Where(x => x.type == SOLNOTECApplianceSettingType.range).Take(10))
            {
                var uiName = String.IsNullOrEmpty(setting.units) ? setting.name : $"{setting.name} {setting.units}";
                var slider = new CPLLCSDKExtensionUISlider<double>(getOwner(), uiName, numControl++, string.Empty)
                {
                    SequenceName = $"Range {uiName}",
                    hasSave = false, useGroup = false,
                };
                slider.setRange(setting.min, setting.max, setting.step > 0 ? setting.step : 1);
                _sliders.Add(new CPLLCSDKApplianceSlider()
                {
                    setting = setting, slider = slider, settingKey = uiName,
                    last_min = setting.min, last_max = setting.max, last_step = setting.step,
                });
            }

            // Initialize commands.
            numControl = 42;
            foreach (var command in getDevice().commands.Where(x => x.type == SOLNOTECApplianceCommandType.boolean).Take(6))
            {
                _commandGroups.Add(new CPLLCSDKApplianceCommandGroup()
                {
                    command = command, button = createButton(numControl++, command.name, string.IsNullOrEmpty(command.icon) ? "Switch" : command.icon),
                });
            }

            // Programs are a device-specific Program choice drop-down.
            if (getDevice().programs.Count > 0)
                _programs = new CPLLCSDKExtensionUIDropDown(getOwner(), "Programs", 30, getSettings()) { SequenceName = "Program", hasChoiceEvents = true, hasSave = false };

            // Modes are choice drop-downs.
            numControl = 50;
            foreach (var mode in getDevice().modes.Where(x => x.choices != null && x.choices.Count > 0).Take(10))
            {
                _modeDropDowns.Add(new CPLLCSDKApplianceMode()
                {
                    mode = mode, dropDown = new CPLLCSDKExtensionUIDropDown(getOwner(), mode.name, numControl++, getSettings())
                    {
                        SequenceName = $"Range {mode.name}",
                        hasChoiceEvents = true, hasSave = false,
                    },
                });
            }
        }
        catch (Exception ex)
        {
            onException?.Invoke($"iLib Device '{getDevice()?.Name}' unable to construct.", ex);
            throw;
        }
    }

    /// <summary>
    /// Create a command-only control button.
    /// </summary>
    private CPLLCSDKExtensionUIButton createButton(int numButton, string text, string icon)
    {
        return new CPLLCSDKExtensionUIButton(getOwner(), null, numButton, new CPLLCSDKUIXButton()
        {
            text = text, uiText = text, icon = icon,
            active = true, hasAction = true, noAttributes = true, // Command only.
        });
    }

    /// <summary>
    /// Start and stop buttons.
    /// </summary>
    private IEnumerable<CPLLCSDKExtensionUIButton> getStartStopButtons()
    {
        yield return getStartButton();
        yield return getStopButton();
    }

    /// <summary>
    /// Return <c>true</c> if the appliance supports any of the start and stop commands.
    /// </summary>
    private bool hasStartStop()
    {
        return getDevice().hasStart || getDevice().hasStop;
    }

    /// <summary>
    /// Dispose of the owned components.
    /// </summary>
    public void Dispose()
    {
        getEnableDisable()?.Dispose();
        getScreen()?.Dispose();
        getPinCode()?.Dispose();
        getTextList()?.Dispose();
        getStartButton()?.Dispose();
        getStopButton()?.Dispose();
        foreach (var command in _commandGroups)
            command.button.Dispose();
        foreach (var setting in _toggles)
            setting.toggle.Dispose();
        foreach (var setting in _sliders)
            setting.slider.Dispose();
        _programs?.Dispose();
        foreach (var mode in _modeDropDowns)
            mode.dropDown.Dispose();
    }

	/// <summary>
	/// Link the device with extension so we can begin to use it. This is typically called
	/// once the device has been fully initialized and is online.
	/// </summary>
	public void Link()
	{
		try
		{
            onConsole?.Invoke($"iLib Device '{getDevice().Name}' linking (testing={getSettings().isTesting}).");

            // Link UI components.
            if (getEnableDisable() != null)
            {
                getEnableDisable().onConsole = _onConsole;
                getEnableDisable().onException += onException;
                getEnableDisable().onValueChanged += onEnableDisableChanged;
            }
            else
                enableDisableUI(true);
            getScreen().onConsole = _onConsole;
            getScreen().onException += onException;
            getTextList().onConsole = _onConsole;
            getTextList().onException = onException;
            getTextList().Link(getSettings().isTesting);
            getPinCode().onConsole = _onConsole;
            getPinCode().onException += onException;
            getPinCode().Link(getSettings().isTesting);
            getPinCode().onPinLocked += handlePinLocked;
            getPinCode().onPinUnLocked += handlePinUnlocked;

            // Mandatory button presses.
            linkButton(getStartButton(), onStartPressed); linkButton(getStopButton(), onStopPressed);

            // Link additional commands.
            foreach (var command in _commandGroups)
            {
                var applianceCommand = command.command;
                linkButton(command.button, () => onCommandPressed(applianceCommand));
            }

            // Link toggle switches.
            foreach (var setting in _toggles)
            {
                linkToggle(setting.setting, setting.toggle);
            }

            // Link sliders.
            foreach (var setting in _sliders)
            {
                linkSlider(setting.setting, setting.slider);
            }

            // Link program choice list.
            if (_programs != null)
            {
                _programs.onConsole = _onConsole;
                _programs.onException = onException;
                _programs.onValueChanged = onProgramChanged;
                _programs.setValue(getDevice().program ?? String.Empty);
            }

            // Link mode choice lists.
            foreach (var mode in _modeDropDowns)
            {
                linkDropDown(mode);
            }

            // Initialize the UI.
            updateUIInitialize(); updateUI();
		}
		catch (Exception e)
		{
            onException?.Invoke($"iLib Device '{getDevice().Name}' unable to link.", e);
		}
	}

    /// <summary>
    /// Link a button with extension action.
    /// </summary>
    private void linkButton(CPLLCSDKExtensionUIButton widget, Action action)
    {
        widget.onConsole = _onConsole;
        widget.onException += onException;
        widget.onButtonPressed = () =>
        {
            action?.Invoke();
        };
    }

    /// <summary>
    /// Link a toggle switch with extension action.
    /// </summary>
    private void linkToggle(SOLNOTECApplianceSetting setting, CPLLCSDKExtensionUIToggleSwitch widget)
    {
        widget.onConsole = _onConsole;
        widget.onException += onException;
        widget.onValueChanged += value => onToggleChanged(setting, value);
        widget.setValue(setting.isOn);
    }

    /// <summary>
    /// Link a slider switch with extension action.
    /// </summary>
    private void linkSlider(SOLNOTECApplianceSetting setting, CPLLCSDKExtensionUISlider<double> widget)
    {
        widget.onConsole = _onConsole;
        widget.onException += onException;
        widget.onValueChanged += value => onSliderChanged(setting, value);
        widget.setValue(setting.value);
    }

    /// <summary>
    /// Link a mode drop-down list with extension action.
    /// </summary>
    private void linkDropDown(CPLLCSDKApplianceMode mode)
    {
        mode.dropDown.onConsole = _onConsole;
        mode.dropDown.onException = onException;
        mode.dropDown.onValueChanged = value => onModeChanged(mode, value);
        mode.dropDown.setValue(mode.mode.value ?? string.Empty);
    }

    /// <summary>
    /// Called when the license state is changed.
    /// </summary>
    public void licenseStateChanged(bool state)
    {
        onConsole?.Invoke($"iLib Device '{getDevice().Name}' license={state}.");
        ((SOLNOTECProperty<bool>)getOwner().Properties["Device_Available"]).Value = state;
    }

    /// <summary>
    /// Called when the extension owner changes to establish the attributes to broadcast.
    /// </summary>
    public void establishAttributes(DelegateDataDrivenConfigurationController.ApplyConfigurationItemValuesFunc func)
    {
        try
        {
            onConsole?.Invoke($"iLib Device '{getDevice().Name}' establish attributes (testing: {getOwner().isTesting})...");
            getOwner().beginExtension(true, false);

            // Add all items.
            getScreen().establishAttributes();
            getPinCode().establishAttributes();
            foreach (var setting in _toggles)
            {
                setting.toggle.establishAttributes();
            }
            foreach (var setting in _sliders)
            {
                setting.slider.establishAttributes();
            }
            _programs?.establishAttributes();
            foreach (var mode in _modeDropDowns)
            {
                mode.dropDown.establishAttributes();
            }
            getEnableDisable()?.establishAttributes();
            addAttributes?.Invoke();

            // Complete appliance.
            getOwner().endExtension(func);
        }
        catch (Exception e)
        {
            onException?.Invoke($"iLib Device '{getDevice().Name}' unable to establish attributes.", e);
        }
    }

    /// <summary>
    /// Retrieve each item's values from the database.
    /// </summary>
    public void RetrieveAttributes()
    {
        onConsole?.Invoke($"iLib Device '{getDevice().Name}' retrieve attributes...");

        // Retrieve the values for the extension UI.
        getPinCode()?.retrieveAttributes();
        getSettings().hasPin = getPinCode()?.hasPinCode ?? false;
        getScreen()?.retrieveAttributes();
        getEnableDisable()?.retrieveAttributes();
        enableDisableUI(getEnableDisable()?.State ?? true);

        // Initialize events.
        foreach (var evt in new[] { _eventStarted, _eventPaused, _eventFinished, _eventDoorOpened, _eventOffline }
            .Concat(_toggles.Select(x => x.toggleEvent)))
            evt?.Reset();

        // Update data.
        update();
	}

	/// <summary>
	/// Called when the extension owner changes to establish the properties.
	/// </summary>
	public void establishProperties()
    {
        try
        {
            onConsole?.Invoke($"iLib Device '{getDevice().Name}' establish properties...");

            // Establish master and device properties.
            getOwner().Base.establishPropertiesUI();
            getOwner().Base.establishPropertiesMain();
            CPLLCSDKDeviceProperties.establish(getOwner(), "CC_UI_Device", "CC_UI_Footer", "CC_UI_Header", "CC_UI_Icon", "CC_UI_Info", "CC_UI_Status");
            getOwner().Properties["Device_Available"] = new SOLNOTECProperty<bool>(getOwner(), "Device_Available", null, null, null, null, false, true, false, null, null, null, null, null) { Value = true };

            // Add all items.
            getEnableDisable()?.establishProperties();
            getPinCode()?.establishProperties();
            getStartButton().establishProperties();
            getStopButton().establishProperties();
            foreach (var commandGroup in _commandGroups)
            {
                commandGroup.button.establishProperties();
            }
            getTextList().establishProperties();
            foreach (var setting in _toggles)
            {
                setting.toggle.establishProperties();
            }
            foreach (var setting in _sliders)
            {
                setting.slider.establishProperties();
            }
            _programs?.setAvailable(getDevice().programs);
            _programs?.establishProperties();
            foreach (var mode in _modeDropDowns)
            {
                mode.choices = new List<string>(mode.mode.choices);
                mode.dropDown.setAvailable(mode.choices);
                mode.dropDown.establishProperties();
            }
        }
        catch (Exception e)
        {
            onException?.Invoke($"iLib Device '{getDevice().Name}' establish properties...", e);
        }
    }

    /// <summary>
    /// Called when the extension owner changes to establish the UI button actions.
    /// </summary>
    public void establishActions()
    {
        onConsole?.Invoke($"iLib Device '{getDevice().Name}' establish actions (start={getDevice().hasStart} stop={getDevice().hasStop})...");

        getEnableDisable()?.establishActions();
        getPinCode()?.establishActions();
        foreach (var button in getTimers())
        {
            button.establishActions();
        }
        foreach (var command in _commandGroups)
        {
            command.button.establishActions();
        }
        foreach (var setting in _toggles)
        {
            setting.toggle.establishActions();
        }
        foreach (var setting in _sliders)
        {
            setting.slider.establishActions();
        }
        _programs?.establishActions();
        foreach (var mode in _modeDropDowns)
        {
            mode.dropDown.establishActions();
        }
    }

    /// <summary>
    /// Local list of events.
    /// </summary>
    private readonly List<string> _events = new List<string>();

    /// <summary>
    /// Called when the extension owner changes to establish the additional private and public events.
    /// </summary>
    public void establishEvents()
    {
        try
        {
            onConsole?.Invoke($"iLib Device '{getDevice().Name}' establish events...");

            getEnableDisable()?.establishEvents();
            getPinCode()?.establishEvents();

            // Remove existing events.
            foreach (var evt in new[]
                    {
                        ceStarted, ceEnded, cePaused, ceResumed, ceFinished,
                        ceUnloaded, ceDoorOpened, ceDoorClosed, ceOffline, ceOnline
                    }
                .Concat(_events))
                SOLNOTECEvent.Remove(getOwner(), evt);
            _events.Clear();
            foreach (var setting in _toggles)
            {
                SOLNOTECEvent.Remove(getOwner(), toggleEventKey(setting.setting, "Toggle"));
                SOLNOTECEvent.Remove(getOwner(), toggleEventKey(setting.setting, "Off"));
            }
            foreach (var setting in _toggles)
                setting.toggleEvent = null;
            _eventStarted = _eventPaused = _eventFinished = _eventDoorOpened = _eventOffline = null;
            if (!getSettings().hasEvents)
                return;

            // Add all items.
            foreach (var button in getTimers())
                button.establishEvents();
            foreach (var command in _commandGroups)
                command.button.establishEvents();
            _programs?.establishEvents();
            foreach (var mode in _modeDropDowns)
                mode.dropDown.establishEvents();

            // Add master events.
            _eventStarted = createChangeEvent(ceStarted, "Cycle Started", ceEnded, "Cycle Ended");
            _eventPaused = createChangeEvent(cePaused, "Cycle Paused", ceResumed, "Cycle Resumed");
            _eventFinished = createChangeEvent(ceFinished, "Cycle Finished", ceUnloaded, "Load Removed");
            _eventOffline = createChangeEvent(ceOffline, "Offline", ceOnline, "Online");

            // Add known events.
            if (getDevice().hasDoor)
                _eventDoorOpened = createChangeEvent(ceDoorOpened, "Door Opened", ceDoorClosed, "Door Closed");

            // Add toggle events.
            foreach (var setting in _toggles)
            {
                setting.toggleEvent = createChangeEvent(toggleEventKey(setting.setting, "Toggle"), setting.setting.name + " Switch Toggled", toggleEventKey(setting.setting, "Off"), setting.setting.name + " Switch Off");
            }

            // Alert names that match a master event name get a distinct name.
            var presetEvents = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
            {
                "Cycle Started", "Cycle Ended", "Cycle Paused", "Cycle Resumed", "Cycle Finished",
                "Load Removed", "Offline", "Online", "Door Opened", "Door Closed",
            };

            // Add new missing alert events by name.
            foreach (var alert in getDevice().alerts.Distinct(StringComparer.OrdinalIgnoreCase))
            {
                var eventKey = alertEventKey(alert);
                if (_events.Contains(eventKey))
                    continue;

                getOwner().Events[eventKey] = new SOLNOTECEvent(getOwner(), eventKey, presetEvents.Contains(alert) ? $"{alert} Switch" : alert, true);
                _events.Add(eventKey);
            }
        }
        catch (Exception e)
        {
            onException?.Invoke($"iLib Device '{getDevice().Name}' establish events...", e);
        }
    }

    /// <summary>
    /// Create a dependent event with opposite logic.
    /// </summary>
    private SOLNOTECChangeEvent createChangeEvent(string eventOn, string textOn, string eventOff, string textOff)
    {
        return new SOLNOTECChangeEvent(getOwner(), eventOn, textOn, eventOff, textOff) { onConsole = _onConsole, onException = onException };
    }

    /// <summary>
    /// Convert a setting to a <c>Toggle</c>/<c>Off</c> event key.
    /// </summary>
    private static string toggleEventKey(SOLNOTECApplianceSetting setting, string suffix)
    {
        var sb = new StringBuilder("SW");
        foreach (var c in setting.name ?? string.Empty)
        {
            if (char.IsLetterOrDigit(c))
                sb.Append(c);
        }
        return sb.Append(suffix).ToString();
    }

    /// <summary>
    /// Convert a device/appliance alert to an event key, stripping any punctuation, etc.
    /// </summary>
    private static string alertEventKey(string alert)
    {
        var sb = new StringBuilder("AE");
        foreach (var c in alert ?? string.Empty)
        {
            if (char.IsLetterOrDigit(c))
                sb.Append(c);
        }
        return sb.ToString();
    }

    /// <summary>
    /// Called when the device receives an alert to trigger the matching event.
    /// </summary>
    public bool alert(string name)
    {
        onConsole?.Invoke($"iLib Device '{getDevice().Name}' alert '{name}' (licensed={getOwner().isLicensed} enabled={getOwner().isEnabled})...");
        try
        {
            if (getOwner().isLicensed && getOwner().isEnabled && (getEnableDisable()?.State ?? true))
            {
                var alert = alertEventKey(name);
                if (getOwner().Events.ContainsKey(alert))
                {
                    getOwner().Events[alert].Trigger();
                    return true;
                }
            }
        }
        catch (Exception e)
        {
            onException?.Invoke($"iLib Device '{getDevice().Name}' unable to alert.", e);
        }
        return false;
    }

    /// <summary>
    /// Called after the establishProperties and retrieveAttributes methods.
    /// </summary>
    public void handleInitialization()
    {
        onConsole?.Invoke($"iLib Device '{getDevice().Name}' handle initialization.");
        update();
    }

    /// <summary>
    /// Enable/Disable all fields.
    /// </summary>
    /// <param name="state"></param>
    public void enableDisableUI(bool state)
    {
        onConsole?.Invoke($"iLib Device '{getDevice().Name}' enable={state}.");

        // Refresh the info box.
        var reqDevice = state ? createUIInfo() : createUIBlank();
        var reqInfo = state ? string.Empty : "AC Unit";

        // Do as a transaction.
        using (getOwner().Base.PropertyChangeTracker.StartBatchedUpdate(false))
        {
            // Update UI container.
            ((SOLNOTECProperty<string>)getOwner().Properties["CC_UI_Device"]).Value = reqDevice;
            ((SOLNOTECProperty<string>)getOwner().Properties["CC_UI_Info"]).Value = reqInfo;
        }

        setUI(state);
    }

    /// <summary>
    /// Assemble the HTML for the data pane.
    /// </summary>
    private string createUIInfo()
    {
        onConsole?.Invoke($"iLib Device '{getDevice().Name}' createUIInfo(home={getSettings().hasHome} room={getSettings().hasRoom} tile={getSettings().hasTileOnly} pin={getSettings().hasPin} start={getDevice().hasStart} stop={getDevice().hasStop})...");

        var htmlButtons = string.Empty;

        // Add drop-down lists.
        var listDrops = new List<CPLLCSDKExtensionUIDropDown>();
        if (_programs != null)
            listDrops.Add(_programs);
        listDrops.AddRange(_modeDropDowns.Select(x => x.dropDown));

        for (var i = 0; i < listDrops.Count; i += 2)
        {
            htmlButtons += CPLLCSDKUIX.uiButtonGroupBegin(15)
                + string.Concat(listDrops.Skip(i).Take(2).Select(x => x.createUI()))
                + CPLLCSDKUIX.uiButtonGroupEnd(15);
        }

        // Add start/stop buttons.
        if (hasStartStop())
        {
            htmlButtons += CPLLCSDKUIX.uiButtonGroupBegin(15);
            foreach (var button in getTimers())
                htmlButtons += button.createUI(18);
            htmlButtons += CPLLCSDKUIX.uiButtonGroupEnd(15);
        }

        // Add buttons.
        for (var i = 0; i < _commandGroups.Count; i += 3)
        {
            htmlButtons += CPLLCSDKUIX.uiButtonGroupBegin(15)
                + string.Concat(_commandGroups.Skip(i).Take(3).Select(x => x.button.createUI()))
                + CPLLCSDKUIX.uiButtonGroupEnd(15);
        }

        // Add toggle buttons.
        foreach (var setting in _toggles)
        {
            htmlButtons += setting.toggle.createUI(12);
        }

        // Add slider buttons.
        foreach (var setting in _sliders)
        {
            htmlButtons += setting.slider.createUI(12);
        }

        // Add control buttons.
        if (htmlButtons.Length > 0)
            htmlButtons = CPLLCSDKUIX.uiControlGroupBegin("CC_UI_Control", 12) + htmlButtons + CPLLCSDKUIX.uiControlGroupEnd(12);

        // Add list.
        return CPLLCSDKUIX.uiHeader(getSettings().hasHome, getSettings().hasRoom, false, getSettings().hasTileOnly, getSettings().hasPin)
            + CPLLCSDKUIX.uiPageBegin("medium CC_UI_4WS_Erase_ALL Pad3", true)
            + getPinCode()?.createUI(15)
            + htmlButtons
            + getTextList().createUI(12)
            + CPLLCSDKUIX.uiPageEnd()
            + CPLLCSDKUIX.uiFooter(string.Empty);
    }

    /// <summary>
    /// Clear the UI components.
    /// </summary>
    private string createUIBlank()
    {
        onConsole?.Invoke($"iLib Device '{getDevice().Name}' createUIBlank...");

        return CPLLCSDKUIX.uiHeader(getSettings().hasHome, getSettings().hasRoom)
            + CPLLCSDKUIX.uiPageBegin("medium CC_UI_4WS_Erase_ALL Pad3", true)
            + CPLLCSDKUIX.uiPageEnd() + CPLLCSDKUIX.uiFooter(string.Empty);
    }

    /// <summary>
    /// Set the icon, header, footer and status of the UI.
    /// </summary>
    private void setUI(bool state)
    {
        var reqAnimate = state ? createUIAnimation() : "no";
        var reqIcon = (getDevice().isRunning && !string.IsNullOrEmpty(getSettings().iconClose)) ? getSettings().iconClose : getSettings().iconOpen;

        onConsole?.Invoke($"iLib Device '{getDevice().Name}' setUI(animate={reqAnimate} icon={reqIcon}");

        // Do as a transaction.
        using (getOwner().Base.PropertyChangeTracker.StartBatchedUpdate(false))
        {
            // Update UI container.
            ((SOLNOTECProperty<string>)getOwner().Properties["CC_UI_Icon"]).Value = reqIcon;
            ((SOLNOTECProperty<string>)getOwner().Properties["CC_UI_Header"]).Value = getSettings().uiTitle;
            ((SOLNOTECProperty<string>)getOwner().Properties["CC_UI_Footer"]).Value = reqAnimate;
            ((SOLNOTECProperty<string>)getOwner().Properties["CC_UI_Status"]).Value = reqAnimate;
        }
    }

    /// <summary>
    /// Return <c>true</c> if the appliance is unavailable or offline.
    /// </summary>
    private bool isOffline()
    {
        return !getDevice().isAvailable || getDevice().status == SOLNOTECApplianceStatus.offline;
    }

    /// <summary>
    /// Assemble the text for the data pane status.
    /// </summary>
    private string createUIAnimation()
    {
        if (isOffline())
            return "Offline";
        var timeRemaining = getTimeRemaining();
        if ((!getDevice().isRunning && getDevice().status != SOLNOTECApplianceStatus.paused) || timeRemaining.Length <= 0)
            return getStatusText();
        return getStatusText() + " " + timeRemaining;
    }

    /// <summary>
    /// Assemble the text for the appliance status.
    /// </summary>
    private string getStatusText()
    {
        if (!string.IsNullOrEmpty(getDevice().statusText))
            return getDevice().statusText;
        switch (getDevice().status)
        {
            case SOLNOTECApplianceStatus.off:      return "Off";     // The appliance is powered off
            case SOLNOTECApplianceStatus.idle:     return "Ready";   // The appliance is powered on, but not running
            case SOLNOTECApplianceStatus.running:  return "Started"; // The appliance is running a cycle
            case SOLNOTECApplianceStatus.paused:   return "Paused";  // The appliance is running a cycle, but paused at the moment
            case SOLNOTECApplianceStatus.delayed:  return "Delayed"; // The appliance is running a cycle, but preceded by a start delay
            case SOLNOTECApplianceStatus.finished: return "Ended";   // The appliance finished a cycle, but not yet turned off
            case SOLNOTECApplianceStatus.offline:  return "Offline"; // Offline
            default: return "Unknown"; // The appliance status is unknown
        }
    }

    /// <summary>
    /// Assemble the time remaining if a timer is present.
    /// </summary>
    private string getTimeRemaining()
    {
        if (!getDevice().hasTimer || getDevice().secondsRemaining <= 0)
            return String.Empty;

        var delay = (getDevice().secondsRemaining + 59) / 60; // In minutes, adjusted forwards.
        if (delay < 60)
            return string.Format("{0:D} mins", delay);
        return string.Format("{0:D} hr {1:D} min", delay / 60, delay % 60);
    }

    /// <summary>
    /// Get the data and fill in appliance attributes and properties.
    /// </summary>
    public void update()
	{
        onConsole?.Invoke($"iLib Device '{getDevice().Name}' update (on={getDevice()})...");
        if (getOwner().Base._hasError || getOwner().initializing || !getOwner().isLicensed)
            return;

		try
		{
            // Detect changed choices and ranges.
            detectChanges();

            using (getOwner().Base.PropertyChangeTracker.StartBatchedUpdate(false))
            {
                // Appliance available.
                ((SOLNOTECProperty<bool>)getOwner().Properties["Device_Available"]).Value = getDevice().isAvailable;

                // Status text list.
                getTextList().setLines(createTextLines());

                updateEnabled();
                foreach (var setting in _toggles)
                {
                    setting.toggle.setValue(setting.setting.isOn);
                }
                foreach (var setting in _sliders)
                {
                    setting.slider.setValue(setting.setting.value);
                }
                _programs?.setValue(getDevice().program ?? String.Empty);
                foreach (var mode in _modeDropDowns)
                {
                    mode.dropDown.setValue(mode.mode.value ?? string.Empty);
                }
            }

            // Update the UI header and status.
            setUI(getEnableDisable()?.State ?? true);

            // Update events.
            updateEvents();
		}
		catch (Exception e)
		{
            onException?.Invoke($"iLib Device '{getDevice().Name}' unable to update.", e);
        }
    }

    /// <summary>
    /// Detect changes before the update()!
    /// </summary>
    private void detectChanges()
    {
        bool definitionChanged = false;

        // Detect drop-down choice list changes.
        foreach (var mode in _modeDropDowns)
        {
            if (mode.choices != null && !mode.choices.SequenceEqual(mode.mode.choices))
            {
                onConsole?.Invoke($"iLib Device '{getDevice().Name}' detected changes in choice '{mode.mode.name}' count={mode.mode.choices.Count}.");
                mode.choices = new List<string>(mode.mode.choices);
                mode.dropDown.updateAvailable(mode.choices);
                definitionChanged = true;
            }
        }

        // Detect slider changes.
        foreach (var slider in _sliders)
        {
            var setting = slider.setting;
            if (slider.last_min != setting.min || slider.last_max != setting.max || slider.last_step != setting.step)
            {
                onConsole?.Invoke($"iLib Device '{getDevice().Name}' detected changes in range '{setting.name}' range=({setting.min}..{setting.max} @{setting.step}).");
                slider.last_min = setting.min;
                slider.last_max = setting.max;
                slider.last_step = setting.step;
                slider.slider.updateRange(setting.min, setting.max, setting.step > 0 ? setting.step : 1);
                definitionChanged = true;
            }
        }
        if (definitionChanged)
            getOwner().Entity.RaiseDefinitionChangedEvent(); // Command range change.
    }

    /// <summary>
    /// Enable buttons if required.
    /// </summary>
    private void updateEnabled()
    {
        var reqOnline = !isOffline();

        // Enable some/all commands and controls based on the current state.
        var reqCommand = (getDevice().isRunning || getDevice().status == SOLNOTECApplianceStatus.paused || getDevice().status == SOLNOTECApplianceStatus.delayed);
        var reqActive = reqOnline && getDevice().canControl;
        if (getDevice().hasStart)
            getStartButton().updateUI(getStartButton().Value.text, getStartButton().Value.icon, true, reqOnline && getDevice().canStart && !getDevice().isRunning);
        if (getDevice().hasStop)
            getStopButton().updateUI(getStopButton().Value.text, getStopButton().Value.icon, true, reqOnline && getDevice().canStop && reqCommand);

        foreach (var command in _commandGroups)
        {
            command.button.updateUI(command.button.Value.text, command.button.Value.icon, true, reqActive && command.command.enabled);
        }

        _programs?.updateUI(true, reqOnline && getDevice().canStart && !reqCommand);
        foreach (var mode in _modeDropDowns)
        {
            mode.dropDown.updateUI(true, reqActive && mode.mode.enabled);
        }

        // Enable/disable toggles and sliders.
        foreach (var setting in _toggles)
        {
            setting.toggle.updateUI(true, reqActive && setting.setting.enabled);
        }
        foreach (var setting in _sliders)
        {
            setting.slider.updateUI(true, reqActive && setting.setting.enabled);
        }
    }

    /// <summary>
    /// Format a date as time only for today, otherwise as date and time.
    /// </summary>
    private static string formatDate(DateTime value)
    {
        if (value.Date == DateTime.Today)
            return string.Format("{0:HH:mm:ss}", value);
        return string.Format("{0:yyyy-MM-dd HH:mm:ss}", value);
    }

	/// <summary>
	/// Assemble the lines for the text list.
	/// </summary>
	private List<string> createTextLines()
	{
		var lines = new List<string>();

        // Always present lines.
        var device = getDevice();
        lines.Add("Status: " + (isOffline() ? "Offline" : getStatusText()));
        if (device.hasCycle && !String.IsNullOrEmpty(device.cycle))
            lines.Add("Cycle: " + device.cycle);
        if (device.hasStage && !String.IsNullOrEmpty(device.stage))
            lines.Add("Stage: " + device.stage);
        if (device.hasTemperature)
            lines.Add(string.Format("Temp: {0:0.0#}°{1}", device.temperature, device.isCelsius ? "C" : "F"));

        // Optional lines.
        var timeRemaining = getTimeRemaining();
        if (timeRemaining.Length > 0)
            lines.Add("Remaining: " + timeRemaining);
        if (device.hasDoor)
            lines.Add("Door: " + (device.isDoorOpen ? "Open" : "Closed"));
        foreach (var line in device.details.Where(x => !String.IsNullOrWhiteSpace(x)))
            lines.Add(line);

        // Last alert received.
        if (!string.IsNullOrEmpty(device.lastAlert))
        {
            lines.Add(device.lastAlertTime != DateTime.MinValue
                ? ("Alert: " + device.lastAlert + " on " + formatDate(device.lastAlertTime) + ".")
                : ("Alert: " + device.lastAlert));
        }

        // Device name/type include manufacturer/serial numbers.
        var reqDevType = (device.Manufacturer + " " + device.applianceType + " " + device.Model).Trim();
        if (!String.IsNullOrEmpty(device.SerialNumber))
            reqDevType = (reqDevType + ", S/N " + device.SerialNumber).Trim(',', ' ');
        if (reqDevType.Length > 0)
            lines.Add(reqDevType);
        if (device.lastSeen != DateTime.MinValue)
            lines.Add("Data: " + formatDate(device.lastSeen));
        return lines;
	}

	/// <summary>
	/// Update the change events from the appliance state.
	/// </summary>
	private void updateEvents()
	{
        // If the device's UI is disabled, no need to update events.
        if (!(getEnableDisable()?.State ?? true))
            return;

        // General non-availability status.
        _eventOffline?.Update(isOffline());

        // Skip unavailable devices.
        if (isOffline() || getDevice().status == SOLNOTECApplianceStatus.unknown)
            return; // Unknown/offline.

        // Raise the master start, pause and finish events based on the status of the appliance.
        _eventStarted?.Update(getDevice().isRunning);
        _eventPaused?.Update(getDevice().status == SOLNOTECApplianceStatus.paused);
        _eventFinished?.Update(getDevice().status == SOLNOTECApplianceStatus.finished);
        if (getDevice().hasDoor)
            _eventDoorOpened?.Update(getDevice().isDoorOpen);

        // Other toggle events.
        foreach (var setting in _toggles)
        {
            setting.toggleEvent?.Update(setting.setting.isOn);
        }
    }

    /// <summary>
    /// Run the initialization of the UI that runs only once.
    /// </summary>
    public void updateUIInitialize()
    {
        onConsole?.Invoke($"iLib Device '{getDevice().Name}' initialize UI {getSettings().uiTitle}");

        // Do as a transaction.
        using (getOwner().Base.PropertyChangeTracker.StartBatchedUpdate(false))
        {
            // Update UI container.
            ((SOLNOTECProperty<string>)getOwner().Properties["CC_UI_Header"]).Value = getSettings().uiTitle;

            // Initialize buttons.
            getEnableDisable()?.initializeUI();
            getPinCode()?.initializeUI();
            getStartButton().initializeUI();
            getStopButton().initializeUI();
            foreach (var commandGroup in _commandGroups)
            {
                commandGroup.button.initializeUI();
            }
            getTextList().initializeUI();
            foreach (var setting in _toggles)
            {
                setting.toggle.initializeUI(setting.setting.name);
            }
            foreach (var setting in _sliders)
            {
                setting.slider.initializeUI(setting.settingKey);
            }
            _programs?.initializeUI("Programs");
            foreach (var mode in _modeDropDowns)
            {
                mode.dropDown.initializeUI(mode.mode.name);
            }

            // Configure enabled controls.
            updateEnabled();
        }

        // Update the UI header and status.
        setUI(getEnableDisable()?.State ?? true);

        // Device executed at least once.
        getOwner().isInitialized = true;
    }

    /// <summary>
    /// Updates the UI.
    /// </summary>
    public void updateUI()
    {
        // All others check if changed before updating.
        var reqAvailable = getOwner().isLicensed && getDevice().isAvailable;
        if (getOwner().Properties.ContainsKey("Device_Available") && ((SOLNOTECProperty<bool>)getOwner().Properties["Device_Available"]).Value != reqAvailable)
            ((SOLNOTECProperty<bool>)getOwner().Properties["Device_Available"]).Value = reqAvailable;

        try
        {
            onConsole?.Invoke($"iLib Device '{getDevice().Name}' updateUI abort={getOwner().Base._hasError} init={getOwner().initializing} license={getOwner().isLicensed} enabled={getOwner().isEnabled}...");

            // Abort.
            if (getOwner().Base._hasError || getOwner().initializing || !getOwner().isLicensed)
                return;

            // Initialize once.
            if (!getOwner().isInitialized)
                updateUIInitialize();

            using (getOwner().Base.PropertyChangeTracker.StartBatchedUpdate(false))
            {
                // Basic commands available all the time.
                getPinCode()?.updateUI(true, true);
            }

            // Update data and controls.
            update();
        }
        catch (Exception e)
        {
            onException?.Invoke($"iLib Device '{getDevice().Name}' unable to updateUI.", e);
        }
    }

    /// <summary>
    /// Called when the enable/disable UI field changes.
    /// </summary>
    private void onEnableDisableChanged(bool state)
    {
        onConsole?.Invoke($"iLib Device '{getDevice().Name}' enable/disable value change={state}.");
        enableDisableUI(state);
    }

    /// <summary>
    /// Called when the pin-code UI field changes to the lock state.
    /// </summary>
    private void handlePinLocked()
    {
        onConsole?.Invoke($"iLib Device '{getDevice().Name}' pin-code value changed to lock.");

        // Core device.
        getSettings().hasPin = getPinCode().hasPinCode;
    }

    /// <summary>
    /// Called when the pin-code UI field changes to the unlock state.
    /// </summary>
    private void handlePinUnlocked()
    {
        onConsole?.Invoke($"iLib Device '{getDevice().Name}' pin-code value changed to unlock.");

        // Core device.
        getSettings().hasPin = getPinCode().hasPinCode;
    }

    /// <summary>
    /// Called when the start UI button is pressed.
    /// </summary>
    private void onStartPressed()
    {
        // Update device.
        getDevice().setStart();
    }

    /// <summary>
    /// Called when the stop UI button is pressed.
    /// </summary>
    private void onStopPressed()
    {
        // Update device.
        getDevice().setStop();
    }

    /// <summary>
    /// Called when the program choice selection changes.
    /// </summary>
    private void onProgramChanged(string value)
    {
        onConsole?.Invoke($"iLib Device '{getDevice().Name}' choice program value={value} device={getSettings().isDevice}.");

        // Watchdog.
        getPinCode()?.timerExtend();

        if (getSettings().isDevice)
            getDevice().setProgram(value);
    }

    private void onCommandPressed(SOLNOTECApplianceCommand command)
    {
        onConsole?.Invoke($"iLib Device '{getDevice().Name}' command {command.id} device={getSettings().isDevice}.");

        // Watchdog.
        getPinCode()?.timerExtend();

        if (getSettings().isDevice)
            getDevice().setCommand(command.id);
    }

    private void onToggleChanged(SOLNOTECApplianceSetting setting, bool value)
    {
        onConsole?.Invoke($"iLib Device '{getDevice().Name}' toggle {setting.id} value={value} device={getSettings().isDevice}.");

        // Watchdog.
        getPinCode()?.timerExtend();

        if (getSettings().isDevice)
            getDevice().setSetting(setting.id, value);
    }

    private void onSliderChanged(SOLNOTECApplianceSetting setting, double value)
    {
        onConsole?.Invoke($"iLib Device '{getDevice().Name}' slider {setting.id} value={value} device={getSettings().isDevice}.");

        // Watchdog.
        getPinCode()?.timerExtend();

        if (getSettings().isDevice)
            getDevice().setSettingValue(setting.id, value);
    }

    private void onModeChanged(CPLLCSDKApplianceMode mode, string value)
    {
        onConsole?.Invoke($"iLib Device '{getDevice().Name}' mode {mode.mode.id} value={value} device={getSettings().isDevice}.");

        // Watchdog.
        getPinCode()?.timerExtend();

        if (getSettings().isDevice)
            getDevice().setMode(mode.mode.id, value);
    }

    /// <summary>
    /// Internal toggle switch state.
    /// </summary>
    private sealed class CPLLCSDKApplianceToggle
    {
        /// <summary>
        /// Device setting value.
        /// </summary>
        public SOLNOTECApplianceSetting setting;
        /// <summary>
        /// UI toggle switch.
        /// </summary>
        public CPLLCSDKExtensionUIToggleSwitch toggle;
        /// <summary>
        /// UI `Toggle`/`Off` event.
        /// </summary>
        public SOLNOTECChangeEvent toggleEvent;
    }

    /// <summary>
    /// Internal slider state.
    /// </summary>
    private sealed class CPLLCSDKApplianceSlider
    {
        /// <summary>
        /// Device setting value.
        /// </summary>
        public SOLNOTECApplianceSetting setting;
        /// <summary>
        /// UI slider.
        /// </summary>
        public CPLLCSDKExtensionUISlider<double> slider;
        /// <summary>
        /// UI slider name.
        /// </summary>
        public string settingKey;

        /// <summary>
        /// Last known range values.
        /// </summary>
        public double last_min, last_max, last_step;
    }

    /// <summary>
    /// Internal command state.
    /// </summary>
    private sealed class CPLLCSDKApplianceCommandGroup
    {
        /// <summary>
        /// Device command.
        /// </summary>
        public SOLNOTECApplianceCommand command;
        /// <summary>
        /// UI button.
        /// </summary>
        public CPLLCSDKExtensionUIButton button;
    }

    /// <summary>
    /// Internal mode state.
    /// </summary>
    private sealed class CPLLCSDKApplianceMode
    {
        /// <summary>
        /// Device mode.
        /// </summary>
        public SOLNOTECApplianceMode mode;
        /// <summary>
        /// UI choice list.
        /// </summary>
        public CPLLCSDKExtensionUIDropDown dropDown;

        /// <summary>
        /// Last known choices.
        /// </summary>
        public List<string> choices;
    }
}
}
