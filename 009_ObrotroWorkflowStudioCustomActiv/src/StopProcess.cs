/*
 * Defines a workflow activity that runs the PowerShell Stop-Process cmdlet, plus a design-time
 * validator for it. The processes to stop can come from three sources: the ProcessName text, the
 * PID text, or objects bound to Input. At run time, ExtraParameterValidation joins the Input
 * objects into a name list in _processNames. It throws if no source names a target, or if any
 * listed name equals EnglishOnly.ALLPROCS. AddParameters appends PassThru to the parameters added
 * by the base class. StopProcessValidator repeats the target and ALLPROCS checks at design time,
 * collecting ValidationErrors instead of throwing, and also checks the Input binding and the
 * fault-handler rule for StopOnError.
 */
namespace Obrotro.WorkflowStudio.CustomActivities.PowerShell.V2
{
    using Obrotro.WorkflowStudio.Common;
    using Obrotro.WorkflowStudio.CustomActivities.Designers;
    using Obrotro.WorkflowStudio.CustomActivities.Editors;
    using Obrotro.WorkflowStudio.CustomActivities.PowerShell.V2.Properties;
    using Obrotro.WorkflowStudio.User;
    using System;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Drawing;
    using System.Globalization;
    using System.Management.Automation;
    using System.Management.Automation.Runspaces;
    using System.Workflow.ComponentModel;
    using System.Workflow.ComponentModel.Compiler;
    using System.Workflow.ComponentModel.Serialization;

    // Stop-Process [-Id] <Int32[]> [-PassThru] [-Force] 
    [ActivityTreePath("ActivityTreePath_WindowsPowershell", typeof(StopProcess))]
    [BindTypesOverride("Input", typeof(string), typeof(Process), typeof(Collection<string>), typeof(Collection<Process>))]
    [BaseActivityDesignerAttribute(ImageResourceName = "Resources.000_Stop Process_h32bit_32.png", AssemblyType = typeof(StopProcess))]
    [ToolboxBitmap(typeof(StopProcess), "Resources.000_Stop Process_h32bit_16.png")]
    [CTXPSCmdletInfoAttribute("Stop-Process")]
    [LocDescription("ActivityDesc_StopProcess", typeof(StopProcess))]
    [LocDisplayName("ActivityName_StopProcess", typeof(StopProcess))]    
    [Designer(typeof(BaseActivityDesigner))]
    [ActivityValidator(typeof(StopProcessValidator))]  
    [BindTypesOverride("Output", typeof(Process))]
    public class StopProcess : PSActivityBase
    {
        /// <summary>
        /// Workflow dependency properties back ProcessName and PID, so the CLR properties below
        /// keep their values in the activity's property store through GetValue and SetValue rather
        /// than in fields.
        /// </summary>
        public static DependencyProperty ProcessNameProperty = DependencyProperty.Register("ProcessName", typeof(string), typeof(StopProcess));
        /// <summary>
        /// PID is registered as a string even though its parameter attribute tags it IntList, so
        /// ids are entered and stored as text.
        /// </summary>
        public static DependencyProperty PIDProperty = DependencyProperty.Register("PID", typeof(string), typeof(StopProcess));
        
