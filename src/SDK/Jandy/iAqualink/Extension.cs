/*
 * Connects a CPLLCiAqualink pool client to one of two SDK front-ends, chosen by useNativePool: a
 * native pool controller or a generic device pool with attributes, actions, events and controls.
 * The device and settings are built statically before base construction, then the constructor
 * hooks the client's callbacks, sets up the chosen front-end and calls Link. Configuration arrives
 * through ApplyConfigurationItems, which runs a chain of stages that continues only while eDict
 * stays empty. One stage is loadAttributes, which starts the client on a thread-pool thread only
 * when the combined settings changed and the server and API key are present. Availability is
 * recomputed from license, loaded and online state whenever the license changes or the client
 * reports an add or update.
 */
using System;
using System.Threading;
using Crestron.DeviceDrivers.EntityModel;
using Crestron.DeviceDrivers.EntityModel.Data;
using Crestron.DeviceDrivers.SDK;
using Crestron.DeviceDrivers.SDK.EntityModel;
using SOLNOTEC.SDK.EntityModel;
using SOLNOTEC.SDK.Host;
using SOLNOTEC.SDK.Support;
using SOLNOTEC.BaseClass;
using SOLNOTEC.BaseClass.EntityModel;
using SOLNOTEC.Devices;

namespace SOLNOTEC.SDK.Jandy.iAqualink
{
    /// <summary>
    /// Owns the aqualink client and either poolController or pool, depending on useNativePool; the
    /// other stays null, which is why calls to both go through the null-conditional operator.
    /// </summary>
    public class Extension : CPLLCSDKExtension
    {
        /// <summary>
        /// Read both by the static createSettings during base construction and by the constructor
        /// body, so both see the same value and the settings match the front-end that gets built.
        /// </summary>
        public static readonly bool useNativePool;
        private CPLLCSDKDevicePoolController poolController;
        private CPLLCSDKDevicePool pool;
        private SOLNOTECPoolControllerDevice device;
        private CPLLCiAqualink aqualink;
        /// <summary>
        /// Overwritten from isLicensed in the constructor and later by licenseStateChanged; it is
        /// one of the three conditions updateAvailability requires.
        /// </summary>
        private bool licensed = true;
        /// <summary>
        /// The last combined settings string seen by loadAttributes. It starts null and a
        /// concatenated key is never null, so the first call always counts as a change.
        /// </summary>
        private string lastKey;
        /// <summary>
        /// Guards the compare-and-set of lastKey so that two overlapping loadAttributes calls
        /// cannot both treat the same key as new.
        /// </summary>
        private readonly object keyLock = new object ();
        /// <summary>
        /// createDevice and createSettings run before the base constructor, so they are static and
        /// cannot use instance state.
        /// </summary>
        public Extension (DriverControllerCreationArgs args, DriverImplementationResources resources) : base (args, resources, createDevice (), createSettings (), Definitions.namespaceExtension)
        {
            try
            {
                licensed = isLicensed;
                onConsole?.Invoke (string.Format (Definitions.textDebug, Definitions.namespaceExtension, isTesting, useNativePool));
                device = (SOLNOTECPoolControllerDevice) Device;
                aqualink = new CPLLCiAqualink (device);
                // Client logging is on only when isTesting; debuggingChanged can switch it later
                // through setConsole.
                aqualink.onConsole = isTesting ? toConsole : null;
                aqualink.onException = this.onException;
                aqualink.onError = handleError;
                aqualink.onInvalidLogin = handleInvalidLogin;
                // onAdd and onUpdate both lead to updateAvailability, so each add or update
                // reported by the client re-evaluates device.isAvailable.
                aqualink.onAdd = onDeviceAdded;
                aqualink.onUpdate = onDeviceUpdated;
                // In both branches Link is called last, after logging, exception handling and the
                // ApplyConfigurationItems hook are in place.
                if (useNativePool)
                {
                    poolController = new CPLLCSDKDevicePoolController (this, device);
                    poolController.onConsole = toConsole;
                    poolController.onException = this.onException;
                    beginExtension (true, true);
                    standardPromptsExtension ();
                    endExtension (ApplyConfigurationItems);

                    // everything is in place, let's start talking
                    poolController.Link ();
                }
                else
                {
                    // The generic pool creates its attributes through addAttributes and applies
                    // them through ApplyConfigurationItems.
                    pool = new CPLLCSDKDevicePool (this, device);
                    pool.onConsole = toConsole;
                    pool.onException = this.onException;
                    pool.addAttributes = addAttributes;
                    pool.establishAttributes (ApplyConfigurationItems);
                    pool.establishProperties ();

                    // everything is in place, let's start talking
                    pool.Link ();
                }
            }
            catch (Exception e)
            {
                // Setup failures are reported through onException instead of being thrown to the
                // host, so fields assigned before the failure keep their values.
                onException (Definitions.textExceptionExtension, e);
            }
        }

