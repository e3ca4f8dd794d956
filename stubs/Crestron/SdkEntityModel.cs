// Stand-in of the Crestron Home host's SDK (namespace Crestron.DeviceDrivers.SDK.EntityModel): not the real SDK.
// It keeps what a driver hands it (properties and their current values, commands, events, type definitions, children,
// configuration steps and items, saved values, definition changes) so that the host's part can be played and checked.
using System;
using System.Collections.Generic;
using System.Linq;
using Crestron.DeviceDrivers.EntityModel.Data;
using Crestron.DeviceDrivers.SDK;

namespace Crestron.DeviceDrivers.SDK.EntityModel
{
    public static class UsageContexts
    {
        public const string UIVisible = "UIVisible";
        public const string UIInvisible = "UIInvisible";
        public const string StartupValue = "StartupValue";
    }

    public static class ValueTypes
    {
        public static class Values
        {
            public const string bool_ = "Boolean";
            public const string int_ = "Integer";
            public const string string_ = "String";
        }
    }

    public class ConfigurationItemDefinition
    {
        public string Id { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
        public string DefaultValue { get; set; }
        public string CurrentValue { get; set; }
        public string CurrentValueDisplayOverride { get; set; }
        public string UsageContext { get; set; }
        public string ValueType { get; set; }
        public bool Persistent { get; set; }
        public bool Required { get; set; }
        public bool Masked { get; set; }
        public bool ReadOnly { get; set; }
        public string[] AvailableValues { get; set; }
        public int? MinValue { get; set; }
        public int? MaxValue { get; set; }
    }

    public class ConfigurationStepDefinition
    {
        public string StepId { get; set; }
        public string NextStep { get; set; }
        public List<string> Items { get; set; }
    }

    public class ConfigurationStepsDefinition
    {
        public string FirstStep { get; set; }
        public List<ConfigurationItemDefinition> Items { get; set; }
        public List<ConfigurationStepDefinition> Steps { get; set; }
    }

    /// <summary>The errors that applying configuration values gave, by item id.</summary>
    public class ConfigurationItemErrors
    {
        public IDictionary<string, string> Errors { get; } = new Dictionary<string, string>();
    }

    public class DataDrivenConfigurationControllerArgs
    {
        public DataDrivenConfigurationControllerArgs(string deviceModel, string controllerId, ConfigurationStepsDefinition steps,
            object transportConfigurationItems, object conditionLookup, object transformationLookup, IComponentLogger logger)
        {
            DeviceModel = deviceModel; ControllerId = controllerId; Definition = steps; TransportConfigurationItems = transportConfigurationItems;
            ConditionLookup = conditionLookup; TransformationLookup = transformationLookup; Logger = logger;
        }
        public string DeviceModel { get; }
        public string ControllerId { get; }
        public ConfigurationStepsDefinition Definition { get; }
        public object TransportConfigurationItems { get; }
        public object ConditionLookup { get; }
        public object TransformationLookup { get; }
        public IComponentLogger Logger { get; }
    }

    /// <summary>The host side of a driver's configuration: steps, items and the values saved with the host.</summary>
    public class DataDrivenConfigurationController
    {
        public enum ApplyConfigurationAction { Validate, Apply }

        public DataDrivenConfigurationController(DataDrivenConfigurationControllerArgs args) { Args = args; }

        public DataDrivenConfigurationControllerArgs Args { get; }

        /// <summary>Values that the driver asked the host to save.</summary>
        public IDictionary<string, DriverEntityValue?> SavedValues { get; } = new Dictionary<string, DriverEntityValue?>();

        public void NotifyValuesChanged(IEnumerable<KeyValuePair<string, DriverEntityValue?>> values)
        {
            foreach (var v in values) SavedValues[v.Key] = v.Value;
        }
    }

    public class DelegateDataDrivenConfigurationController : DataDrivenConfigurationController
    {
        public delegate ConfigurationItemErrors ApplyConfigurationItemValuesFunc(ApplyConfigurationAction action, string stepId, IDictionary<string, DriverEntityValue?> values);

        private readonly ApplyConfigurationItemValuesFunc apply;

