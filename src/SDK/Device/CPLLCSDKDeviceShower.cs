/*
 * Presents a smart shower device as a touch-panel control page and keeps that page in step with
 * the device. The constructor builds the UI extensions. Link then wires their console, exception
 * and action callbacks. The owner drives the establish* methods to register attributes,
 * properties, actions and events, and calls update or updateUI whenever device state changes.
 * Temperatures are converted both ways between the device's unit and the display unit chosen in
 * settings. Mode changes are tracked in lastMode so that each change to a new mode raises its
 * event once.
 */
using Crestron.DeviceDrivers.SDK.EntityModel;
using SOLNOTEC.BaseClass;
using SOLNOTEC.SDK.Device;
using SOLNOTEC.SDK.Extension;
using SOLNOTEC.SDK.Scope;
using SOLNOTEC.Superset;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SOLNOTEC.SDK.Device
{
  public partial class CPLLCSDKDeviceShower : ICPLLCDevice, ICPLLCDeviceExtension, IDisposable
  {
    /// <summary>
    /// The number of preset buttons the constructor creates.
    /// </summary>
    public const int cMaximum = 10;

    private Action<string> consoleAction;

    public Action<string, Exception> onException;

    public Action addAttributes;

    private SOLNOTECShowerDevice device;

    private ICPLLCOwner owner;

    private CPLLCSDKDeviceSettings settings;

    private CPLLCSDKExtensionUIScreen screen;

    private CPLLCSDKExtensionUIEnableDisable enableDisable;

    private CPLLCSDKExtensionUIPinCode pinCode;

    private CPLLCSDKExtensionUIRadialGauge<long> gauge;

    private CPLLCSDKExtensionUITextDisplay display;

    private CPLLCSDKExtensionUIButton onButton;

    private CPLLCSDKExtensionUIButton offButton;

    private CPLLCSDKExtensionUISlider<long> temperatureSlider;

    /// <summary>
    /// Preset buttons are kept apart from the on and off buttons. getButtons yields them after those
    /// two; createUI and updatePresets handle them directly.
    /// </summary>
    private List<CPLLCSDKExtensionUIButton> presetButtons = new List<CPLLCSDKExtensionUIButton>();

    /// <summary>
    /// Starts at the enum's default value, so the first mode that equals that default raises no
    /// event in checkModeEvent.
    /// </summary>
    private SOLNOTECShowerMode lastMode;

    /// <summary>
    /// Its keys set both the status words and which mode events establishEvents creates and
    /// removes.
    /// </summary>
    private static readonly Dictionary<SOLNOTECShowerMode, string> modeNames;

    public Action<string> onConsole
    {
      get
      {
        // With no owner, the null-conditional falls back to true, so the action is returned. With
        // an owner, it is returned only while the owner is in testing mode; otherwise every
        // onConsole?.Invoke call is skipped.
        if (!(getOwner()?.isTesting ?? true))
        {
          return null;
        }
        return consoleAction;
      }
      set
      {
        consoleAction = value;
      }
    }

    public CPLLCSDKDeviceShower(ICPLLCOwner owner, SOLNOTECShowerDevice device)
    {
      try
      {
        // Device, owner and settings must be set first, because gaugeMinimum, gaugeMaximum and
        // createSlider read the device limits and the unit choice through them.
        this.setDevice(device);
        this.setOwner(owner);
        this.setSettings(owner.Settings);
        // The enable/disable extension is optional. Every later use goes through a null check, and
        // a missing extension means the page counts as enabled.
        if (this.getSettings().hasEnableDisable)
        {
          this.setEnableDisable(new CPLLCSDKExtensionUIEnableDisable(this.getOwner(), Names.Enable, 0));
        }
        this.setScreen(new CPLLCSDKExtensionUIScreen(this.getOwner(), this.getDevice(), this.getSettings(), 10));
        this.setPinCode(new CPLLCSDKExtensionUIPinCode(this.getOwner(), this.getDevice(), this.getSettings(), 20));
        // The gauge and slider ranges are computed once here from the current unit and device
        // limits. Nothing in this class recomputes them later.
        this.setGauge(new CPLLCSDKExtensionUIRadialGauge<long>(this.getOwner(), Names.Gauge, 60, gaugeMinimum(), gaugeMaximum(), 3));
        this.setDisplay(new CPLLCSDKExtensionUITextDisplay(this.getOwner(), Names.Display, 30, 3));
        this.setOnButton(this.createButton(40, Strings.on, Icon.IconPower));
        this.setOffButton(this.createButton(41, Strings.off, Icon.IconPower));
        this.setSlider(this.createSlider(50, Names.Temperature));
        // Creates ten preset buttons with group ids 100 to 109, each labelled by formatting its
        // one-based index.
        for (int i = 1; i <= cMaximum; i++)
        {
          getPresetButtons().Add(this.createButton(100 + i - 1, string.Format(Formats.Fluke01, i), string.Empty));
        }
      }
      catch (Exception exception)
      {
        // The device name is read null-conditionally, because the failure may happen before or
        // during setDevice.
        onException?.Invoke(Strings.ExceptionConstructing + getDevice()?.Name + Strings.DeviceShower, exception);
        throw;
      }
    }

    internal SOLNOTECShowerDevice getDevice()
    {
      return device;
    }

    internal void setDevice(SOLNOTECShowerDevice value)
    {
      device = value;
    }

    internal ICPLLCOwner getOwner()
    {
      return owner;
    }

    internal void setOwner(ICPLLCOwner value)
    {
      owner = value;
    }

    internal CPLLCSDKDeviceSettings getSettings()
    {
      return settings;
    }

    internal void setSettings(CPLLCSDKDeviceSettings value)
    {
      settings = value;
    }

    private CPLLCSDKExtensionUIScreen getScreen()
    {
      return screen;
    }

    private void setScreen(CPLLCSDKExtensionUIScreen value)
    {
      screen = value;
    }

    private CPLLCSDKExtensionUIEnableDisable getEnableDisable()
    {
      return enableDisable;
    }

    private void setEnableDisable(CPLLCSDKExtensionUIEnableDisable value)
    {
      enableDisable = value;
    }

    private CPLLCSDKExtensionUIPinCode getPinCode()
    {
      return pinCode;
    }

    private void setPinCode(CPLLCSDKExtensionUIPinCode value)
    {
      pinCode = value;
    }

    private CPLLCSDKExtensionUIRadialGauge<long> getGauge()
    {
      return gauge;
    }

    private void setGauge(CPLLCSDKExtensionUIRadialGauge<long> value)
    {
      gauge = value;
    }

    private CPLLCSDKExtensionUITextDisplay getDisplay()
    {
      return display;
    }

    private void setDisplay(CPLLCSDKExtensionUITextDisplay value)
    {
      display = value;
    }

    private CPLLCSDKExtensionUIButton getOnButton()
    {
      return onButton;
    }

    private void setOnButton(CPLLCSDKExtensionUIButton value)
    {
      onButton = value;
    }

    private CPLLCSDKExtensionUIButton getOffButton()
    {
      return offButton;
    }

    private void setOffButton(CPLLCSDKExtensionUIButton value)
    {
      offButton = value;
    }

    private CPLLCSDKExtensionUISlider<long> getSlider()
    {
      return temperatureSlider;
    }

    private void setSlider(CPLLCSDKExtensionUISlider<long> value)
    {
      temperatureSlider = value;
    }

    private List<CPLLCSDKExtensionUIButton> getPresetButtons()
    {
      return presetButtons;
    }

    private void setPresetButtons(List<CPLLCSDKExtensionUIButton> value)
    {
      presetButtons = value;
    }

    private SOLNOTECShowerMode getLastMode()
    {
      return lastMode;
    }

    private void setLastMode(SOLNOTECShowerMode value)
    {
      lastMode = value;
    }

    private CPLLCSDKExtensionUIButton createButton(int groupId, string text, string icon)
    {
      return new CPLLCSDKExtensionUIButton(getOwner(), null, groupId, new CPLLCSDKUIXButton
      {
        text = text,
        uiText = text,
        icon = icon,
        active = true,
        hasAction = true,
        noAttributes = true
      });
    }

    private CPLLCSDKExtensionUISlider<long> createSlider(int groupId, string name)
    {
      CPLLCSDKExtensionUISlider<long> slider = new CPLLCSDKExtensionUISlider<long>(getOwner(), name, groupId, string.Empty)
      {
        Label = name,
        hasSave = false,
        useGroup = false,
        Format = Formats.Space + unitSymbol()
      };
      // The slider bounds are rounded inward (ceiling of the minimum, floor of the maximum), so
      // every whole-number step stays within the device limits. For example, a device minimum of
      // 21 °C shown in Fahrenheit is 69.8 and becomes 70.
      slider.setRange((long)Math.Ceiling(toDisplayTemp(getDevice().targetTemp.min)), (long)Math.Floor(toDisplayTemp(getDevice().targetTemp.max)), 1L);
      return slider;
    }

    private long gaugeMinimum()
    {
      // The gauge floor is at most 10 in Celsius or 50 in Fahrenheit, and lower if the device
      // minimum is lower. A minimum of 30 °C gives 10; a minimum of 5 °C gives 5.
      return Math.Min(useCelsius() ? 10 : 50, (long)Math.Floor(toDisplayTemp(getDevice().targetTemp.min)));
    }

    private long gaugeMaximum()
    {
      // Rounded up, whereas the slider maximum is rounded down, so the gauge always covers the
      // slider's range.
      return (long)Math.Ceiling(toDisplayTemp(getDevice().targetTemp.max));
    }

    private bool useCelsius()
    {
      // The device's own unit is passed as the fallback, so settings decide the display unit and
      // the device unit is used when settings give no preference.
      return getSettings().isCelsius(!getDevice().useFahrenheit);
    }

    private string unitSymbol()
    {
      if (!useCelsius())
      {
        return Strings.F;
      }
      return Strings.C;
    }

    private double toDisplayTemp(double value)
    {
      // No conversion is needed when the display unit matches the device unit. Otherwise a Celsius
      // device shown in Fahrenheit maps 40 to 104, and a Fahrenheit device shown in Celsius maps
      // 104 to 40.
      if (useCelsius() == !getDevice().useFahrenheit)
      {
        return value;
      }
      if (!useCelsius())
      {
        return value * 9.0 / 5.0 + 32.0;
      }
      return (value - 32.0) * 5.0 / 9.0;
    }

    private double toDeviceTemp(double value)
    {
      // Exact inverse of toDisplayTemp: a slider value of 104 in Fahrenheit for a Celsius device
      // gives 40.
      if (useCelsius() == !getDevice().useFahrenheit)
      {
        return value;
      }
      if (!useCelsius())
      {
        return (value - 32.0) * 5.0 / 9.0;
      }
      return value * 9.0 / 5.0 + 32.0;
    }

    public void Dispose()
    {
      getEnableDisable()?.Dispose();
      getScreen()?.Dispose();
      getPinCode()?.Dispose();
      getGauge()?.Dispose();
      getDisplay()?.Dispose();
      getSlider()?.Dispose();
      foreach (CPLLCSDKExtensionUIButton item in getButtons())
      {
        item?.Dispose();
      }
    }

    public void Link()
    {
      try
      {
        onConsole?.Invoke(string.Format(Formats.Fluke07, Strings.DeviceShower, getDevice().Name, getSettings().isTesting));
        // Without an enable/disable extension nothing can change the state later, so the page is
        // published enabled at once.
        if (getEnableDisable() != null)
        {
          getEnableDisable().onConsole = consoleAction;
          // += appends this object's current onException to the extension's handler,
          // so both run. A handler assigned to onException after Link is not passed on.
          getEnableDisable().onException += onException;
          getEnableDisable().onValueChanged += onEnableDisableChanged;
        }
        else
        {
          enableDisableUI(true);
        }
        getScreen().onConsole = consoleAction;
        getScreen().onException += onException;
        getGauge().onConsole = consoleAction;
        getGauge().onException += onException;
        getDisplay().onConsole = consoleAction;
        getDisplay().onException += onException;
        getPinCode().onConsole = consoleAction;
        getPinCode().onException += onException;
        // Must run before subscribing to the lock events, with the testing flag taken from
        // settings.
        getPinCode().Link(getSettings().isTesting);
        getPinCode().onPinLocked += pinLocked;
        getPinCode().onPinUnLocked += pinUnlocked;
        this.linkButton(getOnButton(), turnOn);
        this.linkButton(getOffButton(), turnOff);
        for (int i = 0; i < getPresetButtons().Count; i++)
        {
          // Copies the loop index into a per-iteration local, because a for-loop variable is
          // shared by all closures and every preset would otherwise send the final index. Presets
          // sent to the device are one-based.
          int preset = i + 1;
          this.linkButton(getPresetButtons()[i], delegate
          {
            getDevice().setPreset(preset);
          });
        }
        getSlider().onConsole = consoleAction;
        getSlider().onException += onException;
        // Plain assignment, so it replaces any earlier slider handler instead of adding to it.
        getSlider().onValueChanged = onTargetChanged;
        // Initialization writes every value and marks the owner initialized, then updateUI
        // refreshes availability and the pin-code state.
        updateUIInitialize();
        updateUI();
      }
      catch (Exception exception)
      {
        onException?.Invoke(Strings.ExceptionConstructing + getDevice().Name + Strings.DeviceShower, exception);
      }
    }

    private void linkButton(CPLLCSDKExtensionUIButton button, Action action)
    {
      button.onConsole = consoleAction;
      button.onException += onException;
      // Assigned rather than added, so linking a button a second time replaces its action.
      button.onButtonPressed = delegate
      {
        action();
      };
    }

    public void licenseStateChanged(bool state)
    {
      // Relies on establishProperties having created the Available property, since the cast reads
      // it from the owner's property table.
      onConsole?.Invoke(string.Format(Formats.Fluke05, Strings.DeviceShower, getDevice().Name, state));
      ((SOLNOTECProperty<bool>)getOwner().Properties[EntityProperty.Available]).Value = state;
    }

    public void establishAttributes(DelegateDataDrivenConfigurationController.ApplyConfigurationItemValuesFunc func)
    {
      try
      {
        onConsole?.Invoke(string.Format(Formats.Fluke09, Strings.DeviceShower, getDevice().Name, getOwner().isTesting));
        // Extension attributes must be added between beginExtension and endExtension. The
        // addAttributes hook lets the caller add its own attributes before endExtension passes
        // everything to func.
        getOwner().beginExtension(true, false);
        getScreen().establishAttributes();
        getPinCode().establishAttributes();
        getEnableDisable()?.establishAttributes();
        addAttributes?.Invoke();
        getOwner().endExtension(func);
      }
      catch (Exception exception)
      {
        onException?.Invoke(Strings.ExceptionConstructing + getDevice().Name + Strings.AttributesUI1, exception);
      }
    }

    public void RetrieveAttributes()
    {
      onConsole?.Invoke(Strings.ExceptionConstructing + getDevice().Name + Strings.AttributesUI2);
      // The pin code is read first so that hasPin is current before enableDisableUI rebuilds the
      // page header.
      getPinCode()?.retrieveAttributes();
      CPLLCSDKExtensionUIPinCode pinCodeExtension = this.getPinCode();
      // hasPin is false when there is no pin-code extension.
      this.getSettings().hasPin = pinCodeExtension != null && (pinCodeExtension.hasPinCode ? true : false);
      getScreen()?.retrieveAttributes();
      getEnableDisable()?.retrieveAttributes();
      // Rebuilds the page from the freshly read attributes. A missing enable/disable extension
      // counts as enabled.
      enableDisableUI(getEnableDisable()?.State ?? true);
    }

    public void establishProperties()
    {
      try
      {
        onConsole?.Invoke(Strings.ExceptionConstructing + getDevice().Name + Strings.EstablishUI);
        // The base UI and main properties are created before Available. Later code casts owner
        // properties by key and expects them to exist.
        getOwner().Base.establishPropertiesUI();
        getOwner().Base.establishPropertiesMain();
        CPLLCSDKDeviceProperties.establish(getOwner(), EntityProperty.UserInterface, EntityProperty.UserInterfaceMain, EntityProperty.IconMain, EntityProperty.NameMain, EntityProperty.StatusMain, EntityProperty.ValueMain);
        getOwner().Properties[EntityProperty.Available] = new SOLNOTECProperty<bool>(getOwner(), EntityProperty.Available, null, null, null, null, false, true, false, null, null, null, null, null)
        {
          Value = true
        };
        getEnableDisable()?.establishProperties();
        getPinCode()?.establishProperties();
        getGauge().establishProperties();
        getDisplay().establishProperties();
        getSlider().establishProperties();
        foreach (CPLLCSDKExtensionUIButton item in getButtons())
        {
          item.establishProperties();
        }
      }
      catch (Exception exception)
      {
        onException?.Invoke(Strings.ExceptionConstructing + getDevice().Name + Strings.EstablishUI, exception);
      }
    }

    public void establishActions()
    {
      onConsole?.Invoke(Strings.ExceptionConstructing + getDevice().Name + Strings.EstablishActions);
      getEnableDisable()?.establishActions();
      getPinCode()?.establishActions();
      getSlider().establishActions();
      foreach (CPLLCSDKExtensionUIButton item in getButtons())
      {
        item.establishActions();
      }
    }

    public void establishEvents()
    {
      try
      {
        onConsole?.Invoke(Strings.ExceptionConstructing + getDevice().Name + Strings.EstablishEvents);
        getEnableDisable()?.establishEvents();
        getPinCode()?.establishEvents();
        // All mode events are removed first, so turning hasEvents off leaves none behind, and
        // turning it on again does not meet stale entries.
        foreach (KeyValuePair<SOLNOTECShowerMode, string> pair in modeNames)
        {
          SOLNOTECEvent.Remove(getOwner(), eventName(pair.Key));
        }
        if (!getSettings().hasEvents)
        {
          return;
        }
        foreach (CPLLCSDKExtensionUIButton item in getButtons())
        {
          item.establishEvents();
        }
        foreach (KeyValuePair<SOLNOTECShowerMode, string> pair in modeNames)
        {
          // Each name is built from the mode value, not from its display word, so ready and
          // almostReady get separate events although they share a label.
          getOwner().Events[eventName(pair.Key)] = new SOLNOTECEvent(getOwner(), eventName(pair.Key), Strings.ShowerMode + pair.Value, true);
        }
      }
      catch (Exception exception)
      {
        onException?.Invoke(Strings.ExceptionConstructing + getDevice().Name + Strings.EstablishEvents, exception);
      }
    }

    private static string eventName(SOLNOTECShowerMode mode)
    {
      return string.Format(Formats.SIU, Strings.ShowerMode, mode);
    }

    private void checkModeEvent()
    {
      onConsole?.Invoke(string.Format(Formats.Fluke11, new object[4]
      {
        Strings.DeviceShower,
        getDevice().Name,
        getLastMode(),
        getDevice().mode
      }));
      // An event fires only when the mode differs from the last one seen, and only if
      // establishEvents registered it.
      if (getDevice().mode == getLastMode())
      {
        return;
      }
      setLastMode(getDevice().mode);
      string name = eventName(getDevice().mode);
      if (getOwner().Events.ContainsKey(name))
      {
        getOwner().Events[name].Trigger();
      }
    }

    public void handleInitialization()
    {
      onConsole?.Invoke(Strings.ExceptionConstructing + getDevice().Name + Strings.HandleInitialization);
      update();
    }

    public void enableDisableUI(bool state)
    {
      onConsole?.Invoke(string.Format(Formats.Fluke13, Strings.DeviceShower, getDevice().Name, state));
      // Enabled sends the full page and an empty main interface. Disabled sends a bare page and
      // Strings.UnknownInterface instead.
      string page = state ? createUI() : createDisabledUI();
      string mainInterface = state ? string.Empty : Strings.UnknownInterface;
      // The batch applies both interface properties together, so the panel never sees one without
      // the other.
      using (getOwner().Base.PropertyChangeTracker.StartBatchedUpdate(false))
      {
        ((SOLNOTECProperty<string>)getOwner().Properties[EntityProperty.UserInterface]).Value = page;
        ((SOLNOTECProperty<string>)getOwner().Properties[EntityProperty.UserInterfaceMain]).Value = mainInterface;
      }
      updateMain(state);
    }

    private string createUI()
    {
      onConsole?.Invoke(string.Format(Formats.Fluke15, new object[6]
      {
        Strings.DeviceShower,
        getDevice().Name,
        getSettings().hasHome,
        getSettings().hasRoom,
        getSettings().hasTileOnly,
        getSettings().hasPin
      }));
      // The on and off buttons share one button group.
      string onOffButtons = CPLLCSDKUIX.uiButtonGroupBegin(18) + getOnButton().createUI(21) + getOffButton().createUI(21) + CPLLCSDKUIX.uiButtonGroupEnd(18);
      string presetRows = string.Empty;
      // Presets are laid out two per group. Ten buttons give five groups, and an odd count leaves
      // one button alone in the last group.
      for (int i = 0; i < getPresetButtons().Count; i += 2)
      {
        presetRows = presetRows + CPLLCSDKUIX.uiButtonGroupBegin(18) + string.Concat(getPresetButtons().GetRange(i, Math.Min(2, getPresetButtons().Count - i)).ConvertAll((CPLLCSDKExtensionUIButton preset) => preset.createUI(21))) + CPLLCSDKUIX.uiButtonGroupEnd(18);
      }
      // Page order is header, optional pin code, then the temperature group holding the gauge,
      // text display, on/off row, slider and preset rows. A missing pin-code extension adds
      // nothing, because C# concatenation treats a null string as empty.
      return CPLLCSDKUIX.uiHeader(getSettings().hasHome, getSettings().hasRoom, false, getSettings().hasTileOnly, getSettings().hasPin) + CPLLCSDKUIX.uiPageBegin(Strings.DisplayOn, true) + getPinCode()?.createUI(15) + CPLLCSDKUIX.uiControlGroupBegin(Strings.Temperature, 12) + getGauge().createUI(15) + getDisplay().createUI(15) + onOffButtons + getSlider().createUI(15) + presetRows + CPLLCSDKUIX.uiControlGroupEnd(12) + CPLLCSDKUIX.uiPageEnd() + CPLLCSDKUIX.uiFooter(string.Empty);
    }

    private string createDisabledUI()
    {
      onConsole?.Invoke(Strings.ExceptionConstructing + getDevice().Name + Strings.UserInterface4);
      return CPLLCSDKUIX.uiHeader(getSettings().hasHome, getSettings().hasRoom) + CPLLCSDKUIX.uiPageBegin(Strings.DisplayOn, true) + CPLLCSDKUIX.uiPageEnd() + CPLLCSDKUIX.uiFooter(string.Empty);
    }

    private void updateMain(bool enabled)
    {
      // A disabled page always shows Strings.Off, whatever the device is doing.
      string status = ((!enabled) ? Strings.Off : statusText());
      // The icon follows isRunning only: iconClose while running, iconOpen otherwise.
      string icon = (getDevice().isRunning ? getSettings().iconClose : getSettings().iconOpen);
      onConsole?.Invoke(Strings.ExceptionConstructing + getDevice().Name + Strings.UserInterfaceMain + status + Strings.Comma + icon);
      using (getOwner().Base.PropertyChangeTracker.StartBatchedUpdate(false))
      {
        ((SOLNOTECProperty<string>)getOwner().Properties[EntityProperty.IconMain]).Value = icon;
        ((SOLNOTECProperty<string>)getOwner().Properties[EntityProperty.NameMain]).Value = getSettings().uiTitle;
        ((SOLNOTECProperty<string>)getOwner().Properties[EntityProperty.StatusMain]).Value = status;
        ((SOLNOTECProperty<string>)getOwner().Properties[EntityProperty.ValueMain]).Value = status;
      }
    }

    private string modeText()
    {
      // Unavailability takes priority over every mode. A mode that modeNames does not list gives
      // an empty string.
      if (!getDevice().isAvailable)
      {
        return Strings.Unavailable;
      }
      if (!modeNames.TryGetValue(getDevice().mode, out var value))
      {
        return string.Empty;
      }
      return value;
    }

    private string statusText()
    {
      string text = modeText();
      // The current temperature is appended only while the device is both available and running.
      // Otherwise just the mode word is shown.
      if (!getDevice().isAvailable || !getDevice().isRunning)
      {
        return text;
      }
      return string.Format(Formats.FluxxPlus3s, text, toDisplayTemp(getDevice().currentTemp), unitSymbol());
    }

    public void update()
    {
      onConsole?.Invoke(string.Format(Formats.FluxPlusPlus5s, Strings.DeviceShower, getDevice().Name, getDevice().mode, getDevice().currentTemp, getDevice().targetTemp.value, getDevice().activeName));
      // Does nothing while the owner has an error, is initializing, or is unlicensed. The same
      // gate appears in updateUI.
      if (getOwner().Base._hasError || getOwner().initializing || !getOwner().isLicensed)
      {
        return;
      }
      try
      {
        using (getOwner().Base.PropertyChangeTracker.StartBatchedUpdate(false))
        {
          updateValues();
        }
        // Runs outside the batch so that updateMain can open its own. The mode event is checked
        // last, after the UI shows the new state.
        updateMain(getEnableDisable()?.State ?? true);
        checkModeEvent();
      }
      catch (Exception exception)
      {
        onException?.Invoke(Strings.ExceptionConstructing + getDevice().Name + Strings.Update, exception);
      }
    }

    private void updateValues()
    {
      onConsole?.Invoke(string.Format(Formats.Fluke24, Strings.DeviceShower, getDevice().Name, getDevice().mode, getDevice().targetTemp.value, getDevice().presets.Count));
      ((SOLNOTECProperty<bool>)getOwner().Properties[EntityProperty.Available]).Value = getDevice().isAvailable;
      double current = toDisplayTemp(getDevice().currentTemp);
      double target = toDisplayTemp(getDevice().targetTemp.value);
      // While running, the display shows both current and target temperature. Otherwise it shows
      // the target alone.
      string temperatures = (getDevice().isRunning ? string.Format(Formats.Fluke23, current, unitSymbol(), target, unitSymbol()) : string.Format(Formats.Fluke21, target, unitSymbol()));
      // Timer text appears only when a timer exists, the device is running and time remains. It
      // formats the quotient and remainder by 60, so 125 gives 2 and 5.
      string timer = (getDevice().hasTimer && getDevice().isRunning && getDevice().timeRemaining > 0) ? string.Format(Formats.Fluke25, getDevice().timeRemaining / 60, getDevice().timeRemaining % 60) : string.Empty;
      getDisplay().setText(modeText(), temperatures, getDevice().activeName, timer);
      // The gauge value is clamped to the gauge range. A reading of 120 with a maximum of 113
      // shows 113. Math.Round uses banker's rounding, so 38.5 becomes 38.
      getGauge().setValue(Math.Max(gaugeMinimum(), Math.Min(gaugeMaximum(), (long)Math.Round(current))));
      getGauge().setLines(string.Format(Formats.Fluke33, current, unitSymbol()), string.Format(Formats.Fluke21, target, unitSymbol()), modeText());
      // The slider value is rounded but not clamped. It relies on the device target lying within
      // its own limits.
      getSlider().setValue((long)Math.Round(target));
      updatePresets();
    }

    private void updatePresets()
    {
      for (int i = 0; i < getPresetButtons().Count; i++)
      {
        // Buttons beyond the device's preset count keep their current label and get false as the
        // third argument. With three presets, buttons 4 to 10 are affected.
        bool hasPreset = i < getDevice().presets.Count;
        string label = (hasPreset ? getDevice().presets[i] : getPresetButtons()[i].Value.text);
        getPresetButtons()[i].updateUI(label, string.Empty, hasPreset, getDevice().isAvailable);
      }
      // The on and off buttons always pass true, and all buttons follow device availability.
      getOnButton().updateUI(getOnButton().Value.text, getOnButton().Value.icon, true, getDevice().isAvailable);
      getOffButton().updateUI(getOffButton().Value.text, getOffButton().Value.icon, true, getDevice().isAvailable);
    }

    public void updateUIInitialize()
    {
      onConsole?.Invoke(Strings.ExceptionConstructing + getDevice().Name + Strings.UpdateUIInitialization + getSettings().uiTitle);
      // Every extension's initial state and the first values are written in one batch.
      // isInitialized is set only after updateMain, and updateUI checks that flag to avoid
      // repeating this work.
      using (getOwner().Base.PropertyChangeTracker.StartBatchedUpdate(false))
      {
        ((SOLNOTECProperty<string>)getOwner().Properties[EntityProperty.NameMain]).Value = getSettings().uiTitle;
        getEnableDisable()?.initializeUI();
        getPinCode()?.initializeUI();
        getGauge().initializeUI();
        getDisplay().initializeUI();
        getSlider().initializeUI();
        foreach (CPLLCSDKExtensionUIButton item in getButtons())
        {
          item.initializeUI();
        }
        updateValues();
      }
      updateMain(getEnableDisable()?.State ?? true);
      getOwner().isInitialized = true;
    }

    public void updateUI()
    {
      // Available reflects both license and device state. It is written only when it changes and
      // only once the property exists, and this happens before the error and initializing gate
      // below.
      bool available = getOwner().isLicensed && getDevice().isAvailable;
      if (getOwner().Properties.ContainsKey(EntityProperty.Available) && ((SOLNOTECProperty<bool>)getOwner().Properties[EntityProperty.Available]).Value != available)
      {
        ((SOLNOTECProperty<bool>)getOwner().Properties[EntityProperty.Available]).Value = available;
      }
      try
      {
        onConsole?.Invoke(string.Format(Formats.Fluke27, new object[6]
        {
          Strings.DeviceShower,
          getDevice().Name,
          getOwner().Base._hasError,
          getOwner().initializing,
          getOwner().isLicensed,
          getOwner().isEnabled
        }));
        if (getOwner().Base._hasError || getOwner().initializing || !getOwner().isLicensed)
        {
          return;
        }
        if (!getOwner().isInitialized)
        {
          updateUIInitialize();
        }
        using (getOwner().Base.PropertyChangeTracker.StartBatchedUpdate(false))
        {
          // Refreshes the pin-code state on every updateUI once initialization has happened.
          getPinCode()?.updateUI(true, true);
        }
      }
      catch (Exception exception)
      {
        onException?.Invoke(Strings.ExceptionConstructing + getDevice().Name + Strings.UpdateUI, exception);
      }
    }

    private void onEnableDisableChanged(bool state)
    {
      onConsole?.Invoke(string.Format(Formats.Fluke14, Strings.DeviceShower, getDevice().Name, state));
      enableDisableUI(state);
    }

    private void pinLocked()
    {
      onConsole?.Invoke(Strings.ExceptionConstructing + getDevice().Name + Strings.Lock1);
      // Both the lock and unlock handlers re-read hasPinCode into settings, so the next page
      // header matches the extension.
      getSettings().hasPin = getPinCode().hasPinCode;
    }

    private void pinUnlocked()
    {
      onConsole?.Invoke(Strings.ExceptionConstructing + getDevice().Name + Strings.Unlock1);
      getSettings().hasPin = getPinCode().hasPinCode;
    }

    private void turnOn()
    {
      getDevice().setOn(0);
    }

    private void turnOff()
    {
      getDevice().setOff();
    }

    private void onTargetChanged(long value)
    {
      onConsole?.Invoke(string.Format(Formats.Fluke22, Strings.DeviceShower, getDevice().Name, value, getSettings().isDevice));
      // Any slider movement extends the pin-code timer, even when the value is not sent to the
      // device.
      getPinCode()?.timerExtend();
      if (getSettings().isDevice)
      {
        // The value is sent only when settings.isDevice is set, converted back to device units and
        // rounded. 100 °F on a Celsius device is 37.78, which gives 38.
        getDevice().setTargetTemp(Math.Round(toDeviceTemp(value)));
      }
    }

    static CPLLCSDKDeviceShower()
    {
      Dictionary<SOLNOTECShowerMode, string> names = new Dictionary<SOLNOTECShowerMode, string>();
      names[SOLNOTECShowerMode.off] = Strings.Off;
      // ready and almostReady share Strings.Ready, so the two modes look the same on the panel.
      // Modes not listed here show no text.
      names[SOLNOTECShowerMode.adjusting] = Strings.Adj;
      names[SOLNOTECShowerMode.almostReady] = Strings.Ready;
      names[SOLNOTECShowerMode.ready] = Strings.Ready;
      names[SOLNOTECShowerMode.paused] = Strings.Wait;
      modeNames = names;
    }
  }
}
