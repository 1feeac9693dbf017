using System;
using System.Text;
using System.Xml;
using System.Xml.XPath;
using System.Globalization;

namespace Obrotro.MfcomClient.WrapperTypes
{
    /// <summary>
    ///  Allows reading a account/group name from an XML node 
    /// </summary>
    public class Account : ICloneable
    {
        /// <summary>
        /// The folder flag wins over all others. A user is local only with the Local bit. Group
        /// scopes are tested as domain-local, universal, local, so Group|Universal|Local gives a
        /// universal group. Without a user or group bit the result is unknown.
        /// </summary>
        [CLSCompliant(false)]
        public static MetaFrameCOM.MetaFrameAccountType MfcomTypeFor(AcctTypes acctType)
        {
            if ((acctType & AcctTypes.EnumFolders) != 0)
                return MetaFrameCOM.MetaFrameAccountType.metaFrameTypeFolder;
            if ((acctType & AcctTypes.AcctTypeUser) != 0)
            {
                if ((acctType & AcctTypes.AcctTypeLocal) != 0)
                    return MetaFrameCOM.MetaFrameAccountType.metaFrameTypeLocalUser;
                else
                    return MetaFrameCOM.MetaFrameAccountType.metaFrameTypeGlobalUser;
            }
            else if ((acctType & AcctTypes.AcctTypeGroup) != 0)
            {
                if ((acctType & AcctTypes.AcctTypeDomainLocal) != 0)
                    return MetaFrameCOM.MetaFrameAccountType.metaFrameTypeDomainLocalGroup;
                if ((acctType & AcctTypes.AcctTypeUniversal) != 0)
                    return MetaFrameCOM.MetaFrameAccountType.metaFrameTypeUniversalGroup;
                if ((acctType & AcctTypes.AcctTypeLocal) != 0)
                    return MetaFrameCOM.MetaFrameAccountType.metaFrameTypeLocalGroup;

                // Default to the more-frequently used global group
                return MetaFrameCOM.MetaFrameAccountType.metaFrameTypeGlobalGroup;
            }
            return MetaFrameCOM.MetaFrameAccountType.metaFrameTypeUnknown;
        }

        /// <summary>
        /// Each known MFCOM type maps to a user, group or folder flag plus at most one scope flag;
        /// any other value gives AcctTypeUnknown.
        /// </summary>
        [CLSCompliant(false)]
        public static AcctTypes CpsTypeFor(MetaFrameCOM.MetaFrameAccountType mfAcctType)
        {
            switch (mfAcctType)
            {
                case MetaFrameCOM.MetaFrameAccountType.metaFrameTypeDomainLocalGroup:
                    return AcctTypes.AcctTypeGroup | AcctTypes.AcctTypeDomainLocal;

                case MetaFrameCOM.MetaFrameAccountType.metaFrameTypeGlobalUser:
                    return AcctTypes.AcctTypeUser | AcctTypes.AcctTypeGlobal;

                case MetaFrameCOM.MetaFrameAccountType.metaFrameTypeFolder:
                    return AcctTypes.AcctTypeFolder;

                case MetaFrameCOM.MetaFrameAccountType.metaFrameTypeGlobalGroup:
                    return AcctTypes.AcctTypeGroup | AcctTypes.AcctTypeGlobal;

                case MetaFrameCOM.MetaFrameAccountType.metaFrameTypeLocalGroup:
                    return AcctTypes.AcctTypeGroup | AcctTypes.AcctTypeLocal;

                case MetaFrameCOM.MetaFrameAccountType.metaFrameTypeLocalUser:
                    return AcctTypes.AcctTypeUser | AcctTypes.AcctTypeLocal;

                case MetaFrameCOM.MetaFrameAccountType.metaFrameTypeUniversalGroup:
                    return AcctTypes.AcctTypeGroup | AcctTypes.AcctTypeUniversal;

                case MetaFrameCOM.MetaFrameAccountType.metaFrameTypeUnknown:
                default:
                    return AcctTypes.AcctTypeUnknown;
            }
        }

        /// <summary>
        ///  String name of the user or group
        /// </summary>
        private string m_name;
        /// <summary>
        ///  Friendly name of the user or group
        /// </summary>
        private string m_friendly;
        /// <summary>
        ///  Flags denoting account type.  May or may not be the value that should be written
        ///  to CPSes.
        /// </summary>
        private AcctTypes m_type;
        /// <summary>
        ///  Account type that can be used directly by the COM interface.
        /// </summary>
        private Nullable<MetaFrameCOM.MetaFrameAccountType> m_mfType = new Nullable<MetaFrameCOM.MetaFrameAccountType>();
        /// <summary>
        ///  Account Id of the user in the appropriate AA
        /// </summary>
        private string m_userId;
        /// <summary>
        ///  LDAP user id for NDS accounts
        /// </summary>
        private string m_ldapDn;
        /// <summary>
        /// May be null; Path then treats the account as NT.
        /// </summary>
        private AccountAuthority m_aa;
        private Account m_folder;

