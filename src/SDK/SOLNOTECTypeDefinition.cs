using System;
using System.Collections.Generic;
using System.Linq;
using Crestron.DeviceDrivers.EntityModel.Data;
using Crestron.DeviceDrivers.SDK.EntityModel;

namespace SOLNOTEC.SDK
{
    /// <summary>
    /// Registers the definition of an enum or object type on the owner's entity, once.
    /// </summary>
    public static class SOLNOTECTypeDefinition
    {
        /// <summary>
        /// Registers the type, or the item type of a list or dictionary, with the types it refers to
        /// </summary>
        /// <param name="owner">owner of the entity</param>
        /// <param name="type">the type</param>
        /// <param name="name">the name to register it by, else its api name</param>
        /// <returns>the registered name, or null for a type that needs no definition</returns>
        public static string FromType(ICPLLCOwner owner, Type type, string name)
        {
            Type item = SOLNOTECEntityConvert.keyValueType(type);
            if (!item.IsEnum && !SOLNOTECEntityConvert.isObject(item))
            {
                return null;
            }
            string refType = name ?? SOLNOTECEntityConvert.apiName(item);
            ReflectedAttributeDriverEntity entity = owner?.Entity;
            if (entity == null || entity.TypeDefinitions.ContainsKey(refType))
            {
                return refType;
            }
            if (item.IsEnum)
            {
                List<DriverEntityAvailableValue> values = Enum.GetValues(item).Cast<Enum>()
                    .Select(v => CPLLCIO.CreateAvailableValue(SOLNOTECEntityConvert.apiName(v), SOLNOTECEntityConvert.apiName(v))).ToList();
                entity.AddTypeDefinition(refType, new DriverEntityTypeDefinition(DriverEntityValueType.String, default(DriverEntityValueType), null, null, null, values, null));
                return refType;
            }

            // registered before its members, so a type that refers to itself ends here
            Dictionary<string, DriverEntityPropertyDefinition> members = new Dictionary<string, DriverEntityPropertyDefinition>();
            entity.AddTypeDefinition(refType, new DriverEntityTypeDefinition(DriverEntityValueType.Object, default(DriverEntityValueType), null, null, null, null, members));
            foreach (var property in SOLNOTECEntityConvert.readable(item))
            {
                SOLNOTECEntityConvert.describe(property.PropertyType, out DriverEntityValueType valueType, out DriverEntityValueType itemValueType, out string memberRef, out string itemRef);
                FromType(owner, property.PropertyType, null);
                DriverEntityTypeDefinition definition = memberRef == null ? new DriverEntityTypeDefinition(valueType, itemValueType, itemRef, null, null, null, null) : null;
                members[SOLNOTECEntityConvert.apiName(property)] = new DriverEntityPropertyDefinition(default(DriverEntityLocalizedString), memberRef, definition, null, null, null, null);
            }
            return refType;
        }
    }
}
