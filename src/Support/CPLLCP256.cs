using System;
using System.Security.Cryptography;

namespace SOLNOTEC.Support
{
    /// <summary>
    /// P-256 key (ES256 signer) for DPoP proofs and JWK thumbprints, over the runtime's ECDsa.
    /// The private key is kept as base64url text (no '|'), so it can ride along a saved token.
    /// </summary>
    public class CPLLCP256
    {
        private readonly ECParameters fparameters;

        private CPLLCP256(ECParameters parameters)
        {
            fparameters = parameters;
        }

        /// <summary>Public key X coordinate (32 bytes).</summary>
        public byte[] x { get { return fparameters.Q.X; } }

        /// <summary>Public key Y coordinate (32 bytes).</summary>
        public byte[] y { get { return fparameters.Q.Y; } }

        /// <summary>The private scalar, base64url.</summary>
        public string privateKey { get { return base64Url(fparameters.D); } }

        /// <summary>A new random key.</summary>
        public static CPLLCP256 create()
        {
            using (var key = ECDsa.Create(ECCurve.NamedCurves.nistP256))
                return new CPLLCP256(key.ExportParameters(true));
        }

        /// <summary>The key saved as <see cref="privateKey"/>; null when the text is no such key.</summary>
        public static CPLLCP256 fromPrivate(string privateKey)
        {
            try
            {
                var d = Convert.FromBase64String(privateKey.Replace('-', '+').Replace('_', '/') + new string('=', (4 - privateKey.Length % 4) % 4));
                if (d.Length != 32)
                    return null;
                using (var key = ECDsa.Create(new ECParameters { Curve = ECCurve.NamedCurves.nistP256, D = d }))
                    return new CPLLCP256(key.ExportParameters(true));
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>Base64url without padding (RFC 4648 §5).</summary>
        public static string base64Url(byte[] data)
        {
            return Convert.ToBase64String(data).TrimEnd('=').Replace('+', '-').Replace('/', '_');
        }

        /// <summary>ES256 signature of the data: SHA-256, P-256, r||s (64 bytes).</summary>
        public byte[] sign(byte[] data)
        {
            using (var key = ECDsa.Create(fparameters))
                return key.SignData(data, HashAlgorithmName.SHA256);
        }
    }
}
