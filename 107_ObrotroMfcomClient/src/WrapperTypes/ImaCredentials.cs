using System;
using System.Security;

namespace Obrotro.MfcomClient.WrapperTypes
{
    public class ImaCredentials
    {
        public ImaCredentials()
        {
            // Default values for anonymous logon
            Username = " ";
            Password = new SecureString();
            Password.MakeReadOnly();
        }

        public ImaCredentials(string name, SecureString password)
        {
            Username = name;
            // The same SecureString object is stored, so disposing it elsewhere affects this
            // instance.
            Password = password;
        }
        private string m_name;
        public string Username
        {
            get { return m_name; }
            set { m_name = value; }
        }

        private SecureString m_password;
        public SecureString Password
        {
            get { return m_password; }
            set { m_password = value; }
        }

        public string Domain
        {
            get
            {
                // Return NetBIOS domain name, if present
                int pos = m_name.IndexOf('\\');
                if (pos != -1)
                    return m_name.Substring(0, pos);
                return "";
            }
        }

        public string Account
        {
            get
            {
                int pos = m_name.IndexOf('\\');
                if (pos != -1)
                    return m_name.Substring(pos + 1);
                return m_name;
            }
        }
    }
}