        /// <summary>
        /// Private, so instances come only from the factories, the XML constructor or Clone.
        /// </summary>
        private Account()
        {
        }

        /// <summary>
        ///  Create a new empty account
        /// </summary>
        /// <returns></returns>
        public static Account CreateNew()
        {
            // A non-null empty authority and an empty name let Equals, GetHashCode and Path run on
            // a new account.
            Account account = new Account();
            account.AA = AccountAuthority.CreateNew();
            account.Type = AcctTypes.AcctTypeUnknown;
            account.Name = String.Empty;
            account.UserId = null;
            return account;
        }

        /// <summary>
        ///  Create a new instance from the COM object
        /// </summary>
        /// <param name="account"></param>
        /// <returns></returns>
        [CLSCompliant(false)]
        public static Account CreateFrom(MetaFrameCOM.IMetaFrameMyAccount2 account)
        {
            if (account == null)
                throw new ArgumentNullException("account");

            Account acct = new Account();
            // The cast selects the IMetaFrameMyAccount overload of the authority factory.
            acct.AA = AccountAuthority.CreateFrom((MetaFrameCOM.IMetaFrameMyAccount)account);
            // MfcomType is set first, so Type is derived from the COM value. The null UserId then
            // leaves Type as it is.
            acct.MfcomType = account.AccountType;
            acct.Name = account.AccountName;
            acct.UserId = null;

            return acct;
        }

        /// <summary>
        ///  Create new instance from COM object
        /// </summary>
        /// <param name="account"></param>
        /// <returns></returns>
        [CLSCompliant(false)]
        public static Account CreateFrom(MetaFrameCOM.IMetaFrameCredential account)
        {
            if (account == null)
                throw new ArgumentNullException("account");

            Account acct = new Account();
            acct.AA = AccountAuthority.CreateFrom(account);
            acct.MfcomType = account.UserType;
            acct.Name = account.UserName;
            acct.UserId = null;
            return acct;
        }

        [CLSCompliant(false)]
        public static Account CreateFrom(MetaFrameCOM.IMetaFrameAdministrator4 account)
        {
            if (account == null)
                throw new ArgumentNullException("account");

            Account acct = new Account();
            acct.AA = AccountAuthority.CreateFrom(account);
            acct.MfcomType = account.AccountType;
            acct.Name = account.AccountName;
            acct.UserId = null;
            return acct;
        }

        /// <summary>
        /// AcctName and AcctType are required; if either node is missing a NullReferenceException
        /// is thrown. AcctType is a decimal integer parsed with invariant culture.
        /// </summary>
        internal Account(XmlNode xml)
        {
            if (xml == null)
                throw new ArgumentNullException();

            XmlNode xmlNode = xml.SelectSingleNode("AcctName");
            Name = xmlNode.InnerText;

            xmlNode = xml.SelectSingleNode("AcctType");
            Type = (AcctTypes)Int32.Parse(xmlNode.InnerText, System.Globalization.CultureInfo.InvariantCulture);

            // AcctDN should always be set because expected values are 0xFFFFFFFF for user groups and an empty string for folders
            xmlNode = xml.SelectSingleNode("AcctDN");
            if (xmlNode != null)
            {
                // AcctDN holds base64 of UTF-16 little-endian text at two bytes per character, so
                // a 10-byte buffer gives 5 characters and an odd final byte is dropped.
                byte[] buf = Convert.FromBase64String(xmlNode.InnerText);
                System.IO.BinaryReader reader = new System.IO.BinaryReader(new System.IO.MemoryStream(buf), Encoding.Unicode);
                char[] chars = reader.ReadChars(buf.Length / 2);
                // The UserId setter parses a type only while Type is still unknown, which after
                // AcctType has been read means AcctType held the unknown value.
                UserId = new String(chars);
            }

            xmlNode = xml.SelectSingleNode("FriendlyName");
            if (xmlNode != null)
            {
                FriendlyName = xmlNode.InnerText;
            }

            xmlNode = xml.SelectSingleNode("LdapDN");
            if (xmlNode != null)
            {
                // Set directly without a property; Path returns it for authorities other than NT.
                m_ldapDn = xmlNode.InnerText;
            }
        }

        /// <summary>
        ///  The user or group name.
        /// </summary>
        public string Name
        {
            get { return m_name; }
            set { m_name = value; }
        }