        public DelegateDataDrivenConfigurationController(DataDrivenConfigurationControllerArgs args, ApplyConfigurationItemValuesFunc apply, object validate, object options)
            : base(args) { this.apply = apply; }

        /// <summary>What the host calls when a user applies a step's values.</summary>
        public ConfigurationItemErrors ApplyConfigurationItemValues(ApplyConfigurationAction action, string stepId, IDictionary<string, DriverEntityValue?> values)
            => apply(action, stepId, values);
    }

    public class NoConfigurationController
    {
        public static NoConfigurationController Instance { get; } = new NoConfigurationController();
    }

    public class EntityTypeLookup { }

    public class DelegatePropertyInstance
    {
        public DelegatePropertyInstance(DriverEntityPropertyDefinition definition, DriverEntityPropertyMetadata metadata, Func<object, EntityTypeLookup, DriverEntityValue?> getValue)
        {
            Definition = definition; Metadata = metadata; GetValue = getValue;
        }
        public DriverEntityPropertyDefinition Definition { get; }
        public DriverEntityPropertyMetadata Metadata { get; }
        public Func<object, EntityTypeLookup, DriverEntityValue?> GetValue { get; }
    }

    public class DriverEntityState
    {
        public DriverEntityState(IDictionary<string, DriverEntityValue> values) { PropertyValues = values; }
        public IDictionary<string, DriverEntityValue> PropertyValues { get; }
    }

    /// <summary>Batches property changes; a batch is sent when its scope ends.</summary>
    public class PropertyChangeTracker
    {
        public int OpenBatches { get; private set; }

        public IDisposable StartBatchedUpdate(bool autoCommitUpdates = true)
        {
            OpenBatches++;
            return new Batch(this);
        }

        private sealed class Batch : IDisposable
        {
            private PropertyChangeTracker tracker;
            public Batch(PropertyChangeTracker tracker) { this.tracker = tracker; }
            public void Dispose() { if (tracker != null) tracker.OpenBatches--; tracker = null; }
        }
    }

    public class BaseDriverEntity
    {
        public PropertyChangeTracker PropertyChangeTracker { get; } = new PropertyChangeTracker();
        public string ControllerId { get; protected set; }

        /// <summary>How often the driver told the host that its definition changed.</summary>
        public int DefinitionChanges { get; private set; }
        public event Action DefinitionChanged;

        public void RaiseDefinitionChangedEvent()
        {
            DefinitionChanges++;
            DefinitionChanged?.Invoke();
        }
    }

    /// <summary>A command that a driver registered: its description, parameters, metadata and what runs it.</summary>
    public class DelegateCommandInstance
    {
        public DelegateCommandInstance(string description, IDictionary<string, DriverEntityPropertyDefinition> parameters, DriverEntityPropertyMetadata metadata,
            Func<IDictionary<string, DriverEntityValue>, object> execute)
        {
            Description = description; Parameters = parameters ?? new Dictionary<string, DriverEntityPropertyDefinition>(); Metadata = metadata; Execute = execute;
        }
        public string Description { get; }
        public IDictionary<string, DriverEntityPropertyDefinition> Parameters { get; }
        public DriverEntityPropertyMetadata Metadata { get; }
        public Func<IDictionary<string, DriverEntityValue>, object> Execute { get; }
    }

    /// <summary>A driver entity whose properties, commands, events, type definitions and children the host reads and invokes.</summary>
    public class ReflectedAttributeDriverEntity : BaseDriverEntity
    {
        private readonly Dictionary<string, DriverEntityValue?> notified = new Dictionary<string, DriverEntityValue?>();
        private readonly Dictionary<string, DelegateCommandInstance> commands = new Dictionary<string, DelegateCommandInstance>();