        [LocCategory("Parameters", typeof(StopProcess))]
        [LocDescription("PropDesc_StopProcess_ProcessName", typeof(StopProcess))]
        [Editor(typeof(TextEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Browsable(true)]
        
        [LocDisplayName("PropName_StopProcess_ProcessName", typeof(StopProcess))]
        [CTXPSParameterInfo("name", AttributeType = CTXPSParameterInfoAttribute.GALRETIAAttributeType.StringList)]
        public string ProcessName
        {
            get { return ((string)(base.GetValue(StopProcess.ProcessNameProperty))); }
            set { base.SetValue(StopProcess.ProcessNameProperty, value); }

        }

        [LocCategory("Parameters", typeof(StopProcess))]
        [LocDescription("PropDesc_StopProcess_PID", typeof(StopProcess))]
        [Editor(typeof(TextEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Browsable(true)]

        [LocDisplayName("PropName_StopProcess_PID", typeof(StopProcess))]
        [CTXPSParameterInfo("Id", AttributeType = CTXPSParameterInfoAttribute.GALRETIAAttributeType.IntList)]
        public string PID
        {
            get { return ((string)(base.GetValue(StopProcess.PIDProperty))); }
            set { base.SetValue(StopProcess.PIDProperty, value); }

        }


        /// <summary>
        /// Input is overridden only to attach designer attributes; both accessors defer to the base
        /// implementation.
        /// </summary>
        [LocCategory("Parameters", typeof(StopProcess))]
        [LocDescription("PropDesc_StopProcess_Input", typeof(StopProcess))]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [ShowInWFSEditors()]
        [LocDisplayName("PropName_StopProcess_Input", typeof(StopProcess))]
        public override object Input
        {
            get { return base.Input; }
            set { base.Input = value; }
        }

        /// <summary>
        /// Output is read-only in the property grid, and BindTypesOverride on the class types it as
        /// Process, which matches what Stop-Process emits when PassThru is given.
        /// </summary>
        [LocCategory("Read_Only_Output", typeof(StopProcess))]
        [LocDescription("PropDesc_StopProcess_Output", typeof(StopProcess))]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [ReadOnly(true)]
        [ShowInWFSEditors()]
        [LocDisplayName("PropName_StopProcess_Output", typeof(StopProcess))]
        [Output()]
        public override object Output
        {
            get { return base.Output; }
            set { base.Output = value; }
        }

       


        public StopProcess() {
            this.InitializeComponent();
        }

        /// <summary>
        /// Holds the names gathered from Input by ExtraParameterValidation, joined with
        /// EnglishOnly.COMMA_CHAR. It stays null when the Input wrapper returns null, and the same
        /// method later reads it for the target check and the ALLPROCS check.
        /// </summary>
        string _processNames = null;
        /// <summary>
        /// ExtraParameterValidation - overridable method that allows the derived activity the opportunity
        ///                            to do any of its own prechecks.
        /// </summary>
        protected override void ExtraParameterValidation()
        {
            // A null result skips the gathering entirely, while a non-null but empty collection
            // throws ERR_StopProcess_InputRequired, because then Input was supplied yet yields
            // nothing to stop.
            Collection<PSObject> psObjects = WrapInPSObjectCollectionIfNeeded(this.Input);
            if (psObjects != null)
            {
                if (psObjects.Count == 0)
                {
                    throw new Exception(Resources.ERR_StopProcess_InputRequired);
                }

                // Starting from an empty string lets the Length test below tell the first item
                // apart, so the joined list gets no leading separator.
                _processNames = "";
                for (int iItem = 0; iItem < psObjects.Count; iItem++)
                {
                    string str = null;

                    // Each item's name is chosen by precedence: its ProcessName property, then its
                    // Name property, and only if both are absent, the object's own ToString().
                    PSPropertyInfo pProp = psObjects[iItem].Properties[EnglishOnly.PSCmdlet_Parameter_ProcessName];

                    if (pProp == null)
                    {
                        pProp = psObjects[iItem].Properties[EnglishOnly.PSCmdlet_Parameter_Name];
                        if (pProp == null)
                        {
                            str = psObjects[iItem].ToString();
                        }
                        else
                        {
                            str = pProp.Value.ToString();
                        }
                    }
                    else
                    {
                        str = pProp.Value.ToString();
                    }

                    // Example: items named "notepad" and then "calc" give "notepad", followed by
                    // EnglishOnly.COMMA_CHAR, followed by "calc".
                    if (_processNames.Length == 0)
                    {
                        _processNames = str;
                    }
                    else
                    {
                        _processNames = _processNames + EnglishOnly.COMMA_CHAR + str;
                    }
                }
            }

            // Throws only when all three sources are empty. ProcessName and PID count as empty
            // when null or whitespace, and _processNames counts as empty when null or zero-length.
            // The message shows the display names of Input, ProcessName and PID.
            if (this.ProcessName == null || this.ProcessName.Trim().Length == 0)
            {
                if (this.PID == null || this.PID.Trim().Length == 0)
                {
                    if (_processNames == null || _processNames.Length == 0)
                    {
                        throw new Exception(
                            string.Format(CultureInfo.CurrentCulture,
                                            Resources.ERR_StopProcess_OneInputRequired,
                                            this.GetPropertyDisplayName(EnglishOnly.ActivityProp_Input),
                                            this.GetPropertyDisplayName(EnglishOnly.ActivityProp_ProcessName),
                                            this.GetPropertyDisplayName(EnglishOnly.ActivityProp_PID)));

                    }
                }
            }

            // ProcessName is split on the characters of EnglishOnly.COMMA_CHAR, and each entry is
            // trimmed and compared to ALLPROCS ordinally, ignoring case. One matching entry is
            // enough to throw, so "a, ALLPROCS-value " fails on its second entry.
            string strProp = this.ProcessName;
            if (strProp != null)
            {
                if (strProp.Trim().Length > 0)
                {
                    string[] valueList = strProp.Split(EnglishOnly.COMMA_CHAR.ToCharArray());
                    foreach (string s in valueList)
                    {
                        if (string.Compare(s.Trim(), EnglishOnly.ALLPROCS, StringComparison.OrdinalIgnoreCase) == 0)
                        {
                            throw new Exception(Resources.ERR_StopProcess_NoStopAll);
                        }
                    }
                }
            }
            // The same guard runs on the names collected from Input, so the ALLPROCS rule also
            // covers bound objects; the PID text gets no such check.
            strProp = _processNames;
            if (strProp != null)
            {
                if (strProp.Trim().Length > 0)
                {
                    string[] valueList = strProp.Split(EnglishOnly.COMMA_CHAR.ToCharArray());
                    foreach (string s in valueList)
                    {
                        if (string.Compare(s.Trim(), EnglishOnly.ALLPROCS, StringComparison.OrdinalIgnoreCase) == 0)
                        {
                            throw new Exception(Resources.ERR_StopProcess_NoStopAll);
                        }
                    }
                }
            }


        }


        /// <summary>
        /// AddParameters - overridable function that adds this target's parameters to the command
        /// </summary>
        protected override void AddParameters(Command cmd)
        {
            // The base parameters are added first, and PassThru is then appended to the same
            // command.
            base.AddParameters(cmd);

            // PassThru is added with a null value, as a bare switch.
            cmd.Parameters.Add(EnglishOnly.PSCmdlet_Parameter_PassThru, null);
        }

        [DebuggerNonUserCode]
        private void InitializeComponent()
        {
            this.Name = "stopProcess";
        }
    } 
    /// <summary>
    /// Design-time counterpart of ExtraParameterValidation. It records ValidationErrors instead of
    /// throwing, so the designer can list every problem at once.
    /// </summary>
    public class StopProcessValidator : System.Workflow.ComponentModel.Compiler.ActivityValidator
    {
        public override ValidationErrorCollection Validate(System.Workflow.ComponentModel.Compiler.ValidationManager manager, object obj)
        {

            // Any object that is not a StopProcess falls through to the return and gets an empty
            // collection.
            StopProcess stopProcess = obj as StopProcess;
            ValidationErrorCollection validationErrors = new ValidationErrorCollection();

            if (stopProcess != null)
            {
                // Checks run only once the activity has a parent; a StopProcess with no parent
                // gets an empty collection.
                if (stopProcess.Parent != null)
                {
                    // Fires only when ProcessName and PID both fail StringValidates and no binding
                    // is set on Input, which mirrors the run-time "one input required" check.
                    if (!stopProcess.StringValidates(stopProcess.ProcessName, StopProcess.ProcessNameProperty) &&
                        !stopProcess.StringValidates(stopProcess.PID, StopProcess.PIDProperty) &&
                           !stopProcess.IsBindingSet(StopProcess.InputProperty))
                    {
                        // Three errors share one resource, but each puts its own property's
                        // display name first and carries that property's name, so each of the
                        // three fields is flagged. The constructor arguments are error number 101,
                        // isWarning false, and the property name.
                        validationErrors.Add(new ValidationError(string.Format(CultureInfo.CurrentCulture,
                                Resources.VALERR_StopProcess_InputRequired,
                                stopProcess.GetPropertyDisplayName(EnglishOnly.ActivityProp_Input),
                                stopProcess.GetPropertyDisplayName(EnglishOnly.ActivityProp_ProcessName),
                                stopProcess.GetPropertyDisplayName(EnglishOnly.ActivityProp_PID)),
                                101, false, EnglishOnly.ActivityProp_Input));
                        validationErrors.Add(new ValidationError(string.Format(CultureInfo.CurrentCulture,
                                Resources.VALERR_StopProcess_InputRequired,
                                stopProcess.GetPropertyDisplayName(EnglishOnly.ActivityProp_ProcessName),
                                stopProcess.GetPropertyDisplayName(EnglishOnly.ActivityProp_Input),
                                stopProcess.GetPropertyDisplayName(EnglishOnly.ActivityProp_PID)),
                                101, false, EnglishOnly.ActivityProp_ProcessName));
                        validationErrors.Add(new ValidationError(string.Format(CultureInfo.CurrentCulture,
                                Resources.VALERR_StopProcess_InputRequired,
                                stopProcess.GetPropertyDisplayName(EnglishOnly.ActivityProp_PID),
                                stopProcess.GetPropertyDisplayName(EnglishOnly.ActivityProp_Input),
                                stopProcess.GetPropertyDisplayName(EnglishOnly.ActivityProp_ProcessName)),
                                101, false, EnglishOnly.ActivityProp_PID));


                    }
                    // The Input binding is checked even when other targets are set, because a bad
                    // binding is reported on its own.
                    if (!stopProcess.OptionalBindingValidates(StopProcess.InputProperty))
                    {
                        validationErrors.Add(new ValidationError(string.Format(CultureInfo.CurrentCulture,
                                Resources.VALERR_BadBinding,
                                stopProcess.GetPropertyDisplayName(EnglishOnly.ActivityProp_Input)),
                                101, false, EnglishOnly.ActivityProp_Input));
                    }

                    // The break stops after the first ALLPROCS match, so ProcessName gets at most
                    // one NoStopAll error however many entries match.
                    string strProp = stopProcess.ProcessName;
                    if (strProp != null)
                    {
                        if (strProp.Trim().Length > 0)
                        {
                            string[] valueList = strProp.Split(EnglishOnly.COMMA_CHAR.ToCharArray());
                            foreach (string s in valueList)
                            {
                                if (string.Compare(s.Trim(), EnglishOnly.ALLPROCS, StringComparison.OrdinalIgnoreCase) == 0)
                                {
                                    validationErrors.Add(new ValidationError(Resources.ERR_StopProcess_NoStopAll, 101, false, EnglishOnly.ActivityProp_ProcessName));
                                    break;
                                }
                            }
                        }
                    }

                    // With StopOnError false, the activity needs a FaultHandlersActivity child
                    // that holds at least one handler.
                    if (!stopProcess.StopOnError)
                    {
                        bool hasFaultHandler = false;
                        if (stopProcess.Activities != null)
                        {
                            for (int iActivity = 0; (iActivity < stopProcess.Activities.Count) && (!hasFaultHandler); iActivity++)
                            {
                                // The exact type comparison means only a FaultHandlersActivity
                                // itself is found, not a subclass. The loop ends at the first one
                                // found.
                                if (stopProcess.Activities[iActivity].GetType() == typeof(FaultHandlersActivity))
                                {
                                    hasFaultHandler = true;
                                    CompositeActivity faultHandlerContainer = (CompositeActivity)stopProcess.Activities[iActivity];
                                    // Example: a FaultHandlersActivity child with zero handlers
                                    // adds the StopOnError error here, and no such child adds it
                                    // below; either case yields exactly one error.
                                    if ((faultHandlerContainer.Activities == null) || (faultHandlerContainer.Activities.Count == 0))
                                    {
                                        validationErrors.Add(new ValidationError(string.Format(CultureInfo.CurrentCulture, Resources.VALERR_StopOnError,
                                            stopProcess.GetPropertyDisplayName(EnglishOnly.ActivityProp_StopOnError)),
                                            101, false, EnglishOnly.ActivityProp_StopOnError));

                                    }
                                }
                            }
                            if (!hasFaultHandler)
                            {
                                validationErrors.Add(new ValidationError(string.Format(CultureInfo.CurrentCulture, Resources.VALERR_StopOnError,
                                    stopProcess.GetPropertyDisplayName(EnglishOnly.ActivityProp_StopOnError)),
                                    101, false, EnglishOnly.ActivityProp_StopOnError));
                            }
                        }
                    }
                }
            }

            return validationErrors;

        } // Validate()

    }
}
