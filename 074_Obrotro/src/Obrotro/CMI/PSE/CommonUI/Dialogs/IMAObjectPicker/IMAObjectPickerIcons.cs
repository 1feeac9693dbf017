/*
 * Picker icon kinds numbered from Domain = 0 up to Folder = 15; each value comes from its
 * position, so inserting a member renumbers every one after it.
 */
using Obrotro.CMI.PSE.Core.Classes;

namespace Obrotro.CMI.PSE.CommonUI.Dialogs.IMAObjectPicker
{
    /// <summary>
    /// Icons being used inside the ImaObjectPicker.
    /// </summary>
    internal enum IMAObjectPickerIcons
    {
        Domain = 0,
        Builtin,
        CommonPrimaryInstance,
        Computer,
        Tree,
        User,
        Group,
        DomainLocalGroup,
        UniversalGroup,
        Container,
        Org,
        OrgUnit,
        Alias,
        Country,
        Locality,
        Folder
    };
}
