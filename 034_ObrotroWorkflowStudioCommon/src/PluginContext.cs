/*
 * Holds two fixed GUID-formatted string constants in a static class with no state or methods.
 */
using System.Workflow.ComponentModel;
using System.Windows.Forms;
using System.Management.Automation;
using System.Windows.Threading;
using ActiproSoftware.SyntaxEditor.Addons.DotNet.Ast;
using DAL;


using System.Xml.Schema;
using System.Xml.Serialization;


using System.Workflow.ComponentModel.Design;
using System.Workflow.Activities;




namespace Obrotro.WorkflowStudio.Common
{
    public static class PluginContext
    {
        /// <summary>
        /// Being const, this value is copied into each calling assembly at compile time, so
        /// changing it requires rebuilding those callers.
        /// </summary>
        public const string WORKFLOWLIST = "{CCEEE168-3848-4c32-8727-67DF3BF0F449}";
        public const string JOBSLIST = "{B8332453-AA58-46bd-A407-8D32F8D93F12}";
    }
}