        /// <summary>
        ///  Friendly name of the user or group
        /// </summary>
        public string FriendlyName
        {
            get { return m_friendly; }
            set { m_friendly = value; }
        }

        /// <summary>
        ///  User or group with attributes
        /// </summary>
        public AcctTypes Type
        {
            get { return m_type; }
            // The stored MFCOM type is replaced only when the new flags differ from what it maps
            // back to. So after MfcomType = local user, setting User|Local keeps that exact value.
            set
            {
                m_type = value;
                if (value != CpsTypeFor(MfcomType))
                    m_mfType = MfcomTypeFor(value);
            }
        }

        /// <summary>
        ///  User or group type as a MFCom-compatible value.
        /// </summary>
        [CLSCompliant(false)]
        public MetaFrameCOM.MetaFrameAccountType MfcomType
        {
            // When no MFCOM type has been stored, it is derived from the flags on each read.
            get
            {
                if (m_mfType.HasValue)
                    return m_mfType.Value;
                else
                    return MfcomTypeFor(this.Type);
            }
            // Type is rewritten only when the new value differs from what the current flags map
            // to, so assigning the matching type keeps the original flags.
            set
            {
                m_mfType = value;
                if (value != MfcomTypeFor(this.Type))
                    m_type = CpsTypeFor(value);
            }
        }

        /// <summary>
        ///  Account authority the account belongs to.
        /// </summary>
        public AccountAuthority AA
        {
            get { return m_aa; }
            set { m_aa = value; }
        }

        /// <summary>
        ///  What folder should this account go into.
        /// </summary>
        public Account ParentFolder
        {
            get { return m_folder; }
            set { m_folder = value; }
        }

        /// <summary>
        ///  Account path 
        /// </summary>
        public string Path
        {
            get
            {
                if (m_aa == null || m_aa.Type == AcctAuthType.NT)
                {

                    string escapedName = Name.Replace("\\", "\\\\").Replace("/", "\\/");
                    if (ParentFolder != null)
                        return ParentFolder.Path + "/" + escapedName;
                    else
                        return escapedName;
                }
                else
                    return m_ldapDn;
            }
        }
        /// <summary>
        ///  Account Id of the user in the appropriate AA.  For NT
        ///  accounts this is an internal ID that will match up with
        ///  the output of CpsAppConfServer::GetAccountUserInfo, in
        ///  which case it can be converted to/from a specific account
        ///  type. For NDS users this is their LDAP user name.  For NDS
        ///  groups there is no valid value and null should be used.
        /// </summary>
        public string UserId
        {
            get { return m_userId; }
            set
            {
                m_userId = value;
                // If NT user or group, try to find the user type in this field
                if (!String.IsNullOrEmpty(value) && Type == AcctTypes.AcctTypeUnknown)
                {
                    if (!String.IsNullOrEmpty(value) && value.IndexOf('/') > 2)
                    {
                        string temp = value.Substring(2, m_userId.IndexOf('/') - 2);
                        try
                        {
                            Type = (AcctTypes)Convert.ToInt32(temp, 16);
                        }
                        catch (ArgumentException) { }
                        catch (OverflowException) { }
                        catch (FormatException) { }
                    }
                }
            }
        }

        /// <summary>
        /// Equal means an equal authority and the same name ignoring case; type, UserId and folder
        /// are not compared. This instance's AA must be non-null.
        /// </summary>
        public override bool Equals(object obj)
        {
            Account other = obj as Account;
            if (other == null)
                return false;
            return AA.Equals(other.AA) && String.Equals(Name, other.Name, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// AA and Name must both be non-null here.
        /// </summary>
        public override int GetHashCode()
        {
            return AA.GetHashCode() ^ Name.GetHashCode();
        }

        /// <summary>
        /// Fields are copied directly so the setters do not re-sync the types. The authority and
        /// the whole parent folder chain are cloned, so editing the copy never reaches the
        /// original.
        /// </summary>
        public object Clone()
        {
            Account acct2 = new Account();
            acct2.m_name = this.m_name;
            acct2.m_friendly = this.m_friendly;
            acct2.m_type = this.m_type;
            // m_mfType is copied only when present, so the clone derives its MFCOM type from the
            // flags just as the original does.
            if (m_mfType.HasValue)
                acct2.m_mfType = m_mfType.Value;
            acct2.m_userId = this.m_userId;
            acct2.m_ldapDn = this.m_ldapDn;
            if (m_aa != null)
                acct2.AA = (AccountAuthority)m_aa.Clone();
            if (m_folder != null)
                acct2.m_folder = (Account)m_folder.Clone();
            return acct2;
        }
    }
}
