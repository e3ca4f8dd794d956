/*
 * Wraps a FileSystemWatcher on one folder and filter, and turns create, delete and rename
 * notifications into SOLNOTECFileEvent values for the onCreated and onDeleted callbacks. Set the
 * public callbacks, call Start, and later call Dispose to stop events and release the watcher.
 * onCreated, onDeleted and onLost each run inside a try/catch, so an exception from a subscriber
 * goes to onException instead of escaping the watcher's event handler.
 */
using System;
using System.IO;
using System.IO.Enumeration;

namespace SOLNOTEC.Support
{
    public class SOLNOTECFileWatcher : IDisposable
    {
        public Action<string> onConsole;
        public Action<string, Exception> onException;
        public Action<SOLNOTECFileEvent> onCreated;
        public Action<SOLNOTECFileEvent> onDeleted;
        public Action onLost;

        private readonly string folder, filter;
        private readonly bool includeSubdirectories;
        private FileSystemWatcher watcher;

        public SOLNOTECFileWatcher(string directory, string fileFilter, bool subdirectories)
        {
            folder = directory;
            filter = fileFilter;
            includeSubdirectories = subdirectories;
        }

        public void Start()
        {
            onConsole?.Invoke("SOLNOTECFileWatcher::Start " + folder + filter);
            watcher = new FileSystemWatcher(folder, filter);
            watcher.IncludeSubdirectories = includeSubdirectories;
            // Only file and directory names are watched, so changes to content or attributes raise
            // nothing.
            watcher.NotifyFilter = NotifyFilters.FileName | NotifyFilters.DirectoryName;
            // The callback fields are read when each event fires, so assigning them after Start
            // still takes effect.
            watcher.Created += (o, e) => raise(onCreated, create(SOLNOTECFileChange.Created, e.FullPath));
            watcher.Deleted += (o, e) => raise(onDeleted, create(SOLNOTECFileChange.Deleted, e.FullPath));
            watcher.Renamed += watcherRenamed;
            watcher.Error += watcherError;
            watcher.EnableRaisingEvents = true;
        }

        public void Dispose()
        {
            onConsole?.Invoke("SOLNOTECFileWatcher::Dispose " + folder + filter);
            // Clearing the field first makes a second Dispose, or one before Start, return at
            // once.
            var current = watcher;
            watcher = null;
            if (current == null)
                return;
            current.EnableRaisingEvents = false;
            current.Dispose();
        }

        // a rename into the filter is seen as created, a rename out of it as deleted
        private void watcherRenamed(object sender, RenamedEventArgs e)
        {
            SOLNOTECFileEvent change = create(SOLNOTECFileChange.Renamed, e.FullPath);
            change.oldFullPath = e.OldFullPath;
            change.oldRelativePath = Path.GetRelativePath(folder, e.OldFullPath);
            change.oldName = Path.GetFileName(e.OldFullPath);
            // A rename between two matching names also goes to onCreated. In every case the event
            // keeps change Renamed and carries the old path and name.
            if (matches(change.name))
                raise(onCreated, change);
            else if (matches(change.oldName))
                raise(onDeleted, change);
        }

        private void watcherError(object sender, ErrorEventArgs e)
        {
            // The error is reported before onLost runs, and an exception from onLost is reported
            // too instead of being thrown.
            onException?.Invoke("SOLNOTECFileWatcher::Error " + folder + filter, e.GetException());
            try { onLost?.Invoke(); }
            catch (Exception ex) { onException?.Invoke("SOLNOTECFileWatcher::onLost", ex); }
        }

        private bool matches(string name)
        {
            // An empty filter matches every name; otherwise * and ? wildcards are matched,
            // ignoring case by default.
            return string.IsNullOrEmpty(filter) || FileSystemName.MatchesSimpleExpression(filter, name);
        }

        private SOLNOTECFileEvent create(SOLNOTECFileChange change, string fullPath)
        {
            // Paths are made relative to the watched folder. isDirectory is checked on disk when
            // the event is handled, so it is false for anything already deleted.
            return new SOLNOTECFileEvent
            {
                change = change,
                fullPath = fullPath,
                relativePath = Path.GetRelativePath(folder, fullPath),
                folder = Path.GetDirectoryName(fullPath),
                name = Path.GetFileName(fullPath),
                isDirectory = Directory.Exists(fullPath)
            };
        }

        private void raise(Action<SOLNOTECFileEvent> callback, SOLNOTECFileEvent change)
        {
            onConsole?.Invoke("SOLNOTECFileWatcher::" + change);
            try { callback?.Invoke(change); }
            catch (Exception ex) { onException?.Invoke("SOLNOTECFileWatcher::" + change.change, ex); }
        }
    }
}
