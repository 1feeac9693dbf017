/*
 * Declares enumerations of choices for Active Directory workflow activities. Each type names its
 * own TypeConverter, and each member carries an EnumDescription pair of display texts, where the
 * second is sometimes the longer form. The converters and the attribute come from outside this
 * code. Together they let a designer show readable labels in place of raw member names.
 */
using System;
using System.ComponentModel;
using Obrotro.WorkflowStudio.Core;

namespace Obrotro.WorkflowStudio.ActivityLibrary.ActiveDirectory
{
    #region Enumeration:PswdMustStartType

    /// <summary>
    /// Used to describe what characters the desired password must begin with.
    /// </summary>
    [TypeConverter(typeof(PswdMustStartTypeConverter))]
    public enum PswdMustStartType
    {
        /// <summary>
        /// No member here has an explicit value, so numbering follows declaration order: Anything
        /// is 0 and Special_Character is 4. Inserting or reordering members shifts every later
        /// value.
        /// </summary>
        [EnumDescription("Any Character", "Any character")]
        Anything,
        [EnumDescription("Capital Letter", "Capital letter")]
        CAPITAL_LETTER,
        /// <summary>
        /// Member names are the text that ToString and Enum.Parse use, so renaming one changes how
        /// any stored name maps back.
        /// </summary>
        [EnumDescription("Lower Case Letter", "Lower case letter")]
        lower_case_letter,
        [EnumDescription("Number", "Number")]
        Number,
        [EnumDescription("Special Character", "Special character")]
        Special_Character
    }

    #endregion

    #region Enumeration:ComputerOSType

    /// <summary>
    /// OS Type types
    /// </summary>
    [TypeConverter(typeof(ComputerOSTypeConverter))]
    public enum ComputerOSType
    {
        /// <summary>
        /// Values run contiguously from 0 to 18 and are set explicitly, so reordering lines keeps
        /// each number. A new member needs its own unused number.
        /// </summary>
        [EnumDescription("All", "All")]
        All = 0,
        [EnumDescription("Workstations", "Workstations")]
        Workstations =1,
        [EnumDescription("Servers", "Servers")]
        Servers=2,
        [EnumDescription("Windows 2K Pro", "Windows 2K Professional")]
        W2KPro = 3,
        [EnumDescription("Windows 2K Server", "Windows 2K Server")]
        W2KServer = 4,
        /// <summary>
        /// The "All" members are plain values, not flag combinations: W2KPro (3) OR W2KServer (4)
        /// gives 7, which is XPSP2.
        /// </summary>
        [EnumDescription("All Windows 2000", "All Windows 2000")]
        AllW2K = 5,
        [EnumDescription("Windows XP SP3", "Windows XP SP3 Professional (32-bit)")]
        XPSP3 = 6,
        [EnumDescription("Windows XP SP2", "Windows XP SP2 Professional (32-bit)")]
        XPSP2 = 7,
        [EnumDescription("Windows XP SP1", "Windows XP SP1 Professional (32-bit)")]
        XPSP1 = 8,
        [EnumDescription("Windows XP No SP", "Windows XP No SP Professional (32-bit)")]
        XPNoSP = 9,
        [EnumDescription("All Windows XP", "All Windows XP")]
        AllXP = 10,
        [EnumDescription("Windows 2003 No SP", "Windows 2003 No SP")]
        W2K3NoSP = 11,
        [EnumDescription("Windows 2003 SP1", "Windows 2003 SP1")]
        W2K3SP1 = 12,
        [EnumDescription("Windows 2003 SP2", "Windows 2003 SP2")]
        W2K3SP2 = 13,
        [EnumDescription("All Windows 2003", "All Windows 2003")]
        AllW2K3 = 14,
        [EnumDescription("Windows 2008", "Windows 2008")]
        W2K8 = 15,
        [EnumDescription("Vista No SP", "Windows Vista No SP Professional (32-bit)")]
        VistaNoSP = 16,
        [EnumDescription("Vista SP1", "Windows Vista SP1 Professional (32-bit)")]
        VistaSP1 = 17,
        [EnumDescription("All Vista", "All Windows Vista")]
        AllVista = 18
    }

    #endregion

    #region Enumeration:GroupScopeType

    /// <summary>
    /// Group scope types
    /// </summary>
    [Serializable]
    [TypeConverter(typeof(GroupScopeConverter))]
    public enum GroupScopeType
    {
        /// <summary>
        /// Explicit values 0 to 2 fix the numbers that a serialized GroupScopeType holds.
        /// </summary>
        [EnumDescription("Domain Local", "Domain local")]
        DomainLocal = 0,
        [EnumDescription("Global", "Global")]
        Global = 1,
        [EnumDescription("Universal", "Universal")]
        Universal = 2
    }

    #endregion

    #region Enumeration:GroupTypeType

    /// <summary>
    /// Group Type types
    /// </summary>
    [Serializable]
    [TypeConverter(typeof(GroupTypeConverter))]
    public enum GroupTypeType
    {
        /// <summary>
        /// Security is 0, so it is the default value of an uninitialized GroupTypeType field.
        /// </summary>
        [EnumDescription("Security", "Security")]
        Security = 0,
        [EnumDescription("Distribution", "Distribution")]
        Distribution = 1
    }

    #endregion
}
