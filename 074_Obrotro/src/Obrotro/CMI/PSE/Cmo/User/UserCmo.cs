/*
 * Represents user accounts as transient objects of one shared type, with a string identity built
 * from the user type, AAName and account name. UserCmo takes its names and icon either from a
 * SimpleUser account or from a UserType alone. Each read of its CmoIdentifier returns a fresh
 * UserCmoIdentifier holding the values current at that moment.
 */
using System;

using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.PSE.BaseClasses;
using Obrotro.CMI.PSE.Core.Resources;
using Obrotro.CMI.PSE.Core.ServiceManager;
using Obrotro.CMI.PSE.Core.Classes;
using Obrotro.CMI.PSE.CommonUI.Dialogs.IMAObjectPicker;

namespace Obrotro.CMI.PSE.Cmo.User
{
    //
    // User CMO Type Singleton
    //
    public sealed class UserCmoType : CmoTypeBase
    {
        private UserCmoType()
            :
            base(typeof(UserCmo), CmoTypeName.USER, "$UserCmoType")
        {
        }

        public static UserCmoType Instance
        {
            get { return CmoType; }
        }

        /// <summary>
        /// Created by the static initializer, so Instance always returns this one object, and the
        /// private constructor allows no other.
        /// </summary>
        static UserCmoType CmoType = new UserCmoType();
    } // UserCmoType class

    //
    // UserCmoIdentifier class
    //
    public class UserCmoIdentifier : CmoIdentifier
    {
        /// <summary>
        /// Copies the user's values at construction, so later name changes on the UserCmo do not
        /// alter this identifier.
        /// </summary>
        public UserCmoIdentifier(UserCmo cmo)
            : base(CmoTypeName.USER)
        {
            if (cmo == null)
            {
                throw new ArgumentNullException("cmo");
            }
            m_userType = cmo.UserType;
            m_AAName = cmo.AAName;
            m_accountName = cmo.AccountName;
        }

        /// <summary>
        /// Builds the same identity directly from the three values, without needing a UserCmo.
        /// </summary>
        public UserCmoIdentifier(UserType userType, string aaName, string accountName)
            : base(CmoTypeName.USER)
        {
            m_userType = userType;
            m_AAName = aaName;
            m_accountName = accountName;
        }

        public override string UniqueSuffix
        {
            get
            {
                switch (m_userType)
                {
                    case UserType.Normal:
                        return (m_AAName + '\\' + m_accountName);

                    case UserType.AnonymousUsers:
                    default:
                        return ("AnonymousUsers");
                }
            }
        }

        private UserType m_userType;
        private string m_AAName;
        private string m_accountName;
    } // UserCmoIdentifier

    //
    // User Cmo class - represents user accounts
    //
    public class UserCmo : NonFarmCmoBase
    {
        internal UserCmo(SimpleUser acct)
            :
            base(UserCmoType.Instance, IsTransientObject.Yes)
        {
            AAName = acct.AAName;
            AccountName = acct.AccountName;

            // Organizational units get the folder icon, user accounts the user icon, and groups
            // and aliases the group icon; any other account type falls back to the extension icon.
            switch (acct.MfAccountType)
            {
                case MetaFrameCOM.MetaFrameAccountType.AccountOrganizationalUnit:
                    IconId = IconId.AppFolder;
                    break;

                case MetaFrameCOM.MetaFrameAccountType.AccountSystemUser:
                case MetaFrameCOM.MetaFrameAccountType.AccountUser:
                    IconId = IconId.User;
                    break;

                case MetaFrameCOM.MetaFrameAccountType.AccountSystemAlias:
                case MetaFrameCOM.MetaFrameAccountType.AccountGroup:
                case MetaFrameCOM.MetaFrameAccountType.AccountSystemGroup:
                case MetaFrameCOM.MetaFrameAccountType.AccountAlias:
                    IconId = IconId.Group;
                    break;

                default:
                    IconId = IconId.Extension;
                    break;
            }
        }

        internal UserCmo(UserType type)
            :
            base(UserCmoType.Instance, IsTransientObject.Yes)
        {
            UserType = type;
            // Anonymous users get the group icon, an empty AAName and a localized account name,
            // while any other type gets "???" placeholders.
            switch (type)
            {
                case User.UserType.AnonymousUsers:
                    IconId = IconId.Group;
                    AAName = "";
                    AccountName = Services.ResString.GetGlobal("$AnonymousUsers");
                    break;

                default:
                    AAName = "???";
                    AccountName = "???";
                    IconId = IconId.User;
                    break;
            }
        }
        
        public override CmoIdentifier CmoIdentifier
        {
            get { return new UserCmoIdentifier(this); }
        }

        [CmiDetailColumn(0, 300, "$UserName")]
        public override string Name
        {
            get
            {
                // Normal users show as AAName\AccountName, and all other types show only
                // AccountName, matching the split in UserCmoIdentifier.
                switch (UserType)
                {
                    case User.UserType.Normal:
                        return (AAName + "\\" + AccountName);
                    case User.UserType.AnonymousUsers:
                    default:
                        return (AccountName);
                }
            }
        }

        public string AAName
        {
            get { return (m_AAName); }
            // The value is stored as IMAUserSource.TranslateName returns it, so the getter can
            // return a different string than was assigned; the constructors go through this setter
            // too.
            set { m_AAName = IMAUserSource.TranslateName(value); }
        }

        public string AccountName
        {
            get { return (m_AccountName); }
            set { m_AccountName = IMAUserSource.TranslateName(value); }
        }

        public UserType UserType
        {
            get { return (m_UserType); }
            set { m_UserType = value; }
        }

        private string m_AAName = null;
        private string m_AccountName = null;
        private UserType m_UserType;
    } // UserCmo

} // namespace Obrotro.CMI.PSE.Cmo.User
