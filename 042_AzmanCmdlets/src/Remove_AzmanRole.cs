/*
 * Declares the internal class Remove_AzmanRole, which has no members.
 */
using System.Management.Automation;
using Microsoft.Interop.Security.AzRoles;

namespace AzmanCmdlets
{
    class Remove_AzmanRole
    {
    }
}
