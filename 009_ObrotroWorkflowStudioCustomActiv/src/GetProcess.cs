/*
 * Wraps the PowerShell Get-Process cmdlet as a workflow activity. Processes can be chosen by name
 * (ProcName), by id (PID) or from objects handed in through InputProcs. ExtraParameterValidation
 * turns InputProcs into one separator-joined string kept in _processNames, and it insists that at
 * least one of the three sources is non-blank. AddParameters then splits that string back into an
 * array for the Name parameter, so it only sees input names if validation has already run on the
 * same instance. After the run, PostProcessRunspace records how many results came back as tracking
 * data, then hands on to the base class.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Design;
using System.Globalization;
using System.Management.Automation;
using System.Management.Automation.Runspaces;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.Activities;
using Obrotro.WorkflowStudio.Common;
using Obrotro.WorkflowStudio.CustomActivities.Designers;
using Obrotro.WorkflowStudio.CustomActivities.Editors;
using Obrotro.WorkflowStudio.CustomActivities.PowerShell.V2.Properties;
using Obrotro.WorkflowStudio.User;

namespace Obrotro.WorkflowStudio.CustomActivities.PowerShell.V2
{
    [ToolboxBitmap(typeof(GetProcess), "Resources.000_GetProcess_h32bit_16.png")]
    [CTXPSCmdletInfoAttribute("Get-Process")]
    [WorkflowStudio.Common.LocDisplayNameAttribute("ActivityName_GetProcess", typeof(GetProcess))]
    [WorkflowStudio.Common.LocDescriptionAttribute("ActivityDesc_GetProcess", typeof(GetProcess))]
    [WorkflowStudio.Common.ActivityTreePathAttribute("ActivityTreePath_WindowsPowershell", typeof(GetProcess))]
    [ActivityValidator(typeof(GetProcessValidator))]
    [BindTypesOverride("Input", new Type[] { typeof(string) })]
    [BindTypesOverride("Output", new Type[] { typeof(System.Diagnostics.Process) })]
    [Designer(typeof(BaseActivityDesigner))]
    [BaseActivityDesignerAttribute(ImageResourceName = "Resources.000_GetProcess_h32bit_32.png", AssemblyType = typeof(GetProcess))]
    public class GetProcess : PSActivityBase
    {
        // Shared state between ExtraParameterValidation, which writes it, and AddParameters, which
        // reads it. It is only reassigned when InputProcs yields a collection; otherwise it keeps
        // whatever an earlier validation on this instance left in it.
        private string _processNames; 


        public static DependencyProperty ProcNameProperty = DependencyProperty.Register("ProcName", typeof(string), typeof(GetProcess));

        [WorkflowStudio.Common.LocDescriptionAttribute("PropDesc_GetProcess_Name", typeof(GetProcess))]
        [LocDisplayNameAttribute("PropName_GetProcess_Name", typeof(GetProcess))]
        [LocCategoryAttribute("Parameters", typeof(GetProcess))]
        [Editor(typeof(TextEditor), typeof(UITypeEditor))]
        [LocDefaultValueAttribute(typeof(string), "ALLPROCS", typeof(GetProcess), ResourceSet = "Obrotro.WorkflowStudio.CustomActivities.PowerShell.V2.EnglishOnly")]
        [CTXPSParameterInfoAttribute("name", AttributeType = CTXPSParameterInfoAttribute.GALRETIAAttributeType.String)]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public string ProcName
        {
            get { return (string)GetValue(ProcNameProperty); }
            set { SetValue(ProcNameProperty, value); }
        }

        public static DependencyProperty PIDProperty = DependencyProperty.Register("PID", typeof(string), typeof(GetProcess));

        // PID is held as a string; ExtraParameterValidation only checks that it is non-blank, not
        // that it parses as a number.
        [WorkflowStudio.Common.LocDescriptionAttribute("PropDesc_GetProcess_PID", typeof(GetProcess))]
        [LocDisplayNameAttribute("PropName_GetProcess_PID", typeof(GetProcess))]
        [LocCategoryAttribute("Parameters", typeof(GetProcess))]
        [Editor(typeof(TextEditor), typeof(UITypeEditor))]
        [CTXPSParameterInfoAttribute("id", AttributeType = CTXPSParameterInfoAttribute.GALRETIAAttributeType.Int)]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public string PID
        {
            get { return (string)GetValue(PIDProperty); }
            set { SetValue(PIDProperty, value); }
        }


        // Hidden from the property grid but still serialized; the visible input for this activity
        // is InputProcs, which is the property validation reads.
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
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

        public static DependencyProperty InputProcsProperty = DependencyProperty.Register("InputProcs", typeof(object), typeof(GetProcess));

        [WorkflowStudio.Common.LocDescriptionAttribute("PropDesc_GetProcess_Input", typeof(GetProcess))]
        [LocDisplayNameAttribute("PropName_GetProcess_Input", typeof(GetProcess))]
        [LocCategoryAttribute("Parameters", typeof(GetProcess))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [ShowInWFSEditors()]
        [Browsable(true)]
        public object InputProcs
        {
            get { return GetValue(InputProcsProperty); }
            set { SetValue(InputProcsProperty, value); }
        }

        // Read-only in the grid; PostProcessRunspace inspects it after the run to count the
        // processes found.
        [WorkflowStudio.Common.LocDescriptionAttribute("PropDesc_GetProcess_Output", typeof(GetProcess))]
        [LocDisplayNameAttribute("PropName_GetProcess_Output", typeof(GetProcess))]
        [LocCategoryAttribute("Read_Only_Output", typeof(GetProcess))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Output]
        [ShowInWFSEditors()]
        [Browsable(true)]
        [ReadOnly(true)]
        public override object Output
        {
            get
            {
                return base.Output;
            }
            set
            {
                base.Output = value;
            }
        }

        public GetProcess()
        {
            InitializeComponent();
            // Starting with the all-processes value means a fresh activity already passes the
            // one-source-required check in ExtraParameterValidation; it matches the
            // LocDefaultValue declared on ProcName.
            ProcName = EnglishOnly.ALLPROCS;
        }

        [DebuggerNonUserCode]
        private void InitializeComponent()
        {
            this.Name = "getProcess";
        }

        protected override void ExtraParameterValidation()
        {
            Collection<PSObject> listAsCollection = WrapInPSObjectCollectionIfNeeded(InputProcs);

            // A null collection skips the gathering entirely and leaves _processNames as it was.
            if (listAsCollection != null)
            {
                // Input that resolves to an empty collection is rejected outright, even when
                // ProcName or PID is filled in.
                if (listAsCollection.Count == 0)
                {
                    throw new Exception(Resources.ERR_GetProcess_NoNameOrObj);
                }

                // Reset before gathering so names from a previous validation are not appended to.
                _processNames = "";
                for (int n = 0; n < listAsCollection.Count; n++)
                {
                    // This tests the accumulated string rather than n == 0, so no leading
                    // separator appears when the first items contribute nothing (no Name property
                    // and a null BaseObject, or a Name that trims to empty). The next usable item
                    // is then treated as the first. Example: an item whose Name is "notepad "
                    // followed by a plain string "calc" gives "notepad" + COMMA_CHAR + "calc".
                    if (_processNames.Length == 0)
                    {
                        // A Name property takes precedence over the base object, and only the Name
                        // value is trimmed; the base object's text is used exactly as ToString
                        // returns it.
                        if (listAsCollection[n].Properties[EnglishOnly.PropName_Name] != null)
                        {
                            _processNames = listAsCollection[n].Properties[EnglishOnly.PropName_Name].Value.ToString().Trim();
                        }
                        else if (listAsCollection[n].BaseObject != null)
                        {
                            _processNames = listAsCollection[n].BaseObject.ToString();
                        }
                    }
                    else
                    {
                        if (listAsCollection[n].Properties[EnglishOnly.PropName_Name] != null)
                        {
                            _processNames = _processNames + EnglishOnly.COMMA_CHAR + listAsCollection[n].Properties[EnglishOnly.PropName_Name].Value.ToString().Trim();
                        }
                        else if (listAsCollection[n].BaseObject != null)
                        {
                            _processNames = _processNames + EnglishOnly.COMMA_CHAR + listAsCollection[n].BaseObject.ToString();
                        }
                    }
                }
            }

            // Passes if any one of ProcName, PID or the gathered names is non-blank. Only when all
            // three are empty does it throw, naming the three properties by their display names.
            if ((ProcName == null) || (ProcName.Trim().Length == 0))
            {
                if ((PID == null) || (PID.Trim().Length == 0))
                {
                    if ((_processNames == null) || (_processNames.Length == 0))
                    {
                        throw new Exception(String.Format(CultureInfo.CurrentCulture, Resources.ERR_GetProcess_InputRequired,
                                GlobalUtilities.GetPropertyDisplayName(this, EnglishOnly.ActivityProp_Input),
                                GlobalUtilities.GetPropertyDisplayName(this, EnglishOnly.ActivityProp_ProcName),
                                GlobalUtilities.GetPropertyDisplayName(this, EnglishOnly.ActivityProp_PID)));
                    }
                }
            }
        }

        protected override void AddParameters(Command cmd)
        {
            base.AddParameters(cmd);

            // Only the names gathered from InputProcs are handled here; ProcName and PID are not
            // touched by this override.
            if ((_processNames != null) && (_processNames.Length > 0))
            {
                // Splitting on ',' relies on the same character as EnglishOnly.COMMA_CHAR used
                // when joining, and a single name containing a comma comes out as two entries.
                string[] processes = _processNames.Split(',');

                // The whole array goes in as the value for the Name parameter, e.g. {"notepad",
                // "calc"} from the joined string above.
                UpdateParameter(cmd, EnglishOnly.PSCmdlet_Parameter_Name, processes);
            }
        }

        protected override void PostProcessRunspace(ref Runspace theRunSpace)
        {
            // Result count for tracking: a null Output gives 0, a collection gives its Count, and
            // any other single object counts as 1.
            if (Output == null)
            {
                TrackData(EnglishOnly.UserTrack_Key_GetProc_NumFound, String.Format(Resources.UserTrack_Value_GetProc_NumFound, 0.ToString()));
            }
            else
            {
                if (Output is ICollection)
                {
                    ICollection theList = Output as ICollection;
                    if (theList != null)
                    {
                        TrackData(EnglishOnly.UserTrack_Key_GetProc_NumFound, String.Format(Resources.UserTrack_Value_GetProc_NumFound, theList.Count.ToString()));
                    }
                }
                else
                {
                    TrackData(EnglishOnly.UserTrack_Key_GetProc_NumFound, String.Format(Resources.UserTrack_Value_GetProc_NumFound, 1.ToString()));
                }
            }

            // The count is taken from Output before the base post-processing runs on the runspace.
            base.PostProcessRunspace(ref theRunSpace);
        }
    }
}
