namespace SOLNOTEC.SDK
{
    using Crestron.DeviceDrivers.SDK.EntityModel;
    using Crestron.DeviceDrivers.EntityModel.Data;
    using System;
    using System.Linq;
    using System.Collections.Generic;

    /// <summary>
    ///  Provides a list of strongly-typed properties of <T/> with unique behavior and attribute implementation for this use case.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class SOLNOTECPropertyList<T> : ICPLLCProperty
    {

        /// <summary>
        ///  Backing handler for <see cref="onConsole"/>.
        /// </summary>
        private Action<string> consoleHandler;

        /// <summary>
        ///  Defines a handler for console data outputs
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
        ///  Provides the name of the ref-type for the property, if provided 
        /// </summary>
        internal string typeRef { get; set; }

        /// <summary>
        ///  Provides the value-type for the list item's
        /// </summary>
        internal DriverEntityValueType itemValueType { get; set; }

        /// <summary>
        ///  Maintains a thread-save mirrored copy of the desired collection for conversion to and update notification
        /// </summary>
        private readonly List<T> items = new List<T>();

        /// <summary>
        ///  Provides sync locking for thread safety when accessing the mirrored collection.
        /// </summary>
        private readonly Object itemsLock = new object();

        /// <summary>
        ///  Creates an unlinked property list.
        /// </summary>
        public SOLNOTECPropertyList() {
        }

        /// <summary>
        ///  Creates a property list and registers it on the owner's entity.
        /// </summary>
        public SOLNOTECPropertyList(ICPLLCOwner owner, string name, string itemTypeRef = null, DriverEntityValueType itemValueType = default(DriverEntityValueType)) {
            this.itemValueType = itemValueType;
            register(owner, name, itemTypeRef);
        }

        /// <summary>
        ///  Converts the instance to a human-readble format.
        /// </summary>
        public override String ToString() {
            return $"{typeof(T).Name}: {this.Count}";
        }

        /// <summary>
        ///  Links the property list to the owner and registers it on the owner's entity.
        /// </summary>
        public void Link(ICPLLCOwner owner, string name, string range = null, string avail = null, string units = null, string typeref = null, bool prog = false, bool ui = true, bool refresh = false, string itemTypeRef = null) {
            register(owner, name, itemTypeRef);
        }

        /// <summary>
        ///  Describes the list type and adds the property instance to the owner's entity.
        /// </summary>
        private void register(ICPLLCOwner owner, string name, string itemTypeRef) {
            try {
                onConsole?.Invoke($"{name}: Link<{typeof(T).Name}>({itemTypeRef})");
                this.owner = owner;
                this.Name = name;
                this.entity = this.owner?.Entity;

                DriverEntityValueType valueType;
                DriverEntityValueType describedItemType;
                string refType;
                string describedItemRef;
                SOLNOTECEntityConvert.describe(typeof(T), out valueType, out describedItemType, out refType, out describedItemRef);
                if (this.itemValueType != 0)
                    valueType = this.itemValueType;

                if (this.owner != null && itemTypeRef == null)
                    SOLNOTECTypeDefinition.FromType(this.owner, typeof(T), null);

                this.typeRef = itemTypeRef ?? refType;

                var typeDefinition = new DriverEntityTypeDefinition(DriverEntityValueType.List, valueType, this.typeRef, null, null, null, null);
                var definition = new DriverEntityPropertyDefinition(default(DriverEntityLocalizedString), null, typeDefinition, null, null, null, null);
                this.instance = new DelegatePropertyInstance(definition, null, getValue);
                this.entity?.AddProperty(this.entity, this.Name, this.instance);
            }
            catch (Exception o) {
                onException?.Invoke($"{name}: Link", o);
            }
        }

        /// <summary>
        ///  Returns the number of items in the list
        /// </summary>
        public Int32 Count { get { lock (itemsLock) { return items.Count; } } }

        /// <summary>
        ///  Retrieves a thread-safe copy of the item at the provided index;
        /// </summary>
        public T this[Int32 index] { get { lock (itemsLock) { return items[index]; } } }

        /// <summary>
        ///  Updates or gets the value of the collection.  Get will return a completely
        ///  new enumerator that is not thread bound to the underlying data collection, but will
        ///  add all the items to a <see cref="List{_}"/> for quick reference and passing./>
        /// </summary>
        public IEnumerable<T> Value {
            get { lock (itemsLock) { return new List<T>(items); } }
            set {
                try {
                    onConsole?.Invoke($"{this.Name}: Value:set");
                    lock (itemsLock) {
                        items.Clear();
                        if (value != null)
                            items.AddRange(value);
                    }
                    this.entity?.NotifyPropertyChanged(this.Name, getValue());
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
                onConsole?.Invoke($"{this.Name}: Value:Resend");
                this.entity?.NotifyPropertyChanged(this.Name, getValue());
            }
            catch (Exception o) {
                onException?.Invoke($"{this.Name}: Value:Resend", o);
            }
        }

        /// <summary>
        ///  Searches the mirrored list and returns the index of the item if it exists, or -1;
        /// </summary>
        public Int32 IndexOf(T item) { lock (itemsLock) { return items.IndexOf(item); } }

        /// <summary>
        ///  Adds a new item to the end of the mirrored collection, updating any listeners with new data. 
        /// </summary>
        public void Add(T item) {
            onConsole?.Invoke($"{this.Name}: Add");
            try {
                Int32 index;
                lock (itemsLock) {
                    index = items.Count;
                    items.Insert(index, item);
                }
                sendUpdate(DriverEntityValueUpdate.CreateListInsertion(index, toEntityValue(item)));
            }
            catch (Exception o) {
                onException?.Invoke($"{this.Name}: Add", o);
            }
        }

        /// <summary>
        ///  Inserts a new item into the mirrored collection before the provided index and updates any listeners with new data.
        /// </summary>
        public void Insert(Int32 index, T item) {
            try {
                onConsole?.Invoke($"{this.Name}: Insert({index})");
                lock (itemsLock) {
                    items.Insert(index, item);
                }
                sendUpdate(DriverEntityValueUpdate.CreateListInsertion(index, toEntityValue(item)));
            }
            catch (Exception o) {
                onException?.Invoke($"{this.Name}: Insert", o);
            }
        }
        /// <summary>
        ///  Removes the item at the selected index from the mirrored list, and notifies any listeners of the change.
        /// </summary>
        /// <param name="index"></param>
        public void RemoveAt(Int32 index) {
            try {
                onConsole?.Invoke($"{this.Name}: RemoveAt({index})");
                lock (itemsLock) {
                    items.RemoveAt(index);
                }
                sendUpdate(DriverEntityValueUpdate.CreateDeletion(index));
            }
            catch (Exception o) {
                onException?.Invoke($"{this.Name}: RemoveAt", o);
            }
        }

        /// <summary>
        ///  Replaces the item at the selected index in the mirrored collection, and notifies any listeners of the change.
        /// </summary>
        public void Replace(Int32 index, T item) {
            try {
                onConsole?.Invoke($"{this.Name}: Replace({index})");
                lock (itemsLock) {
                    items[index] = item;
                }
                sendUpdate(DriverEntityValueUpdate.Create(index, toEntityValue(item)));
            }
            catch (Exception o) {
                onException?.Invoke($"{this.Name}: Replace", o);
            }
        }

        /// <summary>
        ///  Clears the mirrored collection, and notifies any listeners of the change.
        /// </summary>
        public void Clear() {
            onConsole?.Invoke($"{this.Name}: Clear");
            this.Value = new List<T>();
        }

        /// <summary>
        ///  Sends an update of a specific item in the list when a change occurs.
        /// </summary>
        /// <param name="item"></param>
        private void sendUpdate(DriverEntityValueUpdate item) {
            onConsole?.Invoke($"{this.Name}: sendu");
            this.entity?.NotifyPropertyChanged(this.Name, 
                DriverEntityValueUpdate.Create(new[] { item }));
        }

        /// <summary>
        ///  Converts a given value of <T/> to a <see cref="DriverEntityValue"/> for publishing.
        /// </summary>
        private DriverEntityValue toEntityValue(T item) {
            return SOLNOTECEntityConvert.toValue(item,
                SOLNOTECEntityConvert.lookupFor(this.owner));
        }

        /// <summary>
        ///  Provides a <see cref="DriverEntityValue"/> instance to send to the subscribers.
        /// </summary>
        private DriverEntityValue getValue() { 
            List<T> copy;
            lock(itemsLock)
                copy = new List<T>(items);

            return SOLNOTECEntityConvert.toValue(copy,
                SOLNOTECEntityConvert.lookupFor(this.owner));
        }

        /// <summary>
        ///  Provides the current contents of the mirrored collection as a <see cref="DriverEntityValue"/> for the entity model.
        /// </summary>
        protected DriverEntityValue? getValue(Object o, EntityTypeLookup l) {
            onConsole?.Invoke($"{this.Name}: getValue ({this.Count})");
            return getValue();
        }

        /// <summary>
        ///  Attempts to remove the entry from the activated entity instance if it hadn't been resolved already.
        /// </summary>
        public void Remove() {
            this.entity?.RemoveProperty(this.Name);
        }
    }
}
