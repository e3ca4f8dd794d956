using System;
using System.Collections;
using System.Collections.Generic;
using Crestron.DeviceDrivers.EntityModel.Data;

namespace SOLNOTEC.SDK
{
    /// <summary>
    /// The kind of a property's type, and its value as the host exchanges it.
    /// </summary>
    public static class SOLNOTECGetType
    {
        /// <summary>
        /// The kind of the type T
        /// </summary>
        public static PropertyTypes getPropertyType<T>()
        {
            return propertyType(typeof(T));
        }

        /// <summary>
        /// The kind of a type
        /// </summary>
        internal static PropertyTypes propertyType(Type type)
        {
            type = Nullable.GetUnderlyingType(type) ?? type;
            if (type.IsEnum) return PropertyTypes.Enum;
            if (type == typeof(DriverEntityValueRange)) return PropertyTypes.DriverEntityValueRange;
            if (type == typeof(DriverEntityValueRelativeRange)) return PropertyTypes.DriverEntityValueRelativeRange;
            if (typeof(IEnumerable<DriverEntityAvailableValue>).IsAssignableFrom(type)) return PropertyTypes.DriverEntityAvailableValue;
            switch (Type.GetTypeCode(type))
            {
                case TypeCode.String:
                    return PropertyTypes.String;
                case TypeCode.Boolean:
                    return PropertyTypes.Boolean;
                case TypeCode.Single:
                case TypeCode.Double:
                case TypeCode.Decimal:
                    return PropertyTypes.Double;
                case TypeCode.Byte:
                case TypeCode.SByte:
                case TypeCode.Int16:
                case TypeCode.UInt16:
                    return PropertyTypes.Int16;
                case TypeCode.Int32:
                case TypeCode.UInt32:
                    return PropertyTypes.Int32;
                case TypeCode.Int64:
                case TypeCode.UInt64:
                    return PropertyTypes.Int64;
            }
            if (typeof(IEnumerable).IsAssignableFrom(type) && !SOLNOTECEntityConvert.isDictionary(type)) return PropertyTypes.Objects;
            return PropertyTypes.Object;
        }

        /// <summary>
        /// The value of a property as the host exchanges it; no value gives none
        /// </summary>
        /// <param name="owner">owner of the property</param>
        /// <param name="type">kind of the property</param>
        /// <param name="value">the value</param>
        /// <param name="name">name of the property</param>
        /// <param name="isTesting">trace the conversion</param>
        public static DriverEntityValue? getDriverEntityValue<T>(ICPLLCOwner owner, PropertyTypes type, T value, string name, bool isTesting)
        {
            if (value == null)
            {
                return null;
            }
            switch (type)
            {
                case PropertyTypes.Enum:
                case PropertyTypes.Object:
                case PropertyTypes.Objects:
                case PropertyTypes.DriverEntityAvailableValue:
                    return SOLNOTECEntityConvert.toValue(value, SOLNOTECEntityConvert.lookupFor(owner));
                default:
                    return new DriverEntityValue(value);
            }
        }
    }
}
