// Stand-in of the Crestron Home host's SDK (namespace Crestron.DeviceDrivers.EntityModel.Data): not the real SDK.
// Plain values and definitions that a driver hands to the host.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace Crestron.DeviceDrivers.EntityModel.Data
{
    public enum DeviceUxCategory { Unknown, VoIpPhone, WhirlpoolBathtubJetTub }
    public enum DriverEntityValueType { Unknown, String, Double, Integer, Boolean, Range, RelativeRange, List, AvailableValue, Object, CSV }
    public enum EntryError { Unknown, Jammed, ObjectInPath, ManuallyStopped }
    public enum EntryState { Unknown, Closed, Open, Opening, Closing }
    public enum ShadeMovementDirection { Unknown, LeftToRight, RightToLeft, LeftRightToCenter }
    public enum ShadeMovementState { Idle, Opening, Closing }
    public enum ShadePositionLastMovementDirection { Unknown, Open, Close }
    public enum ShadeType { Shade, Drape, Other }
    public enum TemperatureScaleUnits { Celsius, Fahrenheit }

    /// <summary>A value as the host exchanges it with a driver.</summary>
    public struct DriverEntityValue
    {
        private readonly object value;

        public DriverEntityValue(string value) { this.value = value; }
        public DriverEntityValue(object value) { this.value = value is DriverEntityValue v ? v.value : value; }

        public object RawValue => value;
        public string StringValue => value is bool b ? (b ? "true" : "false") : Convert.ToString(value, CultureInfo.InvariantCulture);
        public long NumberLongValue => Convert.ToInt64(value, CultureInfo.InvariantCulture);
        public DriverEntityObjectValue ObjectValue => new DriverEntityObjectValue(value);

        public bool TryGetValue<T>(out T result)
        {
            try { result = GetValueAs<T>(); return true; }
            catch (Exception) { result = default; return false; }
        }

        public T GetValueAs<T>() => (T)ConvertTo(value, typeof(T));

        public ICollection<T> GetValueAsList<T>() =>
            value is IEnumerable e && !(value is string) ? e.Cast<object>().Select(i => (T)ConvertTo(i, typeof(T))).ToList() : new List<T>();

        internal static object ConvertTo(object v, Type t)
        {
            if (v is DriverEntityValue d) v = d.value;
            var u = Nullable.GetUnderlyingType(t) ?? t;
            if (v == null || u.IsInstanceOfType(v)) return v;
            if (u.IsEnum) return Enum.Parse(u, Convert.ToString(v, CultureInfo.InvariantCulture), true);
            if (v is IConvertible && typeof(IConvertible).IsAssignableFrom(u)) return Convert.ChangeType(v, u, CultureInfo.InvariantCulture);
            return JToken.FromObject(v).ToObject(t);
        }

        public override string ToString() => StringValue;
    }

    /// <summary>An object value inside a <see cref="DriverEntityValue"/>.</summary>
    public class DriverEntityObjectValue
    {
        private readonly object value;
        public DriverEntityObjectValue(object value) { this.value = value; }
        public T ToValue<T>() => (T)DriverEntityValue.ConvertTo(value, typeof(T));
    }

    public struct DriverEntityLocalizedString
    {
        public DriverEntityLocalizedString(string text, string localized) { Text = text; Localized = localized; }
        public string Text { get; }
        public string Localized { get; }
        public override string ToString() => Text;
    }

    public class DriverEntityAvailableValue
    {
        public DriverEntityAvailableValue(string key, DriverEntityLocalizedString value, bool flag) { Key = key; Value = value; Flag = flag; }
        public string Key { get; }
        public DriverEntityLocalizedString Value { get; }
        public bool Flag { get; }
    }

    public class DriverEntityValueRange
    {
        public DriverEntityValueRange(double? min, double? max, double? step) { Min = min; Max = max; Step = step; }
        public double? Min { get; }
        public double? Max { get; }
        public double? Step { get; }
    }

    public class DriverEntityValueRelativeRange
    {
        public DriverEntityValueRelativeRange(double? step) { Step = step; }
        public double? Step { get; }
    }

    public class DriverEntityTypeDefinition
    {
        public DriverEntityTypeDefinition(DriverEntityValueType valueType, DriverEntityValueType itemValueType, string itemRefType,
            DriverEntityValueRange range, string units, ICollection<DriverEntityAvailableValue> availableValues, object objectDefinition)
        {
            ValueType = valueType; ItemValueType = itemValueType; ItemRefType = itemRefType; Range = range; Units = units; AvailableValues = availableValues;
            ObjectDefinition = objectDefinition;
        }
        public DriverEntityValueType ValueType { get; }
        public DriverEntityValueType ItemValueType { get; }
        public string ItemRefType { get; }
        public DriverEntityValueRange Range { get; }
        public string Units { get; }
        public ICollection<DriverEntityAvailableValue> AvailableValues { get; }
        public object ObjectDefinition { get; }
    }

    public class DriverEntityPropertyDefinition
    {
        public DriverEntityPropertyDefinition(DriverEntityLocalizedString friendlyName, string refType, DriverEntityTypeDefinition typeDefinition,
            string rangeProperty, string relativeRangeProperty, string unitsProperty, string availableValuesProperty)
        {
            FriendlyName = friendlyName; RefType = refType; TypeDefinition = typeDefinition; RangeProperty = rangeProperty;
            RelativeRangeProperty = relativeRangeProperty; UnitsProperty = unitsProperty; AvailableValuesProperty = availableValuesProperty;
        }
        public DriverEntityLocalizedString FriendlyName { get; }
        public string RefType { get; }
        public DriverEntityTypeDefinition TypeDefinition { get; }
        public string RangeProperty { get; }
        public string RelativeRangeProperty { get; }
        public string UnitsProperty { get; }
        public string AvailableValuesProperty { get; }
    }

    public class DriverEntityPropertyMetadata
    {
        public DriverEntityPropertyMetadata(bool programmable, bool ui, bool refresh) { Programmable = programmable; UI = ui; Refresh = refresh; }
        public bool Programmable { get; }
        public bool UI { get; }
        public bool Refresh { get; }
    }

    /// <summary>A change to one item of a list value, or a batch of such changes.</summary>
    public class DriverEntityValueUpdate
    {
        private DriverEntityValueUpdate() { }
        public int Index { get; private set; }
        public DriverEntityValue? Value { get; private set; }
        public bool Insert { get; private set; }
        public IReadOnlyList<DriverEntityValueUpdate> Updates { get; private set; }

        public static DriverEntityValueUpdate Create(int index, DriverEntityValue value) => new DriverEntityValueUpdate { Index = index, Value = value };
        public static DriverEntityValueUpdate Create(IEnumerable<DriverEntityValueUpdate> updates) => new DriverEntityValueUpdate { Updates = updates.ToList() };
        public static DriverEntityValueUpdate CreateListInsertion(int index, DriverEntityValue value) => new DriverEntityValueUpdate { Index = index, Value = value, Insert = true };
        public static DriverEntityValueUpdate CreateDeletion(int index) => new DriverEntityValueUpdate { Index = index };

        /// <summary>Applies this update to a list as the host would.</summary>
        public void ApplyTo(List<object> list)
        {
            if (Updates != null) { foreach (var u in Updates) u.ApplyTo(list); return; }
            if (Insert) list.Insert(Index, Value.Value.RawValue);
            else if (Value == null) list.RemoveAt(Index);
            else list[Index] = Value.Value.RawValue;
        }
    }

    public class LevelTransition
    {
        public LevelTransition(double target, long duration, double? start) { Target = target; Duration = duration; Start = start; }
        public double Target { get; }
        public long Duration { get; }
        public double? Start { get; }
    }

    /// <summary>A device that the platform manages beside the driver.</summary>
    public class PlatformManagedDevice
    {
        public PlatformManagedDevice(DeviceUxCategory category, string name, string manufacturer, string model, string serialNumber)
        {
            Category = category; Name = name; Manufacturer = manufacturer; Model = model; SerialNumber = serialNumber;
        }
        public DeviceUxCategory Category { get; }
        public string Name { get; }
        public string Manufacturer { get; }
        public string Model { get; }
        public string SerialNumber { get; }
    }
}
