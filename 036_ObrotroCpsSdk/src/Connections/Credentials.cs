using System;
using System.Security;

namespace Obrotro.CpsSdk.Connections
{
    /// <summary>
    /// Represents credentials to use when connecting to a Management Point.
    /// </summary>
    internal class Credentials
    {
        private readonly string m_domain;
        private readonly string m_user;
        private SecureString m_password;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="user">The username to authenticate as.</param>
        /// <param name="domain">The domain to authenticate against.</param>
        /// <param name="password">The password to authenticate with.</param>
        public Credentials(string user, string domain, SecureString password)
        {
            // All three parts are required, but empty strings pass. An empty domain later makes
            // FullName fall back to the bare user name.
            if (user == null)
            {
                throw new ArgumentNullException("user");
            }

            if (domain == null)
            {
                throw new ArgumentNullException("domain");
            }

            if (password == null)
            {
                throw new ArgumentNullException("password");
            }

            m_user = user;
            m_domain = domain;
            // Copying detaches this object from the caller's SecureString, so the caller may
            // change or dispose its own instance. Read-only keeps the stored password fixed.
            m_password = password.Copy();
            m_password.MakeReadOnly();
        }

        /// <summary>
        /// Gets the user name.
        /// </summary>
        public string User
        {
            get
            {
                return m_user;
            }
        }

        /// <summary>
        /// Gets the domain.
        /// </summary>
        public string Domain
        {
            get
            {
                return m_domain;
            }
        }

        /// <summary>
        /// Gets the password.
        /// </summary>
        public SecureString Password
        {
            get
            {
                return m_password;
            }
        }

        /// <summary>
        /// Gets the concatenation of the domain, a '\\' character, and the user name.
        /// </summary>
        /// <remarks>The full name is the format that will be used to
        /// authenticate the user.</remarks>
        public string FullName
        {
            get
            {
                // Example: domain "CORP" and user "admin" give "CORP\admin". An empty domain gives
                // just "admin".
                if (!String.IsNullOrEmpty(this.Domain))
                {
                    return String.Format("{0}\\{1}", this.Domain, this.User);
                }
                else
                {
                    return this.User;
                }
            }
        }
    }
}
