/*
 * Models Windows and farm accounts as list view items for an account picker. UserAccount builds
 * one item from several sources: a generic identity, MetaFrame account objects, a SimpleUser, or a
 * name and type under a combo item. Each item keeps a shown name, a translated full name and an
 * untranslated real name side by side, and AAName, AccountName and UnlocalizedAccountName read
 * these by splitting on backslashes. The Parent combo item is either an AcctAuth or a
 * FolderComboItem, and the authority getters walk folder items upward until they reach an
 * AcctAuth. UserAccountCollection holds accounts and hands them out as plain list view items,
 * while FolderComboItem wraps an account so it can sit in the combo one indent level below its
 * parent.
 */
using System;
using System.Collections.Generic;
using Obrotro.CMI.CmiInterface;
using MetaFrameCOM;
using System.Collections.ObjectModel;
using System.Windows.Forms;
using Obrotro.WinFormsControls.Forms;
using Obrotro.MfcomClient.WrapperTypes;
using Obrotro.CMI.CmiLib;
using Obrotro.MfcomClient;


namespace Obrotro.CMI.PSE.CommonUI.Dialogs.IMAObjectPicker
{
    /// <summary>
    /// Extend ListViewItem to provide helpers for account manipulation in IMAObjectPicker
    /// </summary>
    class UserAccount : ListViewItem, IIdentity, ICloneable, IComparable
    {
        /// <summary>
        /// Fixed at construction, and IsGroup is its negation, so every type other than the two
        /// Windows user types reads as a group.
        /// </summary>
        private bool m_isUser;
        /// <summary>
        /// Translated name as first shown; AccountName takes its last backslash segment.
        /// </summary>
        private string m_shortName;
        /// <summary>
        /// Authority prefix plus translated name; Equals, GetHashCode and CompareTo all use it, and
        /// UseFullName copies it into Text.
        /// </summary>
        private string m_fullName;
        private string m_friendly;
        private MFAccountAuthorityType m_aaType;        
        private string m_userId;
        private ImageComboBoxItem m_parent;
        private MetaFrameAccountType m_type;
        private object m_cookie;
        /// <summary>
        /// Untranslated name with its authority, read by ID, AAName and UnlocalizedAccountName.
        /// </summary>
        private string m_realName;
        /// <summary>
        /// Each account starts with its own empty Groups and Users, and Clone does not carry them
        /// over.
        /// </summary>
        private UserAccountCollection m_groups = new UserAccountCollection();
        private UserAccountCollection m_users = new UserAccountCollection();

        public UserAccount() { }

        /// <summary>
        /// A UserAccount is returned as the same instance, so the caller may share the object
        /// rather than get a copy; any other identity goes through the private constructor.
        /// </summary>
        public static UserAccount FromIdentity(IIdentity identity)
        {
            UserAccount account = identity as UserAccount;

            if (account != null)
            {
                return account;
            }
            else
            {
                return new UserAccount(identity);
            }
        }

        private UserAccount(IIdentity identity)
        {
            // Only the part before the first backslash is upper-cased, so "dom\alice" becomes
            // "DOM\alice", while a name with no backslash is upper-cased whole.
            string[] frags = identity.Name.Split('\\');
            frags[0] = frags[0].ToUpperInvariant();
            string name = string.Join("\\", frags);
            Text = name;
            m_shortName = name;
            Parent = null;

            // Identities built here always get this authority type and a Obrotro Windows account
            // type, whatever their source.
            m_aaType = MFAccountAuthorityType.MFAAT_OBROTRO;

            if (identity.IsGroup)
            {
                MfAcctType = MetaFrameAccountType.AT_OBROTRO_WIN_GROUP;
            }
            else
            {
                MfAcctType = MetaFrameAccountType.AT_OBROTRO_WIN_USER;
            }

            m_fullName = name;
            m_realName = name;

            ImageIndex = IMAUserPicker.ImageIndexFor(MfAcctType);

            // Unlike the other constructors, this one copies the identity's user flag instead of
            // deriving it from the account type, and it leaves UserId unset.
            m_isUser = identity.IsUser;
        }

