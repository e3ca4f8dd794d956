/*
 * Extends SOLNOTECTriStateDevice with cover-specific capability flags, a category, an error state
 * and speed settings, for shades, garage doors and similar devices. The properties are plain
 * get/set pairs with no validation. Each action method has an empty body, so a driver overrides
 * only the actions its hardware supports and advertises them through the matching has* flag.
 */
using System;
using System.Collections.Generic;
using Crestron.SimplSharp;


namespace SOLNOTEC.BaseClass
{
    /// <summary>
    /// Every capability flag in this type starts false and every action does nothing until
    /// overridden, so a bare instance reports no hold-open, jog, speed or favorite support.
    /// </summary>
    public class SOLNOTECCoverDevice : SOLNOTECTriStateDevice
    {

        #region Variables

        #region Private

        /// <summary>
        /// Enum-typed fields such as this one and the entry error start at their enum's zero value
        /// until a driver assigns them.
        /// </summary>
        private SOLNOTECCoverCat _cat;
        private SOLNOTECEntryError _binaryError;
        private bool _hasHoldOpen;
        /// <summary>
        /// Pairs with the two direction-specific methods setJogOpen and setJogClose, one for each
        /// direction of travel.
        /// </summary>
        private bool _hasJog;
        private bool _hasSpeed;
        /// <summary>
        /// Starts as an empty list, not null. The getter returns the same list, so callers who add
        /// to it change the device's available speeds directly.
        /// </summary>
        private List<long> _speeds = new List<long>();
        /// <summary>
        /// rpm and defaultRpm both start at 0. Nothing here keeps rpm within speeds or initialises
        /// it from defaultRpm; setRpm takes the same long type.
        /// </summary>
        private long _rpm;
        private long _defaultRpm;
        /// <summary>
        /// Recall and save are flagged separately, matching setFavorite and saveFavorite, so a
        /// device can recall a stored favorite without allowing a new one to be saved.
        /// </summary>
        private bool _hasFavorite;
        private bool _hasSaveFavorite;

        #endregion

        #region Accessors

        /// <summary>
        /// The Category or Type of Cover
        /// </summary>
        public SOLNOTECCoverCat Category
        {
            get { return _cat; }
            set { _cat = value; }
        }

        /// <summary>
        /// The Binary State Error (If Applicable) Such as Obstructed or Force Faults
        /// </summary>
        public SOLNOTECEntryError entryError
        {
            get { return _binaryError; }
            set { _binaryError = value; }
        }

        /// <summary>
        /// Whether the Device has Automatic "Hold Open" support For Garage Doors
        /// </summary>
        public bool hasHoldOpen
        {
            get { return _hasHoldOpen; }
            set { _hasHoldOpen = value; }
        }

        /// <summary>
        /// Whether the Cover has Jog Mode
        /// </summary>
        public bool hasJog
        {
            get { return _hasJog; }
            set { _hasJog = value; }
        }

        /// <summary>
        /// Whether the Cover has Speed Control
        /// </summary>
        public bool hasSpeed
        {
            get { return _hasSpeed; }
            set { _hasSpeed = value; }
        }

        /// <summary>
        /// An Array of Available Speeds
        /// </summary>
        public List<long> speeds
        {
            get { return _speeds; }
            set { _speeds = value; }
        }

        /// <summary>
        /// The Current Speed (Mostly Applicable for RPM)
        /// </summary>
        public long rpm
        {
            get { return _rpm; }
            set { _rpm = value; }
        }

        /// <summary>
        /// The Default Speed (MostlyApplicable for RPM)
        /// </summary>
        public long defaultRpm
        {
            get { return _defaultRpm; }
            set { _defaultRpm = value; }
        }

        /// <summary>
        /// Whether or not the Device Supports a Favorite Recall
        /// </summary>
        public bool hasFavorite
        {
            get { return _hasFavorite; }
            set { _hasFavorite = value; }
        }

        /// <summary>
        /// Whether or not the Device Supports a Save to Favorite
        /// </summary>
        public bool hasSaveFavorite
        {
            get { return _hasSaveFavorite; }
            set { _hasSaveFavorite = value; }
        }

        #endregion

        #endregion

        #region Functions

        /// <summary>
        /// Set the Cover to "Hold Open" Position Where it will Automatically Stop at the Top
        /// </summary>
        public virtual void setHoldOpen()
        {

        }

        /// <summary>
        /// Start the Cover in the Open Direction in "Jog" Mode
        /// </summary>
        public virtual void setJogOpen()
        {

        }

        /// <summary>
        /// Start the Cover in the Close Direction in "Jog" Mode
        /// </summary>
        public virtual void setJogClose()
        {

        }

        /// <summary>
        /// Set the Speed (Typically RPM)
        /// </summary>
        /// <param name="rpm">The Speed (Typically RPM)</param>
        public virtual void setRpm(long rpm)
        {

        }

        /// <summary>
        /// Recall the Device's Favorite Position (Presumably Stored within the Device)
        /// </summary>
        public virtual void setFavorite()
        {

        }

        /// <summary>
        /// Save the Device's Current Position as it's Favorite
        /// </summary>
        public virtual void saveFavorite()
        {

        }

        #endregion


    }

}
