/*
 * Holds a fixed table of names, display texts and log strings keyed by number, all read through
 * Tokens.
 */
using System;
using System.Collections.Generic;

namespace SOLNOTEC.SDK.Device
{
    /// <summary>
    /// The other half of the event list: the texts and names the class reads by number.
    /// </summary>
    public partial class CPLLCSDKDeviceEventList
    {
        /// <summary>
        /// Built once when the type is first used and shared by every instance. Index initializers
        /// overwrite on a repeated key rather than throwing, so adding an entry under a number
        /// already in use silently replaces the old text. Entries with placeholders are composite
        /// format strings: "{0}. {1}" with 3 and "Open" gives "3. Open".
        /// </summary>
        private static readonly Dictionary<Int32, String> tokens = new Dictionary<Int32, String>
        {
            // names published on the owner
            [0x9602] = "EventList.", [0x9ddb] = "Event{0}", [0x9e1d] = "EventListIcon", [0x9e29] = "EventListLast", [0x9e4a] = "EventListLicensed",
            [0x9e5c] = "EventListUpdate", [0x9dd6] = "EventListUI", [0x9dd5] = "EventListStatusIcon", [0x9dd4] = "EventListTileIcon",
            [0x9dc3] = "EventListTileText", [0x9dc2] = "EventListStatus", [0x9e27] = "EventListTitle", [0x9c32] = "main",
            // texts shown
            [0x9e22] = "Enable", [0x9e1e] = "Icon", [0x9dda] = "", [0x9e37] = "The icon of the tile", [0x9e54] = ".",
            [0x9e76] = "Event {0}", [0x9e9f] = "The name of event {0}, raised by trigger({1})", [0x9e55] = "; empty for none.",
            [0x9e89] = "{0}. {1}", [0x9dd8] = "Disabled", [0x9dd9] = "Disabled",
            // log lines
            [0x9e19] = ": constructor", [0x9e1b] = "{0}{1}: link, testing {2}", [0x9e49] = ": link", [0x9e36] = "{0}{1}: licence state {2}",
            [0x9e4e] = "{0}{1}: establish attributes, testing {2}, events {3}", [0x9e78] = ": establish attributes", [0x9e61] = ": retrieve attributes",
            [0x9dd7] = ": establish properties", [0x9de2] = ": establish actions", [0x9dfe] = ": establish events",
            [0x9e87] = "{0}{1}: trigger {2}, licensed {3}, enabled {4}", [0x9e1a] = ": trigger", [0x9e31] = ": trigger [", [0x9e4b] = "]",
            [0x9df1] = ": handle initialization", [0x9df6] = ": last, icon ", [0x9e07] = ", text ", [0x9df5] = "{0}{1}: enable/disable UI {2}",
            [0x9ddc] = "{0}{1}: enabled UI, home {2}, room {3}", [0x9e05] = ": disabled UI", [0x9dcc] = ": update", [0x9dfa] = ": initialize UI, title ",
            [0x9df7] = "{0}{1}: update UI, error {2}, initializing {3}, licensed {4}, enabled {5}", [0x9e00] = "{0}{1}: enable/disable {2}",
            [0x9dde] = ": update executed",
        };

        /// <summary>
        /// Reads through the indexer, so an unknown number throws KeyNotFoundException rather than
        /// returning null.
        /// </summary>
        private static String Tokens(Int32 id) => tokens[id];
    }
}
