using System;
using System.Reflection;
using SOLNOTEC.Support;

namespace SOLNOTEC.SDK
{
    /// <summary>
    /// Debugging for a module: on while testing or while the flag file "module.debug" is in the SOLNOTEC folder;
    /// the flag is watched, so debugging turns on and off while running. Log writes through Logger only when on.
    /// </summary>
    public class SOLNOTECDebugSwitch : IDisposable
    {
        public const string flagExtension = ".debug";

        public Action<string> onConsole;
        public Action<string, Exception> onException;
        public Action<bool> onChanged;

        private readonly bool testing;
        private readonly SOLNOTECFileFlag flag;
        private volatile bool on;

        public SOLNOTECDebugSwitch(Assembly assembly, string module, bool isTesting)
        {
            string name = module ?? assembly.GetName().Name;
            testing = isTesting;
            Logger = new SOLNOTECLogger(name);
            flag = new SOLNOTECFileFlag(SOLNOTECFile.getSOLNOTECDirectory, name + flagExtension);
            on = testing || SOLNOTECFile.Exists(SOLNOTECFile.getSOLNOTECDirectory, name + flagExtension);
        }

        public bool isOn => on;

        public SOLNOTECLogger Logger { get; }

        public void Start()
        {
            flag.onConsole = text => onConsole?.Invoke(text);
            flag.onException = (text, ex) => onException?.Invoke(text, ex);
            flag.onChanged = flagChanged;
            flag.Start();
        }

        public void Log(string text)
        {
            if (!on)
                return;
            try { Logger.Log(text); }
            catch (Exception) { } // a line that can't be written is dropped: reporting it would log again
        }

        public void Dispose()
        {
            flag.Dispose();
        }

        private void flagChanged(bool set)
        {
            if (on == (testing || set))
                return;
            on = testing || set;
            onChanged?.Invoke(on);
        }
    }
}
