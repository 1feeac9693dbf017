/*
 * Declares the internal class Copy_AzmanApp, which has no fields, properties or methods.
 */
using System.Management.Automation.Runspaces;
using System.Management.Automation;
using System.Security.Principal;
using Microsoft.Interop.Security.AzRoles;
using Obrotro.WorkflowStudio.Helpers;

namespace AzmanCmdlets
{
    class Copy_AzmanApp
    {
    }
}
