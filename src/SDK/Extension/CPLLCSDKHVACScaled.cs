/*
 * Mirrors a wrapped HVAC device while showing its temperatures in a chosen unit, Celsius or
 * Fahrenheit, whatever unit the device reports. refresh copies the device state, converting
 * readings and snapping setpoint ranges to a 0.5 °C or 1 °F grid. The constructor runs refresh
 * once, and later device changes need another call. Commands are logged and forwarded, with
 * setpoints converted back, stepped and clamped to the device range, while the push methods write
 * values into device fields without a command.
 */
#region

using System;
using System.Linq;
using SOLNOTEC.BaseClass;
using SOLNOTEC.Support;

#endregion

namespace SOLNOTEC.SDK.Extension;

/// <summary>
/// CPLLCSDKHVACScaled
/// </summary>
public class CPLLCSDKHVACScaled : CPLLCHVACDevice
{
    private CPLLCHVACDevice _device;
    private ICPLLCOwner? _owner;

    /// <summary>
    /// Identity and mode list fields are assigned only here; refresh does not reassign them.
    /// </summary>
    public CPLLCSDKHVACScaled(ICPLLCOwner owner, CPLLCHVACDevice device, bool celsius)
    {
        SetOwner(owner);
        SetDevice(device);
        // Set before refresh, since each conversion compares this flag with the device's own unit
        // flag.
        isCentigrade = celsius;
        this.ID = device.ID;
        this.Name = device.Name;
        this.Manufacturer = device.Manufacturer;
        this.Model = device.Model;
        this.modes = device.modes;
        this.fanModes = device.fanModes;
        this.swingModes = device.swingModes;
        this.smartModes = device.smartModes;
        refresh();
    }

    public CPLLCHVACDevice Device => _device;

    private void SetDevice(CPLLCHVACDevice device)
    {
        _device = device;
    }

    private ICPLLCOwner? GetOwner()
    {
        return _owner;
    }

    private void SetOwner(ICPLLCOwner? owner)
    {
        _owner = owner;
    }

    private Action<string>? GetOnConsole()
    {
        // A null owner falls back to true, so logging is on when there is no owner.
        return (GetOwner()?.isTesting ?? true) ? onConsole : null;
    }

    private double GetSetpointStep()
    {
        return isCentigrade ? 0.5 : 1.0;
    }

    public void refresh()
    {
        GetOnConsole()?.Invoke($"{Name} -> {Device}");
        this.isOn = Device.isOn;
        this.isAvailable = Device.isAvailable;
        this.isInitialized = Device.isInitialized;
        this.hasThermostat = Device.hasThermostat;
        this.hasSync = Device.hasSync;
        this.hasCurrentTemp = Device.hasCurrentTemp;
        this.hasHumidity = Device.hasHumidity;
        this.useSingleSetPoint = Device.useSingleSetPoint;
        this.humidity = Device.humidity;
        this.hasSlab = Device.hasSlab;
        this.hasSlabSwitch = Device.hasSlabSwitch;
        this.slabOn = Device.slabOn;
        this.hasFloorTemp = Device.hasFloorTemp;
        // For example, 21.3 °C shown in Fahrenheit is 70.34, which is stored as 70.3.
        this.floorTemp = Math.Round(toShown(Device.floorTemp), 1);
        this.fanSpeed = Device.fanSpeed;
        this.currentMode = Device.currentMode;
        this.currentFanMode = Device.currentFanMode;
        this.currentSwing = Device.currentSwing;
        this.currentSmart = Device.currentSmart;
        this.currentTemp = Math.Round(toShown(Device.currentTemp), 1);
        this.heat = ConvertRange(Device.heat);
        this.cool = ConvertRange(Device.cool);
        this.auto = ConvertRange(Device.auto);
        this.slab = ConvertRange(Device.slab);
    }

    private SOLNOTECRange ConvertRange(SOLNOTECRange source)
    {
        // Rounds the minimum up onto the grid, so 16 °C shown in Fahrenheit (60.8) becomes 61; the
        // epsilon keeps floating noise such as 61.0000001 from jumping to 62.
        double minimum = Math.Ceiling(toShown(source.min) / GetSetpointStep() - 0.000001) * GetSetpointStep();
        // Rounds the maximum down; 30 °C gives 86, and the epsilon keeps 85.9999999 at 86 rather
        // than 85.
        double maximum = Math.Floor(toShown(source.max) / GetSetpointStep() + 0.000001) * GetSetpointStep();
        // A device range narrower than one step can round to a min of 61 and a max of 60, so max
        // is raised to min. The value is snapped to the grid but not clamped.
        return new SOLNOTECRange
        {
            min = minimum,
            max = Math.Max(minimum, maximum),
            step = GetSetpointStep(),
            value = toShownSetpoint(source.value)
        };
    }

