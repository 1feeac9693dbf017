/*
 * SCOM alert action: it holds the root management server name and the account used to reach it,
 * and moves them to and from a NameValueCollection. All four values are required on both save and
 * load, and missing ones throw NotSupportedException. Only the password is encrypted and split
 * into 255-character pieces; the server, domain and user name are stored as plain single entries.
 * A static check reports whether the Operations Manager assemblies are present, and the handler
 * runs it before launching.
 */
using System;
using System.Collections.Specialized;
using System.Security.Permissions;
using Obrotro.ObtaNo.Alerts.Internal;

namespace Obrotro.ObtaNo.Alerts {
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Scom")]
    public class ScomAlertAction : AlertActionBase {
        internal const string DomainPropertyKey = "Domain";
        internal const string PasswordPropertyKey = "Password";
        /// <summary>
        /// Key names must not contain '_', since loading cuts keys at the first '_'.
        /// </summary>
        internal const string RmsPropertyKey = "RMS";
        internal const string UserNamePropertyKey = "UserName";

        private string _domain;
        private string _password;
        private string _rootManagementServer;
        private string _userName;

        public string Domain {
            get {
                return _domain;
            }
            set {
                _domain = value;
            }
        }

        public string Password {
            get {
                return _password;
            }
            set {
                _password = value;
            }
        }

        public string RootManagementServer {
            get {
                return _rootManagementServer;
            }
            set {
                _rootManagementServer = value;
            }
        }

        public string UserName {
            get {
                return _userName;
            }
            set {
                _userName = value;
            }
        }

        /// <summary>
        /// LinkDemand requires each immediate caller to hold unmanaged-code permission; Execute and
        /// ExecuteTest in the handler carry the same demand.
        /// </summary>
        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
        public static bool AreOpsMgrAssembliesInstalled() {
            // Both assemblies must be found; the first name with no match returns false without
            // checking the other.
            foreach (string cachePattern in new string[] { "Microsoft.EnterpriseManagement.OperationsManager",
                    "Microsoft.EnterpriseManagement.OperationsManager.Common" }) {
                AssemblyCacheEnum assemblyCache = new AssemblyCacheEnum(cachePattern);
                // A null first result from the enumerator is taken to mean no assembly in the
                // cache matches the name.
                if (null == assemblyCache.GetNextAssembly()) {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Copies the four string fields onto the object returned by base.Clone.
        /// </summary>
        public override object Clone() {
            ScomAlertAction clone = (ScomAlertAction)base.Clone();
            if (_rootManagementServer != null) {
                clone._rootManagementServer = (string)_rootManagementServer.Clone();
            }
            if (_domain != null) {
                clone._domain = (string)_domain.Clone();
            }
            if (_password != null) {
                clone._password = (string)_password.Clone();
            }
            if (_userName != null) {
                clone._userName = (string)_userName.Clone();
            }
            return clone;
        }

        public override void GetDisplayProperties(System.Collections.Generic.Dictionary<string, string> properties) {
            base.GetDisplayProperties(properties);

            properties.Add(Properties.Alerts.ScomAlertAction_RmsKey, RootManagementServer);
            properties.Add(Properties.Alerts.ScomAlertAction_UserNameKey, UserName);
            // The password is replaced by a fixed concealed value in display output.
            properties.Add(Properties.Alerts.ScomAlertAction_PasswordKey, Properties.Alerts.ConcealedPasswordValue);
            properties.Add(Properties.Alerts.ScomAlertAction_DomainKey, Domain);
        }

        public override void LoadFromProperties(NameValueCollection properties) {
            // The indexer throws KeyNotFoundException for any missing key before the emptiness
            // checks run. The password pieces are rejoined and decrypted; the other three values
            // are read as stored.
            System.Collections.Generic.Dictionary<string, string> joinedProperties = AlertUtility.JoinConfigurationProperties(properties);
            RootManagementServer = joinedProperties[RmsPropertyKey];
            Domain = joinedProperties[DomainPropertyKey];
            UserName = joinedProperties[UserNamePropertyKey];
            Password = AlertUtility.Decrypt(joinedProperties[PasswordPropertyKey]);
            // Checks come after assignment, so a failed load leaves the fields set.
            if (string.IsNullOrEmpty(RootManagementServer)) {
                throw new NotSupportedException();
            }
            if (string.IsNullOrEmpty(Domain)) {
                throw new NotSupportedException();
            }
            if (string.IsNullOrEmpty(UserName)) {
                throw new NotSupportedException();
            }
            if (string.IsNullOrEmpty(Password)) {
                throw new NotSupportedException();
            }
        }

        /// <summary>
        /// All checks run before any key is added, so a failed save leaves properties unchanged.
        /// </summary>
        public override void SaveToProperties(NameValueCollection properties) {
            if (string.IsNullOrEmpty(RootManagementServer)) {
                throw new NotSupportedException();
            }
            if (string.IsNullOrEmpty(Domain)) {
                throw new NotSupportedException();
            }
            if (string.IsNullOrEmpty(UserName)) {
                throw new NotSupportedException();
            }
            if (string.IsNullOrEmpty(Password)) {
                throw new NotSupportedException();
            }
            properties.Add(RmsPropertyKey, RootManagementServer);
            properties.Add(DomainPropertyKey, Domain);
            properties.Add(UserNamePropertyKey, UserName);
            // The encrypted password is split into Password_000 and later keys, which
            // JoinConfigurationProperties puts back together under Password.
            AlertUtility.SplitConfigurationProperty(PasswordPropertyKey, AlertUtility.Encrypt(Password), properties);
        }
    }
}
