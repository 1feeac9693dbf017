/*
 * Declares the common base class for the XenApp activities here, such as GetXAApplicationAccounts,
 * GetXAServerLoad and RemoveXAServer. It extends PSActivityBase and carries class-level metadata:
 * the snap-in assembly to hide, and the list of assemblies an activity references. Its only member
 * hides the inherited Input property in the property grid. A subclass that wants Input visible has
 * to override it again with Browsable(true).
 */
using System;
using System.ComponentModel.Design;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Serialization;
using System.ComponentModel;
using Obrotro.WorkflowStudio.CustomActivities.Editors;
using Obrotro.WorkflowStudio.CustomActivities.Designers;
using System.Drawing.Design;
using Obrotro.WorkflowStudio.User;
using Obrotro.WorkflowStudio.Common;
using System.Workflow.ComponentModel.Design;
using System.Windows.Forms;

namespace Obrotro.WorkflowStudio.Activities.XenAppActivityLibrary
{
    // The attributes name the snap-in assembly and the full set of assemblies by their full
    // identity strings. Each name has to match the deployed assembly exactly, including version
    // and public key token.
    [HiddenPSSnapIn("Obrotro.XenApp.Commands, Version=1.0.0.0, Culture=neutral, PublicKeyToken=334ca49fc17d4db1")]
    [ActivityReferenceAssemblies(new string[] {"Obrotro.XenApp.Commands, Version=1.0.0.0, Culture=neutral, PublicKeyToken=334ca49fc17d4db1",
                                                "Obrotro.Commands.HelpGenerator.Attributes, Version=1.0.0.0, Culture=neutral, PublicKeyToken=0e2ebf8b5b86d6ce",
                                                "Obrotro.Diagnostics, Version=1.0.19.0, Culture=neutral, PublicKeyToken=7110990e26881462",
                                                "Obrotro.Diagnostics.Recorder.Cdf, Version=1.0.19.0, Culture=neutral, PublicKeyToken=7110990e26881462",
                                                "Obrotro.IconConverter, Version=1.0.0.0, Culture=neutral, PublicKeyToken=0e2ebf8b5b86d6ce",
                                                "Obrotro.IMA, Version=0.0.0.0, Culture=neutral, PublicKeyToken=9a3e1481111787da",
                                                "Obrotro.IMA.Interop, Version=1.0.0.0, Culture=neutral, PublicKeyToken=334ca49fc17d4db1",
                                                "Obrotro.IMA.RemoteAccessClient, Version=1.0.0.0, Culture=neutral, PublicKeyToken=9a3e1481111787da",
                                                "Obrotro.Streaming.Profiles, Version=1.0.0.0, Culture=neutral, PublicKeyToken=0e2ebf8b5b86d6ce",
                                                "Obrotro.XenApp.Commands.Data, Version=1.0.0.0, Culture=neutral, PublicKeyToken=334ca49fc17d4db1",
                                                "Obrotro.XenApp.Commands.Service, Version=1.0.0.0, Culture=neutral, PublicKeyToken=334ca49fc17d4db1" })]
    public class XenAppActivityBase : PSActivityBase
    {

        #region XenAppActivityBase overidden properties
        // This override only forwards to PSActivityBase. It exists so that Browsable(false) hides
        // Input by default for every activity derived from this class.
        [Browsable(false)]      
        public override object Input
        {
            get
            {
                return base.Input;
            }
            set
            {
                base.Input = value;
            }
        }

        #endregion
    }

}
