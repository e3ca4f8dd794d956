namespace SOLNOTEC.SDK
{
    using Crestron.DeviceDrivers.SDK.EntityModel;
    using Crestron.DeviceDrivers.EntityModel.Data;
    using System;
    using System.Collections.Generic;

    /// <summary>
    ///  Provides a strongly typed property entity for drivers that wish to take advantage of the DriverEntity Model as well as properly handled range validation and/or synchronous event subscriptions with a server-side entity instance.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class SOLNOTECProperty<T> : ICPLLCProperty<T>, ICPLLCProperty {
        /// <summary>
        ///  Backing handler for <see cref="onConsole"/>.
        /// </summary>
        private Action<string> consoleHandler;

        /// <summary>
        ///  Control how console output occurs.
        /// </summary>
        public Action<string> onConsole {
            get {
                if (!(this.owner?.isTesting ?? true))
                    return null;
                return consoleHandler;
            }
            set { consoleHandler = value; }
        }

        /// <summary>
        ///  Defines a handler for exception logging
        /// </summary>
        public Action<string, Exception> onException;

        /// <summary>
        ///  Provides the string-serialized name of the property as it will be known outside the driver.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        ///  Defines whether verbose tracing is enabled for this property on the driver.
        /// </summary>
        internal Boolean isTesting { get; set; }

        /// <summary>
        ///  Provides a reference to the owning object that instantiated the property.
        /// </summary>
        internal ICPLLCOwner owner { get; set; }

        /// <summary>
        ///  Provides a reference to the attribute entity 
        /// </summary>
        internal ReflectedAttributeDriverEntity entity { get; set; }

        /// <summary>
        ///  Provides a reference to the parent property entity that was registered on the property
        /// </summary>
        internal DelegatePropertyInstance instance { get; set; }

        /// <summary>
        ///  Provides a reference to a property entity that specifies the "range" used to exchange value information.
        /// </summary>
        internal SOLNOTECProperty<DriverEntityValueRange> range { get; set; }

        /// <summary>
        ///  Provides the underlying type-id for the associated property
        /// </summary>
        internal PropertyTypes type { get; set; }

        /// <summary>
        ///  Provides the internal value of the property, used to store auto-cached values that don't/cannot offer retrieval from outside services.
        /// </summary>
        internal T inner { get; set; }

        /// <summary>
        ///  Provides the name of the ref-type for the property, if provided 
        /// </summary>
        internal string typeRef { get; set; }

        /// <summary>
        ///  Provides the name of the item-refType for pointer resolution. 
        /// </summary>
        internal string itemTypeRef { get; set; }


        private Boolean verified { get; set; }
        private T lastSent { get; set; }

        /// <summary>
        ///  Creates an unlinked property.
        /// </summary>
        public SOLNOTECProperty() {
        }

        /// <summary>
        ///  Creates a property and registers it on the owner's entity.
        /// </summary>
        public SOLNOTECProperty(ICPLLCOwner owner, string name, string range = null, string avail = null, string units = null, string typeref = null, bool prog = false, bool ui = true, bool refresh = false, string itemTypeRef = null, string relativeRange = null, string unitsProperty = null, DriverEntityValueRange fixedRange = null, string friendly = null) {
            register(owner, name, range, avail, units, typeref, prog, ui, refresh, itemTypeRef, relativeRange, unitsProperty, fixedRange, friendly);
        }

        /// <summary>
        ///  Converts the instance to a human-readble format.
        /// </summary>
        public override String ToString() {
            return $"{this.type}: {this.Value}";
        }

        /// <summary>
        ///  Links the property to the owner and registers it on the owner's entity.
        /// </summary>
        public void Link(ICPLLCOwner owner, string name, string range = null, string avail = null, string units = null, string typeref = null, bool prog = false, bool ui = true, bool refresh = false, string itemTypeRef = null) {
            register(owner, name, range, avail, units, typeref, prog, ui, refresh, itemTypeRef, null, null, null, null);
        }

        /// <summary>
        ///  Describes the property type and adds the property instance to the owner's entity.
        /// </summary>
        private void register(ICPLLCOwner owner, string name, string range, string avail, string units, string typeref, bool prog, bool ui, bool refresh, string itemTypeRef, string relativeRange, string unitsProperty, DriverEntityValueRange fixedRange, string friendly) {
            try {
                onConsole?.Invoke($"{name}: Link");
                this.owner = owner;
                this.Name = name;
                if (this.owner != null)
                    this.entity = this.owner.Entity;
                this.typeRef = typeref;
                this.itemTypeRef = itemTypeRef;
                this.isTesting = onConsole != null;
                this.type = SOLNOTECGetType.getPropertyType<T>();
                onConsole?.Invoke($"{name}: Type({this.type})");

                DriverEntityValueType valueType = default(DriverEntityValueType);
                DriverEntityValueType itemValueType = default(DriverEntityValueType);
                string refType = typeref;
                string itemRefType = itemTypeRef;
                DriverEntityValueRange valueRange = null;
                ICollection<DriverEntityAvailableValue> available = null;

                switch (this.type) {
                    case PropertyTypes.String:
                        valueType = DriverEntityValueType.String;
                        break;
                    case PropertyTypes.Double:
                        valueType = DriverEntityValueType.Double;
                        break;
                    case PropertyTypes.Int16:
                    case PropertyTypes.Int32:
                    case PropertyTypes.Int64:
                        valueType = DriverEntityValueType.Integer;
                        break;
                    case PropertyTypes.Boolean:
                        valueType = DriverEntityValueType.Boolean;
                        break;
                    case PropertyTypes.DriverEntityValueRange:
                        valueType = DriverEntityValueType.Range;
                        break;
                    case PropertyTypes.DriverEntityValueRelativeRange:
                        valueType = DriverEntityValueType.RelativeRange;
                        break;
                    case PropertyTypes.DriverEntityAvailableValue:
                        valueType = DriverEntityValueType.List;
                        itemValueType = DriverEntityValueType.AvailableValue;
                        break;
                    case PropertyTypes.Enum:
                        valueType = DriverEntityValueType.String;
                        break;
                    case PropertyTypes.Object:
                        valueType = DriverEntityValueType.Object;
                        break;
                    case PropertyTypes.Objects:
                        valueType = DriverEntityValueType.List;
                        break;
                }

                if (this.type == PropertyTypes.Enum || this.type == PropertyTypes.Object || this.type == PropertyTypes.Objects) {
                    DriverEntityValueType describedType;
                    DriverEntityValueType describedItemType;
                    string describedRef;
                    string describedItemRef;
                    SOLNOTECEntityConvert.describe(typeof(T), out describedType, out describedItemType, out describedRef, out describedItemRef);
                    if (this.owner != null && refType == null && itemRefType == null)
                        SOLNOTECTypeDefinition.FromType(this.owner, typeof(T), null);

                    if (this.type == PropertyTypes.Objects || SOLNOTECEntityConvert.isDictionary(typeof(T))) {
                        itemValueType = describedItemType;
                        itemRefType = itemRefType ?? describedItemRef;
                    }
                    else {
                        refType = refType ?? describedRef;
                    }
                    this.typeRef = refType;
                    this.itemTypeRef = itemRefType;
                }

                DriverEntityLocalizedString friendlyName = !string.IsNullOrEmpty(friendly)
                    ? new DriverEntityLocalizedString(friendly, null)
                    : default(DriverEntityLocalizedString);

                if (this.entity != null) {
                    if (!string.IsNullOrEmpty(range) && this.entity.GetState().PropertyValues.ContainsKey(range))
                        valueRange = this.entity.GetState().PropertyValues[range].GetValueAs<DriverEntityValueRange>();
                    if (!string.IsNullOrEmpty(avail) && this.entity.GetState().PropertyValues.ContainsKey(avail))
                        available = this.entity.GetState().PropertyValues[avail].GetValueAsList<DriverEntityAvailableValue>();
                }
                if (valueRange == null)
                    valueRange = fixedRange;

                var typeDefinition = refType == null
                    ? new DriverEntityTypeDefinition(valueType, itemValueType, itemRefType, valueRange, units, available, null)
                    : null;
                var definition = new DriverEntityPropertyDefinition(friendlyName, refType, typeDefinition, range, relativeRange, unitsProperty, avail);
                var metadata = prog || ui || refresh ? new DriverEntityPropertyMetadata(prog, ui, refresh) : null;
                this.instance = new DelegatePropertyInstance(definition, metadata, getValue);
                this.entity?.AddProperty(this.entity, this.Name, this.instance);
            }
            catch (Exception o) {
                onException?.Invoke($"{name}: Link", o);
            }
        }

        /// <summary>
        ///  Gets or sets the value of the parameter, providing strongly typed access to the underlying contained property value.
        /// </summary>
        public T Value {
            get {
                return inner;
            }
            set {
                try {
                    onConsole?.Invoke($"{this.Name}: Value({value})");
                    if (this.verified && isSimpleType && this.Name != "State" && EqualityComparer<T>.Default.Equals(lastSent, value)) {
                        inner = value;
                        return;
                    }
                    inner = value;
                    var v = SOLNOTECGetType.getDriverEntityValue<T>(owner, this.type, this.inner, this.Name, this.isTesting);
                    onConsole?.Invoke($"{this.Name}: Value({v})");
                    this.entity?.NotifyPropertyChanged(this.Name, v);
                    lastSent = value;
                    this.verified = this.entity != null;
                }
                catch (Exception o) {
                    onException?.Invoke($"{this.Name}: Value:set", o);
                }
            }
        }

        /// <summary>
        ///  Resends the <see cref="Value"/> to any listeners by invoking NotifyPropertyChanged on the entity;
        /// </summary>
        public void Resend() {
            try {
                onConsole?.Invoke($"{this.Name}: Value:Resend({Value})");
                if (this.entity == null)
                    return;

                this.entity?.NotifyPropertyChanged(this.Name, SOLNOTECGetType.getDriverEntityValue<T>(owner, this.type, this.inner, this.Name, this.isTesting));
                lastSent = Value;
                this.verified = true;
            }
            catch (Exception o) {
                onException?.Invoke($"{this.Name}: Value:Resend", o);
            }
        }

        private Boolean isSimpleType {
            get {
                switch (type) {
                    case PropertyTypes.String:
                    case PropertyTypes.Double:
                    case PropertyTypes.Int16:
                    case PropertyTypes.Int32:
                    case PropertyTypes.Int64:
                    case PropertyTypes.Boolean:
                    case PropertyTypes.Enum:
                        return true;
                }

                return false;
            }
        }

        /// <summary>
        ///  Provides the cached value of the property as a <see cref="DriverEntityValue"/> for the entity model.
        /// </summary>
        protected DriverEntityValue? getValue(Object o, EntityTypeLookup l) {
            onConsole?.Invoke($"{this.Name}: getValue ({typeRef}, {itemTypeRef})");
            return SOLNOTECGetType.getDriverEntityValue<T>(owner, this.type, this.inner, this.Name, this.isTesting);
        }

        /// <summary>
        ///  Attempts to remove the entry from the activated entity instance if it hadn't been resolved already.
        /// </summary>
        public void Remove() {
            this.entity?.RemoveProperty(this.Name);
        }
    }
}
