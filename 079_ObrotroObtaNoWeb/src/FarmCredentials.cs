/*
 * Holds the farm name, user, domain and password for a server farm, keeping the password only in
 * encrypted form. The constructor encrypts a plain password through AuthManager unless told it is
 * already encrypted. GetNetworkCredential decrypts it again to build a NetworkCredential. ToString
 * writes the four fields joined by '|' in the order FarmCredentialsList reads them back.
 */
using System.Net;
using Obrotro.ObtaNo.Web.Security;

namespace Obrotro.ObtaNo.Web
{
    public class FarmCredentials
    {
        #region Member Variables

        private string _domainName;
        private string _farmName;
        private string _password;
        private string _userName;

        #endregion Member Variables

        #region Constructors

        /// <summary>
        /// Initializes a new instance.
        /// </summary>
        /// <param name="farmName">Name of the farm.</param>
        /// <param name="userName">Name of the user.</param>
        /// <param name="domainName">Name of the domain.</param>
        /// <param name="password">The password.</param>
        public FarmCredentials(string farmName, string userName, string domainName, string password)
            : this(farmName, userName, domainName, password, false)
        {
        }

        /// <summary>
        /// Initializes a new instance.
        /// </summary>
        /// <param name="farmName">Name of the farm.</param>
        /// <param name="userName">Name of the user.</param>
        /// <param name="domainName">Name of the domain.</param>
        /// <param name="password">The password.</param>
        /// <param name="encrypted">if set to <c>true</c> [encrypted].</param>
        public FarmCredentials(string farmName, string userName, string domainName, string password, bool encrypted)
        {
            _farmName = farmName;
            _userName = userName;
            _domainName = domainName;
            // A null or empty password is stored as an empty string and is never passed to
            // encryption or decryption.
            _password = "";

            if (!string.IsNullOrEmpty(password))
            {
                // With encrypted true the text is kept as given; this is how values read back from
                // the serialized form avoid being encrypted a second time.
                _password = encrypted ? password : AuthManager.EncryptPassword(password);
            }
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets the name of the domain.
        /// </summary>
        /// <value>The name of the domain.</value>
        public string DomainName
        {
            get { return _domainName; }
        }

        /// <summary>
        /// Gets the name of the farm.
        /// </summary>
        /// <value>The name of the farm.</value>
        public string FarmName
        {
            get { return _farmName; }
        }

        /// <summary>
        /// Gets the password.
        /// </summary>
        /// <value>The password.</value>
        public string Password
        {
            get { return _password; }
        }

        /// <summary>
        /// Gets the name of the user.
        /// </summary>
        /// <value>The name of the user.</value>
        public string UserName
        {
            get { return _userName; }
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Gets the network credential.
        /// </summary>
        /// <returns></returns>
        public NetworkCredential GetNetworkCredential()
        {
            // Only a non-empty stored password is decrypted; an empty one yields a credential with
            // an empty password.
            if (!string.IsNullOrEmpty(Password))
            {
                return new NetworkCredential(UserName, AuthManager.DecryptPassword(Password), DomainName);
            }
            return new NetworkCredential(UserName, Password, DomainName);
        }

        /// <summary>
        /// Converts to string.
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // The field order farm, user, domain, password must match the index order used when
            // parsing, and the password appears in its encrypted form. A '|' inside any field
            // would shift every later field when the text is split.
            return string.Format("{0}|{1}|{2}|{3}", FarmName, UserName, DomainName, Password);
        }

        #endregion
    }
}
