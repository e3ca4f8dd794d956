using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace SOLNOTEC.Support {
    public static class SOLNOTECString {

        // -----------------------------------------------------

        /// <summary>
        /// Parse a time-of-day string in TimeSpan form (e.g. "07:05" or "07:05:00",
        /// invariant culture) into a TimeSpan.
        /// </summary>
        /// <param name="input">The user-provided time string, or null.</param>
        /// <returns>The parsed time of day, or null if <paramref name="input"/> is
        /// null, empty/whitespace, or unparseable.</returns>
        public static TimeSpan? toDateTime(string input) {
            if (string.IsNullOrWhiteSpace(input)) {
                return null;
            }
            // TimeSpan.TryParse: accepts a leading "-", a leading day component ("d."), and time components up to two
            // digits (HH 0-23, mm/ss 0-59); unlike DateTime.TryParse it has no date/ambiguity guessing, so garbage
            // fails fast rather than partially matching.
            if (!TimeSpan.TryParse(input.Trim(),CultureInfo.InvariantCulture,out var timespan)) {
                return null;
            }
            return(timespan);
        }

        /// <summary>
        /// Unescape values, converting "\x"-encoded values into their ASCII alternatives (e.g. "\x22" to '"')
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        public static string toString(string input) {
            if(input == null) {
                return null;
            }
            var sb = new StringBuilder(input.Length);
            for (int i=0; i<input.Length; i++) {
                if (input[i] == '\\' && i+1 < input.Length && input[i+1] == 'x') { // need 2-digit hex value to convert
                    if (i+3 >= input.Length) {
                        return null; // premature end of string (bad value!)
                    }
                    int value = (hexValue(input[i+2])<<4)|hexValue(input[i+3]);
                    if (value < 0) {
                        return null; // bad value!
                    }
                    sb.Append((char)value);
                    i += 3;
                } else {
                    sb.Append(input[i]);
                }
            }
            return(sb.ToString());
        }

        private static int hexValue(char pc) {
            if (pc >= '0' && pc <= '9') {
                return pc - '0';
            } else if (pc >= 'a' && pc <= 'f') { // only valid for lowercase
                return pc - 'a' + 0xA;
            } else if (pc >= 'A' && pc <= 'F') { // only valid for uppercase
                return pc - 'A' + 0xA;
            } else {
                return -1; // bad value - not part of hex value range!
            }
        }

        /// <summary>
        /// Converts an object-string into a List&lt;int&gt; data sets.  Each pair is to be processed as beginning and ending ranges to
        /// add to an existing array of integers to be returned.
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        public static List<int> toEvents(string input) {
            if (input == null) {
                return null;
            }
            var data = new List<int>();
            foreach (var item in input.TrimStart('?').Split(',')) { // numbers must optionally be split into CSV data, and each item can be a range (as second part of list)
                if (string.IsNullOrWhiteSpace(item)) {
                    continue;
                }
                var range = item.Split('-');
                if (range.Length > 2 || !short.TryParse(range[0],NumberStyles.Integer,CultureInfo.InvariantCulture,out var first)) {
                    continue;
                }
                short last;
                if (range.Length == 1) {
                    last = first;
                } else {
                    if (!short.TryParse(range[1],NumberStyles.Integer,CultureInfo.InvariantCulture,out last)) {
                        continue;
                    }
                }
                for (int index = first; index <= last; index++) {
                    data.Add(index);
                }
            }
            return(data);            
        }

        //---------------------
        
    }
}
