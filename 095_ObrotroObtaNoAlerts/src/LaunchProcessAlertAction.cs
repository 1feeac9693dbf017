/*
 * Launch-process alert action: it holds a program path, arguments, working directory, run-as
 * account and timeout, and moves them to and from a NameValueCollection. On save, each value is
 * encrypted on its own and the whole set is cut into 255-character numbered pieces by
 * AlertUtility. On load, the pieces are joined by base key and decrypted. Unset text fields
 * encrypt to nothing, store no keys, and load back as empty strings rather than null.
 */
using System.Collections.Specialized;
using System.Globalization;
namespace Obrotro.ObtaNo.Alerts {
    public class LaunchProcessAlertAction : AlertActionBase {
        /// <summary>
        /// Base key names in the saved collection; each gets a _000-style suffix when split, so no
        /// name may contain '_'.
        /// </summary>
        internal const string ArgumentStringPropertyKey = "ArgumentString";
        internal const string ProcessPathPropertyKey = "ProcessPath";
        internal const string RunAsDomainPropertyKey = "RunAsDomain";
        internal const string RunAsPasswordPropertyKey = "RunAsPassword";
        internal const string RunAsUserNamePropertyKey = "RunAsUserName";
        internal const string TimeOutPropertyKey = "TimeOut";
        internal const string WorkingDirectoryPropertyKey = "WorkingDirectory";

        private string _commandLine;
        private string _domain;
        private string _password;
        private string _processPath;
        private int _timeout;
        private string _userName;
        private string _workingDirectory;
        
        public string CommandLine {
            get {
                return _commandLine;
            }
            set {
                _commandLine = value;
            }
        }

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

        public string ProcessPath {
            get {
                return _processPath;
            }
            set {
                _processPath = value;
            }
        }

        public int Timeout {
            get {
                return _timeout;
            }
            set {
                _timeout = value;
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

        public string WorkingDirectory {
            get {
                return _workingDirectory;
            }
            set {
                _workingDirectory = value;
            }
        }

        /// <summary>
        /// Copies every field onto the object returned by base.Clone, including the plain int
        /// timeout.
        /// </summary>
        public override object Clone() {
            LaunchProcessAlertAction clone = (LaunchProcessAlertAction)base.Clone();
            if (_commandLine != null) {
                clone._commandLine = (string)_commandLine.Clone();
            }
            if (_domain != null) {
                clone._domain = (string)_domain.Clone();
            }
            if (_password != null) {
                clone._password = (string)_password.Clone();
            }
            if (_processPath != null) {
                clone._processPath = (string)_processPath.Clone();
            }
            clone._timeout = _timeout;
            if (_userName != null) {
                clone._userName = (string)_userName.Clone();
            }
            if (_workingDirectory != null) {
                clone._workingDirectory = (string)_workingDirectory.Clone();
            }
            return clone;
        }

        public override void GetDisplayProperties(System.Collections.Generic.Dictionary<string, string> properties) {
            base.GetDisplayProperties(properties);

            properties.Add(Properties.Alerts.LaunchProcessAlertAction_ProcessPathKey, ProcessPath);
            properties.Add(Properties.Alerts.LaunchProcessAlertAction_WorkingDirKey, WorkingDirectory);
            properties.Add(Properties.Alerts.LaunchProcessAlertAction_UserNameKey, UserName);
            // The password itself is never shown; a fixed concealed value takes its place.
            properties.Add(Properties.Alerts.LaunchProcessAlertAction_PasswordKey, Properties.Alerts.ConcealedPasswordValue);
            properties.Add(Properties.Alerts.LaunchProcessAlertAction_DomainKey, Domain);
            // Integer division by 1000 shows whole units, so a Timeout of 30000 shows as 30 and
            // 1500 as 1.
            string timeout =
                string.Format(CultureInfo.CurrentCulture, Properties.Alerts.LaunchProcessAlertAction_TimeoutValueFormat, Timeout / 1000);
            properties.Add(Properties.Alerts.LaunchProcessAlertAction_TimeoutKey, timeout);
            properties.Add(Properties.Alerts.LaunchProcessAlertAction_CommandLineKey, CommandLine);
        }

        public override void LoadFromProperties(NameValueCollection properties) {
            // Joins the split pieces first. Missing keys come back from GetConfigurationValue as
            // empty, and Decrypt keeps that as an empty string rather than null.
            System.Collections.Generic.Dictionary<string, string> joinedProperties = AlertUtility.JoinConfigurationProperties(properties);
            Domain = AlertUtility.Decrypt(AlertUtility.GetConfigurationValue(RunAsDomainPropertyKey, joinedProperties));
            Password = AlertUtility.Decrypt(AlertUtility.GetConfigurationValue(RunAsPasswordPropertyKey, joinedProperties));
            ProcessPath = AlertUtility.Decrypt(AlertUtility.GetConfigurationValue(ProcessPathPropertyKey, joinedProperties));
            UserName = AlertUtility.Decrypt(AlertUtility.GetConfigurationValue(RunAsUserNamePropertyKey, joinedProperties));
            WorkingDirectory = AlertUtility.Decrypt(AlertUtility.GetConfigurationValue(WorkingDirectoryPropertyKey, joinedProperties));
            // Read through the indexer, so a missing TimeOut key throws KeyNotFoundException; the
            // decrypted text must parse as an int.
            Timeout = int.Parse(AlertUtility.Decrypt(joinedProperties[TimeOutPropertyKey]), CultureInfo.InvariantCulture);
            // CommandLine is only saved when non-empty, so when the key is absent the current
            // value stays, which is null on a new instance.
            if (joinedProperties.ContainsKey(ArgumentStringPropertyKey)) {
                CommandLine = AlertUtility.Decrypt(joinedProperties[ArgumentStringPropertyKey]);
            }
        }

        public override void SaveToProperties(NameValueCollection properties) {
            // Encrypted values go into a scratch collection so the whole set is split in one pass;
            // no field is checked for emptiness here.
            NameValueCollection temp = new NameValueCollection();
            temp.Add(RunAsDomainPropertyKey, AlertUtility.Encrypt(Domain));
            temp.Add(RunAsPasswordPropertyKey, AlertUtility.Encrypt(Password));
            temp.Add(ProcessPathPropertyKey, AlertUtility.Encrypt(ProcessPath));
            // Saved as invariant-culture digits, matching the int.Parse used on load.
            temp.Add(TimeOutPropertyKey, AlertUtility.Encrypt(Timeout.ToString(CultureInfo.InvariantCulture)));
            temp.Add(RunAsUserNamePropertyKey, AlertUtility.Encrypt(UserName));
            temp.Add(WorkingDirectoryPropertyKey, AlertUtility.Encrypt(WorkingDirectory));
            if (!string.IsNullOrEmpty(CommandLine)) {
                temp.Add(ArgumentStringPropertyKey, AlertUtility.Encrypt(CommandLine));
            }
            AlertUtility.SplitConfigurationProperties(temp, properties);
        }      
    }
}