        public IDictionary<string, DelegatePropertyInstance> PropertyDefinitions { get; } = new Dictionary<string, DelegatePropertyInstance>();
        public IDictionary<string, DelegateCommandInstance> CommandDefinitions => commands;
        public IEnumerable<string> Commands => commands.Keys;
        /// <summary>The events a driver offers to sequences: name and description.</summary>
        public IDictionary<string, string> EventDefinitions { get; } = new Dictionary<string, string>();
        public IDictionary<string, DriverEntityTypeDefinition> TypeDefinitions { get; } = new Dictionary<string, DriverEntityTypeDefinition>();
        public IDictionary<string, ConfigurableDriverEntity> Children { get; } = new Dictionary<string, ConfigurableDriverEntity>();
        public event Action<string, DriverEntityValue?> PropertyChanged;
        /// <summary>Raised when the driver fires one of its events.</summary>
        public event Action<string> EventRaised;

        /// <summary>The host reads the property's value when it is added, then follows what the driver notifies.</summary>
        public void AddProperty(ReflectedAttributeDriverEntity entity, string name, DelegatePropertyInstance instance)
        {
            var value = instance.GetValue?.Invoke(this, null);
            lock (notified) { PropertyDefinitions[name] = instance; notified[name] = value; }
        }

        public void RemoveProperty(string name)
        {
            lock (notified) { PropertyDefinitions.Remove(name); notified.Remove(name); }
        }

        // a driver notifies from its own threads while the host reads
        public void NotifyPropertyChanged(string name, DriverEntityValue? value)
        {
            lock (notified) notified[name] = value;
            PropertyChanged?.Invoke(name, value);
        }

        public void NotifyPropertyChanged(string name, DriverEntityValueUpdate update)
        {
            var list = currentValue(name)?.GetValueAsList<object>().ToList() ?? new List<object>();
            update.ApplyTo(list);
            NotifyPropertyChanged(name, new DriverEntityValue(list));
        }

        /// <summary>The current values: read when each property was added, then the last one notified.</summary>
        public DriverEntityState GetState()
        {
            var values = new Dictionary<string, DriverEntityValue>();
            lock (notified)
                foreach (var name in PropertyDefinitions.Keys.Union(notified.Keys))
                {
                    var v = currentValue(name);
                    if (v.HasValue) values[name] = v.Value;
                }
            return new DriverEntityState(values);
        }

        private DriverEntityValue? currentValue(string name)
        {
            if (notified.TryGetValue(name, out var v)) return v;
            return PropertyDefinitions.TryGetValue(name, out var p) ? p.GetValue?.Invoke(this, null) : null;
        }

        public void AddCommand(string name, Action<IDictionary<string, DriverEntityValue>> handler)
            => AddCommand(name, new DelegateCommandInstance(null, null, null, p => { handler(p); return null; }));
        public void AddCommand(string name, DelegateCommandInstance instance) => commands[name] = instance;
        public void RemoveCommand(string name) => commands.Remove(name);

        /// <summary>What the host calls when a user or a sequence runs a command.</summary>
        public object ExecuteCommand(string name, IDictionary<string, DriverEntityValue> parameters = null)
            => commands[name].Execute(parameters ?? new Dictionary<string, DriverEntityValue>());

        public void AddEvent(string name, string description) => EventDefinitions[name] = description;
        public void RemoveEvent(string name) => EventDefinitions.Remove(name);

        /// <summary>Fires an event that the driver offered; the host ignores one it does not know.</summary>
        public void RaiseEvent(string name)
        {
            if (EventDefinitions.ContainsKey(name)) EventRaised?.Invoke(name);
        }

        public void AddTypeDefinition(string name, DriverEntityTypeDefinition definition) => TypeDefinitions[name] = definition;

        /// <summary>Adds and removes the driver's child entities.</summary>
        public void UpdateChildren(IEnumerable<ConfigurableDriverEntity> added, IEnumerable<string> removed)
        {
            foreach (var id in removed ?? Enumerable.Empty<string>()) Children.Remove(id);
            foreach (var child in added ?? Enumerable.Empty<ConfigurableDriverEntity>()) Children[child.ControllerId] = child;
        }
    }

    public class ConfigurableDriverEntity
    {
        public ConfigurableDriverEntity(string controllerId, BaseDriverEntity entity, object configurationController)
        {
            ControllerId = controllerId; Entity = entity; ConfigurationController = configurationController;
        }
        public string ControllerId { get; }
        public BaseDriverEntity Entity { get; }
        public object ConfigurationController { get; }
    }
}
