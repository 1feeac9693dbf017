using System;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;

namespace Obrotro.WorkflowStudio.Common
{
    /// <summary>
    /// Finds certificates in the personal store of a user or of the machine.
    /// </summary>
    public static class CertificateHelper
    {
        /// <summary>
        /// The certificate of that thumbprint in the personal store of the location, or null when
        /// the store holds none or more than one. Expired or untrusted certificates are returned too.
        /// </summary>
        public static X509Certificate2 GetCertificate(string thumbprint, StoreLocation location)
        {
            X509Store store = new X509Store(StoreName.My, location);
            store.Open(OpenFlags.ReadOnly | OpenFlags.OpenExistingOnly);
            try
            {
                X509Certificate2Collection found = store.Certificates.Find(X509FindType.FindByThumbprint, thumbprint, false);
                return found.Count == 1 ? found[0] : null;
            }
            finally
            {
                store.Close();
            }
        }

        /// <summary>
        /// The certificates in the personal store of the location.
        /// </summary>
        public static X509Certificate2[] GetCertificates(StoreLocation location)
        {
            return ReadStore(new X509Store(StoreName.My, location));
        }

        /// <summary>
        /// The certificates in the personal store of a Windows service ("service\My"), kept on
        /// the local machine.
        /// </summary>
        public static X509Certificate2[] GetCertificates(string serviceName)
        {
            return ReadStore(new X509Store(serviceName + "\\My", StoreLocation.LocalMachine));
        }

        /// <summary>
        /// Makes a self-signed certificate with a private key for the distinguished name (e.g.
        /// "CN=SERVER1"), valid from now for a year, and adds it to the named store of the local
        /// machine (e.g. a runtime service's "service\My").
        /// </summary>
        public static X509Certificate2 CreateCertificate(string x500Issuer, string storeName)
        {
            X509Certificate2 certificate;
            using (RSA key = new RSACryptoServiceProvider(2048))
            {
                CertificateRequest request = new CertificateRequest(x500Issuer, key, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
                using (X509Certificate2 created = request.CreateSelfSigned(DateTimeOffset.Now, DateTimeOffset.Now.AddYears(1)))
                {
                    // Exported and read back so the key stays with the certificate in the store.
                    certificate = new X509Certificate2(created.Export(X509ContentType.Pfx), (string)null,
                        X509KeyStorageFlags.MachineKeySet | X509KeyStorageFlags.PersistKeySet | X509KeyStorageFlags.Exportable);
                }
            }
            X509Store store = new X509Store(storeName, StoreLocation.LocalMachine);
            store.Open(OpenFlags.ReadWrite);
            try
            {
                store.Add(certificate);
            }
            finally
            {
                store.Close();
            }
            return certificate;
        }

        /// <summary>
        /// The certificate of that thumbprint in the personal store of a Windows service
        /// ("service\My" on the local machine), or null when the store does not hold it.
        /// </summary>
        public static X509Certificate2 GetCertificate(string thumbprint, string serviceName)
        {
            foreach (X509Certificate2 certificate in GetCertificates(serviceName))
            {
                if (string.Equals(certificate.Thumbprint, thumbprint, StringComparison.OrdinalIgnoreCase))
                {
                    return certificate;
                }
            }
            return null;
        }

        /// <summary>
        /// True when the personal store of the Windows service holds the certificate of that
        /// thumbprint with its private key, so that what was encrypted with it can be decrypted.
        /// </summary>
        public static bool CanThisThumbprintBeDecrypted(string thumbprint, string serviceName)
        {
            X509Certificate2 certificate = GetCertificate(thumbprint, serviceName);
            return certificate != null && certificate.HasPrivateKey;
        }

        /// <summary>
        /// Removes the certificate of that thumbprint from the personal store of the location;
        /// nothing happens when the store does not hold it.
        /// </summary>
        public static void DeleteCertificateFromStore(string thumbprint, StoreLocation location)
        {
            X509Store store = new X509Store(StoreName.My, location);
            store.Open(OpenFlags.ReadWrite);
            try
            {
                store.RemoveRange(store.Certificates.Find(X509FindType.FindByThumbprint, thumbprint, false));
            }
            finally
            {
                store.Close();
            }
        }

        private static X509Certificate2[] ReadStore(X509Store store)
        {
            store.Open(OpenFlags.ReadOnly | OpenFlags.OpenExistingOnly);
            try
            {
                X509Certificate2[] certificates = new X509Certificate2[store.Certificates.Count];
                store.Certificates.CopyTo(certificates, 0);
                return certificates;
            }
            finally
            {
                store.Close();
            }
        }

        /// <summary>
        /// Lets the user pick one certificate of the current user's personal store; null when none is picked.
        /// </summary>
        public static X509Certificate2 SelectCertificate(IntPtr hwndParent)
        {
            X509Store store = new X509Store(StoreName.My, StoreLocation.CurrentUser);
            store.Open(OpenFlags.ReadOnly | OpenFlags.OpenExistingOnly);
            try
            {
                X509Certificate2Collection picked = X509Certificate2UI.SelectFromCollection(store.Certificates, null, null, X509SelectionFlag.SingleSelection, hwndParent);
                return picked.Count == 1 ? picked[0] : null;
            }
            finally
            {
                store.Close();
            }
        }

        /// <summary>
        /// Shows the certificate in the system's certificate dialog.
        /// </summary>
        public static void DisplayCertificate(X509Certificate2 certificate, IntPtr hwndParent)
        {
            X509Certificate2UI.DisplayCertificate(certificate, hwndParent);
        }
    }
}