        // shutdown
        public override void Dispose ()
        {
            onConsole?.Invoke (Definitions.textDispose);
            // The null-conditional calls allow Dispose even when construction failed early or only
            // one front-end exists.
            aqualink?.Dispose ();
            poolController?.Dispose ();
            pool?.Dispose ();
            base.Dispose ();
        }

        // change our debugging state
        public override void debuggingChanged (bool on)
        {
            onConsole?.Invoke (string.Format (Definitions.textDebugging, Definitions.namespaceExtension, on));
            // Passing null turns client logging off; toConsole turns it on.
            aqualink?.setConsole (on ? toConsole : null);
        }

        // create our required SDK objects
        private static SOLNOTECPoolControllerDevice createDevice ()
        {
            SOLNOTECPoolControllerDevice device = new SOLNOTECPoolControllerDevice ();
            device.ID = Definitions.licenseKey;
            device.Name = Definitions.nameiAqualink;
            device.Manufacturer = Definitions.manufacturer;
            device.Model = Definitions.model;
            device.URL = Definitions.url;
            // The device starts unavailable and only updateAvailability can make it available.
            device.isAvailable = false;
            device.Capabilities.poolController.isPoolController = true;
            return device;
        }

        private static CPLLCSDKDeviceSettings createSettings ()
        {
            // In native mode the settings turn off the device, action, event, enable/disable and
            // screen, PIN and tile prompts that the generic pool uses; isTcp follows the
            // development license check, with an empty default host and port 8790.
            bool useNative = useNativePool;
            CPLLCSDKDeviceSettings settings = new CPLLCSDKDeviceSettings ();
            settings.isExtension = true;
            settings.licenseKey = Definitions.licenseKey;
            settings.isDevice = !useNative;
            settings.hasActions = !useNative;
            settings.hasEvents = !useNative;
            settings.hasEnableDisable = !useNative;
            settings.useSaveState = false;
            settings.promptPolling = false;
            settings.ui = Definitions.nameiAqualink;
            settings.uiTitle = Definitions.nameiAqualink;
            settings.iconOpen = Definitions.icon;
            settings.iconClose = Definitions.icon;
            settings.promptScreen = !useNative;
            settings.promptPin = !useNative;
            settings.promptTileOnly = !useNative;
            settings.promptClick = false;
            settings.promptFields = false;
            settings.promptAuto = false;
            settings.promptFeedback = false;
            settings.promptIcons = false;
            settings.defClick = false;
            settings.defFeedback = false;
            settings.defHome = false;
            settings.defRoom = true;
            settings.defTileOnly = false;
            settings.isTcp = SOLNOTEC.License.SOLNOTECLicenseFiles.isDevelopment();
            settings.defHost = string.Empty;
            settings.defPort = 8790;
            return settings;
        }

        public override void licenseStateChanged (bool state)
        {
            onConsole?.Invoke (string.Format (Definitions.textLicenseState, Definitions.namespaceExtension, state));
            // Stored before updateAvailability so that the new state is counted.
            licensed = state;
            poolController?.licenseStateChanged (state);
            pool?.licenseStateChanged (state);
            updateAvailability ();
        }