        public UserAccount(IMetaFrameMyAccount2 account)
        {
            // Text may be translated while m_realName keeps the raw AccountName, so FullName and
            // ID can differ for the same account.
            Text = TranslateName(account.AccountName);
            m_shortName = Text;
            Parent = null;

            // No authority type is stored here, so with no parent MfAAType depends on whatever
            // m_aaType holds by default.
            MfAcctType = account.AccountType;
            m_fullName = account.AAName + "\\" + Text;
            m_realName = account.AAName + "\\" + account.AccountName;

            ImageIndex = IMAUserPicker.ImageIndexFor(account.AccountType);
            m_isUser = GetIsUser(account.AccountType);
            m_userId = (string)account.UserID;
        }

        public UserAccount(SimpleUser account)
        {
            Text = TranslateName(account.AccountName);
            m_shortName = Text;
            Parent = null;

            MfAcctType = account.MfAccountType;
            m_aaType = account.MfAAType;
            // Here the authority name is also translated in the full name, but it stays raw in the
            // real name.
            m_fullName = TranslateName(account.AAName) + "\\" + Text;
            m_realName = account.AAName + "\\" + account.AccountName;

            ImageIndex = IMAUserPicker.ImageIndexFor(account.MfAccountType);
            m_isUser = GetIsUser(account.MfAccountType);
            m_userId = account.UserId;
        }

        public UserAccount(ImageComboBoxItem aa, Account account)
        {
            Text = TranslateName(account.Name);
            m_shortName = Text;
            // Clone and IIdentity.Name prefer this translated friendly name over Text when it is
            // non-empty.
            m_friendly = TranslateName(account.FriendlyName);
            Parent = aa;

            // ParentAcctAuth below needs aa to be non-null and, for a folder item, to lead up to
            // an AcctAuth.
            MfAcctType = Account.MfcomTypeFor(account.Type);

            m_fullName = ParentAcctAuth.PrimaryName + "\\" + Text;
            m_realName = ParentAcctAuth.RealName + "\\" + account.Name;

            ImageIndex = IMAUserPicker.ImageIndexFor(account.Type);
            m_isUser = GetIsUser(MfAcctType);
            m_userId = account.UserId;
        }

        public UserAccount(ImageComboBoxItem aa, IMetaFrameMyAccount2 account)
        {
            Text = TranslateName(account.AccountName);
            m_shortName = Text;
            Parent = aa;
            m_userId = (string)account.UserID;

            MfAcctType = account.AccountType;
            ImageIndex = IMAUserPicker.ImageIndexFor(MfAcctType);

            // fix for extra type of UserAccount groups enumerated for backup domain
            if (MfAcctType == MetaFrameAccountType.AT_UNKNOWN &&
                !String.IsNullOrEmpty(m_userId) &&
                m_userId.IndexOf('/') > 2)
            {
                // Takes the characters from index 2 up to the first '/' and parses them as
                // hexadecimal. For a made-up id "ab1F/x" that gives "1F", which is 31. The IndexOf
                // > 2 test ensures at least one character, and Convert.ToInt32 throws
                // FormatException on non-hex text.
                string val = m_userId.Substring(2, m_userId.IndexOf('/') - 2);
                AcctTypes usertype = (AcctTypes)Convert.ToInt32(val, 16);
                MfAcctType = Account.MfcomTypeFor(usertype);
                ImageIndex = IMAUserPicker.ImageIndexFor(usertype);
            }

            // ParentAcctAuth must resolve to a non-null authority here, or this line throws.
            m_fullName = ParentAcctAuth.PrimaryName + "\\" + Text;
            m_realName = ParentAcctAuth.RealName + "\\" + account.AccountName;
            m_isUser = GetIsUser(MfAcctType);
        }

        public UserAccount(ImageComboBoxItem aa, string name, AcctTypes accountType)
        {
            Text = TranslateName(name);
            m_shortName = Text;
            Parent = aa;

            MfAcctType = Account.MfcomTypeFor(accountType);
            
            m_fullName = ParentAcctAuth.PrimaryName + "\\" + Text;
            m_realName = ParentAcctAuth.RealName + "\\" + name;

            ImageIndex = IMAUserPicker.ImageIndexFor(accountType);
            m_isUser = GetIsUser(MfAcctType);
        }

        private static string TranslateName(string name)
        {
            // Only names with this prefix are passed to IMAUserSource.TranslateName; a null name
            // throws on StartsWith.
            if (name.StartsWith("*OBROTRO_"))
            {
                return IMAUserSource.TranslateName(name);
            }

            return name;
        }

