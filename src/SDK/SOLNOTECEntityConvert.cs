using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Crestron.DeviceDrivers.EntityModel.Data;
using Crestron.DeviceDrivers.SDK.EntityModel;
using Newtonsoft.Json;
using SOLNOTEC.BaseClass;

namespace SOLNOTEC.SDK
{
    /// <summary>
    /// Converts driver values and types to what the host's entity model exchanges.
    /// Enums and objects go by their [SOLNOTECApi] names, else by their own names.
    /// </summary>
    public static class SOLNOTECEntityConvert
    {
        /// <summary>
        /// Describes a type for a property definition
        /// </summary>
        /// <param name="type">the type</param>
        /// <param name="valueType">kind of value</param>
        /// <param name="itemValueType">kind of item of a list or dictionary</param>
        /// <param name="refType">the type's name for an enum or object</param>
        /// <param name="itemRefType">the item's type name for an enum or object item</param>
        public static void describe(Type type, out DriverEntityValueType valueType, out DriverEntityValueType itemValueType, out string refType, out string itemRefType)
        {
            type = Nullable.GetUnderlyingType(type) ?? type;
            itemValueType = default(DriverEntityValueType);
            refType = null;
            itemRefType = null;
            if (isDictionary(type) || isList(type))
            {
                valueType = isDictionary(type) ? DriverEntityValueType.Object : DriverEntityValueType.List;
                describe(keyValueType(type), out itemValueType, out _, out itemRefType, out _);
                return;
            }
            valueType = valueTypeOf(type);
            if (type.IsEnum || isObject(type))
            {
                refType = apiName(type);
            }
        }

        /// <summary>
        /// A dictionary type
        /// </summary>
        public static bool isDictionary(Type type)
        {
            return typeof(IDictionary).IsAssignableFrom(type) || genericInterface(type, typeof(IDictionary<,>)) != null;
        }

        /// <summary>
        /// A class or struct whose properties make the value, not a list, text, number or a host type
        /// </summary>
        public static bool isObject(Type type)
        {
            return Type.GetTypeCode(type) == TypeCode.Object && Nullable.GetUnderlyingType(type) == null
                && !typeof(IEnumerable).IsAssignableFrom(type) && type.Namespace != typeof(DriverEntityValue).Namespace;
        }

        /// <summary>
        /// The value type of a dictionary, the item type of a list, else the type itself
        /// </summary>
        public static Type keyValueType(Type type)
        {
            type = Nullable.GetUnderlyingType(type) ?? type;
            if (type == typeof(string))
            {
                return type;
            }
            Type generic = genericInterface(type, typeof(IDictionary<,>)) ?? genericInterface(type, typeof(IEnumerable<>));
            return generic != null ? generic.GetGenericArguments().Last() : type;
        }

        /// <summary>
        /// The text of a value, as configuration values are saved
        /// </summary>
        public static string toValue(object value)
        {
            switch (value)
            {
                case null:
                    return string.Empty;
                case string text:
                    return text;
                case bool flag:
                    return flag ? "true" : "false";
                case Enum item:
                    return apiName(item);
                case IFormattable number:
                    return number.ToString(null, CultureInfo.InvariantCulture);
                default:
                    return JsonConvert.SerializeObject(value);
            }
        }

        /// <summary>
        /// The entity value of a value: enums by name, lists and dictionaries item by item, objects property by property
        /// </summary>
        public static DriverEntityValue toValue(object value, EntityTypeLookup lookup)
        {
            return value is DriverEntityValue entityValue ? entityValue : new DriverEntityValue(plain(value));
        }

        /// <summary>
        /// The type lookup that goes with the owner's entity
        /// </summary>
        public static EntityTypeLookup lookupFor(ICPLLCOwner owner)
        {
            return new EntityTypeLookup();
        }

        /// <summary>
        /// The host range of a range; a step of zero means no step
        /// </summary>
        public static DriverEntityValueRange toRange(SOLNOTECRange range)
        {
            if (range == null)
            {
                return null;
            }
            return new DriverEntityValueRange(range.min, range.max, range.step > 0 ? range.step : (double?)null);
        }

        /// <summary>
        /// The api name of a type or member
        /// </summary>
        internal static string apiName(MemberInfo member)
        {
            return member.GetCustomAttribute<SOLNOTECApiAttribute>()?.name ?? member.Name;
        }

        /// <summary>
        /// The api name of an enum value
        /// </summary>
        internal static string apiName(Enum item)
        {
            FieldInfo field = item.GetType().GetField(item.ToString());
            return field != null ? apiName(field) : item.ToString();
        }

        /// <summary>
        /// The public properties that make an object's value
        /// </summary>
        internal static IEnumerable<PropertyInfo> readable(Type type)
        {
            return type.GetProperties(BindingFlags.Public | BindingFlags.Instance).Where(p => p.CanRead && p.GetIndexParameters().Length == 0);
        }

        private static object plain(object value)
        {
            switch (value)
            {
                case null:
                case string _:
                    return value;
                case Enum item:
                    return apiName(item);
                case IDictionary dictionary:
                    return dictionary.Keys.Cast<object>().ToDictionary(k => Convert.ToString(k, CultureInfo.InvariantCulture), k => plain(dictionary[k]));
                case IEnumerable list:
                    return list.Cast<object>().Select(plain).ToList();
            }
            return isObject(value.GetType()) ? readable(value.GetType()).ToDictionary(p => apiName(p), p => plain(p.GetValue(value))) : value;
        }

        private static bool isList(Type type)
        {
            return type != typeof(string) && typeof(IEnumerable).IsAssignableFrom(type);
        }

        private static DriverEntityValueType valueTypeOf(Type type)
        {
            if (type == typeof(DriverEntityAvailableValue)) return DriverEntityValueType.AvailableValue;
            switch (SOLNOTECGetType.propertyType(type))
            {
                case PropertyTypes.String:
                case PropertyTypes.Enum:
                    return DriverEntityValueType.String;
                case PropertyTypes.Boolean:
                    return DriverEntityValueType.Boolean;
                case PropertyTypes.Double:
                    return DriverEntityValueType.Double;
                case PropertyTypes.Int16:
                case PropertyTypes.Int32:
                case PropertyTypes.Int64:
                    return DriverEntityValueType.Integer;
                case PropertyTypes.DriverEntityValueRange:
                    return DriverEntityValueType.Range;
                case PropertyTypes.DriverEntityValueRelativeRange:
                    return DriverEntityValueType.RelativeRange;
                default:
                    return DriverEntityValueType.Object;
            }
        }

        private static Type genericInterface(Type type, Type definition)
        {
            return new[] { type }.Concat(type.GetInterfaces())
                .FirstOrDefault(i => i.IsGenericType && i.GetGenericTypeDefinition() == definition);
        }
    }
}
