using System;
using System.Xml;
using MetaFrameCOM;
using System.Globalization;

namespace Obrotro.MfcomClient.WrapperTypes
{
    /// <summary>
    ///  Managed wrapper around MFCOM account authorities
    /// </summary>
    public class AccountAuthority : ICloneable
    {
        /// <summary>
        ///  The display name for the AA.
        /// </summary>
        private string m_name;
        /// <summary>
        ///  The ICA name for the AA, may be same as m_name.
        /// </summary>
        private string m_alias;
        /// <summary>
        ///  Type of AA this is.
        /// </summary>
        private AcctAuthType m_type;
        private int m_indent;
        private bool m_primary;
        /// <summary>
        /// Empty until assigned; until then MfcomType is derived from Type.
        /// </summary>
        private Nullable<MFAccountAuthorityType> m_mfType = new Nullable<MFAccountAuthorityType>();

        private AccountAuthority()
        {
        }

        /// <summary>
        ///  Create a new empty instance
        /// </summary>
        /// <returns></returns>
        public static AccountAuthority CreateNew()
        {
            // A non-null empty name and an unknown type let Equals and GetHashCode run.
            AccountAuthority aa = new AccountAuthority();
            aa.Name = String.Empty;
            aa.Type = AcctAuthType.Unknown;
            return aa;
        }

        /// <summary>
        ///  Create a new instance from the COM object
        /// </summary>
        /// <param name="account"></param>
        /// <returns></returns>
        [CLSCompliant(false)]
        public static AccountAuthority CreateFrom(MetaFrameCOM.IMetaFrameMyAccount account)
        {
            if (account == null)
                throw new ArgumentNullException("account");

            AccountAuthority aa = new AccountAuthority();
            // Setting MfcomType also sets Type, and both NT and local NT become NT.
            aa.MfcomType = account.AAType;
            aa.Name = account.AAName;

            return aa;
        }

        /// <summary>
        ///  Create new instance from COM object
        /// </summary>
        /// <param name="account"></param>
        /// <returns></returns>
        [CLSCompliant(false)]
        public static AccountAuthority CreateFrom(MetaFrameCOM.IMetaFrameCredential account)
        {
            if (account == null)
                throw new ArgumentNullException("account");

            AccountAuthority aa = new AccountAuthority();
            aa.MfcomType = account.AAType;
            aa.Name = account.AAName;

            return aa;
        }

        /// <summary>
        ///  Create new instance from COM object
        /// </summary>
        /// <param name="account"></param>
        /// <returns></returns>
        [CLSCompliant(false)]
        public static AccountAuthority CreateFrom(MetaFrameCOM.IMetaFrameAdministrator4 account)
        {
            if (account == null)
                throw new ArgumentNullException("account");

            AccountAuthority aa = new AccountAuthority();
            aa.MfcomType = account.AAType;
            aa.Name = account.AAName;

            return aa;
        }

        /// <summary>
        /// AAName and AAType are required; a missing node throws a NullReferenceException.
        /// </summary>
        internal AccountAuthority(XmlNode xml)
        {
            if (xml == null)
                throw new ArgumentNullException();

            XmlNode xmlNode = xml.SelectSingleNode("AAName");
            Name = xmlNode.InnerText;

            xmlNode = xml.SelectSingleNode("AliasName");
            // Alias falls back to Name when the node is missing or empty.
            Alias = (xmlNode == null || String.IsNullOrEmpty(xmlNode.InnerText)) ? Name : xmlNode.InnerText;

            xmlNode = xml.SelectSingleNode("AAType");
            try
            {
                // Enum.Parse is case-sensitive and also accepts numeric strings. A blank or
                // unrecognised name throws ArgumentException, which is taken as NT.
                Type = (AcctAuthType)Enum.Parse(typeof(AcctAuthType), xmlNode.InnerText);
            }
            catch (ArgumentException)
            {
                // Single site site returns a blank AAType value
                // If we get an empty value, assume it is NT
                Type = AcctAuthType.NT;
            }

            xmlNode = xml.SelectSingleNode("Indent");
            // Without this node Indent stays 0; otherwise an XML value of 2 is stored as 3.
            if (xmlNode != null)
            {
                // CPS's indent for folders under like conditions is 1 less
                Indent = Int32.Parse(xmlNode.InnerText, System.Globalization.CultureInfo.InvariantCulture) + 1;
            }
        }

