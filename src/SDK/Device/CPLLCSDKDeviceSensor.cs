/*
 * Exposes one relay or sensor device as a driver entity. Link builds the entity's properties and
 * actions from the sensor kind, the hasForce and hasSetState flags and the device's has-flags,
 * then announces the definition, publishes values and starts the owner's polling. Update is the
 * recurring step: inside one batched change it copies availability, the forced-or-live state and
 * the sensor readings into those properties. Force and set-state actions go through isActive, so
 * they do nothing while the owner is unlicensed or the device is unavailable. A capabilities
 * helper is created in Link and is then refreshed, relicensed and disposed together with the
 * entity.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using Crestron.DeviceDrivers.EntityModel.Data;
using Crestron.DeviceDrivers.SDK;
using Crestron.DeviceDrivers.SDK.EntityModel;
using SOLNOTEC.BaseClass;
using SOLNOTEC.SDK.Definitions;
using SOLNOTEC.SDK.EntityModel;

namespace SOLNOTEC.SDK.Device
    {
    /// <summary>
    /// Implements the driver-device contract for one device. The owner supplies the property table,
    /// the entity, licensing and polling, while this class decides which entries exist and what
    /// values they hold.
    /// </summary>
    public class CPLLCSDKDeviceSensor : ICPLLCDevice
        {
        #region Debugging

        /// <summary>
        /// Stored console delegate, kept apart from the gated onConsole getter so it can be handed
        /// on unfiltered.
        /// </summary>
        private Action<string> console;

        public Action<string> onConsole
            {
            // Returns the console only when there is no owner or the owner is in testing mode, so
            // Debug is silent otherwise; for example, owner.isTesting false gives null and Debug
            // prints nothing.
            get { return ( owner?.isTesting ?? true ) ? console : null; }
            set { console = value; }
            }

        /// <summary>
        /// Receives a message and the caught exception from Link, Update, establishAttributes and
        /// handleInitialization, which report errors here instead of rethrowing them.
        /// </summary>
        public Action<string, Exception> onException;

        private void Debug( string message ) { onConsole?.Invoke( message ); }

        #endregion

        /// <summary>
        /// Raised with the new forced value after a force (true or false) or a release (null).
        /// </summary>
        public Action< bool? > onForceChanged;

        public SOLNOTECSensorKind   Kind     { get; private set; }

        /// <summary>
        /// The private Set overloads are picked by argument type, so each Set call in the
        /// constructor assigns a different property.
        /// </summary>
        private void Set( SOLNOTECSensorKind value ) => Kind = value;

        /// <summary>
        /// Read only by Link, so it must be set before Link runs for the force actions to be
        /// created.
        /// </summary>
        public         bool        hasForce { get; set; }

        /// <summary>
        /// Read only by Link; for any kind other than none, its open and close actions replace
        /// force actions with the same names.
        /// </summary>
        public         bool        hasSetState { get; set; }

        /// <summary>
        /// While non-null, this overrides the device's live on-state in State; null means not
        /// forced.
        /// </summary>
        public bool? Forced
            {
            get;
            private set;
            }

        private void Set( bool? value ) => Forced = value;

        #region Device

        internal SOLNOTECRelayDevice device
            {
            get;
            private set;
            }

        internal void Set( SOLNOTECRelayDevice value ) => device = value;

        #endregion

        #region Owner

        internal ICPLLCOwner owner
            {
            get;
            private set;
            }

        internal void Set( ICPLLCOwner value ) => owner = value;

        #endregion

        #region Settings

        internal CPLLCSDKDeviceSettings settings
            {
            get;
            private set;
            }

        internal void Set( CPLLCSDKDeviceSettings value ) => settings = value;

        #endregion

        /// <summary>
        /// Created on the first Add_Capabilities and reused if Link runs again. It stays null until
        /// then, which is why the other capability helpers use null-conditional calls.
        /// </summary>
        private CPLLCSDKCapabilities capabilities;

        /// <summary>
        /// The owner must be set before the settings, because the settings object is taken from
        /// owner.Settings. The shared settings are then marked as having no UI.
        /// </summary>
        public CPLLCSDKDeviceSensor( ICPLLCOwner owner , SOLNOTECRelayDevice device , SOLNOTECSensorKind kind )
            {
            Set( owner );
            Set( owner.Settings );
            Set( device );
            Set( kind );

            /* Device Specific */
            settings.hasUi = false;
            }

        /// <summary>
        /// Passes the raw console field rather than onConsole, so the helper gets the delegate even
        /// when this class's own Debug output is gated off.
        /// </summary>
        private void Add_Capabilities()
            {
            Debug( $"○ device {device.Name}: polling from vendor attribute values for capabilities" );

            if ( capabilities == null )
                capabilities = new CPLLCSDKCapabilities( owner , device );

            capabilities.onConsole = console;
            capabilities.onException = onException;

            capabilities.Link();
            }

        /// <summary>
        /// Called from Update only after the device reports available, so capabilities refresh in
        /// the same cycle as the sensor values.
        /// </summary>
        private void Pre_Capabilities()
            {
            Debug( $"● device {device.Name}: pre-polling from vendor attribute values for capabilities" );

            capabilities?.Update();
            }

        /// <summary>
        /// Forwards the licence flag to the helper; licenseStateChanged then also sets Available.
        /// </summary>
        private void licenseChanged_Capabilities(bool state)
            {
            Debug( $"■ device {device.Name}: changing {(state?"on":"off")}line state for capabilities" );

            capabilities?.licenseStateChanged(state);
            }

        /// <summary>
        /// Dispose calls this after polling is stopped.
        /// </summary>
        private void TearDown_Capabilities()
            {
            Debug( $"▲ device {device.Name}: tearing down capabilities" );

            capabilities?.Dispose();
            }

        /// <summary>
        /// Order matters here. Every property and action must exist before
        /// RaiseDefinitionChangedEvent so the published definition includes it. Update runs after
        /// that, so the first values land on properties that are already announced, and polling
        /// starts last. A failure is reported through onException, and whatever was added before it
        /// stays in place.
        /// </summary>
        public void Link()
            {
            Debug( $"▶ device {device.Name}: link Entity with {Kind} sensor" );

            try
                {
                // Available starts with its default value; Update or licenseStateChanged fills it
                // in later.
                owner.Properties[ Properties.AVAILABLE_PROPERTY_NAME ] =
                    new SOLNOTECProperty< bool > ( owner , Properties.AVAILABLE_PROPERTY_NAME );

                /* in-live indicator */
                owner.Properties[ Properties.ACTIVE_PROPERTY_NAME ] = new SOLNOTECProperty< bool > ( owner , Properties.ACTIVE_PROPERTY_NAME ) { Value = true };

                /* sensor state */
                if ( Kind != SOLNOTECSensorKind.none )
                    owner.Properties[ KindName ] = new SOLNOTECProperty< bool > ( owner , KindName );

                // Add_Force must run before Add_SetState, which removes and redefines the open and
                // close actions that the contact-closure force path creates.
                if ( hasForce )
                    Add_Force();

                if ( hasSetState )
                    Add_SetState();

                // Only sensor devices get measurement properties. A plain relay device gets only
                // Available, Active, the kind state and the actions.
                if ( device is SOLNOTECSensorDevice sensor )
                    Add_Sensor( sensor );

                /* generic capabilities */
                Add_Capabilities();

                owner.Entity.RaiseDefinitionChangedEvent();

                // While the owner is unlicensed, this Update publishes nothing.
                Update();

                owner.startPolling();
                }
            catch ( Exception e )
                {
                onException?.Invoke( $"X device {device.Name}: failed to establish an Entity" , e );
                }
            }

        /// <summary>
        /// Sets Available straight from the licence flag; the next licensed Update overwrites it
        /// with device.isAvailable.
        /// </summary>
        public void licenseStateChanged( bool state )
            {
            licenseChanged_Capabilities( state );

            ( owner.Properties[ Properties.AVAILABLE_PROPERTY_NAME ] as SOLNOTECProperty<bool> ).Value = state;
            }

        public void RetrieveAttributes()
            {
            Debug( $"▲ device {device.Name}: RetrieveAttributes not applicable" );
            }

        public void Dispose()
            {
            owner.stopPolling();

            TearDown_Capabilities();
            }

        /// <summary>
        /// Name of the boolean state property. Contact closure and any kind not listed fall to
        /// "activated"; for example, water gives "wet".
        /// </summary>
        private string KindName
            {
            get
                {
                switch ( Kind )
                    {
                    case SOLNOTECSensorKind.occupancy:
                        return "occupied";
                    case SOLNOTECSensorKind.water:
                        return "wet";
                    case SOLNOTECSensorKind.proximity:
                        return "touched";
                    default:
                        return "activated";
                    }
                }
            }

        //To make generic additions dynamic
        private void Add_Sensor( SOLNOTECSensorDevice sensor )
            {
            // Each property is created only when its has-flag is true. Post_Sensor later writes
            // values under the same names and flags, so the names here and there must stay
            // identical.
            Debug( $"• device {device.Name}: hasTemperature {sensor.hasTemperature} hasHumidity {sensor.hasHumidity} hasLightLevel {sensor.hasLightLevel} hasPressure {sensor.hasPressure} hasAirQuality {sensor.airQuality.isPresent} hasPowerMeter {sensor.powerMeter.isPresent}" );


            if ( sensor.hasTemperature )
                {
                // The scale property is registered before temperature, because temperature names
                // it as its unitsProperty.
                owner.Properties[ "temperatureScale" ] = new SOLNOTECProperty< TemperatureScaleUnits > ( owner , "temperatureScale" );
                owner.Properties[ "temperature" ] =
                    new SOLNOTECProperty< double > ( owner , "temperature" , unitsProperty : "temperatureScale" );
                }

            if ( sensor.hasHumidity )
                owner.Properties[ "relativeHumidity" ] = new SOLNOTECProperty< long > ( owner , "relativeHumidity" , units : "%RH" );

            if ( sensor.hasAbsoluteHumidity )
                owner.Properties[ "absoluteHumidity" ] = new SOLNOTECProperty< double > ( owner , "absoluteHumidity" , units : "g/m^3" );

            if ( sensor.hasLightLevel )
                {
                // The range value is fixed at link time from lightLevelRange, and lightLevel
                // refers to it through range.
                owner.Properties[ "lightLevelRange" ] = new SOLNOTECProperty< DriverEntityValueRange > ( owner , "lightLevelRange" , units : "Lux" )
                    {
                    Value = ToRange( sensor.lightLevelRange )
                    };
                owner.Properties[ "lightLevel" ] = new SOLNOTECProperty< long > ( owner , "lightLevel" , range : "lightLevelRange" ,
                                                                               units              : "Lux" );
                }

            if ( sensor.hasRelativeLight )
                owner.Properties[ "relativeLight" ] = new SOLNOTECProperty< double > ( owner , "relativeLight" );

            if ( sensor.hasLightColorTemperature )
                {
                owner.Properties[ "lightColorTemperatureRange" ] = new SOLNOTECProperty< DriverEntityValueRange > ( owner , "lightColorTemperatureRange" ,
                                                                                                                 units : "°K" )
                    {
                    Value = ToRange( sensor.colorTemperatureRange )
                    };
                owner.Properties[ "lightColorTemperature" ] = new SOLNOTECProperty< long > ( owner , "lightColorTemperature" ,
                                                                                          range : "lightColorTemperatureRange" , units : "°K" );
                }

            if ( sensor.hasPressure )
                {
                owner.Properties[ "pressureUnits" ] = new SOLNOTECProperty< string > ( owner , "pressureUnits" );
                owner.Properties[ "pressure" ] = new SOLNOTECProperty< double > ( owner , "pressure" , unitsProperty : "pressureUnits" );
                }

            if ( sensor.hasInternalPhotosensor )
                owner.Properties[ "internalPhotosensor" ] = new SOLNOTECProperty< long > ( owner , "internalPhotosensor" );

            if ( sensor.hasExternalPhotosensor )
                owner.Properties[ "externalPhotosensor" ] = new SOLNOTECProperty< long > ( owner , "externalPhotosensor" );

            // activeTimeout also depends on Kind, so Post_Sensor checks for the key rather than
            // the flag.
            if ( Kind == SOLNOTECSensorKind.occupancy && sensor.hasActiveTimeout )
                owner.Properties[ "activeTimeout" ] = new SOLNOTECProperty< long > ( owner , "activeTimeout" , units : "sec" );

            var quality = sensor.airQuality;
            if ( quality.hasIndex )
                owner.Properties[ "airQualityIndex" ] = new SOLNOTECProperty< long > ( owner , "airQualityIndex" );

            if ( quality.hasVoc )
                owner.Properties[ "vocIndex" ] = new SOLNOTECProperty< long > ( owner , "vocIndex" , units : "ppb" );

            if ( quality.hasCarbonDioxide )
                owner.Properties[ "co2" ] = new SOLNOTECProperty< long > ( owner , "co2" , units : "ppb" );

            if ( quality.hasCarbonMonoxide )
                owner.Properties[ "co" ] = new SOLNOTECProperty< long > ( owner , "co" , units : "ppb" );

            if ( quality.hasRadon )
                owner.Properties[ "radon" ] = new SOLNOTECProperty< long > ( owner , "radon" , units : "pCi/L" );

            if ( quality.hasPm10 )
                owner.Properties[ "pm10" ] = new SOLNOTECProperty< long > ( owner , "pm10" , units : "µg/m^3" );

            if ( quality.hasPm2p5 )
                owner.Properties[ "pm2p5" ] = new SOLNOTECProperty< long > ( owner , "pm2p5" , units : "µg/m^3" );

            // Each supported warning becomes an available value whose id and label are the same
            // string, and activeWarnings is bound to that list through enumProperty. Both are
            // created only when at least one warning is supported, which matches the ContainsKey
            // check in Post_Sensor.
            if ( quality.supportedWarnings.Count > 0 )
                {
                var warnings = new List< DriverEntityAvailableValue >();
                foreach ( string item in quality.supportedWarnings )
                    {
                    warnings.Add( CPLLCIO.CreateAvailableValue( item , item ) );
                    }

                owner.Properties[ "airQualityWarning" ] =
                    new SOLNOTECProperty< IEnumerable< DriverEntityAvailableValue > > ( owner , "airQualityWarning" )
                        {
                        Value = warnings
                        };
                owner.Properties[ "activeWarnings" ] = new SOLNOTECProperty< List< string > > ( owner , "activeWarnings" ,
                                                                                             avail : "airQualityWarning" );
                }

            // Power-meter properties are added to the same property table, after the air-quality
            // ones.
            Add_PowerMeter( sensor );
            }

        //To make generic additions dynamic
        private void Add_PowerMeter( SOLNOTECSensorDevice sensor )
            {
            var power = sensor.powerMeter;

            Debug( $"• device {device.Name}: canVoltage {power.hasVoltage} canAmperage {power.hasAmperage} canPower {power.hasPower} canEnergy {power.hasEnergy} canFrequency {power.hasFrequency} canResetEnergy {power.canResetEnergy}" );

            if ( power.hasVoltage )
                owner.Properties[ "voltage" ] = new SOLNOTECProperty< double > ( owner , "voltage" , units : "V" );

            if ( power.hasAmperage )
                owner.Properties[ "amperage" ] = new SOLNOTECProperty< double > ( owner , "amperage" , units : "A" );

            if ( power.hasPower )
                owner.Properties[ "power" ] = new SOLNOTECProperty< double > ( owner , "power" , units : "W" );

            if ( power.hasEnergy )
                owner.Properties[ "energy" ] = new SOLNOTECProperty< double > ( owner , "energy" , units : "kWh" );

            if ( power.hasFrequency )
                owner.Properties[ "frequency" ] = new SOLNOTECProperty< double > ( owner , "frequency" , units : "Hz" );

            // The reset action is offered only when the meter is present and reports reset
            // support. Executing it calls the sensor's setResetEnergy.
            if ( power.isPresent && power.canResetEnergy )
                SOLNOTECAction.UI( owner , "resetEnergy" )
                    .onExecuted += delegate( string _ , IDictionary< string , DriverEntityValue > _ ) { sensor.setResetEnergy(); };

            }

        /// <summary>
        /// A step of zero or less becomes 1, and all three values are cast to long; for example,
        /// min 0, max 2000, step 0 gives a range from 0 to 2000 with step 1.
        /// </summary>
        private static DriverEntityValueRange ToRange( SOLNOTECRange range ) => new DriverEntityValueRange( (long) range.min , (long) range.max , (long) ( range.step > 0 ? range.step : 1 ) );

        /// <summary>
        /// Runs inside Update's batched change. Each branch tests the same flag that created the
        /// property, because the lookups expect the key to exist.
        /// </summary>
        private void Post_Sensor( SOLNOTECSensorDevice sensor )
            {
            if ( sensor.hasTemperature )
                {
                ( owner.Properties[ "temperatureScale" ] as SOLNOTECProperty< TemperatureScaleUnits > ).Value = sensor.isCelsius ? TemperatureScaleUnits.Celsius : TemperatureScaleUnits.Fahrenheit;
                ( owner.Properties[ "temperature" ] as SOLNOTECProperty< double > ).Value = sensor.temperature;
                }

            // Clamped to 0..100; for example, a reading of 104 becomes 100 and -3 becomes 0.
            if ( sensor.hasHumidity )
                ( owner.Properties[ "relativeHumidity" ] as SOLNOTECProperty< long > ).Value = Math.Max( 0 , Math.Min( 100 , sensor.humidity ) );

            if ( sensor.hasAbsoluteHumidity )
                ( owner.Properties[ "absoluteHumidity" ] as SOLNOTECProperty< double > ).Value = sensor.absoluteHumidity;

            if ( sensor.hasLightLevel )
                ( owner.Properties[ "lightLevel" ] as SOLNOTECProperty< long > ).Value = sensor.lightLevel;
            // Clamped to 0..1; for example, 1.2 becomes 1.
            if ( sensor.hasRelativeLight )
                ( owner.Properties[ "relativeLight" ] as SOLNOTECProperty< double > ).Value = Math.Max( 0 , Math.Min( 1 , sensor.relativeLight ) );
            if ( sensor.hasLightColorTemperature )
                ( owner.Properties[ "lightColorTemperature" ] as SOLNOTECProperty< long > ).Value = sensor.lightColorTemperature;

            // A null unit string is published as an empty string.
            if ( sensor.hasPressure )
                {
                ( owner.Properties[ "pressureUnits" ] as SOLNOTECProperty< string > ).Value = sensor.pressureUnits ?? String.Empty;
                ( owner.Properties[ "pressure" ] as SOLNOTECProperty< double > ).Value = sensor.pressure;
                }

            if ( sensor.hasInternalPhotosensor )
                ( owner.Properties[ "internalPhotosensor" ] as SOLNOTECProperty< long > ).Value = sensor.internalPhotosensor;
            if ( sensor.hasExternalPhotosensor )
                ( owner.Properties[ "externalPhotosensor" ] as SOLNOTECProperty< long > ).Value = sensor.externalPhotosensor;

            // Checks the key instead of the flag because the property exists only for occupancy
            // sensors.
            if ( owner.Properties.ContainsKey( "activeTimeout" ) )
                ( owner.Properties[ "activeTimeout" ] as SOLNOTECProperty< long > ).Value = sensor.activeTimeout;

            var quality = sensor.airQuality;
            if ( quality.hasIndex )
                ( owner.Properties[ "airQualityIndex" ] as SOLNOTECProperty< long > ).Value = quality.index;
            if ( quality.hasVoc )
                ( owner.Properties[ "vocIndex" ] as SOLNOTECProperty< long > ).Value = quality.voc;
            if ( quality.hasCarbonDioxide )
                ( owner.Properties[ "co2" ] as SOLNOTECProperty< long > ).Value = quality.carbonDioxide;
            if ( quality.hasCarbonMonoxide )
                ( owner.Properties[ "co" ] as SOLNOTECProperty< long > ).Value = quality.carbonMonoxide;
            if ( quality.hasRadon )
                ( owner.Properties[ "radon" ] as SOLNOTECProperty< long > ).Value = quality.radon;
            if ( quality.hasPm10 )
                ( owner.Properties[ "pm10" ] as SOLNOTECProperty< long > ).Value = quality.pm10;
            if ( quality.hasPm2p5 )
                ( owner.Properties[ "pm2p5" ] as SOLNOTECProperty< long > ).Value = quality.pm2p5;
            // A new list is built on every update, so the published value is a copy of the
            // warnings as they are at this moment.
            if ( owner.Properties.ContainsKey( "activeWarnings" ) )
                ( owner.Properties[ "activeWarnings" ] as SOLNOTECProperty< List< string > > ).Value = new List< string >( quality.activeWarnings );

            var power = sensor.powerMeter;

            if ( power.hasVoltage )
                ( owner.Properties[ "voltage" ] as SOLNOTECProperty< double > ).Value = power.voltage;
            if ( power.hasAmperage )
                ( owner.Properties[ "amperage" ] as SOLNOTECProperty< double > ).Value = power.amperage;
            if ( power.hasPower )
                ( owner.Properties[ "power" ] as SOLNOTECProperty< double > ).Value = power.power;
            if ( power.hasEnergy )
                ( owner.Properties[ "energy" ] as SOLNOTECProperty< double > ).Value = power.energy;
            if ( power.hasFrequency )
                ( owner.Properties[ "frequency" ] as SOLNOTECProperty< double > ).Value = power.frequency;
            }
        /// <summary>
        /// Contact closures get open, close and release, and occupancy sensors get occupy,
        /// unoccupy, forceVacant and release. Any other kind gets no force actions, although the
        /// call is still logged.
        /// </summary>
        private void Add_Force()
            {
            Debug( $"● device {device.Name}: add force for {Kind} sensor" );

            switch ( Kind )
                {
                case SOLNOTECSensorKind.contactClosure:
                    SOLNOTECAction.UI( owner , "open" ) //N.O.
                        .onExecuted += ForceClosureOpen;

                    SOLNOTECAction.UI( owner , "close" ) //N.C.
                        .onExecuted += ForceClosureClosed;

                    SOLNOTECAction.UI( owner , "release" )
                        .onExecuted += UnForceClosure;

                    break;
                case SOLNOTECSensorKind.occupancy:
                    SOLNOTECAction.UI( owner , "occupy" )
                        .onExecuted += ForceOccupancyOccupied;

                    SOLNOTECAction.UI( owner , "unoccupy" )
                        .onExecuted += ForceOccupancyUnoccupied;

                    SOLNOTECAction.UI( owner , "forceVacant" )
                        .onExecuted += ForceOccupancyVacant;

                    SOLNOTECAction.UI( owner , "release" )
                        .onExecuted += UnForceOccupancy;

                    break;
                }
            }

        /// <summary>
        /// True only when the owner is licensed and the Available property holds true. It reads the
        /// property, so it reflects the last Update or licence change rather than the device
        /// itself.
        /// </summary>
        private bool isActive => owner.isLicensed && ( owner.Properties[ Properties.AVAILABLE_PROPERTY_NAME ] as SOLNOTECProperty<bool> ).Value;

        /// <summary>
        /// Sets Forced to the given value, reports it and republishes. It does nothing while not
        /// active.
        /// </summary>
        private void ForceClosure( bool close )
            {
            Debug( $"● device {device.Name}: forceClosure {close} isLicensed {owner.isLicensed}" );

            if ( !isActive )
                return;

            Set( close );

            onForceChanged?.Invoke( Forced );

            Update();
            }

        /// <summary>
        /// Clears Forced only when it is set and occupy is null or equal to the current forced
        /// value. For example, with Forced true, occupy false returns with no change, while occupy
        /// true or null releases it. After a release, State follows device.isOn again.
        /// </summary>
        private void ForceOccupancy( bool? occupy )
            {
            Debug( $"● device {device.Name}: forceOccupancy {occupy} Forced {Forced} isLicensed {owner.isLicensed}" );

            if ( !isActive || Forced is null || occupy is not null && occupy != Forced )
                return;

            Set( default( bool? ) );

            onForceChanged?.Invoke( null );

            Update();
            }

        /// <summary>
        /// Does nothing for kind none. Otherwise it first removes any open and close actions, so
        /// that the versions created below replace, for example, the contact-closure force actions.
        /// </summary>
        private void Add_SetState()
            {
            Debug( $"● device {device.Name}: add set-state for {Kind} sensor" );

            if ( Kind == SOLNOTECSensorKind.none )
                return;

            SOLNOTECAction.Remove( owner , "open" ); //redefined
            SOLNOTECAction.Remove( owner , "close" );

            /* mapped accessors */
            SOLNOTECAction.SQ( owner , "open" , "isClosed" )
                .onExecuted += SetStateOpen;

            SOLNOTECAction.SQ( owner , "close" , "isOpen" )
                .onExecuted += SetStateClose;
            }

        /// <summary>
        /// Writes the device's on-state directly and then republishes. While Forced is non-null,
        /// State still shows the forced value, so the change stays hidden until the force is
        /// released.
        /// </summary>
        private void SetState( bool state )
            {
            Debug( $"● device {device.Name}: SetState {state} Forced {Forced} isLicensed {owner.isLicensed}" );

            if ( !isActive )
                return;

            device.isOn = state;
            Update();
            }

        #region Specific attributes

        /// <summary>
        /// Skipped entirely for devices without polling. Otherwise it opens an extension on the
        /// owner without creating a client, adds a standard step and polling for this device
        /// through owner.nd, and closes the extension with the supplied configuration function.
        /// </summary>
        public void establishAttributes( DelegateDataDrivenConfigurationController.ApplyConfigurationItemValuesFunc func )
            {
            try
                {
                if ( !device.hasPolling )
                    return;

                Debug( $"○ device {device.Name}: establish internal client via delegate {owner.isTesting} {device.Model} {device.ID} {owner}" );

                owner.beginExtension( false , false );

                owner.nd.addStep( "standard" );
                owner.nd.addPolling( device );

                owner.endExtension( func );
                }
            catch ( Exception e )
                {
                onException?.Invoke( $"X device {device.Name}: failed to establish attributes" , e );
                }
            }

        #endregion
        
        #region Specific actions

        /// <summary>
        /// Adds no actions here; the force and set-state actions are created in Link.
        /// </summary>
        public void establishActions()
            {
            Debug( $"○ device {device.Name}: establish internal actions" );
            }
        #endregion

        #region Specific events

        /// <summary>
        /// Removes the owner's initialized and availability events from this entity.
        /// </summary>
        public void establishEvents()
            {
            Debug( $"● device {device.Name}: establish internal events" );

            SOLNOTECEvent.Remove( owner , Properties.INITIALIZED_EVENT_NAME );
            SOLNOTECEvent.Remove( owner , Properties.AVAILABILITY_EVENT_NAME );
            }

        #endregion

        /// <summary>
        /// Starts polling again after the entity is initialized; Link also calls startPolling, so
        /// both paths reach it.
        /// </summary>
        public void handleInitialization()
            {
            try
                {
                Debug( $"● device {device.Name}: actions after the entity is initialized" );

                owner.startPolling();
                }
            catch ( Exception e )
                {
                onException?.Invoke( $"X device {device.Name}: failed to establish actions after entity initializations" , e );
                }
            }

        /// <summary>
        /// Returns the forced value when one is set, otherwise the device's on-state; for example,
        /// Forced false with isOn true gives false.
        /// </summary>
        public bool State
            {
            get
                { return Forced ?? device.isOn; }
            }

        /// <summary>
        /// Publishes nothing while unlicensed. Within one batched update, Available is written
        /// first. When the device is unavailable the method returns early, so capabilities, the
        /// kind state and the sensor readings keep their last values.
        /// </summary>
        public void Update()
            {
            Debug( $"■ device {device.Name}: updating parameters for {Kind} sensor {owner.isLicensed} {device.isOn} {Forced} {device.isAvailable}" );

            if ( !owner.isLicensed )
                return;

            try
                {

                // autoCommitUpdates is false, and the using block closes the batch scope on both
                // the normal path and the early return.
                using ( owner.Entity.PropertyChangeTracker.StartBatchedUpdate( autoCommitUpdates: false ) )
                    {
                    ( owner.Properties[ Properties.AVAILABLE_PROPERTY_NAME ] as SOLNOTECProperty< bool > ).Value = device.isAvailable;

                    if ( !device.isAvailable )
                        {
                        return;
                        }

                    Pre_Capabilities();

                    // Kind none has no state property, so it is skipped here, as it is in Link.
                    if ( Kind != SOLNOTECSensorKind.none ) //when sensor is a sensor-capability
                        {
                        ( owner.Properties[ KindName ] as SOLNOTECProperty< bool > ).Value = State;
                        }

                    if ( device is SOLNOTECSensorDevice sensor )
                        Post_Sensor( sensor );
                    }
                }
            catch ( Exception e )
                {
                onException?.Invoke( $"X device {device.Name}: failed to update Entity" , e );
                }
            }

        /// <summary>
        /// The action handlers ignore name and parameters. The contact-closure open action forces
        /// true and close forces false, while release calls ForceOccupancy with null, which clears
        /// any forced value.
        /// </summary>
        private void ForceClosureOpen( string name , IDictionary< string , DriverEntityValue > parameters ) => ForceClosure( true );

        private void ForceClosureClosed( string name , IDictionary< string , DriverEntityValue > parameters ) => ForceClosure( false );

        private void UnForceClosure( string name , IDictionary< string , DriverEntityValue > parameters ) => ForceOccupancy( null );

        /// <summary>
        /// Occupy forces true and forceVacant forces false through ForceClosure. Unoccupy and the
        /// occupancy release call ForceOccupancy with true and false, which clear the forced value
        /// only when it equals that argument.
        /// </summary>
        private void ForceOccupancyOccupied( string name , IDictionary< string , DriverEntityValue > parameters ) => ForceClosure( true );

        private void ForceOccupancyUnoccupied( string name , IDictionary< string , DriverEntityValue > parameters ) => ForceOccupancy( true );

        private void ForceOccupancyVacant( string name , IDictionary< string , DriverEntityValue > parameters ) => ForceClosure( false );

        private void UnForceOccupancy( string name , IDictionary< string , DriverEntityValue > parameters ) => ForceOccupancy( false );

        /// <summary>
        /// The set-state open action turns the device on and close turns it off, both through
        /// SetState.
        /// </summary>
        private void SetStateOpen( string name , IDictionary< string , DriverEntityValue > parameters ) => SetState( true );

        private void SetStateClose( string name , IDictionary< string , DriverEntityValue > parameters ) => SetState( false );
        }
    }
