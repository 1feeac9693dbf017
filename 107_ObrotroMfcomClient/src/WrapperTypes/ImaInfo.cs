using System;

namespace Obrotro.MfcomClient.WrapperTypes
{
    public enum AcctAuthType
    {
        NT,
        NDS,
        Unknown,

        // The authority of the user's own account, as other versions of the farm extension name it.
        USER_AA
    }

    [FlagsAttribute]
    public enum AcctTypes
    {
        AcctTypeUser = 0x0001,
        AcctTypeGroup = 0x0002,
        AcctTypeLocal = 0x0004,
        AcctTypeGlobal = 0x0008,
        AcctTypeUniversal = 0x0010,
        AcctTypeDomainLocal = 0x0020,
        AcctTypeCountry = 0x0040,
        AcctTypeOrganization = 0x0080,
        AcctTypeOrgUnit = 0x0100,
        AcctTypeFolder = 0x0200,
        AcctTypeAlias = 0x0400,
        AcctTypeLocality = 0x0800,
        AcctTypeADOrgUnit = 0x1000,
        /// <summary>
        /// This is zero, so a HasFlag test for it is always true; compare with equality instead.
        /// </summary>
        AcctTypeUnknown = 0x0000,
        AcctTypeInvalid = 0x2000,
        /// <summary>
        /// EnumStandardUsers is 0x001D and EnumStandardGroups 0x003E; they share the Local, Global
        /// and Universal bits.
        /// </summary>
        EnumStandardUsers = AcctTypeUser | AcctTypeLocal | AcctTypeGlobal | AcctTypeUniversal,
        EnumStandardGroups = AcctTypeGroup | AcctTypeLocal | AcctTypeGlobal | AcctTypeUniversal | AcctTypeDomainLocal,
        EnumFolders = AcctTypeCountry | AcctTypeOrganization | AcctTypeOrgUnit | AcctTypeFolder | AcctTypeLocality | AcctTypeADOrgUnit,

        // The same values under the names that other versions of the farm extension use.
        ACCTTYPE_ALL = EnumStandardUsers | EnumStandardGroups,
        ACCTTYPE_DOMAINUSER = AcctTypeUser | AcctTypeGlobal,
        ACCTTYPE_GROUP = AcctTypeGroup,
        ACCTTYPE_LOCALUSER = AcctTypeUser | AcctTypeLocal,
        ACCTTYPE_USERFOLDER = AcctTypeFolder,
        ATAlias = AcctTypeAlias,
        ATDomain = AcctTypeGlobal,
        ATServerLocal = AcctTypeLocal,
        ATUnknown = AcctTypeUnknown,
        ATval_IsGroup = AcctTypeGroup,
        ATval_IsLocalGroup = AcctTypeGroup | AcctTypeLocal,
        ATval_IsNonLocalGroup = AcctTypeGroup | AcctTypeGlobal,
        Local = AcctTypeLocal,

        // Kinds of account that other versions of the farm extension name, each its own bit.
        ATAnonymous = 0x4000,
        ATBuiltin = 0x8000,
        ATPrimary = 0x10000
    }
}
