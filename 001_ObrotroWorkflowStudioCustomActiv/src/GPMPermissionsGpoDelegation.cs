/*
 * Lists three GPO delegation permission levels, which property grids display and convert through
 * GPMPermissionsGpoDelegationConverter.
 */
using System.ComponentModel;
using Obrotro.WorkflowStudio.CustomActivities.Editors.Properties;

namespace Obrotro.WorkflowStudio.CustomActivities.Editors
{
    [TypeConverter(typeof(GPMPermissionsGpoDelegationConverter))]
    public enum GPMPermissionsGpoDelegation
    {
        permGPORead = 0x010100,
        permGPOEdit = 0x010101,
        permGPOEditSecurityAndDelete = 0x010102
    }
}
