/*
 * Describes one connector: its type, name, node, group, slot label and content attributes, plus
 * lists of mutually exclusive connectors and compatibility IDs. Strings and lists start empty,
 * while Type keeps its type's default until set.
 */
using System;
using System.Collections.Generic;
using Crestron.SimplSharp;
using SOLNOTEC.BaseClass.Http;
using SOLNOTEC.BaseClass.Http.Utility;
using SOLNOTEC.BaseClass.OpenAPI;

namespace SOLNOTEC.BaseClass.EntityModel
{
    [SOLNOTECApi("mediaDevice:Connector")]
    public class SOLNOTECMediaDeviceConnector
    {
        private SOLNOTECMediaDeviceConnectorType _type;
        private string _name = string.Empty;
        /// <summary>
        /// Node is a plain string, and nothing here checks that it matches a key in a device's
        /// nodes map.
        /// </summary>
        private string _node = string.Empty;
        private string _group = string.Empty;
        private List<SOLNOTECMediaDeviceContentAttribute> _contentAttributes = new List<SOLNOTECMediaDeviceContentAttribute> { };
        private string _slotLabel = string.Empty;
        /// <summary>
        /// Mutually exclusive connectors are held as strings, and the setter stores any list
        /// without checking its entries against other connectors.
        /// </summary>
        private List<string> _mutuallyExclusiveConnectors = new List<string> { };
        private List<string> _compatibilityIds = new List<string> { };

        public string Name { get { return _name; } set { _name = value; } }
        public string Node { get { return _node; } set { _node = value; } }
        public string Group { get { return _group; } set { _group = value; } }
        public List<SOLNOTECMediaDeviceContentAttribute> ContentAttributes { get { return _contentAttributes; } set { _contentAttributes = value; } }
        public string SlotLabel { get { return _slotLabel; } set { _slotLabel = value; } }
        public SOLNOTECMediaDeviceConnectorType Type { get { return _type; } set { _type = value; } }
        public List<string> MutuallyExclusiveConnectors { get { return _mutuallyExclusiveConnectors; } set { _mutuallyExclusiveConnectors = value; } }
        public List<string> CompatibilityIds { get { return _compatibilityIds; } set { _compatibilityIds = value; } }

    }
}
