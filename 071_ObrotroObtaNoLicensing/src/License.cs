namespace Obrotro.ObtaNo.Licensing
{
    /// <summary>
    /// License kinds the loader checks payloads against.
    /// </summary>
    public sealed class License
    {
        private License() { }

        public enum LicenseType
        {
            /// <summary>Endpoint agents: one license checked out per instance from the license server.</summary>
            Endpoint,
            /// <summary>XenApp agents: breaches reported by the agents, kept by XenAppLicenseManager.</summary>
            XenApp
        }
    }
}