    private static double RoundToStep(double value, double step)
    {
        // Halves round away from zero, then two decimals trim floating noise: 21.25 with step 0.5
        // gives 42.5, then 43, so 21.5.
        return Math.Round(Math.Round(value / step, MidpointRounding.AwayFromZero) * step, 2);
    }

    public double toShown(double value)
    {
        // Equal units pass through unchanged; a Fahrenheit display turns device Celsius 20 into
        // 68.
        if (isCentigrade == Device.isCentigrade) return value;
        if (!isCentigrade) return (value *  9.0 / 5.0) + 32.0;
        return ((value - 32.0) * 5.0 / 9.0);
    }

    public double toDevice(double value)
    {
        if (isCentigrade == Device.isCentigrade) return value;
        if (!isCentigrade) return ((value - 32.0) * 5.0 / 9.0);
        return (value * 9.0 / 5.0) + 32.0;
    }

    public double toDevice(double value, SOLNOTECRange range)
    {
        // A zero or negative range step falls back to the grid of the device's unit.
        double step = range.step > 0.0 ? range.step : Device.isCentigrade ? 0.5 : 1.0;
        // Converts, steps, then clamps in device units: 72 °F sent to a Celsius device is 22.22,
        // rounded to 22.0, then held within min and max.
        return Math.Min(Math.Max(RoundToStep(toDevice(value),step), range.min), range.max);
    }

    public double toShownSetpoint(double value)
    {
        return RoundToStep(toShown(value), GetSetpointStep());
    }

    public override void sendModeCommand(String mode)
    {
        GetOnConsole()?.Invoke($"{Name} -> sendModeCommand -> {mode}");
        Device.sendModeCommand(mode);
    }

    public override void sendFanCommand(String command)
    {
        GetOnConsole()?.Invoke($"{Name} -> sendFanCommand -> {command}");
        Device.sendFanCommand(command);
    }

    public override void sendSwingCommand(String command)
    {
        GetOnConsole()?.Invoke($"{Name} -> sendSwingCommand -> {command}");
        Device.sendSwingCommand(command);
    }

    public override void sendSmartCommand(String command)
    {
        GetOnConsole()?.Invoke($"{Name} -> sendSmartCommand -> {command}");
        Device.sendSmartCommand(command);
    }

    public override void setHeatTemp(double temp)
    {
        GetOnConsole()?.Invoke($"{Name} -> setHeatTemp -> {temp}");
        // The device's own heat range, in device units, supplies the step and limits.
        Device.setHeatTemp(toDevice(temp, Device.heat));
    }

    public override void setCoolTemp(double temp)
    {
        GetOnConsole()?.Invoke($"{Name} -> setCoolTemp -> {temp}");
        Device.setCoolTemp(toDevice(temp, Device.cool));
    }

    public override void setAutoTemp(double temp)
    {
        GetOnConsole()?.Invoke($"{Name} -> setAutoTemp -> {temp}");
        Device.setAutoTemp(toDevice(temp, Device.auto));
    }

    public override void setSlabTemp(double temp)
    {
        GetOnConsole()?.Invoke($"{Name} -> setSlabTemp -> {temp}");
        Device.setSlabTemp(toDevice(temp, Device.slab));
    }

    public override void setSlabOn(bool on)
    {
        GetOnConsole()?.Invoke($"{Name} -> setSlabOn -> {on}");
        Device.setSlabOn(on);
    }

    public override void setFanSpeed(int speed)
    {
        GetOnConsole()?.Invoke($"{Name} -> setFanSpeed -> {speed}");
        Device.setFanSpeed(speed);
    }

    public override void sync()
    {
        GetOnConsole()?.Invoke($"{Name} -> sync");
        Device.sync();
    }

    public void pushHeat()
    {
        GetOnConsole()?.Invoke($"{Name} -> pushHeat -> {heat.value}");
        // Writes the device field directly; unlike setHeatTemp, no device command is called.
        Device.heat.value = toDevice(heat.value, Device.heat);
    }

    public void pushCool()
    {
        GetOnConsole()?.Invoke($"{Name} -> pushCool -> {cool.value}");
        Device.cool.value = toDevice(cool.value, Device.cool);
    }

    public void pushAuto()
    {
        GetOnConsole()?.Invoke($"{Name} -> pushAuto -> {auto.value}");
        Device.auto.value = toDevice(auto.value, Device.auto);
    }

    public void pushMode()
    {
        GetOnConsole()?.Invoke($"{Name} -> pushMode -> {currentMode}");
        // Copies the mode name without calling sendModeCommand.
        Device.currentMode = this.currentMode;
    }

}
