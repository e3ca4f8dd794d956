/*
 * Routes each capability object to the creation or update methods that match its runtime type, and
 * maps the many helper names those methods call onto one shared set of create and update methods.
 * joinCapability stores the capability and its SOLNOTECApi name in two fields for the span of one
 * dispatch. While they are set, qualify can prefix bare member names and Add can capture the
 * capability for command handlers. Commands reach a capability's on<Id> delegate field by
 * reflection through invokeHandler. Range updates pick the range or relative-range updater from
 * the type of the property already stored under the qualified name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using SOLNOTEC.BaseClass;
using SOLNOTEC.BaseClass.EntityModel;
using Crestron.DeviceDrivers.EntityModel.Data;
using Crestron.DeviceDrivers.SDK.EntityModel;

namespace SOLNOTEC.SDK.EntityModel
{
    /// <summary>
    /// Joins the pieces of the capabilities: the dispatch of CPLLCSDKCapabilities.LinkAndUpdate.cs to the create and update
    /// bodies of the other pieces, and each piece's helper names to the helpers of CPLLCSDKCapabilities.LinkAndUpdate.cs.
    /// </summary>
    public partial class CPLLCSDKCapabilities : IDisposable
    {
        // The capability being linked or updated: its [SOLNOTECApi] name qualifies the bare member names (capability:member).
        private object currentCapability;
        /// <summary>
        /// Set and cleared only by joinCapability. It is null outside a dispatch, and also when the
        /// capability type has no SOLNOTECApi attribute; in both cases qualify leaves names bare.
        /// </summary>
        private string currentApi;

        private string qualify(string name)
        {
            // Null or empty names, and names that already contain a colon, pass through unchanged,
            // so qualifying twice does no harm. With currentApi "api", "level" becomes
            // "api:level", and "api:level" stays as it is.
            return string.IsNullOrEmpty(name) || currentApi == null || name.Contains(":") ? name : currentApi + ":" + name;
        }

        // The pieces that name commands in PascalCase or by their on<X> delegate: the host ids are camelCase members.
        private static string commandId(string name)
        {
            // The third character must be uppercase, so "onSetLevel" loses its prefix but "online"
            // keeps it. A bare "on" is also kept, because the length must exceed two.
            if (name.Length > 2 && name.StartsWith("on") && char.IsUpper(name[2]))
                name = name.Substring(2);
            // Only the first character is lowered: "onSetLevel" becomes "SetLevel" and then
            // "setLevel". An empty name throws IndexOutOfRangeException here; a null name throws
            // earlier, at name.Length.
            return char.ToLowerInvariant(name[0]) + name.Substring(1);
        }

        #region Dispatch

        /// <summary>
        /// Linking and updating share one dispatch; the flag only picks which method of each case's
        /// pair runs.
        /// </summary>
        private void linkCapability(object capability) { joinCapability(capability, true); }

        private void updateCapability(object capability) { joinCapability(capability, false); }

        /// <summary>
        /// Sets the two shared fields, runs the case for the capability's runtime type, then clears
        /// the fields. A null capability, or a type with no case, matches nothing, so the fields
        /// are set and cleared with no other effect. Because the fields are cleared on exit, a
        /// nested call made from inside a handler leaves them null for the rest of the outer call.
        /// </summary>
        private void joinCapability(object capability, bool link)
        {
            currentCapability = capability;
            // GetCustomAttribute returns null when the type has no SOLNOTECApi attribute. The ?.
            // then leaves currentApi null, so names stay unqualified. A null capability also gives
            // null.
            currentApi = capability?.GetType().GetCustomAttribute<SOLNOTECApiAttribute>()?.name;
            // The finally block clears the fields even when a create or update method throws, so
            // the next dispatch never starts with a stale capability or name.
            try
            {
                // Type patterns are tested top to bottom and the first match wins, so an object
                // matching two listed types runs only the earlier case. Inside each case, c has
                // the matched static type, and that type selects the overload at compile time.
                switch (capability)
                {
                    case SOLNOTECBatteryInformation c: if (link) CreateCapability(c); else UpdateCapability(c); break;
                    case SOLNOTECControlPanel c: if (link) CreateCapability(c); else UpdateCapability(c); break;
                    case SOLNOTECCustomCommand c: if (link) CreateCapability(c); else UpdateCapability(c); break;
                    case SOLNOTECDeviceAutoPowerOff c: if (link) CreateCapability(c); else UpdateCapability(c); break;
                    case SOLNOTECDeviceComponentLabel c: if (link) CreateCapability(c); else UpdateCapability(c); break;
                    case SOLNOTECDeviceConfiguration c: if (link) CreateCapability(c); else UpdateCapability(c); break;
                    case SOLNOTECDeviceIdentification c: if (link) CreateCapability(c); else UpdateCapability(c); break;
                    case SOLNOTECDeviceInformation c: if (link) CreateCapability(c); else UpdateCapability(c); break;
                    case SOLNOTECDeviceName c: if (link) CreateCapability(c); else UpdateCapability(c); break;
                    case SOLNOTECDevicePower c: if (link) CreateCapability(c); else UpdateCapability(c); break;
                    case SOLNOTECDevicePowerSaving c: if (link) CreateCapability(c); else UpdateCapability(c); break;
                    case SOLNOTECErrorIndicator c: if (link) CreateCapability(c); else UpdateCapability(c); break;
                    // From here on, cases pair differently named methods for linking and updating;
                    // IndicatorLight links with CreateCapability but updates with PublishEntities.
                    case SOLNOTECIndicatorLight c: if (link) CreateCapability(c); else PublishEntities(c); break;
                    case SOLNOTECCameraBrightness c: if (link) PublishEntitiesAction(c); else PublishEntities(c); break;
                    case SOLNOTECCameraExposure c: if (link) PublishEntitiesAction(c); else PublishEntities(c); break;
                    case SOLNOTECRebootController c: if (link) PublishEntitiesAction(c); else PublishEntities(c); break;
                    case SOLNOTECReporting c: if (link) PublishEntitiesAction(c); else PublishEntities(c); break;
                    case SOLNOTECSceneController c: if (link) PublishEntitiesAction(c); else PublishEntities(c); break;
                    case SOLNOTECSignalStrength c: if (link) PublishEntitiesAction(c); else PublishEntities(c); break;
                    case SOLNOTECSoftwareUpdate c: if (link) PublishEntitiesAction(c); else PublishEntities(c); break;
                    case SOLNOTECSystemDiagnostics c: if (link) PublishEntitiesAction(c); else PublishEntities(c); break;
                    case SOLNOTECWebConfigurable c: if (link) PublishEntitiesAction(c); else PublishEntities(c); break;
                    case SOLNOTECCameraPrivacy c: if (link) PublishEntitiesAction(c); else GeneratePlugin(c); break;
                    case SOLNOTECCameraTrackingFraming c: if (link) GeneratePlugin(c); else GenerateStatePlugin(c); break;
                    case SOLNOTECImageConfiguration c: if (link) GeneratePlugin(c); else Initialize(c); break;
                    case SOLNOTECImageFocus c: if (link) Add(c); else Initialize(c); break;
                    case SOLNOTECImageZoom c: if (link) Add(c); else Initialize(c); break;
                    case SOLNOTECMediaContentContext c: if (link) Add(c); else Initialize(c); break;
                    case SOLNOTECMediaDevice c: if (link) Add(c); else Initialize(c); break;
                    case SOLNOTECMediaSignal c: if (link) Add(c); else Initialize(c); break;
                    // The one-argument Update calls in these cases cannot bind to the two-argument
                    // Update helpers further down. They resolve to an overload that takes this
                    // capability type.
                    case SOLNOTECLightDimmerConfiguration c: if (link) Setup(c); else Update(c); break;
                    case SOLNOTECMediaStream c: if (link) Setup(c); else Update(c); break;
                    case SOLNOTECMenuButton c: if (link) Setup(c); else Update(c); break;
                    case SOLNOTECNetworkAdapterInformation c: if (link) Setup(c); else Update(c); break;
                    case SOLNOTECNetworkPort c: if (link) Setup(c); else Update(c); break;
                    case SOLNOTECNetworkPortContainer c: if (link) Setup(c); else Update(c); break;
                    case SOLNOTECNumericKeypad c: if (link) Setup(c); else Update(c); break;
                    case SOLNOTECOccupancySensorConfiguration c: if (link) Setup(c); else Update(c); break;
                    case SOLNOTECPingDeviceMonitoring c: if (link) RegisterCapabilities(c); else UpdateValues(c); break;
                    case SOLNOTECPlatformEthernetController c: if (link) RegisterCapabilities(c); else UpdateValues(c); break;
                    case SOLNOTECPlatformPairing c: if (link) RegisterCapabilities(c); else UpdateValues(c); break;
                    case SOLNOTECPlatformWirelessController c: if (link) RegisterCapabilities(c); else UpdateValues(c); break;
                    case SOLNOTECPowerBank c: if (link) RegisterCapabilities(c); else UpdateValues(c); break;
                    case SOLNOTECPowerBankContainer c: if (link) RegisterCapabilities(c); else UpdateValues(c); break;
                    case SOLNOTECPowerFaults c: if (link) RegisterCapabilities(c); else UpdateValues(c); break;
                    case SOLNOTECPowerOverEthernetPort c: if (link) RegisterCapabilities(c); else UpdateValues(c); break;
                    // Pool links through RegisterCapabilities, like the cases above it, but
                    // updates through updateCapabilities, like the cases below it.
                    case SOLNOTECPool c: if (link) RegisterCapabilities(c); else updateCapabilities(c); break;
                    case SOLNOTECPoolController c: if (link) createCapabilities(c); else updateCapabilities(c); break;
                    case SOLNOTECPoolPart c: if (link) createCapabilities(c); else updateCapabilities(c); break;
                    case SOLNOTECSchedulingService c: if (link) createCapabilities(c); else updateCapabilities(c); break;
                    case SOLNOTECSecuritySystem c: if (link) createCapabilities(c); else updateCapabilities(c); break;
                    case SOLNOTECSecuritySystemArea c: if (link) createCapabilities(c); else updateCapabilities(c); break;
                    case SOLNOTECSecuritySystemAreaContainer c: if (link) createCapabilities(c); else updateCapabilities(c); break;
                    case SOLNOTECSecuritySystemZone c: if (link) createCapabilities(c); else updateCapabilities(c); break;
                    case SOLNOTECShadeAdvancedMotorControls c: if (link) RegisterAdvancedMotorControls(c); else UpdateAdvancedMotorControls(c); break;
                    case SOLNOTECShadeErrorStatus c: if (link) RegisterErrorStatus(c); else UpdateErrorStatus(c); break;
                    case SOLNOTECShadeLimitAutomaticAdjustment c: if (link) RegisterLimitAutomaticAdjustment(c); else UpdateLimitAutomaticAdjustment(c); break;
                    case SOLNOTECShadeLimitJog c: if (link) RegisterLimitJog(c); else UpdateLimitJog(c); break;
                    case SOLNOTECShadeLimitSettings c: if (link) RegisterLimitSettings(c); else UpdateLimitSettings(c); break;
                    case SOLNOTECShadeTiltLimitJog c: if (link) RegisterTiltLimitJog(c); else UpdateTiltLimitJog(c); break;
                    case SOLNOTECShadeTiltLimitSettings c: if (link) RegisterTiltLimitSettings(c); else UpdateTiltLimitSettings(c); break;
                    case SOLNOTECShadeTiltPosition c: if (link) RegisterTiltPosition(c); else UpdateTiltPosition(c); break;
                }
            }
            finally
            {
                // Cleared after the case returns or throws. Any handler lambda that needs the
                // capability later must copy it first, as Add(string, handler) does.
                currentCapability = null;
                currentApi = null;
            }
        }

        // The dynamic parts name their members themselves (poolPart:<key>, powerMetering:<member>, managedDevices).
        private void linkPowerMeteringCapability(SOLNOTECPowerMeter capability) { _handlePowerMeter(capability); }

        /// <summary>
        /// Passes the meter straight to _updateFeedback. Neither this method nor its link
        /// counterpart sets currentCapability or currentApi itself.
        /// </summary>
        private void updatePowerMeteringCapability(SOLNOTECPowerMeter capability) { _updateFeedback(capability); }

        /// <summary>
        /// Pool controllers and pool parts have two routes: these methods call
        /// createDynamicCapabilities and updateDynamicCapabilities, while their switch cases call
        /// createCapabilities and updateCapabilities.
        /// </summary>
        private void linkPoolControllerCapability(SOLNOTECPoolController capability) { createDynamicCapabilities(capability); }

        private void updatePoolControllerCapability(SOLNOTECPoolController capability) { updateDynamicCapabilities(capability); }

        private void linkPoolPartCapability(SOLNOTECPoolPart capability) { createDynamicCapabilities(capability); }

        private void updatePoolPartCapability(SOLNOTECPoolPart capability) { updateDynamicCapabilities(capability); }

        #endregion

        #region Children

        /// <summary>
        /// Forwards the added entities and removed ids unchanged to _handleChildrenStatusChanged.
        /// Calls of the form updateDevices(name, devices), which pass a string and a
        /// SOLNOTECBaseDevice list, bind to a different overload, not this one.
        /// </summary>
        private void updateDevices(List<ConfigurableDriverEntity> adds, List<string> removes) { _handleChildrenStatusChanged(adds, removes); }

        /// <summary>
        /// Answers from _isPropertyAvailable for the same id, unchanged.
        /// </summary>
        private bool isChildDevice(string id) { return _isPropertyAvailable(id); }

        private string getChildDeviceKey(string id) { return _getControllerId(id); }

        /// <summary>
        /// GetExtension and GetAdvancedDevice return exactly what getOwner and getDevice return.
        /// </summary>
        private ICPLLCOwner GetExtension() { return getOwner(); }

        private SOLNOTECBaseDevice GetAdvancedDevice() { return getDevice(); }

        #endregion

        // Both range kinds: the pieces name the two updaters differently, the created property tells which it is.
        private void updateRange(string name, SOLNOTECRange range)
        {
            ICPLLCProperty property;
            // The lookup uses the qualified key, but both updaters receive the bare name. With
            // currentApi "api", updateRange("zoom", r) looks up "api:zoom". If that entry is a
            // SOLNOTECProperty<DriverEntityValueRelativeRange>, updateRelativeRangeProperty runs;
            // if the entry has another type or is missing, updateRangeProperty runs.
            if (getOwner().Properties.TryGetValue(qualify(name), out property) && property is SOLNOTECProperty<DriverEntityValueRelativeRange>)
                updateRelativeRangeProperty(name, range);
            else
                updateRangeProperty(name, range);
        }

        #region CPLLCSDKCapabilities.cs

        /// <summary>
        /// Add is overloaded, and the argument types pick the target. A List&lt;string&gt; creates
        /// a list property, a SOLNOTECRange creates a range property, a handler delegate creates an
        /// action, and type-argument calls create a numeric property.
        /// </summary>
        private void Add<T>(string id, string rangeProperty = null, string relativeRangeProperty = null, string enumeration = null, string unit = null,
            string unitProperty = null, DriverEntityValueRange range = null) { createNumericProperty<T>(id, rangeProperty, relativeRangeProperty, enumeration, unit, unitProperty, range); }

        private void Add(string id, List<string> values) { createPropertyList(id, values); }

        private void Add(string id, SOLNOTECRange value) { createRangeProperty(id, value); }

        private void Add(string id, Func<object, string, IDictionary<string, DriverEntityValue>, object> handler)
        {
            // Copied to a local because joinCapability clears currentCapability when the dispatch
            // ends, while the lambda runs later, when the command fires.
            var capability = currentCapability;
            // The setup delegate is null here, and the id reaches createAction as given, without
            // going through commandId.
            createAction(id, null, parameters => handler(capability, id, parameters));
        }

        // A command without parameters: calls the capability's on<Id>().
        private object ActionHandler(object capability, string id, IDictionary<string, DriverEntityValue> parameters) { return invokeHandler(capability, id, parameters, null); }

        // A command with its one parameter: calls the capability's on<Id>(value).
        private object PropertyHandler(object capability, string id, IDictionary<string, DriverEntityValue> parameters)
        {
            // Keys.Single() needs exactly one parameter. With none, or with more than one, it
            // throws InvalidOperationException, so this handler fits only one-parameter commands.
            return invokeHandler(capability, id, parameters, parameters.Keys.Single());
        }

        /// <summary>
        /// Finds the capability's public on&lt;Id&gt; delegate field by reflection and calls it.
        /// With no key it passes no arguments; with a key it converts that parameter to the
        /// delegate's first parameter type.
        /// </summary>
        private static object invokeHandler(object capability, string id, IDictionary<string, DriverEntityValue> parameters, string key)
        {
            // Builds the field name by uppercasing the id's first character, so "setLevel" looks
            // up "onSetLevel". Type.GetField(string) sees only public fields, and an empty id
            // throws here.
            var field = capability.GetType().GetField("on" + char.ToUpperInvariant(id[0]) + id.Substring(1));
            var handler = field?.GetValue(capability) as Delegate;
            // A missing field, a null field value, or a value that is not a Delegate each make the
            // command return null instead of throwing.
            if (handler == null)
                return null;
            // With no key, the delegate is called with no arguments. A delegate that declares
            // parameters would make DynamicInvoke throw.
            if (key == null)
                return handler.DynamicInvoke();
            // Reads the type of the delegate's first parameter from its Invoke signature. A
            // delegate with no parameters makes the [0] index throw.
            var type = handler.GetType().GetMethod("Invoke").GetParameters()[0].ParameterType;
            // Closes the generic SOLNOTECAction.getType over that type and invokes it with a null
            // target, so getType must be static. It receives the whole parameter dictionary and
            // the key to read.
            var value = typeof(SOLNOTECAction).GetMethod(nameof(SOLNOTECAction.getType)).MakeGenericMethod(type).Invoke(null, new object[] { parameters, key });
            // DynamicInvoke wraps any exception thrown by the delegate in
            // TargetInvocationException. For a void delegate it returns null.
            return handler.DynamicInvoke(value);
        }

        /// <summary>
        /// Range, PublishRange, GetRange, the static Add(min, max), numberRange,
        /// CreateRangeDataType and CreateRange all forward both bounds, nulls included, to getRange
        /// unchanged.
        /// </summary>
        private static DriverEntityValueRange Range(double? min = null, double? max = null) { return getRange(min, max); }

        /// <summary>
        /// A List&lt;string&gt; argument binds to the non-generic Update below, because C# prefers
        /// a non-generic overload when both fit.
        /// </summary>
        private void Update<T>(string id, T value) { updateProperty(id, value); }

        private void Update(string id, List<string> values) { updatePropertyList(id, values); }

        #endregion

        #region CPLLCSDKCapabilities.SystemAndCamera.cs

        /// <summary>
        /// Passes the same seven arguments, in the same order, to createNumericProperty; only the
        /// parameter names differ.
        /// </summary>
        private void PublishAttribute<T>(string name, string rangeProperty = null, string relativeRangeProperty = null, string allowableValues = null, string unit = null,
            string unitProperty = null, DriverEntityValueRange valueRange = null) { createNumericProperty<T>(name, rangeProperty, relativeRangeProperty, allowableValues, unit, unitProperty, valueRange); }

        /// <summary>
        /// The two range creators differ: PublishIntegerRangeAttribute makes a range property and
        /// PublishRangeAttribute a relative-range property. updateRange later reads which kind was
        /// made to choose the updater.
        /// </summary>
        private void PublishIntegerRangeAttribute(string name, SOLNOTECRange range) { createRangeProperty(name, range); }

        private void PublishRangeAttribute(string name, SOLNOTECRange range) { createRelativeRangeProperty(name, range); }

        private void PublishListOfStringAttribute(string name, List<string> values) { createPropertyList(name, values); }

        /// <summary>
        /// Unlike AddAction and MethodInterface, the name reaches createAction unchanged, without
        /// going through commandId.
        /// </summary>
        private void PublishCallback(string name, Action<SOLNOTECAction> parameters, Func<IDictionary<string, DriverEntityValue>, object> asyncCallback) { createAction(name, parameters, asyncCallback); }

        private static DriverEntityValueRange PublishRange(double? minimumValue = null, double? maximumValue = null) { return getRange(minimumValue, maximumValue); }

        private void Publish<T>(string name, T value) { updateProperty(name, value); }

        /// <summary>
        /// Publish and PublishRange both go through updateRange, so either one serves both range
        /// kinds.
        /// </summary>
        private void Publish(string name, SOLNOTECRange range) { updateRange(name, range); }

        private void PublishRange(string name, SOLNOTECRange range) { updateRange(name, range); }

        private void PublishListOfString(string name, List<string> values) { updatePropertyList(name, values); }

        #endregion

        #region CPLLCSDKCapabilities.CameraFramingAndImage.cs

        private void AddCapability<T>(string name, string rangeProperty = null, string relativeRangeProperty = null, string availableValues = null, string units = null,
            string unitsProperty = null, DriverEntityValueRange range = null) { createNumericProperty<T>(name, rangeProperty, relativeRangeProperty, availableValues, units, unitsProperty, range); }

        /// <summary>
        /// Despite its name, this overload updates: it forwards the value to updateProperty.
        /// </summary>
        private void AddCapability<T>(string name, T value) { updateProperty(name, value); }

        private void AddEnumCapability(string name, List<string> values) { createPropertyList(name, values); }

        /// <summary>
        /// Updates the list through updatePropertyList, while AddEnumCapability above creates it.
        /// </summary>
        private void AddStateEnumCapability(string name, List<string> values) { updatePropertyList(name, values); }

        /// <summary>
        /// AddRangeCapability creates a relative-range property and AddLongRangeCapability a plain
        /// range property.
        /// </summary>
        private void AddRangeCapability(string name, SOLNOTECRange range) { createRelativeRangeProperty(name, range); }

        private void AddLongRangeCapability(string name, SOLNOTECRange range) { createRangeProperty(name, range); }

        /// <summary>
        /// The name goes through commandId, so "onSetMode" and "SetMode" both become the id
        /// "setMode".
        /// </summary>
        private void AddAction(string name, Action<SOLNOTECAction> setup, Func<IDictionary<string, DriverEntityValue>, object> executor) { createAction(commandId(name), setup, executor); }

        private static DriverEntityValueRange GetRange(double? min, double? max) { return getRange(min, max); }

        #endregion

        #region CPLLCSDKCapabilities.ImageAndMedia.cs

        /// <summary>
        /// Initialize creates when given a range but updates when given a list; the argument type
        /// decides.
        /// </summary>
        private void Initialize(string name, SOLNOTECRange range) { createRelativeRangeProperty(name, range); }

        private void Initialize(string name, List<string> values) { updatePropertyList(name, values); }

        /// <summary>
        /// With a setup delegate and an executor, Add turns the name into an id through commandId.
        /// Add(string, handler) above keeps its id as given.
        /// </summary>
        private void Add(string name, Action<SOLNOTECAction> setup, Func<IDictionary<string, DriverEntityValue>, object> executor) { createAction(commandId(name), setup, executor); }

        /// <summary>
        /// Two nullable doubles bind to this static Add, so Add(0, 100) builds a range value rather
        /// than a property.
        /// </summary>
        private static DriverEntityValueRange Add(double? min, double? max) { return getRange(min, max); }

        private void UpdateValue<T>(string name, T value) { updateProperty(name, value); }

        /// <summary>
        /// A SOLNOTECRange argument binds here rather than to UpdateValue&lt;T&gt;, because C#
        /// prefers the non-generic overload.
        /// </summary>
        private void UpdateValue(string name, SOLNOTECRange range) { updateRange(name, range); }

        private void UpdateRange(string name, SOLNOTECRange range) { updateRange(name, range); }

        // The parameters of the commands that CPLLCSDKCapabilities.ImageAndMedia.cs creates; the capabilities' <Command>_GetValue read them.
        private static Action<SOLNOTECAction> onCloser() { return action => action.AddParameter<SOLNOTECCommandFunction>(SOLNOTECApiCons.cxpAction); }

        /// <summary>
        /// Each of these returns a new setup delegate that declares parameters under
        /// SOLNOTECApiCons keys; onCloser and onFarther declare the same single parameter.
        /// </summary>
        private static Action<SOLNOTECAction> onFarther() { return action => action.AddParameter<SOLNOTECCommandFunction>(SOLNOTECApiCons.cxpAction); }

        private static Action<SOLNOTECAction> onSetAutoFocusMode() { return action => action.AddParameter<string>(SOLNOTECApiCons.cxpMode); }

        private static Action<SOLNOTECAction> onSetAutoFocusSensitivity() { return action => action.AddParameter<long>(SOLNOTECApiCons.cxpLevel); }

        /// <summary>
        /// Declares two doubles, level then speed, in that order.
        /// </summary>
        private static Action<SOLNOTECAction> onSetLevel() { return action => { action.AddParameter<double>(SOLNOTECApiCons.cxpLevel); action.AddParameter<double>(SOLNOTECApiCons.cxpSpeed); }; }

        /// <summary>
        /// onIn and onOut declare the same pair: a SOLNOTECCommandFunction under the action key,
        /// then a double speed.
        /// </summary>
        private static Action<SOLNOTECAction> onIn() { return action => { action.AddParameter<SOLNOTECCommandFunction>(SOLNOTECApiCons.cxpAction); action.AddParameter<double>(SOLNOTECApiCons.cxpSpeed); }; }

        private static Action<SOLNOTECAction> onOut() { return action => { action.AddParameter<SOLNOTECCommandFunction>(SOLNOTECApiCons.cxpAction); action.AddParameter<double>(SOLNOTECApiCons.cxpSpeed); }; }

        private static Action<SOLNOTECAction> onSetFieldOfView() { return action => { action.AddParameter<double>(SOLNOTECApiCons.cxpValue); action.AddParameter<double>(SOLNOTECApiCons.cxpSpeed); }; }

        private static Action<SOLNOTECAction> onSetMode() { return action => action.AddParameter<SOLNOTECImageZoomZoomMode>(SOLNOTECApiCons.cxpMode); }

        /// <summary>
        /// The routes parameter is a dictionary from string to SOLNOTECMediaDeviceActiveRoute.
        /// </summary>
        private static Action<SOLNOTECAction> onRoute() { return action => action.AddParameter<Dictionary<string, SOLNOTECMediaDeviceActiveRoute>>(SOLNOTECApiCons.cxpRoutes); }

        private static Action<SOLNOTECAction> onSetAudioActiveThreshold() { return action => action.AddParameter<double>(SOLNOTECApiCons.cxpLevel); }

        #endregion

        #region CPLLCSDKCapabilities.PoolSchedulingAndSecurity.cs

        /// <summary>
        /// These lower-case helpers have no default values, so every caller passes all seven
        /// arguments.
        /// </summary>
        private void addProperty<T>(string name, string rangeProperty, string relativeRangeProperty, string availableValues, string units, string unitsProperty,
            DriverEntityValueRange range) { createNumericProperty<T>(name, rangeProperty, relativeRangeProperty, availableValues, units, unitsProperty, range); }

        private void addPropertyList(string name, List<string> values) { createPropertyList(name, values); }

        private void addDevices(string name, List<SOLNOTECBaseDevice> devices) { createDevices(name, devices); }

        private void addCommand(string name, Action<SOLNOTECAction> setup, Func<IDictionary<string, DriverEntityValue>, object> executor) { createAction(name, setup, executor); }

        private static DriverEntityValueRange numberRange(double? min, double? max) { return getRange(min, max); }

        /// <summary>
        /// Returns shouldUpdate's answer for the same name and value, unchanged.
        /// </summary>
        private bool hasChanged(string name, object value) { return shouldUpdate(name, value); }

        private void setPropertyList(string name, List<string> values) { updatePropertyList(name, values); }

        /// <summary>
        /// setDevices and setChildDevices reach different updaters, updateDevices and
        /// updateChildDevices, even though both take a device list.
        /// </summary>
        private void setDevices(string name, List<SOLNOTECBaseDevice> devices) { updateDevices(name, devices); }

        private void setProperty<T>(string name, T value) { updateProperty(name, value); }

        private void setChildDevices(string name, List<SOLNOTECBaseDevice> devices) { updateChildDevices(name, devices); }

        #endregion

        #region CPLLCSDKCapabilities.Shade.cs and CPLLCSDKCapabilities.PowerAndPlatform.cs

        private void RegisterProperty<T>(string name, string rangeProperty = null, string relativeRangeProperty = null, string availableValues = null, string units = null,
            string unitsProperty = null, DriverEntityValueRange range = null) { createNumericProperty<T>(name, rangeProperty, relativeRangeProperty, availableValues, units, unitsProperty, range); }

        private void RegisterProperty(string name, SOLNOTECRange range) { createRangeProperty(name, range); }

        /// <summary>
        /// Adapts an executor that returns nothing to the function createAction takes, by running
        /// the executor and then returning null.
        /// </summary>
        private void RegisterAction(string name, Action<SOLNOTECAction> setup, Action<IDictionary<string, DriverEntityValue>> executor)
        {
            createAction(name, setup, parameters => { executor(parameters); return null; });
        }

        private void UpdateProperty<T>(string name, T value) { updateProperty(name, value); }

        /// <summary>
        /// Goes through updateRange, which picks the updater from the type of the property created
        /// earlier.
        /// </summary>
        private void UpdateProperty(string name, SOLNOTECRange range) { updateRange(name, range); }

        private static DriverEntityValueRange CreateRangeDataType(double? min, double? max) { return getRange(min, max); }

        /// <summary>
        /// RegisterRange and RegisterProperty(name, range) both create a plain range property.
        /// </summary>
        private void RegisterRange(string name, SOLNOTECRange range) { createRangeProperty(name, range); }

        private void RegisterCommand(string name, Action<SOLNOTECAction> setup, Func<IDictionary<string, DriverEntityValue>, object> executor) { createAction(name, setup, executor); }

        /// <summary>
        /// RegisterChildren creates the device list and UpdateChildren updates it; MergeListing and
        /// Merger below do the same.
        /// </summary>
        private void RegisterChildren(string name, List<SOLNOTECBaseDevice> devices) { createDevices(name, devices); }

        private void UpdateChildren(string name, List<SOLNOTECBaseDevice> devices) { updateDevices(name, devices); }

        private static DriverEntityValueRange CreateRange(double? min, double? max) { return getRange(min, max); }

        #endregion

        #region CPLLCSDKCapabilities.Telemetry.cs

        /// <summary>
        /// No default values here either: every argument must be given.
        /// </summary>
        private void PublishTelemetry<T>(string name, string rangeProperty, string relativeRangeProperty, string availableValues, string units, string unitsProperty,
            DriverEntityValueRange range) { createNumericProperty<T>(name, rangeProperty, relativeRangeProperty, availableValues, units, unitsProperty, range); }

        /// <summary>
        /// Forwards the value to updateProperty, the same updater that setProperty,
        /// UpdateProperty&lt;T&gt; and Publish&lt;T&gt; use.
        /// </summary>
        private void PushFeedbackUpdate<T>(string name, T value) { updateProperty(name, value); }

        /// <summary>
        /// The name reaches createAction unchanged, without going through commandId.
        /// </summary>
        private void PublishCommand(string name, Action<SOLNOTECAction> setup, Func<IDictionary<string, DriverEntityValue>, object> executor) { createAction(name, setup, executor); }

        #endregion

        #region CPLLCSDKCapabilities_MediaStreams.cs

        private void ComponentInterface<T>(string name, string rangeProperty = null, string relativeRangeProperty = null, string availableValues = null, string units = null,
            string unitsProperty = null, DriverEntityValueRange range = null) { createNumericProperty<T>(name, rangeProperty, relativeRangeProperty, availableValues, units, unitsProperty, range); }

        private void ComponentInterface<T>(string name, T value) { updateProperty(name, value); }

        /// <summary>
        /// The name goes through commandId, and the documentation argument is the setup delegate
        /// passed to createAction.
        /// </summary>
        private void MethodInterface(string name, Action<SOLNOTECAction> documentation, Func<IDictionary<string, DriverEntityValue>, object> method) { createAction(commandId(name), documentation, method); }

        /// <summary>
        /// RangeInterface creates a plain range property; Ranger updates it through updateRange.
        /// </summary>
        private void RangeInterface(string name, SOLNOTECRange range) { createRangeProperty(name, range); }

        private void Ranger(string name, SOLNOTECRange range) { updateRange(name, range); }

        /// <summary>
        /// MergeListing creates the device list through createDevices, and Merger updates it
        /// through updateDevices.
        /// </summary>
        private void MergeListing(string name, List<SOLNOTECBaseDevice> devices) { createDevices(name, devices); }

        private void Merger(string name, List<SOLNOTECBaseDevice> devices) { updateDevices(name, devices); }

        #endregion
    }
}

namespace SOLNOTEC.SDK.EntityModel.Entities { }
