using Obrotro.MfcomClient.WrapperTypes;
using Obrotro.WinFormsControls.Forms;

namespace Obrotro.CMI.PSE.CommonUI.Dialogs.IMAObjectPicker {

    /// <summary>
    /// Wrapper class for the Account Authority object
    /// </summary>
    internal class AcctAuth : ImageComboBoxItem, System.IComparable {
        /// <summary>
        /// The real DN name for this particular account
        /// Primary or Alias is use generally
        /// </summary>
        string m_realName;

        /// <summary>
        /// The type of domain
        /// </summary>
        MetaFrameCOM.MFAccountAuthorityType m_type;

        /// <summary>
        /// the name of the account (primary name)
        /// </summary>
        string m_primary = "";

        /// <summary>
        /// the name of the account (Alias name)
        /// </summary>
        string m_alias = "";

        /// <summary>
        /// Our cookie, free to use by the caller
        /// </summary>
        object m_cookie;

        /// <summary>
        /// The set of groups for this account
        /// if it is a domain
        /// </summary>
        UserAccountCollection m_groups = new UserAccountCollection();

        /// <summary>
        /// The set of users for this account, if
        /// it is a domain.
        /// </summary>
        UserAccountCollection m_users = new UserAccountCollection();

        /// <summary>
        /// True if this is a builtin AA and should not be changed by the user
        /// </summary>
        bool m_isBuiltIn = false;
        /// <summary>
        /// True if this is a server
        /// </summary>
        bool m_isServer = false;

        /// <summary>
        /// True if this server is a valid server
        /// </summary>
        bool m_isValidServer = false;

        /// <summary>
        /// Initialize the object
        /// </summary>
        public AcctAuth(AccountAuthority comAa, bool isServer, bool isValidServer) {
            this.RealName = comAa.Name;
            this.PrimaryName = comAa.Name;
            this.AliasName = comAa.Alias;
            this.Type = comAa.MfcomType;
 
            // The list shows the alias, not the primary name, except for built-ins.
            this.Text = comAa.Alias;
            this.IndentLevel = comAa.Indent;

            //Hardcoded icons
            if (this.RealName.StartsWith("*OBROTRO_")) {
                // Built-in sources show the translated name, and it also replaces PrimaryName and
                // AliasName, so equality and hashing use it. RealName keeps the raw prefixed name.
                this.Text = this.PrimaryName = this.AliasName = IMAUserSource.TranslateName(this.RealName);
                this.ImageIndex = 1;
                this.m_isBuiltIn = true;
            } else if(isServer) {
				// The validity flag is recorded only for servers and stays false for every other
				// entry.
				this.m_isServer = isServer;
                this.m_isValidServer = isValidServer;
                this.ImageIndex = 3;
                // Returning here skips the common-primary override below, so a server entry always
                // keeps icon 3.
                return;
            } else {
                switch (Type) {
                    case MetaFrameCOM.MFAccountAuthorityType.MFACCT_NDS:
                        ImageIndex = 4;
                        break;

                    case MetaFrameCOM.MFAccountAuthorityType.MFACCT_NDS_ALIAS:
                    case MetaFrameCOM.MFAccountAuthorityType.MFACCT_NT:
                        ImageIndex = 0;
                        break;

                    default:
                        ImageIndex = 3;
                        break;
                }
            }

            //Override if we're a common primary
            if (comAa.IsCommonPrimary) {
                // A common primary takes icon 2 over the built-in or type icon, but IsBuiltin
                // stays true.
                this.ImageIndex = 2;
            }
        }

        /// <summary>
        /// Accessor. Gets/sets the domain type
        /// </summary>
        public MetaFrameCOM.MFAccountAuthorityType Type {
            get { return m_type; }
            set { m_type = value; }
        }

        /// <summary>
        /// Accessors. Gets/sets the domain name
        /// </summary>
        public string PrimaryName {
            get { return m_primary; }
            set { m_primary = value; }
        }

        /// <summary>
        /// Accessors. Gets/sets the domain name
        /// </summary>
        public string AliasName {
            get { return m_alias; }
            set { m_alias = value; }
        }

        /// <summary>
        /// Accessors. Gets/sets the real name
        /// </summary>
        public string RealName {
            get { return m_realName; }
            set { m_realName = value; }
        }

        /// <summary>
        /// Accessors. Retrieve or store our cookie
        /// </summary>
        public object Cookie {
            get { return m_cookie; }
            set { m_cookie = value; }
        }

        /// <summary>
        /// Accessors. Returns true if this is a built in account that should not be chagned
        /// </summary>
        public bool IsBuiltin {
            get { return m_isBuiltIn; }
        }

        /// <summary>
        /// Accessors. Returns true if this is a server
        /// </summary>
        public bool IsServer {
            get { return m_isServer; }
        }

        /// <summary>
        /// Accessors. Returns true if this server is a valid server
        /// </summary>
        public bool IsValidServer {
            get { return m_isValidServer; }
        }

        /// <summary>
        /// Get the collection of groups within this domain.
        /// </summary>
        public UserAccountCollection Groups {
            // Each entry gets its own empty collection, so this never returns null. The caller
            // fills it.
            get { return m_groups; }
        }

        /// <summary>
        /// Get the collection of users within this DOmain/OU
        /// </summary>
        public UserAccountCollection Users {
            get { return m_users; }
        }

        #region IComparable Members

        public int CompareTo(object o) {
            AcctAuth a = o as AcctAuth;
            // A null or non-AcctAuth argument sorts before this entry.
            if (a == null)
                return 1;

            // Icon 1 (built-in) entries go toward the end, then icon 3 entries (servers and
            // unlisted types); entries with the same icon order by display text.
            if (this.ImageIndex == a.ImageIndex)
                return Text.CompareTo(a.Text);
            else if (this.ImageIndex == 1)
                return 1;
            else if (a.ImageIndex == 1)
                return -1;
            else if (this.ImageIndex == 3)
                return 1;
            else if (a.ImageIndex == 3)
                return -1;

            if (this.Type == a.Type)
                return Text.CompareTo(a.Text);

            return Text.CompareTo(a.Text);
        }

        #endregion
        #region object mgmt

        public override bool Equals(object obj)
        {
            AcctAuth aa = obj as AcctAuth;

            if (aa == null)
                return base.Equals(obj);
            // Equality rests on PrimaryName alone, so entries that differ only in alias, type or
            // icon count as equal.
            return (this.PrimaryName == aa.PrimaryName);
        }
 

        public override int GetHashCode()
        {
            // Must stay keyed on the same field as Equals, so hashed collections find equal
            // entries.
            return this.PrimaryName.GetHashCode();
        }


        #endregion //object mgmt

        #region == != overrides

        public static bool operator ==(AcctAuth left, AcctAuth right) 
        {
            if (System.Object.ReferenceEquals(left, right))
                return true;

            // Casting to object avoids calling this operator again and recursing.
            if ((object)left == null || (object)right == null)
                return false;

            return left.Equals(right);
        }

        public static bool operator !=(AcctAuth left, AcctAuth right) 
        {
            return !(left == right);
        }

        #endregion
    }
}