        // called by Fly-through code to create new attributes
        private void addAttributes ()
        {
            // Server, API key and device ID are always registered with empty defaults; email and
            // PIN exist only in development, and loadAttributes reads them under the same check.
            onConsole?.Invoke (Definitions.textaddingAttributes);
            nd.addString (Definitions.nameServer, Definitions.labelServer, Definitions.hintServer, string.Empty, false, false);
            nd.addString (Definitions.nameApikey, Definitions.labelApikey, Definitions.hintApikey, string.Empty, false, false);
            nd.addString (Definitions.nameDeviceId, Definitions.labelDeviceId, Definitions.hintDeviceId, string.Empty, false, false);
            if (SOLNOTEC.License.SOLNOTECLicenseFiles.isDevelopment())
            {
                nd.addString (Definitions.nameEmail, Definitions.labelEmail, Definitions.hintEmail, string.Empty, false, false);
                nd.addNumber (Definitions.namePin, Definitions.labelPin, Definitions.hintPin, 0, false, true);
            }
        }

        // load our attributes so that we can hookup iAquaLink appropriately
        private bool loadAttributes ()
        {
            onConsole?.Invoke (Definitions.textLoadingAttributes);
            // Server and device ID are trimmed but the API key is not, so surrounding spaces in it
            // stay part of both the key and the value sent to the client.
            string server = (nd.getString (Definitions.nameServer) ?? string.Empty).Trim ();
            string apikey = nd.getString (Definitions.nameApikey) ?? string.Empty;
            string deviceId = (nd.getString (Definitions.nameDeviceId) ?? string.Empty).Trim ();
            string email = SOLNOTEC.License.SOLNOTECLicenseFiles.isDevelopment() ? (nd.getString (Definitions.nameEmail) ?? string.Empty).Trim () : string.Empty;
            long code = SOLNOTEC.License.SOLNOTECLicenseFiles.isDevelopment() ? nd.getLong (Definitions.namePin) : 0;
            // A proof is built only when an email is set; outside development the email is empty
            // and the code is 0, so the proof is empty.
            string proof = email.Length > 0 ? string.Format (Definitions.proofiAqualink, email, code) : string.Empty;
            // For example, server "s", API key "k" and no device ID or proof give "s", delimiter,
            // "k", delimiter, delimiter; applying identical settings again produces the same key
            // and returns false at the check below.
            string key = server + Definitions.textDelimiter + apikey + Definitions.textDelimiter + deviceId + Definitions.textDelimiter + proof;

            // did anything change?
            lock (this.keyLock)
            {
                if (key == this.lastKey)
                {
                    return false;
                }

                // lastKey is recorded before the completeness check, so re-applying the same
                // incomplete settings returns false without logging the missing-settings message
                // again.
                this.lastKey = key;
            }

            // do we have what we need?
            if (server.Length == 0 || apikey.Length == 0)
            {
                onConsole?.Invoke (Definitions.textiAqualink);
                return false;
            }

            // Configuring and starting the client is queued off the configuration thread, so true
            // means a start was queued, not that it succeeded.
            ThreadPool.QueueUserWorkItem (o =>
            {
                aqualink.Configuration.setServer (server);
                aqualink.Configuration.setApikey (apikey);
                aqualink.Configuration.setDeviceId (deviceId);
                if (proof.Length > 0)
                {
                    aqualink.Configuration.setProof (proof);
                }
                aqualink.Configuration.start ();
            });
            return true;
        }

        private void waitForLoaded ()
        {
            onConsole?.Invoke (string.Format ("{0}.waitForLoaded: is loaded - {1} - todo", Definitions.namespaceExtension, aqualink.isLoaded));
            // Polls isLoaded at most 32 times, 250 ms apart, so it waits about 8 seconds at most
            // and returns without error if loading never completes.
            for (int i = 0; (i < 32) && (!aqualink.isLoaded); ++i)
            {
                Thread.Sleep (250);
            }
        }

        // something comnnunication related changed, update availability as warranted
        private void updateAvailability ()
        {
            onConsole?.Invoke (string.Format (Definitions.textUpdate, Definitions.namespaceExtension, aqualink.isLoaded, aqualink.isOnline, licensed));
            // All three conditions must hold; losing the license, load state or connection makes
            // the device unavailable.
            device.isAvailable = licensed && aqualink.isLoaded && aqualink.isOnline;
            poolController?.Update ();
            pool?.update ();
        }

