/*
 * Describes how a device reports its properties. propertyConfigurations maps each device property
 * to a SOLNOTECReportingConfiguration. onConfigureProperty carries requested changes in and does
 * not touch that map.
 */
using System.Collections.Generic;
using System;

namespace SOLNOTEC.BaseClass.EntityModel
{
    [SOLNOTECApi("reporting")]
    public class SOLNOTECReporting {
    
        /// <summary>
        /// Its nullable bool, long and double parameters have the same types as Disabled, Interval
        /// and ChangeThreshold, and any of them can be passed as null.
        /// </summary>
        public Action<string,bool?,long?,double?> onConfigureProperty;
    
        private bool _hasPropertyConfigurations = true;
        /// <summary>
        /// If a device reports its property configurations for reporting
        /// </summary>
        public bool hasPropertyConfigurations { 
            get { return _hasPropertyConfigurations; }
            set { _hasPropertyConfigurations = value; }
        }

        /// <summary>
        /// A Dictionary built with its default constructor compares string keys ordinally and
        /// case-sensitively. Two names that differ only in case make two entries, and one name
        /// holds one configuration.
        /// </summary>
        private Dictionary<string,SOLNOTECReportingConfiguration> _propertyConfigurations = new Dictionary<string,SOLNOTECReportingConfiguration>();
        /// <summary>
        /// Returns the configurations keyed by the device property
        /// </summary>
        public Dictionary<string,SOLNOTECReportingConfiguration> propertyConfigurations { 
            get { return _propertyConfigurations; }
            set { _propertyConfigurations = value; }
        }

        private bool _hasConfigureProperty = true;
        /// <summary>
        /// Returns whether a device supports configuring a device property for reporting
        /// </summary>
        public bool hasConfigureProperty { 
            get { return _hasConfigureProperty; }
            set { _hasConfigureProperty = value; }
        }
    }
}