        /// <summary>
        ///  The primary name for the AA.
        ///  For NT this is the domain name. For NDS this is the NDS tree name.
        /// </summary>
        public string Name
        {
            get { return m_name; }
            set { m_name = value; }
        }

        /// <summary>
        ///  The alias name for the AA.
        ///  For NT this is the domain name. For NDS this is the friendly name.
        /// </summary>
        public string Alias
        {
            get { return m_alias; }
            set { m_alias = value; }
        }

        /// <summary>
        ///  NT or NDS or unknown
        /// </summary>
        public AcctAuthType Type
        {
            get { return m_type; }
            // Same rule as Account.Type: the stored MFCOM type is replaced only when the new type
            // differs from what it maps back to.
            set
            {
                m_type = value;
                if (value != CpsTypeFor(MfcomType))
                    m_mfType = MfcomTypeFor(value);
            }
        }

        public int Indent
        {
            get { return m_indent; }
            set { m_indent = value; }
        }

        public bool IsCommonPrimary
        {
            get { return m_primary; }
            internal set { m_primary = value; }
        }

        /// <summary>
        ///  Account authority type as a MFCom-compatible value.
        /// </summary>
        [CLSCompliant(false)]
        public MFAccountAuthorityType MfcomType
        {
            get
            {
                if (m_mfType.HasValue)
                    return m_mfType.Value;
                else
                    return MfcomTypeFor(this.Type);
            }
            // Unlike the Type setter, this always rewrites Type. After MFCOM_LocalNTAA, Type
            // becomes NT, and setting Type to NT afterwards keeps the local value.
            set
            {
                m_mfType = value;
                m_type = CpsTypeFor(value);
            }
        }

        /// <summary>
        ///  Convert the MFCom AA type to the CPS AA type. Defaults to Unknown for anything not NT or NDS
        /// </summary>
        /// <param name="aaType"></param>
        /// <returns></returns>
        [CLSCompliant(false)]
        public static AcctAuthType CpsTypeFor(MFAccountAuthorityType aaType)
        {
            // Local NT collapses to NT, so converting back gives MFCOM_NTAA rather than the local
            // type.
            switch (aaType)
            {
                case MetaFrameCOM.MFAccountAuthorityType.MFCOM_NTAA:
                case MetaFrameCOM.MFAccountAuthorityType.MFCOM_LocalNTAA:
                    return AcctAuthType.NT;
                case MetaFrameCOM.MFAccountAuthorityType.MFCOM_NDSAA:
                    return AcctAuthType.NDS;
                case MFAccountAuthorityType.MFCOM_UNKOWN:
                default:
                    return AcctAuthType.Unknown;
            }
        }

        /// <summary>
        ///  Convert the CPS AA type to the MFCom AA type. Defaults to unknown for anything not NT or NDS
        /// </summary>
        /// <param name="aaType"></param>
        /// <returns></returns>
        [CLSCompliant(false)]
        public static MFAccountAuthorityType MfcomTypeFor(AcctAuthType aaType)
        {
            switch (aaType)
            {
                case AcctAuthType.NT:
                    return MetaFrameCOM.MFAccountAuthorityType.MFCOM_NTAA;
                case AcctAuthType.NDS:
                    return MetaFrameCOM.MFAccountAuthorityType.MFCOM_NDSAA;
                case AcctAuthType.Unknown:
                default:
                    return MetaFrameCOM.MFAccountAuthorityType.MFCOM_UNKOWN;
            }
        }

        /// <summary>
        /// Fields are copied directly so the exact stored MFCOM type, including local NT, is kept.
        /// </summary>
        public object Clone()
        {
            AccountAuthority aa2 = new AccountAuthority();
            aa2.m_name = this.m_name;
            aa2.m_alias = this.m_alias;
            aa2.m_type = this.m_type;
            aa2.m_indent = this.m_indent;
            aa2.m_primary = this.m_primary;
            if (m_mfType.HasValue)
                aa2.m_mfType = m_mfType.Value;
            return aa2;
        }

        /// <summary>
        /// Only Name, compared case-sensitively, and Type count; Alias, Indent, IsCommonPrimary and
        /// the stored MFCOM type are ignored.
        /// </summary>
        public override bool Equals(object obj)
        {
            AccountAuthority other = obj as AccountAuthority;
            if (other == null)
                return false;
            return this.m_name == other.m_name && this.m_type == other.m_type;
        }

        /// <summary>
        /// Name must be non-null here.
        /// </summary>
        public override int GetHashCode()
        {
            return m_name.GetHashCode() ^ m_type.GetHashCode();
        }
    }
}