        // CPL 5.10 called here, hookup CPL 6.20 things, which are legacy things
        protected override ConfigurationItemErrors ApplyConfigurationItems (DataDrivenConfigurationController.ApplyConfigurationAction action, string stepId, System.Collections.Generic.IDictionary<string, DriverEntityValue?> values)
        {
            // The PIN wizard step returns null right away and skips all other stages. Otherwise
            // each stage runs only while eDict is still empty, so the first recorded error stops
            // the rest, and the result always comes from handleApplyConfigurationItemsReturn,
            // including after an exception.
            try
            {
                onConsole?.Invoke (string.Format (Definitions.textApplyConfigItems, Definitions.namespaceExtension, action, stepId));
                if (stepId == Definitions.stepWizardPromptPin)
                {
                    return null;
                }

                // hand off to the base for standard handling
                base.ApplyConfigurationItems (action, stepId, values);

                // did we get any issues
                if (eDict.Count == 0)
                {
                    // retrieve the attributes from the SDK model and update the extension with their values, otherwise we can keep our defaults
                    pool?.RetrieveAttributes ();
                }

                // did we get any issues
                bool started = false;
                if (eDict.Count == 0)
                {
                    // started is true only when loadAttributes queued a new client start.
                    started = loadAttributes ();
                }

                // did we get any issues
                if (eDict.Count == 0)
                {
                    // give the device a moment to load before adding its controls
                    if (pool != null && started && !aqualink.isLoaded)
                    {
                        // Only in generic pool mode after a fresh start: controls are added after
                        // waiting for the client to load. If the client had already loaded, this
                        // step is skipped.
                        waitForLoaded ();
                        pool.addControls ();
                    }
                }

                // did we get any issues
                if (eDict.Count == 0)
                {
                    if (pool != null)
                    {
                        // Actions and events are set up before handleInitialization, so by then
                        // actions, events and controls are all in place.
                        pool.establishActions ();
                        pool.establishEvents ();

                        // handle any initialization of wrapper controls and objects.  At this point actions, events and controls are set-up and should be usable
                        pool.handleInitialization ();
                    }

                    // see if we need to update our UI, otherwise we can keep our defaults
                    base.RaiseDefinitionChangedEvent ();
                    poolController?.Update ();

                    // handle onEnd attribute updates
                    this.onEnd (false);
                    // Reached only when every stage completed without recording an error.
                    onConsole?.Invoke (Definitions.textExtensionApplied);
                }
            }
            catch (Exception e)
            {
                onException (Definitions.textApplyConfigurationExceptionExtension, e);
            }
            return handleApplyConfigurationItemsReturn ();
        }

        // Standard FB call from CPL 5.10 for user interface
        public override void onInitialize ()
        {
            onConsole?.Invoke (Definitions.textInitializingExtension);
            // Only the generic pool has UI initialization; in native mode this only logs.
            pool?.updateUIInitialize ();
        }

        // Standard FB call from CPL 5.10 for user interface
        public override void onUpdate ()
        {
            onConsole?.Invoke (Definitions.textUpdateExtension);
            poolController?.Update ();
            pool?.updateUI ();
        }

        // some odd exception simply log it
        private void handleError (string text)
        {
            // Client errors and invalid logins are only logged; they do not change availability.
            onConsole?.Invoke (Definitions.textErrorExtension + text);
        }

        // invalid login, log it
        private void handleInvalidLogin ()
        {
            onConsole?.Invoke (Definitions.textInvalidLogin);
        }

        //
        // callbacks
        //

        // this means something significant occurred related to our configuration, update availability
        private void onDeviceAdded (SOLNOTECBaseDevice device)
        {
            // The reported device itself is not used; only the overall availability is recomputed.
            updateAvailability ();
        }

        // this means something significant occurred related to our device, update availability
        private void onDeviceUpdated (SOLNOTECBaseDevice device)
        {
            updateAvailability ();
        }
    }
}
