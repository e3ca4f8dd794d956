using System;
using System.Collections.Generic;
using Crestron.DeviceDrivers.EntityModel.Data;
using Crestron.DeviceDrivers.SDK.EntityModel;

namespace SOLNOTEC.SDK
{
    /// <summary>
    /// A command that the driver offers the host: the host runs it from the user interface or from a sequence.
    /// </summary>
    public partial class SOLNOTECAction
    {
        public Action<string> onConsole { get; set; }
        public Action<string, Exception> onException { get; set; }

        /// <summary>
        /// Runs the command and gives its result to the host
        /// </summary>
        public Func<string, IDictionary<string, DriverEntityValue>, object> onExecute { get; set; }

        /// <summary>
        /// Told when the command ran, with its name and parameters
        /// </summary>
        public event Action<string, IDictionary<string, DriverEntityValue>> onExecuted;

        private readonly ICPLLCOwner owner;
        private readonly string name;
        private readonly string description;
        private readonly Dictionary<string, DriverEntityPropertyDefinition> parameters = new Dictionary<string, DriverEntityPropertyDefinition>();

        /// <summary>
        /// Constructor; Create offers the command to the host
        /// </summary>
        /// <param name="owner">owner of the entity</param>
        /// <param name="name">command name</param>
        /// <param name="description">text shown for the command</param>
        public SOLNOTECAction(ICPLLCOwner owner, string name, string description = null)
        {
            this.owner = owner;
            this.name = name;
            this.description = description ?? name;
        }

        /// <summary>
        /// Adds a parameter of type T
        /// </summary>
        /// <param name="name">parameter name</param>
        /// <param name="units">units of the value</param>
        /// <param name="range">property holding the value's range</param>
        /// <param name="avail">property holding the value's choices</param>
        /// <param name="required">a value must be given</param>
        /// <param name="hidden">not shown to the user</param>
        /// <param name="typeref">name of the value's type</param>
        /// <param name="itemTypeRef">name of the item type of a list value</param>
        /// <param name="relativeRange">property holding the value's relative range</param>
        /// <param name="unitsProperty">property holding the value's units</param>
        /// <param name="itemValueType">kind of item of a list value</param>
        public void AddParameter<T>(string name, string units = null, string range = null, string avail = null, bool required = false, bool hidden = false,
            string typeref = null, string itemTypeRef = null, string relativeRange = null, string unitsProperty = null, DriverEntityValueType itemValueType = default(DriverEntityValueType))
        {
            SOLNOTECEntityConvert.describe(typeof(T), out DriverEntityValueType valueType, out DriverEntityValueType describedItemType, out string refType, out string itemRefType);
            SOLNOTECTypeDefinition.FromType(owner, typeof(T), null);
            refType = typeref ?? refType;
            itemRefType = itemTypeRef ?? itemRefType;
            if (itemValueType != 0)
            {
                describedItemType = itemValueType;
            }
            DriverEntityTypeDefinition typeDefinition = refType == null
                ? new DriverEntityTypeDefinition(valueType, describedItemType, itemRefType, null, units, null, null)
                : null;
            parameters[name] = new DriverEntityPropertyDefinition(default(DriverEntityLocalizedString), refType, typeDefinition, range, relativeRange, unitsProperty, avail);
        }

        /// <summary>
        /// Offers the command to the host and keeps it with the owner's actions
        /// </summary>
        /// <param name="programmable">can be used in sequences</param>
        /// <param name="ui">run from the user interface</param>
        public void Create(bool programmable = false, bool ui = false)
        {
            onConsole?.Invoke($"{name}: Create({programmable}, {ui})");
            owner.Actions[name] = this;
            owner.Entity?.AddCommand(name, new DelegateCommandInstance(description, parameters, new DriverEntityPropertyMetadata(programmable, ui, false), execute));
        }

        /// <summary>
        /// What the host calls
        /// </summary>
        private object execute(IDictionary<string, DriverEntityValue> values)
        {
            try
            {
                onConsole?.Invoke($"{name}: Execute({values.Count})");
                object result = onExecute?.Invoke(name, values);
                onExecuted?.Invoke(name, values);
                return result;
            }
            catch (Exception ex)
            {
                onException?.Invoke($"{name}: Execute", ex);
                return null;
            }
        }

        /// <summary>
        /// A command pressed from the user interface
        /// </summary>
        public static SOLNOTECAction UI(ICPLLCOwner owner, string name)
        {
            SOLNOTECAction action = new SOLNOTECAction(owner, name);
            action.Create(false, true);
            return action;
        }

        /// <summary>
        /// A command for sequences, described by the property it acts on
        /// </summary>
        /// <param name="owner">owner of the entity</param>
        /// <param name="name">command name</param>
        /// <param name="query">property the command acts on</param>
        public static SOLNOTECAction SQ(ICPLLCOwner owner, string name, string query)
        {
            SOLNOTECAction action = new SOLNOTECAction(owner, name, query);
            action.Create(true, false);
            return action;
        }

        /// <summary>
        /// Takes the command off the owner and the host
        /// </summary>
        public static void Remove(ICPLLCOwner owner, string name)
        {
            owner.Actions.Remove(name);
            owner.Entity?.RemoveCommand(name);
        }

        public static double getDouble(IDictionary<string, DriverEntityValue> parameters, string key)
        {
            return getType<double>(parameters, key);
        }

        public static long getLong(IDictionary<string, DriverEntityValue> parameters, string key)
        {
            return getType<long>(parameters, key);
        }

        /// <summary>
        /// A parameter's value as T, or the default of T when it was not given
        /// </summary>
        public static T getType<T>(IDictionary<string, DriverEntityValue> parameters, string key)
        {
            return parameters != null && parameters.TryGetValue(key, out DriverEntityValue value) ? value.GetValueAs<T>() : default(T);
        }
    }
}
