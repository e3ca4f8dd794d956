// A TLS certificate for the stand-in servers: self-signed for 127.0.0.1 and localhost, made at run time with a
// subject of its own (two stand-ins running at once each find their own), and trusted by this user's .NET runs (its
// public part sits in the CurrentUser Root store) until it is disposed.
using System;
using System.Net;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;

namespace NetServers
{
    public sealed class TrustedCertificate : IDisposable
    {
        private readonly X509Certificate2 trusted;

        /// <summary>The certificate with its private key, for the server.</summary>
        public X509Certificate2 Certificate { get; }

        public TrustedCertificate()
        {
            using (var key = ECDsa.Create(ECCurve.NamedCurves.nistP256))
            {
                var request = new CertificateRequest("CN=127.0.0.1, O=NetServers stand-in, OU=" + Guid.NewGuid().ToString("N"), key, HashAlgorithmName.SHA256);
                var names = new SubjectAlternativeNameBuilder();
                names.AddIpAddress(IPAddress.Loopback);
                names.AddDnsName("localhost");
                request.CertificateExtensions.Add(names.Build());
                request.CertificateExtensions.Add(new X509BasicConstraintsExtension(true, false, 0, true));
                request.CertificateExtensions.Add(new X509EnhancedKeyUsageExtension(new OidCollection { new Oid("1.3.6.1.5.5.7.3.1") }, false));
                using (var made = request.CreateSelfSigned(DateTimeOffset.UtcNow.AddMinutes(-5), DateTimeOffset.UtcNow.AddDays(2)))
                    Certificate = X509CertificateLoader.LoadPkcs12(made.Export(X509ContentType.Pkcs12), null);
            }
            trusted = X509CertificateLoader.LoadCertificate(Certificate.RawData);
            using (var store = new X509Store(StoreName.Root, StoreLocation.CurrentUser))
            {
                store.Open(OpenFlags.ReadWrite);
                store.Add(trusted);
            }
        }

        public void Dispose()
        {
            try
            {
                using (var store = new X509Store(StoreName.Root, StoreLocation.CurrentUser))
                {
                    store.Open(OpenFlags.ReadWrite);
                    store.Remove(trusted);
                }
            }
            catch { }
            trusted.Dispose();
            Certificate.Dispose();
        }
    }
}
