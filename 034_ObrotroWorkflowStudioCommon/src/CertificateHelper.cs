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
    }
}