        public string AAName
        {
            get
            {
                // A folder parent yields the real name of the authority above it; otherwise the
                // first segment of m_realName is used, so "DOM\alice" gives "DOM" and a name with
                // no backslash is returned whole.
                if (Parent != null && Parent is FolderComboItem)
                {
                    return ((FolderComboItem)Parent).GetParentAA().RealName;
                }
                return m_realName.Split('\\')[0];
            }
        }


        public MFAccountAuthorityType MfAAType
        {
            get
            {
                // Resolution order is a direct AcctAuth parent, then the authority above a folder
                // parent, then the stored type. MFAAT_DONT_SUPPORT at any step passes on to the
                // next, ending at MFAAT_OBROTRO.
                if (Parent != null)
                {
                    AcctAuth parentAA = Parent as AcctAuth;

                    if (parentAA != null && parentAA.Type != MFAccountAuthorityType.MFAAT_DONT_SUPPORT)
                    {
                        return parentAA.Type;
                    }

                    FolderComboItem parentFolder = Parent as FolderComboItem;

                    if (parentFolder != null &&
                        parentFolder.GetParentAA().Type != MFAccountAuthorityType.MFAAT_DONT_SUPPORT)
                    {
                        return parentFolder.GetParentAA().Type;
                    }
                }

                return m_aaType != MFAccountAuthorityType.MFAAT_DONT_SUPPORT ? m_aaType : MFAccountAuthorityType.MFAAT_OBROTRO;                
            }
        }


        //Name without domain, but translated under localization
        public string AccountName
        {
            get
            {
                // Last backslash segment, so "DOM\alice" gives "alice", and a name with no
                // backslash is returned unchanged.
                string[] str = m_shortName.Split('\\');
                return str[str.Length - 1];
            }
        }

        public string UnlocalizedAccountName
        {
            get
            {
                // Same split as AccountName but on the untranslated real name, so a translated
                // account still reports its raw name here.
                string[] str = m_realName.Split('\\');
                return str[str.Length - 1];
            }
        }


        public string FriendlyName
        {
            get
            {
                return m_friendly;
            }
        }

        //Fully qualified name
        public string FullName
        {
            get
            {
                return m_fullName;
            }
        }

        private static bool GetIsUser(MetaFrameAccountType type)
        {
            // Only these two Windows user types count as users; all others, including unknown and
            // container types, fall to false.
            switch (type)
            {
                case MetaFrameAccountType.AT_OBROTRO_WIN_USER:
                case MetaFrameAccountType.AT_MICROSOFT_WIN_USER:
                    return true;
                default:
                    return false;
            }
        }

        public ImageComboBoxItem Parent
        {
            get
            {
                return m_parent;
            }
            set
            {
                m_parent = value;
            }
        }

        public AcctAuth ParentAcctAuth
        {
            get
            {
                // A folder parent resolves to the authority above it, and a parent that is neither
                // a folder nor an AcctAuth yields null through the as cast.
                if (Parent == null)
                {
                    return null;
                }
                else if (Parent is FolderComboItem)
                {
                    return ((FolderComboItem)Parent).GetParentAA();
                }
                else
                {
                    return Parent as AcctAuth;
                }

            }
        }

        public MetaFrameAccountType MfAcctType
        {
            get
            {
                return m_type;
            }
            set
            {
                m_type = value;
            }
        }

        // Object tagged to the user account
        public object Cookie
        {
            get
            {
                return m_cookie;
            }
            set
            {
                m_cookie = value;
            }
        }

        // CAG user account. Could be set to null
        public string UserId
        {
            get
            {
                return m_userId;
            }
            set
            {
                m_userId = value;
            }
        }

        // Returns true if this account expands into more accounts
        public bool IsContainer
        {
            get
            {
                // Only the AT_UD_USERSGROUP_CONT type counts as expandable.
                return MfAcctType == MetaFrameAccountType.AT_UD_USERSGROUP_CONT;
            }
        }

        public UserAccountCollection Groups
        {
            get
            {
                return m_groups;
            }
        }

        public UserAccountCollection Users
        {
            get
            {
                return m_users;
            }
        }

        // Use the full name (DOMAIN\Name) when operator
        // is selected, instead of just the plain name
        public void UseFullName()
        {
            // After this, IIdentity.Name returns the full name unless a friendly name is set.
            Text = m_fullName;
        }

