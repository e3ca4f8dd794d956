using System;

namespace SOLNOTEC.Devices
{
    /// <summary>
    /// The connection settings of a <see cref="CPLLCiAqualink"/>: the set calls only store their value,
    /// start() (re)connects the client with the values stored at that moment.
    /// </summary>
    public class CPLLCiAqualinkConfiguration
    {
        private readonly Action<CPLLCiAqualinkConfiguration> onStart;

        public CPLLCiAqualinkConfiguration(Action<CPLLCiAqualinkConfiguration> start)
        {
            onStart = start;
        }

        public string Server { get; private set; } = string.Empty;
        public string Apikey { get; private set; } = string.Empty;
        public string DeviceId { get; private set; } = string.Empty;
        public string Proof { get; private set; } = string.Empty;

        public void setServer(string server) { Server = server ?? string.Empty; }
        public void setApikey(string apikey) { Apikey = apikey ?? string.Empty; }
        public void setDeviceId(string deviceId) { DeviceId = deviceId ?? string.Empty; }
        public void setProof(string proof) { Proof = proof ?? string.Empty; }

        public void start()
        {
            onStart?.Invoke((CPLLCiAqualinkConfiguration)MemberwiseClone());
        }
    }
}
