/*
 * Appends one line per call to a log file named after the module, stamped with local time to the
 * millisecond. The lock belongs to this instance, so callers sharing one logger never interleave
 * their writes.
 */
using System;
using System.Globalization;
using System.IO;
using SOLNOTEC.Support;

namespace SOLNOTEC.SDK
{
    /// <summary>
    /// Appends time-stamped lines to a module's log file under the SOLNOTEC logs folder.
    /// </summary>
    public class SOLNOTECLogger
    {
        private readonly object sync = new object();
        private readonly string fileName;

        public SOLNOTECLogger(string module)
        {
            fileName = module + ".log";
        }

        public void Log(string text)
        {
            lock (sync)
            {
                SOLNOTECFile.checkDirectory();
                // Invariant culture keeps the stamp's digits and separators the same whatever the
                // host's culture is.
                File.AppendAllText(Path.Combine(SOLNOTECFile.getSOLNOTECLogger, fileName),
                    DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture) + " " + text + Environment.NewLine);
            }
        }
    }
}
