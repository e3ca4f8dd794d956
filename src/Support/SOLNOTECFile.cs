/*
 * Static helpers for files under a fixed data directory and its logs subfolder. Writes go to a
 * .tmp sibling that is then moved or swapped over the target, and List hides .tmp files, so
 * readers do not see half-written contents. SetFlag uses a file's presence alone as an on/off
 * flag.
 */
using System;
using System.IO;

namespace SOLNOTEC.Support
{
    public class SOLNOTECFile
    {
        public const string getSOLNOTECDirectory = @"/user/Data/ThirdParty/SOLNOTEC/";
        public const string getSOLNOTECLogger = @"/user/Data/ThirdParty/SOLNOTEC/logs/";
        public const string tempExtension = ".tmp";
        public static Action<string> onConsole;

        public SOLNOTECFile()
        {
        }

        /// <summary>
        /// Creates the base directory and then its logs subfolder, but only when the logs folder is
        /// missing.
        /// </summary>
        public static void checkDirectory()
        {
            onConsole?.Invoke("SOLNOTECFile::checkDirectory");
            DirectoryInfo dir = new DirectoryInfo(getSOLNOTECLogger);
            if (dir.Exists)
                return;
            DirectoryInfo parent = new DirectoryInfo(getSOLNOTECDirectory);
            if (!parent.Exists)
                parent.Create();
            if (!dir.Exists)
                dir.Create();
        }

        /// <summary>
        /// Also ensures the fixed base folders before creating the requested one.
        /// </summary>
        public static void EnsureDirectory(string directory)
        {
            onConsole?.Invoke("SOLNOTECFile::EnsureDirectory " + directory);
            checkDirectory();
            if (!Directory.Exists(directory))
                Directory.CreateDirectory(directory);
        }

        public static void WriteAtomic(string directory, string fileName, string contents)
        {
            onConsole?.Invoke("SOLNOTECFile::WriteAtomic " + directory + fileName);
            EnsureDirectory(directory);
            string temp = Path.Combine(directory, fileName + tempExtension);
            string path = Path.Combine(directory, fileName);
            // The full contents go to the temp file first, and File.Replace then swaps it over the
            // existing target without a backup. If the target vanished after the Exists check,
            // Replace throws FileNotFoundException and a plain Move is used instead.
            File.WriteAllText(temp, contents);
            if (File.Exists(path))
            {
                try { File.Replace(temp, path, null); }
                catch (FileNotFoundException) { File.Move(temp, path); }
            }
            else
                File.Move(temp, path);
        }

        public static void Delete(string directory, string fileName)
        {
            onConsole?.Invoke("SOLNOTECFile::Delete " + directory + fileName);
            string path = Path.Combine(directory, fileName);
            if (File.Exists(path))
                File.Delete(path);
        }

        public static bool Exists(string directory, string fileName)
        {
            onConsole?.Invoke("SOLNOTECFile::Exists " + directory + fileName);
            return File.Exists(Path.Combine(directory, fileName));
        }

        /// <summary>
        /// On creates the file with the current local time as text, unless it already exists, in
        /// which case it is left untouched; off deletes it if present.
        /// </summary>
        public static void SetFlag(string directory, string fileName, bool on)
        {
            onConsole?.Invoke($"SOLNOTECFile::SetFlag {directory}{fileName} on={on}");
            if (on)
            {
                if (Exists(directory, fileName)) return;
                WriteAtomic(directory, fileName, $"set {DateTime.Now}");
            }
            else
                Delete(directory, fileName);
        }

        /// <summary>
        /// Returns bare file names matching filter, minus .tmp files, in ordinal order; returns an
        /// empty array when the folder is missing.
        /// </summary>
        public static string[] List(string directory, string filter = "*")
        {
            onConsole?.Invoke("SOLNOTECFile::List " + directory + filter);
            if (!Directory.Exists(directory))
                return new string[0];
            string[] paths = Directory.GetFiles(directory, filter);
            int written = 0;
            string[] result = new string[paths.Length];
            foreach (string path in paths)
                if (!path.EndsWith(tempExtension, StringComparison.OrdinalIgnoreCase))
                    result[written++] = Path.GetFileName(path);
            Array.Resize(ref result, written);
            Array.Sort(result, StringComparer.Ordinal);
            return result;
        }
    }
}
