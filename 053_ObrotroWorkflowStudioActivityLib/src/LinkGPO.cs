/*
 * Links an existing Group Policy object to a directory container as a workflow activity step, and
 * publishes the linked GPO as an output. The GPO comes either from a bound GPOObject input or from
 * a domain plus a name or GUID. Setting the domain fills name and GUID lists, which the two
 * getters hand to the shared drop-down editor. Execute trims the inputs, resolves the GPO, checks
 * that it is in the same domain as the target container, then asks GPMC to create the link on that
 * container. LinkGPOValidator checks at design time that enough inputs are present and that a
 * literal GUID is well formed.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using System.Drawing.Design;
using Obrotro.WorkflowStudio.ActivityLibrary;
using Obrotro.WorkflowStudio.ActivityLibrary.ActivityUtilities;
using Obrotro.WorkflowStudio.User;
using Obrotro.WorkflowStudio.CustomActivities.Editors;
using Obrotro.WorkflowStudio.Common;

using Obrotro.WorkflowStudio.CustomActivities;
using Obrotro.WorkflowStudio.CustomActivities.Designers;

using System.DirectoryServices;

namespace Obrotro.WorkflowStudio.ActivityLibrary.GroupPolicy
{
    /// <summary>
    /// Each execution of this activity creates one GPO link. The designer, toolbox images and
    /// validator are attached through these attributes, and display strings come from resources
    /// keyed on this type.
    /// </summary>
    [LocDescription("ActivityDesc_LinkGPO", typeof(LinkGPO))]
    [LocDisplayName("ActivityName_LinkGPO", typeof(LinkGPO))]
    [ActivityTreePath("ActivityTreePath_GroupPolicy", typeof(LinkGPO))]
    [Designer(typeof(BaseActivityDesigner))]
    [BaseActivityDesigner(ImageResourceName = "Resources.LinkGPO32.png", AssemblyType = typeof(LinkGPO))]
    [ToolboxBitmap(typeof(LinkGPO), "Resources.LinkGPO16.png")]
    [ActivityValidator(typeof(LinkGPOValidator))]
    public class LinkGPO : ActivityBase
    {
        /// <summary>
        /// Backing store for the bindable GPOObject input. When it is non-null at run time it takes
        /// precedence over the domain, name and GUID properties.
        /// </summary>
        public static DependencyProperty InputGPOProperty = DependencyProperty.Register("InputGPO", typeof(System.Object), typeof(LinkGPO));
        public static DependencyProperty GPODomainProperty = DependencyProperty.Register("GPODomain", typeof(System.String), typeof(LinkGPO));
        public static DependencyProperty GPOGuidProperty = DependencyProperty.Register("GPOGuid", typeof(System.String), typeof(LinkGPO));
        public static DependencyProperty GPONameProperty = DependencyProperty.Register("GPOName", typeof(System.String), typeof(LinkGPO));
        public static DependencyProperty TargetContainerProperty = DependencyProperty.Register("TargetContainer", typeof(System.String), typeof(LinkGPO));
        /// <summary>
        /// Holds the output GPO. It is written only after the link has been created without error.
        /// </summary>
        public static DependencyProperty GPOOutputProperty = DependencyProperty.Register("GPOOutput", typeof(System.Object), typeof(LinkGPO));
        /// <summary>
        /// Drop-down choices for GPOGuid and GPOName. Both are refreshed together whenever
        /// GPODomain is assigned, and they stay null until then.
        /// </summary>
        private string[] _GuidList;
        private string[] _NameList;

        private void InitializeComponent()
        {
            this.Name = "linkGPO";
        }

        public LinkGPO()
        {
            InitializeComponent();
        }
        
        [BindTypes(new Type[] { typeof(GPOObject) })]
        [Category("Parameters (find GPO by input)")]
        [LocDisplayName("PropName_InputGPO", typeof(LinkGPO))]
        [LocDescription("PropDesc_InputGPO_LinkGPO", typeof(LinkGPO))]
        public object InputGPO
        {
            get
            {
                return base.GetValue(LinkGPO.InputGPOProperty);
            }
            set
            {
                base.SetValue(LinkGPO.InputGPOProperty, value);
            }
        }

        [Category("Parameters (find GPO by name)")]
        [LocDisplayName("PropName_GPODomain", typeof(LinkGPO))]
        [LocDescription("PropDesc_GPODomain_LinkGPO", typeof(LinkGPO))]
        [Editor(typeof(Obrotro.WorkflowStudio.CustomActivities.Editors.TextEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public string GPODomain
        {
            get
            {
                return (String)base.GetValue(LinkGPO.GPODomainProperty);
            }

            set
            {
                base.SetValue(LinkGPO.GPODomainProperty, value);
                // Each assignment passes the new domain to GPOHelper.GetGPOList and rebuilds both
                // choice lists from the one returned collection, replacing any lists from an
                // earlier domain.
                Collection<GPMGMTLib.GPMGPO> GPOList = GPOHelper.GetGPOList(value);

                _GuidList = GPOHelper.GetListEntriesForGuids(GPOList);
                _NameList = GPOHelper.GetListEntriesForNames(GPOList);
            }
        }

        [Category("Parameters (find GPO by name)")]
        [LocDisplayName("PropName_GPOGUID", typeof(LinkGPO))]
        [LocDescription("PropDesc_GPOGUID_LinkGPO", typeof(LinkGPO))]
        [Editor(typeof(DropDownList), typeof(UITypeEditor))]
        public string GPOGuid
        {
            get
            {
                // DropDownList.listEntries is shared static state, so reading this property points
                // the editor at the GUID choices. Reading GPOName afterwards switches it to the
                // name choices.
                DropDownList.listEntries = _GuidList;
                return (String)base.GetValue(LinkGPO.GPOGuidProperty);
            }

            set
            {
                base.SetValue(LinkGPO.GPOGuidProperty, value);
            }
        }

        [Category("Parameters (find GPO by name)")]
        [LocDisplayName("PropName_GPOName", typeof(LinkGPO))]
        [LocDescription("PropDesc_GPOName_LinkGPO", typeof(LinkGPO))]
        [Editor(typeof(DropDownList), typeof(UITypeEditor))]
        public string GPOName
        {
            get
            {
                // Switches the same shared editor list to the name choices from the last GPODomain
                // assignment.
                DropDownList.listEntries = _NameList;
                return (String)base.GetValue(LinkGPO.GPONameProperty);
            }

            set
            {
                base.SetValue(LinkGPO.GPONameProperty, value);
            }
        }

        [LocCategory("Parameters", typeof(LinkGPO))]
        [LocDisplayName("PropName_TargetContainer", typeof(LinkGPO))]
        [LocDescription("PropDesc_TargetContainer", typeof(LinkGPO))]
        [Editor(typeof(DSOUPicker), typeof(UITypeEditor))]
        [DSOUPickerConfiguration(true)]
        public string TargetContainer
        {
            get
            {
                return (System.String)base.GetValue(LinkGPO.TargetContainerProperty);
            }
            set
            {
                base.SetValue(LinkGPO.TargetContainerProperty, value);
            }
        }

        [Output]
        [BindTypes(new Type[] { typeof(GPOObject) })]
        [LocCategory("Category_ReadOnlyOutput", typeof(LinkGPO))]
        [LocDisplayName("PropName_LinkedGPO", typeof(LinkGPO))]
        [LocDescription("PropDesc_LinkedGPO", typeof(LinkGPO))]
        [ReadOnly(true)]
        public object GPOOutput
        {
            get { return base.GetValue(LinkGPO.GPOOutputProperty); }
            set { base.SetValue(LinkGPO.GPOOutputProperty, value); }
        }
        
        protected override ActivityExecutionStatus Execute(ActivityExecutionContext executionContext)
        {
            // ExpandStringProperties runs before any property is read, so every value taken below
            // is read after it.
            base.ExpandStringProperties(executionContext.Activity);

            string strGPONameValue = GPOName;
            if (strGPONameValue != null && strGPONameValue.Trim().Length > 0)
            {
                strGPONameValue = strGPONameValue.Trim();
            }

            string strGPOGuidValue = GPOGuid;
            if (strGPOGuidValue != null && strGPOGuidValue.Trim().Length > 0)
            {
                strGPOGuidValue = strGPOGuidValue.Trim();
            }

            string strTargetContainerValue = TargetContainer;
            if (strTargetContainerValue != null && strTargetContainerValue.Trim().Length > 0)
            {
                strTargetContainerValue = strTargetContainerValue.Trim();
                // Drops everything up to and including the first forward slash found at or after
                // the length of the LDAP prefix. When no such slash exists, IndexOf gives -1, the
                // start index becomes 0, and the whole trimmed string is kept.
                strTargetContainerValue = strTargetContainerValue.Substring(strTargetContainerValue.IndexOf(EnglishOnly.ForwardSlash, EnglishOnly.LDAPPrefix.Length) + 1);
            }

            GPMGMTLib.GPMGPO gpo = null;

            // A bound input wins: its domain, display name and ID are used to look the GPO up
            // again. An input that GetAs cannot turn into a GPOObject is rejected.
            if (InputGPO != null)
            {
                GPOObject _GPOObject = null;

                base.GetAs<GPOObject>(InputGPO, ref _GPOObject);

                if (_GPOObject != null)
                {
                    gpo = GPOHelper.GetGPO(_GPOObject.DomainName, _GPOObject.DisplayName, _GPOObject.ID);
                }
                else
                {
                    throw new System.ArgumentException(string.Format(Obrotro.WorkflowStudio.ActivityLibrary.GroupPolicy.Properties.Resources.ERR_PropertyNotRightType, Obrotro.WorkflowStudio.ActivityLibrary.GroupPolicy.Properties.Resources.PropName_InputGPO));
                }
            }

            // Without an input, at least one of GUID or name must be non-empty. This check and the
            // container check below throw before the try block, so their messages reach the caller
            // without the ERR_SomeError wrapping.
            if (InputGPO == null)
            {
                if (strGPOGuidValue == null || strGPOGuidValue.Length == 0)
                {
                    if (strGPONameValue == null || strGPONameValue.Length == 0)
                    {
                        throw new System.ArgumentException(string.Format(Properties.Resources.ERR_RequiredProperties_12, Properties.Resources.PropName_InputGPO, Properties.Resources.PropName_GPOName, Properties.Resources.PropName_GPOGUID));
                    }
                }
            }

            if (strTargetContainerValue == null || strTargetContainerValue.Length == 0)
            {
                throw new System.ArgumentException(string.Format(Properties.Resources.ERR_RequiredProperties_13, Properties.Resources.PropName_TargetContainer));
            }

            try
            {
                //convert to domain only path from the value like ldap:///dc=XXXXX,dc=com/OU=2,OU=3
                string tmpDomainPath = strTargetContainerValue;
                // Paths that begin with the domain-component prefix get a leading comma before
                // going to GetDomainDNSFromPath. Other paths are passed as they are.
                if (tmpDomainPath.StartsWith(EnglishOnly.LDAPDomainControllerPrefix, StringComparison.InvariantCultureIgnoreCase))
                {
                    tmpDomainPath = "," + tmpDomainPath;
                }

                string strDomain = GPOHelper.GetDomainDNSFromPath(tmpDomainPath);

                // Reached only when no input GPO was given, so the lookup uses GPODomain with the
                // trimmed name and GUID.
                if (gpo == null)
                {
                    gpo = GPOHelper.GetGPO(GPODomain.Trim(), strGPONameValue, strGPOGuidValue);
                }

                if (gpo == null)
                {
                    throw new System.ArgumentException(Properties.Resources.ERR_NoGPOFoundMatchingProperties);
                }

                // Case-insensitive comparison. A GPO from a different domain than the container's
                // is refused before anything is written.
                if (string.Compare(gpo.DomainName, strDomain, true) != 0)
                {
                    throw new System.ArgumentException(Properties.Resources.ERR_GPOAndTargetContainerInDiffDomains);
                }

                // Wrapped before the link is made, so the output describes the GPO as it was found
                // by the lookup.
                GPOObject outputGPO = new GPOObject(gpo);

                GPMGMTLib.GPMClass objGPM = new GPMGMTLib.GPMClass();
                // Binds to the container's domain through any available domain controller, then
                // resolves the trimmed container path to the scope object that receives the link.
                GPMGMTLib.GPMDomainClass objDomain = (GPMGMTLib.GPMDomainClass)objGPM.GetDomain(strDomain, null, (int)objGPM.GetConstants().UseAnyDC);
                GPMGMTLib.GPMSOM objSOM = (GPMGMTLib.GPMSOM)objDomain.GetSOM(strTargetContainerValue);
                try
                {
                    // Creates the link with -1 as the position argument. A failure whose message
                    // contains the MSG_AlreadyExists text becomes an ERR_GPOAlreadyLinked error
                    // naming the GPO and container, and any other failure is rethrown.
                    objSOM.CreateGPOLink(-1, gpo);
                }
                catch (System.Exception ex)
                {
                    if (ex.Message.Contains(Properties.Resources.MSG_AlreadyExists))
                    {
                        throw new System.ArgumentException(string.Format(Obrotro.WorkflowStudio.ActivityLibrary.GroupPolicy.Properties.Resources.ERR_GPOAlreadyLinked, gpo.DisplayName, strTargetContainerValue));
                    }
                    else
                    {
                        throw ex;
                    }
                }

                //output;
                this.GPOOutput = base.ToObject(outputGPO);
            }
            catch (System.Exception ex)
            {
                // Every failure inside the try, including the ArgumentExceptions raised above, is
                // rethrown as a plain Exception. Its message starts with ERR_SomeError and, when
                // there is an inner exception, appends that exception's full text after a new
                // line.
                string strErrorMessage = String.Format(Obrotro.WorkflowStudio.ActivityLibrary.GroupPolicy.Properties.Resources.ERR_SomeError, ex.Message.ToString());
                if (ex.InnerException != null && ex.InnerException.ToString().Length > 0)
                {
                    strErrorMessage += string.Format(Obrotro.WorkflowStudio.ActivityLibrary.GroupPolicy.Properties.Resources.ERR_AdditionalErrorInfo, Environment.NewLine, ex.InnerException.ToString());
                }

                throw new System.Exception(strErrorMessage);
            }

            return ActivityExecutionStatus.Closed;
        }
    }

    /// <summary>
    /// Design-time checks for LinkGPO. Errors are returned rather than thrown, and each one uses
    /// number 101 and is marked as an error, not a warning.
    /// </summary>
    public class LinkGPOValidator : ActivityValidator
    {
        public override System.Workflow.ComponentModel.Compiler.ValidationErrorCollection Validate(System.Workflow.ComponentModel.Compiler.ValidationManager manager, object obj)
        {
            LinkGPO gpc = obj as LinkGPO;
            ValidationErrorCollection valErrors = new ValidationErrorCollection();

            // Only activities that have a parent are checked; otherwise the collection comes back
            // empty.
            if (gpc != null && gpc.Parent != null)
            {
                GPOHelper.ValidateGPMCInstalled(ref valErrors);

                // First rule: either InputGPO is bound or GPODomain validates. When neither holds,
                // the same message is attached to both properties so each of them shows the error.
                if (!gpc.IsBindingSet(LinkGPO.InputGPOProperty) && !GlobalUtilities.StringValidates(gpc, gpc.GPODomain, LinkGPO.GPODomainProperty))
                {
                    valErrors.Add(new ValidationError(string.Format(Obrotro.WorkflowStudio.ActivityLibrary.GroupPolicy.Properties.Resources.VALERR_OneOfTwoPropertiesRequired, Obrotro.WorkflowStudio.ActivityLibrary.GroupPolicy.Properties.Resources.PropName_InputGPO, Obrotro.WorkflowStudio.ActivityLibrary.GroupPolicy.Properties.Resources.PropName_GPODomain), 101, false, EnglishOnly.Activity_Prop_InputGPO));
                    valErrors.Add(new ValidationError(string.Format(Obrotro.WorkflowStudio.ActivityLibrary.GroupPolicy.Properties.Resources.VALERR_OneOfTwoPropertiesRequired, Obrotro.WorkflowStudio.ActivityLibrary.GroupPolicy.Properties.Resources.PropName_GPODomain, Obrotro.WorkflowStudio.ActivityLibrary.GroupPolicy.Properties.Resources.PropName_InputGPO), 101, false, EnglishOnly.Activity_Prop_GPODomain));
                }
                else if (GlobalUtilities.StringValidates(gpc, gpc.GPODomain, LinkGPO.GPODomainProperty) && !GlobalUtilities.StringValidates(gpc, gpc.GPOGuid, LinkGPO.GPOGuidProperty) && !GlobalUtilities.StringValidates(gpc, gpc.GPOName, LinkGPO.GPONameProperty))
                {
                    // Second rule, reached only when the first passed: a valid domain needs a
                    // valid GUID or name. The error is reported on both of those properties.
                    valErrors.Add(new ValidationError(string.Format(Obrotro.WorkflowStudio.ActivityLibrary.GroupPolicy.Properties.Resources.VALERR_ParameterDependencies_3, Obrotro.WorkflowStudio.ActivityLibrary.GroupPolicy.Properties.Resources.PropName_GPODomain, Obrotro.WorkflowStudio.ActivityLibrary.GroupPolicy.Properties.Resources.PropName_GPOName, Obrotro.WorkflowStudio.ActivityLibrary.GroupPolicy.Properties.Resources.PropName_GPOGUID), 101, false, EnglishOnly.Activity_Prop_GPOGuid));
                    valErrors.Add(new ValidationError(string.Format(Obrotro.WorkflowStudio.ActivityLibrary.GroupPolicy.Properties.Resources.VALERR_ParameterDependencies_3, Obrotro.WorkflowStudio.ActivityLibrary.GroupPolicy.Properties.Resources.PropName_GPODomain, Obrotro.WorkflowStudio.ActivityLibrary.GroupPolicy.Properties.Resources.PropName_GPOName, Obrotro.WorkflowStudio.ActivityLibrary.GroupPolicy.Properties.Resources.PropName_GPOGUID), 101, false, EnglishOnly.Activity_Prop_GPOName));
                }

                string strGPOGuidValue = gpc.GPOGuid;
                // The GUID format is checked only for literal text. A value containing a binding
                // string is left for run time.
                if (strGPOGuidValue != null && strGPOGuidValue.Length > 0 && !GlobalUtilities.StringContainsBindingString(strGPOGuidValue))
                {
                    LocalUtilities.ValidateStringAsGuid(gpc, LinkGPO.GPOGuidProperty, strGPOGuidValue, ref valErrors);
                }

                // The container's bindings and the stop-on-error setting are checked whatever the
                // GPO inputs were.
                LocalUtilities.ValidateObjectBindings(gpc, LinkGPO.TargetContainerProperty, gpc.TargetContainer, ref valErrors);
                LocalUtilities.ValidateStopOnError(gpc, ref valErrors);
            }

            return valErrors;
        }
    }
}
