using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using SOLNOTEC.Support;

namespace SOLNOTEC.License
{
    /// <summary>
    /// The driver's licence: a trial of the given seconds, counted from the first start and kept on disk beside the
    /// driver's data, or a key accepted by the licence server (its address: the SOLNOTEC_LICENSE_SERVER environment
    /// variable, else this machine).
    /// </summary>
    public class LicenseKey : IDisposable
    {
        public const string serverVariable = "SOLNOTEC_LICENSE_SERVER";
        public const string defaultServer = "http://127.0.0.1:8791/";
        public const string trialExtension = ".trial";

        public Action onLicensed;

        private readonly object sync = new object();
        private readonly string product, version;
        private readonly int seconds;
        private string id = string.Empty, bundle = string.Empty;
        private bool keyAccepted, licensed;
        private SOLNOTECTimer timer;
        private bool disposed;

        private class Answer
        {
            public bool licensed { get; set; }
        }

        public LicenseKey(Assembly assembly, int seconds)
        {
            AssemblyName name = assembly.GetName();
            product = name.Name;
            version = name.Version?.ToString() ?? string.Empty;
            this.seconds = seconds;
        }

        public bool isLicensed { get { lock (sync) return licensed; } }

        public static string licenseDirectory => SOLNOTECFile.getSOLNOTECDirectory + "license/";

        public void setID(string id)
        {
            this.id = id ?? string.Empty;
            evaluate();
        }

        public void setBundle(string bundle)
        {
            this.bundle = bundle ?? string.Empty;
        }

        // a new key goes to the licence server with the id and bundle; without a key the trial alone counts
        public void applyKey(bool found, bool changed, string key)
        {
            if (!found || string.IsNullOrWhiteSpace(key))
                keyAccepted = false;
            else if (changed)
                keyAccepted = check(key.Trim());
            evaluate();
        }

        public void Dispose()
        {
            lock (sync)
            {
                disposed = true;
                timer?.Dispose();
                timer = null;
            }
        }

        private bool check(string key)
        {
            using (var http = new SOLNOTECHttp())
            {
                string server = Environment.GetEnvironmentVariable(serverVariable);
                if (!http.Link(string.IsNullOrWhiteSpace(server) ? defaultServer : server, 10))
                    return false;
                Answer answer = http.postJSON<Answer>("license", new { id, bundle, key, product, version }, 1);
                return answer != null && answer.licensed;
            }
        }

        // the trial start is written at the first start and read back after; one that can't be read is over
        private double trialElapsed()
        {
            string fileName = string.Join("_", ((id.Length > 0 ? id : product) + trialExtension).Split(Path.GetInvalidFileNameChars()));
            if (!SOLNOTECFile.Exists(licenseDirectory, fileName))
            {
                SOLNOTECFile.WriteAtomic(licenseDirectory, fileName, DateTime.UtcNow.ToString("o", CultureInfo.InvariantCulture));
                return 0;
            }
            string stored = File.ReadAllText(Path.Combine(licenseDirectory, fileName)).Trim();
            if (!DateTime.TryParse(stored, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind, out DateTime start))
                return double.MaxValue;
            return (DateTime.UtcNow - start.ToUniversalTime()).TotalSeconds;
        }

        private void evaluate()
        {
            bool changed;
            lock (sync)
            {
                if (disposed)
                    return;
                double elapsed = trialElapsed();
                bool trial = elapsed >= 0 && elapsed < seconds;
                changed = licensed != (keyAccepted || trial);
                licensed = keyAccepted || trial;
                timer?.Dispose();
                timer = trial ? new SOLNOTECTimer(evaluate, seconds - elapsed + 1) : null;
            }
            if (changed)
                onLicensed?.Invoke();
        }
    }
}