        public override bool Equals(object obj)
        {
            // Two accounts are equal when their full names match exactly and their parents are
            // both null or equal by the parent's Equals; a non-account falls back to the base
            // comparison.
            UserAccount ua = obj as UserAccount;
            // Adding users to CAG
            if (ua == null)
            {
                return base.Equals(obj);
            }
            if (Parent == null)
            {
                return (ua.m_fullName.Equals(m_fullName) && ua.Parent == null);
            }

            return (ua.m_fullName.Equals(m_fullName) && Parent.Equals(ua.Parent));
        }

        public override int GetHashCode()
        {
            // Hashing only the full name stays consistent with Equals, because equal accounts
            // always share a full name.
            return m_fullName.GetHashCode();
        }

        public override object Clone()
        {
            // Copies the stored fields, cookie and image, but Text takes the friendly name when
            // one is set, so the clone can show a different label than the source.
            return new UserAccount
            {
                m_cookie = this.m_cookie,
                m_fullName = this.m_fullName,
                m_isUser = this.m_isUser,
                m_shortName = this.m_shortName,
                m_parent = this.m_parent,
                m_realName = this.m_realName,
                m_friendly = this.m_friendly,
                m_aaType = this.m_aaType,
                m_userId = this.m_userId,
                m_type = this.m_type,
                Text = string.IsNullOrEmpty(FriendlyName) ? Text : FriendlyName,
                ImageIndex = this.ImageIndex
            };
        }

        #region IIdentity Members

        string IIdentity.Name
        {
            get
            {
                if (!string.IsNullOrEmpty(FriendlyName))
                {
                    return FriendlyName;
                }
                return Text;
            }
        }

        /// <summary>
        /// ID is the untranslated real name, not the full name used for equality.
        /// </summary>
        public string ID { get { return m_realName; } }
        public int IconIndex { get { return ImageIndex; } }
        public bool IsUser { get { return m_isUser; } }
        public bool IsGroup { get { return !m_isUser; } }
        public string ObjectPickerName { get { return "IMAObjectPicker"; } }

        #endregion

        #region IComparable Members

        public int CompareTo(object o)
        {
            // Any object that is not a UserAccount, including null, makes this account compare
            // greater; otherwise the order follows string comparison of the full names.
            UserAccount account = o as UserAccount;
            if (account == null)
            {
                return 1;
            }
            return m_fullName.CompareTo(account.m_fullName);
        }
        #endregion
    }

    /// <summary>
    /// Basically just a strongly typed version of List<UserAccount>
    /// </summary>
    class UserAccountCollection : List<UserAccount>
    {
        private bool m_enumerated;

        public bool Enumerated
        {
            get
            {
                return m_enumerated;
            }
            set
            {
                m_enumerated = value;
            }
        }

        public ReadOnlyCollection<ListViewItem> ListViewItems
        {
            get
            {
                // Builds a new snapshot on each call, so later changes to the collection do not
                // show up in a list returned earlier.
                List<ListViewItem> userLVItems = new List<ListViewItem>();

                foreach (UserAccount account in this)
                {
                    userLVItems.Add(account);
                }

                return new ReadOnlyCollection<ListViewItem>(userLVItems);
            }
        }
    }

    class FolderComboItem : ImageComboBoxItem
    {
        private UserAccount m_account;

        internal FolderComboItem(UserAccount account)
        {
            Account = account;
        }

        public UserAccount Account
        {
            get
            {
                return m_account;
            }
            set
            {
                m_account = value;
                // The account must already have a non-null Parent, because the indent is set one
                // level deeper than that parent's.
                base.ImageIndex = m_account.IconIndex;
                base.Text = m_account.Text;
                base.IndentLevel = m_account.Parent.IndentLevel + 1;
            }
        }

        public AcctAuth GetParentAA()
        {
            // Recurses up through folder parents until an AcctAuth is found; the chain must end at
            // an AcctAuth, or the cast or a null parent makes this throw.
            ImageComboBoxItem acctAuth = m_account.Parent;
            AcctAuth aa = acctAuth as AcctAuth;

            return aa != null ? aa : ((FolderComboItem)acctAuth).GetParentAA();
        }

        public override bool Equals(object obj)
        {
            // Compares by the wrapped account, so a folder item can equal either another folder
            // for the same account or the bare UserAccount itself.
            FolderComboItem otherFolder = obj as FolderComboItem;

            if (otherFolder != null)
            {
                return Account.Equals(otherFolder.Account);
            }

            UserAccount otherAccount = obj as UserAccount;

            if (otherAccount != null)
            {
                return Account.Equals(otherAccount);
            }

            return base.Equals(obj);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode(); ;
        }
    }
}
