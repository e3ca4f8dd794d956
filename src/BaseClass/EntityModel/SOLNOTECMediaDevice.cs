/*
 * Describes a media device as five string-keyed maps (active routes, available routes, connectors,
 * node sub-containers and nodes), each with a has-flag, plus a single route callback. Maps start
 * empty and flags start true. The onRoute callback receives a map of the same shape as
 * activeRoutes, so a route request and the reported active routes share one value type,
 * SOLNOTECMediaDeviceActiveRoute.
 */
using System;
using System.Collections.Generic;
using Crestron.SimplSharp;
using SOLNOTEC.BaseClass.Http;
using SOLNOTEC.BaseClass.Http.Utility;
using SOLNOTEC.BaseClass.OpenAPI;

namespace SOLNOTEC.BaseClass.EntityModel
{
    [SOLNOTECApi("mediaDevice")]
    public partial class SOLNOTECMediaDevice
    {
        /// <summary>
        /// Null until assigned, so invokers must test it first; hasRoute is the flag that
        /// advertises this command.
        /// </summary>
        public Action<Dictionary<string, SOLNOTECMediaDeviceActiveRoute>> onRoute;

        private bool _hasActiveRoutes = true;
        /// <summary>
        /// The getters hand out the live dictionaries, so a caller that adds or removes keys
        /// changes this object's state directly. The setters replace a map outright and accept
        /// null.
        /// </summary>
        private Dictionary<string, SOLNOTECMediaDeviceActiveRoute> _activeRoutes = new Dictionary<string, SOLNOTECMediaDeviceActiveRoute> { };
        private bool _hasAvailableRoutes = true;
        private Dictionary<string, SOLNOTECMediaDeviceAvailableRoute> _availableRoutes = new Dictionary<string, SOLNOTECMediaDeviceAvailableRoute> { };
        private bool _hasConnectors = true;
        private Dictionary<string, SOLNOTECMediaDeviceConnector> _connectors = new Dictionary<string, SOLNOTECMediaDeviceConnector> { };
        private bool _hasNodeSubContainers = true;
        private Dictionary<string, SOLNOTECMediaDeviceNodeSubContainer> _nodeSubContainers = new Dictionary<string, SOLNOTECMediaDeviceNodeSubContainer> { };
        private bool _hasNodes = true;
        private Dictionary<string, SOLNOTECMediaDeviceNode> _nodes = new Dictionary<string, SOLNOTECMediaDeviceNode> { };

        /// <summary>
        /// This is the only command flag, matching the single callback.
        /// </summary>
        private bool _hasRoute = true;

        public bool hasActiveRoutes { get { return _hasActiveRoutes; } set { _hasActiveRoutes = value; } }
        public Dictionary<string, SOLNOTECMediaDeviceActiveRoute> activeRoutes { get { return _activeRoutes; } set { _activeRoutes = value; } }
        public bool hasAvailableRoutes { get { return _hasAvailableRoutes; } set { _hasAvailableRoutes = value; } }
        public Dictionary<string, SOLNOTECMediaDeviceAvailableRoute> availableRoutes { get { return _availableRoutes; } set { _availableRoutes = value; } }
        public bool hasConnectors { get { return _hasConnectors; } set { _hasConnectors = value; } }
        public Dictionary<string, SOLNOTECMediaDeviceConnector> connectors { get { return _connectors; } set { _connectors = value; } }
        public bool hasNodeSubContainers { get { return _hasNodeSubContainers; } set { _hasNodeSubContainers = value; } }
        public Dictionary<string, SOLNOTECMediaDeviceNodeSubContainer> nodeSubContainers { get { return _nodeSubContainers; } set { _nodeSubContainers = value; } }
        public bool hasNodes { get { return _hasNodes; } set { _hasNodes = value; } }
        public Dictionary<string, SOLNOTECMediaDeviceNode> nodes { get { return _nodes; } set { _nodes = value; } }
        public bool hasRoute { get { return _hasRoute; } set { _hasRoute = value; } }
    }
}
