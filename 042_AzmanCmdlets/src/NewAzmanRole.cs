/*
 * Copies Azman roles, given as PSObjects by parameter or from the pipeline, into new
 * application-level roles of the same name, under an Impersonator built from the inherited hToken.
 * For each source role it creates and submits the role, then sets and submits its description. It
 * then adds the source role's operations, tasks and member SIDs and submits again. Any exception
 * ends the pipeline with a terminating error.
 */
using System;
using System.Management.Automation;
using Microsoft.Interop.Security.AzRoles;
using Obrotro.WorkflowStudio.Helpers;

namespace AzmanCmdlets
{
    /// <summary>
    /// <para>New-AzmanRole cmdlet creates new Azman Role
    /// usage: 
    ///   New-AzmanRole -Role $roleObject                    // copies the specified role objects
    ///   $roleObject | New-AzmanRole                        // copies the piped role objects
    /// </para>
    /// <para type="description">The New-AzmanRole cmdlet creates a new Role .</para>
    /// </summary>
    /// <remarks> </remarks>
    ///
    [Cmdlet("New", "AzmanRole")] 
    public class NewAzmanRole : AzmanCmdletBase 
    { 
        // cmdlet parameters..
        private System.Management.Automation.PSObject[] role;

        //
        // Parameters..
        //

        /// <summary>
        ///    <para type="description">Role object to copy from.</para> 
        /// </summary>
        [Parameter(Position=0,ValueFromPipeline=true, ValueFromPipelineByPropertyName=true)]
        public System.Management.Automation.PSObject[] Role
        {
            get { return role; }
            set { role = value; }
        }
        
        #region overrides
        protected override void ProcessRecord()
        {
            Impersonator imp = new Impersonator(this.hToken);

            try
            {
                try
                {
                    // A missing Role is not skipped: the ArgumentNullException is caught below and
                    // reported as a terminating error.
                    if (role == null)
                        throw new ArgumentNullException();

                    foreach (PSObject obj in role)
                    {
                        // Each object must wrap an IAzRole; any other base object fails the cast
                        // and ends the pipeline through the catch below.
                        IAzRole origRole = (IAzRole)obj.BaseObject;

                        System.Globalization.CultureInfo culInfo = System.Globalization.CultureInfo.CurrentUICulture;
                        string strFormatInfo = AzmanCmdlets.Properties.Resources.VERBOSE_ROLEFOUND_NEWAZROLE_FORMAT;
                        object[] argsVerbose1 = { origRole.Name };

                        WriteVerbose(String.Format(culInfo,
                                                    strFormatInfo,
                                                    argsVerbose1));

                        IAzRole newRole = AzmanApp.CreateRole(origRole.Name, null);
                        // Both the application and the new role are submitted before any links are
                        // added, so a failure while copying operations, tasks or members leaves a
                        // role that already has its name and description.
                        AzmanApp.Submit(0, null);
                        newRole.Description = origRole.Description;
                        newRole.Submit(0, null);

                        strFormatInfo = AzmanCmdlets.Properties.Resources.VERBOSE_SETDESC_NEWAZROLE_FORMAT;
                        object[] argsVerbose2 = { newRole.Description };

                        WriteVerbose(String.Format(culInfo,
                                                    strFormatInfo,
                                                    argsVerbose2));

                        foreach (object op in (System.Array)origRole.Operations)
                        {
                            strFormatInfo = AzmanCmdlets.Properties.Resources.VERBOSE_ADDOP_NEWAZROLE_FORMAT;
                            object[] argsVerbose3 = { op.ToString() };

                            WriteVerbose(String.Format(culInfo,
                                                        strFormatInfo,
                                                        argsVerbose3));

                            newRole.AddOperation((String)op, null);
                        }
                        foreach (object name in (System.Array)origRole.Tasks)
                        {
                            strFormatInfo = AzmanCmdlets.Properties.Resources.VERBOSE_ADDTASK_NEWAZROLE_FORMAT;
                            object[] argsVerbose4 = {(string) name};

                            WriteVerbose(String.Format(culInfo,
                                                        strFormatInfo,
                                                        argsVerbose4));
                            newRole.AddTask((String)name, null);
                        }

                        foreach (object name in (System.Array)origRole.Members)
                        {
                            strFormatInfo = AzmanCmdlets.Properties.Resources.VERBOSE_ADDMEMBER_NEWAZROLE_FORMAT;
                            object[] argsVerbose5 = { name.ToString() };

                            WriteVerbose(String.Format(culInfo,
                                                        strFormatInfo,
                                                        argsVerbose5));
                            // Members are copied as SID strings with AddMember rather than by
                            // account name, so no name lookup happens here.
                            newRole.AddMember((String)name, null);
                        }

                        // This Submit commits the copied operations, tasks and members for this
                        // role before the next source role is handled.
                        newRole.Submit(0, null);
                    }
                }
                catch (Exception e)
                {
                    // Roles fully copied earlier in the loop stay in the store; the ErrorRecord
                    // wraps the original exception.
                    ThrowTerminatingError(new ErrorRecord(e, AzmanCmdlets.Properties.Resources.ERR_FAILNEWROLE_NEWAZROLE, ErrorCategory.NotImplemented, null));
                }
            }
            finally
            {
                if (imp != null)
                    ((IDisposable)imp).Dispose();
            }
        }
        #endregion
    } 

}
