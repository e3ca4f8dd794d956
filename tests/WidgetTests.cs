/*
 * Builds widgets on a minimal Page derived from CPLLCSDKExtensionBase and checks their markup and
 * their link to the host's configuration, commands and properties. Markup is checked only by
 * parsing it as XML. Behaviour tests prepare widgets through ready so that commands such as
 * UI200Toggle and properties such as UI400Value exist, drive them with Page.run and read them with
 * Page.value. The pin and enable tests call establishAttributes, then apply, then
 * retrieveAttributes, so that a configuration step sits between declaring attributes and reading
 * them back.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Crestron.DeviceDrivers.EntityModel.Data;
using Crestron.DeviceDrivers.SDK.EntityModel;
using SOLNOTEC.BaseClass;
using SOLNOTEC.SDK;
using SOLNOTEC.SDK.Extension;
using Xunit;

// The page widgets on a driver entity, played by the host stand-in: configuration, commands, properties.
public class WidgetTests
{
    class Page : CPLLCSDKExtensionBase
    {
        /// <summary>
        /// "page" is also the step id that apply passes to the configuration controller.
        /// </summary>
        public Page() : base(null, null, "page")
        {
            Settings.promptPin = true;
            beginExtension(true, false);
        }

        public void apply(IDictionary<string, DriverEntityValue?> values)
        {
            // endExtension runs here, before the values are applied, so a widget's attributes have
            // to be established before apply is called.
            endExtension(ApplyConfigurationItems);
            ((DelegateDataDrivenConfigurationController)ConfigurationController).ApplyConfigurationItemValues(DataDrivenConfigurationController.ApplyConfigurationAction.Apply, "page", values);
        }

        public void run(string command, object value = null) => ExecuteCommand(command, value == null ? null : new Dictionary<string, DriverEntityValue> { ["value"] = new DriverEntityValue(value) });

        public object value(string property) => GetState().PropertyValues[property].RawValue;
    }

    static T ready<T>(T widget) where T : CPLLCSDKExtensionUIBase
    {
        // Properties are established before actions, the same order the driver lifecycle uses.
        widget.establishProperties();
        widget.establishActions();
        return widget;
    }

    [Fact]
    public void PoolPageAndEveryWidgetMarkupParse()
    {
        var page = new Page();
        var s = page.Settings;
        var device = new SOLNOTECBaseDeviceOpenCloseStop { Name = "Gate" };
        string[] pool =
        {
            CPLLCSDKUIX.uiHeader(s.hasHome, s.hasRoom, false, s.hasTileOnly, true), CPLLCSDKUIX.uiPageBegin("poolLayout", true),
            new CPLLCSDKExtensionUIPinCode(page, device, s, 20).createUI(15),
            CPLLCSDKUIX.uiControlGroupBegin("Controls", 12), CPLLCSDKUIX.uiButtonGroupBegin(15),
            new CPLLCSDKExtensionUIDropDown(page, "Mode", 300, s).createUI(15), new CPLLCSDKExtensionUIDropDown(page, "Speed", 301, s).createUI(15), CPLLCSDKUIX.uiButtonGroupEnd(15),
            new CPLLCSDKExtensionUIToggleSwitch(page, "Pump", 200, "ON", "OFF").createUI(12), new CPLLCSDKExtensionUISlider<double>(page, "Heater", 400, string.Empty).createUI(12),
            CPLLCSDKUIX.uiControlGroupEnd(12), new CPLLCSDKExtensionUITextList(page, "Error Log", 100, 30, true, true).createUI(12),
            CPLLCSDKUIX.uiPageEnd(), CPLLCSDKUIX.uiFooter(string.Empty),
        };
        // Parse throws when the joined markup is malformed, and that failure is the assertion
        // here.
        XDocument.Parse(string.Concat(pool));
        // The header must not contain a doubled "fb:" prefix.
        Assert.DoesNotContain("fb:fb:", pool[0]);
        var relays = new CPLLCSDKExtensionUIListRelays(page, "Relay", 100, "Relay", 2);
        // The first relay gets a sub item before its markup is built. createPages and
        // createAlerts(6) then add markup after the page and inside the footer.
        relays.setSubItems(0, new List<string> { "Jet" });
        XDocument.Parse(CPLLCSDKUIX.uiHeader(false, true) + CPLLCSDKUIX.uiPageBegin("relays", true) + relays.createUI(12) + CPLLCSDKUIX.uiPageEnd() + relays.createPages() + CPLLCSDKUIX.uiFooter(relays.createAlerts(6)));
        var close = CPLLCSDKUIX.closeButton(s);
        var open = CPLLCSDKUIX.openButton(s);
        CPLLCSDKExtensionUIBase[] widgets =
        {
            new CPLLCSDKExtensionUIButton(page, null, 30, close), new CPLLCSDKExtensionUIButtonList(page, "Scene", 110, "Scene", 3), new CPLLCSDKExtensionUIListInterlock(page, "Scene", 120, "Mode", 3),
            new CPLLCSDKExtensionUIDNAV(page, "Jog", 31), new CPLLCSDKExtensionUIHVAC(page, new CPLLCHVACDevice { hasSync = true }, s, 130, false),
            new CPLLCSDKExtensionUIRadialGauge<long>(page, "Gauge", 60, 0, 100, 3), new CPLLCSDKExtensionUISignalList(page, "Signal", 140, 2),
            new CPLLCSDKExtensionUITextDisplay(page, "Display", 32, 3), new CPLLCSDKExtensionUIToggle(page, "Relay", s, 150, close, open, false),
            new CPLLCSDKExtensionUITriState(page, device, s, 160, close, open, CPLLCSDKUIX.stopButton(device, s)),
        };
        // Each fragment is wrapped in <r> because a widget may emit several sibling elements,
        // which would not parse as a document by itself.
        foreach (var widget in widgets) XDocument.Parse("<r>" + widget.createUI(15) + "</r>");
        // Index 4 is the HVAC widget, so reordering the array breaks this cast.
        var hvac = (CPLLCSDKExtensionUIHVAC)widgets[4];
        XDocument.Parse("<r>" + hvac.createUI(12, true) + hvac.createSyncUI(12) + "</r>");
    }

    [Fact]
    public void TriStateShowsTheMovingTextOfItsWay()
    {
        var page = new Page();
        page.Settings.uiOpening = "fr:opening";
        page.Settings.uiClosing = "fr:closing";
        var device = new SOLNOTECBaseDeviceOpenCloseStop { state = SOLNOTECMoveState.closing };
        var triState = new CPLLCSDKExtensionUITriState(page, device, page.Settings, 100, CPLLCSDKUIX.closeButton(page.Settings), CPLLCSDKUIX.openButton(page.Settings), CPLLCSDKUIX.stopButton(device, page.Settings));
        // getFB follows device.state on each call: closing gives "closing", and after the change
        // opening gives "opening".
        Assert.Equal("closing", triState.getFB());
        device.state = SOLNOTECMoveState.opening;
        Assert.Equal("opening", triState.getFB());
    }

    [Fact]
    public void HostPressAndValueReachTheCallbacks()
    {
        var page = new Page();
        // ready creates UI200Toggle and UI200Off.
        var toggle = ready(new CPLLCSDKExtensionUIToggleSwitch(page, "Pump", 200, "ON", "OFF") { hasSequence = true });
        var slider = ready(new CPLLCSDKExtensionUISlider<double>(page, "Heater", 400, string.Empty));
        var switched = new List<bool>();
        double set = 0;
        toggle.onValueChanged += switched.Add;
        slider.onValueChanged += v => set = v;
        // The toggle starts off, so UI200Toggle reports true and UI200Off then reports false.
        page.run("UI200Toggle");
        page.run("UI200Off");
        // 28.5 is sent as the "value" parameter and reaches the slider's callback as a double.
        page.run("UI400Set", 28.5);
        Assert.Equal(new[] { true, false }, switched);
        Assert.Equal(28.5, set);
    }

    [Fact]
    public void WidgetValuesReachTheHostProperties()
    {
        var page = new Page();
        var slider = ready(new CPLLCSDKExtensionUISlider<double>(page, "Heater", 400, string.Empty));
        var list = ready(new CPLLCSDKExtensionUITextList(page, "Error Log", 100, 2, false, false));
        slider.updateRange(10, 40, 0.5);
        slider.setValue(27);
        list.setLines(new List<string> { "Pump set to: ON" });
        // Values set on widgets appear directly as host properties: the slider value and the
        // maximum from updateRange read back as doubles.
        Assert.Equal(27.0, page.value("UI400Value"));
        Assert.Equal(40.0, page.value("UI400Max"));
        Assert.Equal("Pump set to: ON", page.value("UI100001Line1"));
        // The list has two lines but only one is set, so the second line is reported as not
        // visible.
        Assert.Equal(false, page.value("UI100002Visible"));
    }

    [Fact]
    public void PinCodeLocksAndUnlocks()
    {
        var page = new Page();
        using var pin = new CPLLCSDKExtensionUIPinCode(page, "Pool", page.Settings, 20);
        pin.establishAttributes();
        // The pin and its timeout go in as configuration values, with the timeout as a long,
        // before retrieveAttributes reads them.
        page.apply(new Dictionary<string, DriverEntityValue?> { ["Pin"] = new DriverEntityValue("4321"), ["PinTimeout"] = new DriverEntityValue(60L) });
        pin.retrieveAttributes();
        ready(pin);
        var events = new List<string>();
        pin.onPinUnLocked += () => events.Add("unlocked");
        pin.onPinLocked += () => events.Add("locked");
        // A wrong pin leaves the page locked and raises no event, which is why events holds only
        // two entries at the end.
        page.run("UI20Unlock", "1234");
        Assert.True(pin.hasPinCode);
        page.run("UI20Unlock", "4321");
        Assert.False(pin.hasPinCode);
        // Unlocking with the configured pin clears hasPinCode and sets the host property
        // UI20Locked to false.
        Assert.Equal(false, page.value("UI20Locked"));
        page.run("UI20Lock");
        Assert.True(pin.hasPinCode);
        Assert.Equal(new[] { "unlocked", "locked" }, events);
    }

    [Fact]
    public void EnableDisableStateIsSavedAndReadBack()
    {
        var page = new Page();
        var enable = new CPLLCSDKExtensionUIEnableDisable(page, "Enable/Disable", 0);
        enable.establishAttributes();
        page.apply(new Dictionary<string, DriverEntityValue?>());
        enable.retrieveAttributes();
        ready(enable);
        bool? changed = null;
        enable.onValueChanged += b => changed = b;
        page.run("UI0Set", false);
        Assert.False(changed);
        // SavedValues from the first page are applied to a new Page, as a host would do after a
        // restart.
        var saved = page.ConfigurationController.SavedValues;

        var restarted = new Page();
        var again = new CPLLCSDKExtensionUIEnableDisable(restarted, "Enable/Disable", 0);
        again.establishAttributes();
        restarted.apply(saved);
        again.retrieveAttributes();
        // The disabled state comes back both on the widget and on the page's isEnabled.
        Assert.False(again.State);
        Assert.False(restarted.isEnabled);
    }
}
