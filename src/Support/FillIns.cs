/*
 * Loads optional key/value settings for an assembly from a JSON file under /USER and returns them
 * by key. The file name is the assembly name, plus an underscore and the paired text when given,
 * with a .fillins extension, so assembly "Room" paired with "A" reads "/USER/Room_A.fillins". A
 * missing file leaves the set empty.
 */
using Crestron.SimplSharp;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Reflection;
using System.IO;

namespace SOLNOTEC.Support
{
    public class FillInEntry
    {
        string _key;
        string _value;

        public string key { get{ return _key; } set{ _key = value; } }
        public string value { get{ return _value; } set{ _value = value; } }
    }
    public class FillIns
    {
        readonly Dictionary<string, string> mFillIns = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        public FillIns(Assembly sender, string paired = "")
        {
            string path = string.Empty;

            try
            {
                string assemblyName = sender.GetName().Name;
                string pairedPart = string.IsNullOrEmpty(paired) ? string.Empty : "_" + paired;

                path = "/USER/" + assemblyName + pairedPart + ".fillins";

                if (!File.Exists(path))
                    return;

                // Expects a JSON array of objects with key and value properties.
                List<FillInEntry> entries = JsonConvert.DeserializeObject<List<FillInEntry>>(File.ReadAllText(path));

                if (entries == null)
                    return;

                foreach (FillInEntry e in entries)
                {
                    string key = e?.key?.Trim();

                    if (string.IsNullOrEmpty(key))
                        continue;

                    if (mFillIns.ContainsKey(key))
                        ErrorLog.Warn("FillIns - \"" + path + "\" duplicate key ignored: \"" + key + "\" (last wins).");

                    // Keys and values are trimmed and keys compare case-insensitively, so "Level"
                    // and " level " collide and the later entry replaces the earlier one.
                    mFillIns[key] = e.value?.Trim();
                }
            }
            catch (Exception ex)
            {
                // If one key fails, don't poison the whole fillins set partially/unpredictably.
                mFillIns.Clear();
                ErrorLog.Exception("FillIns - Failed to read \"" + path + "\"", ex);
            }
        }

        /// <summary>
        /// Returns useInstead for a null key, an unknown key or a null value; an empty string
        /// stored in the file is returned as it is.
        /// </summary>
        public string getParameter(string key, string useInstead = "")
        {
            if (key == null) return useInstead;

            if (!mFillIns.TryGetValue(key.Trim(), out string value) || value == null)
                return useInstead;

            return value;
        }
    }
}
