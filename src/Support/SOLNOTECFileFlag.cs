/*
 * Tracks whether one flag file exists and raises onChanged when that changes. Start ensures the
 * folder, hooks a watcher's created, deleted and lost callbacks, then reads the current state. All
 * of these go through apply, which drops repeated values and does nothing after Dispose.
 */
using System;

namespace SOLNOTEC.Support
{
    public class SOLNOTECFileFlag : IDisposable
    {
        public Action<string> onConsole;
        public Action<string, Exception> onException;
        /// <summary>
        /// Called with the new state outside the lock; any exception it throws is caught and passed
        /// to onException.
        /// </summary>
        public Action<bool> onChanged;

        private readonly object sync = new object();
        private bool flagSet;
        private readonly string folder, flagName;
        private SOLNOTECFileWatcher watcher;
        private bool disposed;

        public SOLNOTECFileFlag(string directory, string fileName)
        {
            folder = directory;
            flagName = fileName;
        }

        /// <summary>
        /// Starts false, so a flag file that is absent at Start produces no onChanged.
        /// </summary>
        public bool isSet { get => flagSet; private set => flagSet = value; }

        public void Dispose()
        {
            onConsole?.Invoke("SOLNOTECFileFlag::Dispose " + folder + flagName);
            disposed = true;
            try
            {
                watcher?.Dispose();
                watcher = null;
            }
            catch (Exception ex) { onException?.Invoke("SOLNOTECFileFlag::Dispose", ex); }
        }

        public void Start()
        {
            onConsole?.Invoke("SOLNOTECFileFlag::Start " + folder + flagName);
            try
            {
                SOLNOTECFile.EnsureDirectory(folder);
                // The watcher starts before the initial Exists check, so a file created in between
                // is caught either by an event or by the check.
                watcher = new SOLNOTECFileWatcher(folder, flagName, false);
                watcher.onConsole = watcherConsole;
                watcher.onException = watcherException;
                watcher.onCreated = watcherCreated;
                watcher.onDeleted = watcherDeleted;
                watcher.onLost = watcherLost;
                watcher.Start();
                apply(SOLNOTECFile.Exists(folder, flagName));
            }
            catch (Exception ex) { onException?.Invoke("SOLNOTECFileFlag::Start", ex); }
        }

        private void apply(bool value)
        {
            onConsole?.Invoke($"SOLNOTECFileFlag::Apply {folder}{flagName} value={value}");
            // After Dispose, late watcher events are ignored.
            if (disposed)
                return;
            lock (sync)
            {
                // Comparing and setting under the lock means two racing events with the same value
                // raise onChanged only once.
                if (value == isSet)
                    return;
                isSet = value;
            }
            try { onChanged?.Invoke(value); }
            catch (Exception ex) { onException?.Invoke("SOLNOTECFileFlag::Apply", ex); }
        }

        private void watcherConsole(string text) { onConsole?.Invoke(text); }
        private void watcherException(string text, Exception ex) { onException?.Invoke(text, ex); }
        private void watcherCreated(SOLNOTECFileEvent e) { apply(true); }
        private void watcherDeleted(SOLNOTECFileEvent e) { apply(false); }
        /// <summary>
        /// When the watcher reports it was lost, the state is read again from disk.
        /// </summary>
        private void watcherLost() { apply(SOLNOTECFile.Exists(folder, flagName)); }
    }
}
