/*
 * Defines a workflow activity that copies an existing Group Policy object into a domain under a
 * new display name and exposes the copy as its output. The template comes either from a bound
 * GPOObject input or from a template domain plus a name and/or GUID. Setting the template domain
 * fills the name and GUID lists, which the two drop-down properties hand to the shared
 * DropDownList editor whenever they are read. At run time Execute expands string properties, trims
 * the inputs and checks the required combinations. It then stops if a GPO with the new name
 * already exists, and otherwise calls GPMC CopyTo. Failures inside the lookup-and-copy block are
 * rethrown as a plain Exception whose message wraps the original message and inner exception.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Design;
using Microsoft.Win32;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Design;
using System.Workflow.ComponentModel.Serialization;
using System.Workflow.Runtime;
using System.Workflow.ComponentModel.Compiler;
using Obrotro.WorkflowStudio.User;
using Obrotro.WorkflowStudio.CustomActivities.Designers;
using Obrotro.WorkflowStudio.CustomActivities.Editors;
using Obrotro.WorkflowStudio.ActivityLibrary.ActivityUtilities;
using Obrotro.WorkflowStudio.Common;
using Obrotro.WorkflowStudio.ActivityLibrary.GroupPolicy.Properties;
using GPMGMTLib;


namespace Obrotro.WorkflowStudio.ActivityLibrary.GroupPolicy
{
    [ActivityTreePath("ActivityTreePath_GroupPolicy", typeof(CreateGPOCopy))]
    [BaseActivityDesigner(ImageResourceName = "Resources.CreateGPOCopy32.png", AssemblyType = typeof(CreateGPOCopy))]
    [LocDisplayName("ActivityName_CreateGPOCopy", typeof(CreateGPOCopy))]
    [LocDescription("ActivityDesc_CreateGPOCopy", typeof(CreateGPOCopy))]
    [Designer(typeof(BaseActivityDesigner))]
    [ToolboxBitmap(typeof(CreateGPOCopy), "Resources.CreateGPOCopy16.png")]
    [ActivityValidator(typeof(CreateGPOCopyValidator))]
    public partial class CreateGPOCopy : ActivityBase
    {
        /// <summary>
        /// Template GUID and name entries loaded by the GPOTemplateDomain setter; both stay null
        /// until that setter has run at least once.
        /// </summary>
        private string[] _GuidList;
        private string[] _NameList;
        /// <summary>
        /// New GPO name and template name recorded during Execute; the template entry is replaced
        /// by the resolved GPO's display name once a template is found.
        /// </summary>
        private string logGPO = "";
        private string logGPOTemplate = "";

        public CreateGPOCopy()
        {
            InitializeComponent();
            // CopyDACLs starts as the string "True", so the copy flag is set unless the user
            // changes it; the value still passes through the property setter below.
            this.CopyDACLs = (System.Boolean.TrueString);
        }


        [LocDescription("PropDesc_GPODomain_CreateGPOCopy", typeof(CreateGPOCopy))]
        [Editor(typeof(Obrotro.WorkflowStudio.CustomActivities.Editors.TextEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [LocDisplayName("PropName_GPODomain", typeof(CreateGPOCopy))]
        [LocCategory("Parameters", typeof(CreateGPOCopy))]
        public string GPODomain
        {
            get
            {
                return ((string)(base.GetValue(CreateGPOCopy.GPODomainProperty)));
            }
            set
            {
                base.SetValue(CreateGPOCopy.GPODomainProperty, value);
            }
        }


        [LocCategory("Parameters", typeof(CreateGPOCopy))]
        [LocDescription("PropDesc_GPOName_CreateGPOCopy", typeof(CreateGPOCopy))]
        [Editor(typeof(Obrotro.WorkflowStudio.CustomActivities.Editors.TextEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [LocDisplayName("PropName_GPOName", typeof(CreateGPOCopy))]
        public string GPOName
        {
            get
            {
                return ((string)(base.GetValue(CreateGPOCopy.GPONameProperty)));
            }
            set
            {
                base.SetValue(CreateGPOCopy.GPONameProperty, value);
            }
        }

        [LocDescription("PropDesc_InputGPOTemplate", typeof(CreateGPOCopy))]
        [BindTypes(new Type[] { typeof(GPOObject) })]
        [LocCategory("Parameters (find template by input)", typeof(CreateGPOCopy))]
        [LocDisplayName("PropName_InputGPOTemplate", typeof(CreateGPOCopy))]
        public object InputGPOTemplate
        {
            get
            {
                return (object)base.GetValue(InputGPOTemplateProperty);
            }
            set
            {
                base.SetValue(InputGPOTemplateProperty, value);
            }
        }

        [LocDisplayName("PropName_GPOTemplateDomain", typeof(CreateGPOCopy))]
        [LocCategory("Category_Parameters_FindTemplateByName", typeof(CreateGPOCopy))]
        [LocDescription("PropDesc_GPOTemplateDomain", typeof(CreateGPOCopy))]
        [Editor(typeof(Obrotro.WorkflowStudio.CustomActivities.Editors.TextEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public string GPOTemplateDomain
        {
            get
            {
                return ((string)(base.GetValue(CreateGPOCopy.GPOTemplateDomainProperty)));
            }
            set
            {
                base.SetValue(CreateGPOCopy.GPOTemplateDomainProperty, value);
                // Every assignment queries that domain for its GPOs and rebuilds both lists, so
                // the drop-downs always reflect the most recently set template domain.
                Collection<GPMGPO> gpoList = GPOHelper.GetGPOList(value);
                _GuidList = GPOHelper.GetListEntriesForGuids(gpoList);
                _NameList = GPOHelper.GetListEntriesForNames(gpoList);
            }
        }

        [LocDisplayName("PropName_GPOTemplateName", typeof(CreateGPOCopy))]
        [LocCategory("Category_Parameters_FindTemplateByName", typeof(CreateGPOCopy))]
        [Editor(typeof(Obrotro.WorkflowStudio.CustomActivities.Editors.DropDownList), typeof(System.Drawing.Design.UITypeEditor))]
        [LocDescription("PropDesc_GPOTemplateName", typeof(CreateGPOCopy))]
        public string GPOTemplateName
        {
            get
            {
                // Reading the property publishes the name list to the static
                // DropDownList.listEntries for the editor to show. Because that field is shared,
                // the list offered depends on which property getter ran last.
                DropDownList.listEntries = _NameList;
                return ((string)(base.GetValue(CreateGPOCopy.GPOTemplateNameProperty)));
            }
            set
            {
                base.SetValue(CreateGPOCopy.GPOTemplateNameProperty, value);
            }
        }

        [LocDescription("PropDesc_GPOTemplateGUID", typeof(CreateGPOCopy))]
        [Editor(typeof(Obrotro.WorkflowStudio.CustomActivities.Editors.DropDownList), typeof(System.Drawing.Design.UITypeEditor))]
        [LocDisplayName("PropName_GPOTemplateGUID", typeof(CreateGPOCopy))]
        [LocCategory("Category_Parameters_FindTemplateByName", typeof(CreateGPOCopy))]
        public string GPOTemplateGuid
        {
            get
            {
                // Same shared-editor pattern as GPOTemplateName, but it publishes the GUID list
                // instead.
                DropDownList.listEntries = _GuidList;
                return ((string)(base.GetValue(CreateGPOCopy.GPOTemplateGuidProperty)));
            }
            set
            {
                base.SetValue(CreateGPOCopy.GPOTemplateGuidProperty, value);
            }
        }

        [LocDescription("PropDesc_CopyDACLs", typeof(CreateGPOCopy))]
        [LocCategory("Parameters", typeof(CreateGPOCopy))]
        [LocDisplayName("PropName_CopyDACLs", typeof(CreateGPOCopy))]
        [Obrotro.WorkflowStudio.Common.LocDefaultValueAttribute(typeof(System.String), "TrueString", typeof(CreateGPOCopy), ResourceSet = "Obrotro.WorkflowStudio.ActivityLibrary.GroupPolicy.EnglishOnly")]
        [Editor(typeof(Obrotro.WorkflowStudio.CustomActivities.Editors.DropDownList), typeof(System.Drawing.Design.UITypeEditor))]
        public object CopyDACLs
        {
            get
            {
                // Copies GlobalUtilities.BoolValues into a fresh array before giving it to the
                // editor, so the editor never holds the original array.
                String[] values = new String[GlobalUtilities.BoolValues.GetLength(0)];
                GlobalUtilities.BoolValues.CopyTo(values, 0);
                DropDownList.listEntries = values;

                return ((object)(base.GetValue(CreateGPOCopy.CopyDACLsProperty)));
            }
            set
            {

                // A null assignment resets the value to "True" rather than clearing it. A non-null
                // value goes through EditorHelper, which derives the string to store from the new
                // and current values.
                if (value != null)
                {
                    string innerText;
                    string outerText;
                    DependencyProperty prop = CreateGPOCopy.CopyDACLsProperty;
                    string tmpValue = EditorHelper.GetStringPropertyValueWithTextEditor(value, base.GetValue(prop), this, prop, out innerText, out outerText);

                    base.SetValue(prop, tmpValue);
                }
                else
                {
                    base.SetValue(CreateGPOCopy.CopyDACLsProperty, System.Boolean.TrueString);
                }
            }
        }
        
        [LocDescription("PropDesc_NewGPO", typeof(CreateGPOCopy))]
        [LocDisplayName("PropName_NewGPO", typeof(CreateGPOCopy))]
        [BindTypes(new Type[] { typeof(GPOObject) })]
        [Output]
        [ReadOnly(true)]
        [LocCategory("Category_ReadOnlyOutput", typeof(CreateGPOCopy))]
        public object Output
        {
            get
            {
                return ((object)(base.GetValue(CreateGPOCopy.OutputProperty)));
            }
            set
            {
                base.SetValue(CreateGPOCopy.OutputProperty, value);
            }
        }

        protected override ActivityExecutionStatus Execute(ActivityExecutionContext executionContext)
        {


            // Runs before any property is read, so the reads below see whatever the expansion
            // stored.
            base.ExpandStringProperties(executionContext.Activity);
            string newDomain = this.GPODomain;
            // Each input is trimmed only when it has non-blank text. A whitespace-only value such
            // as "  " is left untouched, keeps Length 2, and so counts as present in the emptiness
            // checks below.
            if (newDomain != null && newDomain.Trim().Length > 0)
            {
                newDomain = newDomain.Trim();
            }

            string newDisplayName = this.GPOName;
            if (newDisplayName != null && newDisplayName.Trim().Length > 0)
            {
                newDisplayName = newDisplayName.Trim();
            }

            string templateDomain = this.GPOTemplateDomain;
            if (templateDomain != null && templateDomain.Trim().Length > 0)
            {
                templateDomain = templateDomain.Trim();
            }

            string templateName = this.GPOTemplateName;
            if (templateName != null && templateName.Trim().Length > 0)
            {
                templateName = templateName.Trim();
            }

            string templateGuid = this.GPOTemplateGuid;
            if (templateGuid != null && templateGuid.Trim().Length > 0)
            {
                templateGuid = templateGuid.Trim();
            }

            // Log fields start from the raw inputs; logGPOTemplate is overwritten with the real
            // display name once a GPO is resolved.
            logGPO = newDisplayName;
            logGPOTemplate = templateName;

            GPMGPO gpoTemplate = null;
            // A set InputGPOTemplate takes priority. The template name, domain and GUID properties
            // are then ignored, and the GPO is looked up by the input's domain, display name and
            // ID.
            if (this.InputGPOTemplate != null)
            {
                GPOObject gposIn = null;
                base.GetAs<GPOObject>(this.InputGPOTemplate, ref gposIn);
                // GetAs leaves gposIn null when the input cannot be read as a GPOObject, and that
                // case is reported as a wrong-type argument.
                if (gposIn != null)
                {
                    gpoTemplate = GPOHelper.GetGPO(gposIn.DomainName, gposIn.DisplayName, gposIn.ID);
                    if (gpoTemplate != null)
                    {
                        logGPOTemplate = gpoTemplate.DisplayName;
                    }
                } else
                {
                    
                    throw new System.ArgumentException(String.Format(Properties.Resources.ERR_PropertyNotRightType, Properties.Resources.PropName_InputGPOTemplate));
                }
            } else {
                // Without an input, the template needs a domain plus a GUID or a name. The first
                // test fires only when all three are empty, the second when just the domain is
                // missing, and the third when the domain is set but both name and GUID are empty.
                // For example, domain "corp" with empty name and GUID reaches only the third.
                if (templateGuid == null || templateGuid.Length == 0)
                {
                    if (templateName == null || templateName.Length == 0)
                    {
                        if (templateDomain == null || templateDomain.Length == 0)
                        {
                            throw new System.ArgumentException(String.Format(Properties.Resources.ERR_RequiredProperties_8, Properties.Resources.PropName_InputGPOTemplate, Properties.Resources.PropName_GPOTemplateDomain, Properties.Resources.PropName_GPOTemplateName, Properties.Resources.PropName_GPOTemplateGUID));
                        }
                    }
                }

                if (templateDomain == null || templateDomain.Length == 0)
                {
                    throw new System.ArgumentException(String.Format(Properties.Resources.ERR_RequiredProperties_9, Properties.Resources.PropName_InputGPOTemplate, Properties.Resources.PropName_GPOTemplateDomain, Properties.Resources.PropName_GPOTemplateName, Properties.Resources.PropName_GPOTemplateGUID));
                }

                if (templateGuid == null || templateGuid.Length == 0)
                {
                    if (templateName == null || templateName.Length == 0)
                    {
                        throw new System.ArgumentException(String.Format(Properties.Resources.ERR_RequiredProperties_10, Properties.Resources.PropName_GPOTemplateDomain, Properties.Resources.PropName_GPOTemplateName, Properties.Resources.PropName_GPOTemplateGUID));
                    }
                }
            }

            // The destination domain and new name are required on every path. These checks sit
            // outside the try, so their messages reach the caller unwrapped.
            if (newDomain == null || newDomain.Length == 0 || (newDisplayName == null || newDisplayName.Length == 0))
            {
                throw new System.ArgumentException(String.Format(Properties.Resources.ERR_RequiredProperties_11, Properties.Resources.PropName_GPODomain, Properties.Resources.PropName_GPOName));
            }
            try
            {
                //check if not already existing
                GPMGPO newgpo = null;
                // Any exception from this lookup is discarded and treated as "no existing GPO";
                // only a returned GPO stops the copy.
                try
                {
                    newgpo = GPOHelper.GetGPO(newDomain, newDisplayName, null);
                }
                catch
                {
                }
                if (newgpo != null)
                {
                    throw new System.ArgumentException(String.Format(Properties.Resources.ERR_GPOAlreadyExists, newDisplayName, newDomain));
                }

                // The name-based lookup runs only when no input was given. If an input was given
                // but its lookup returned null, gpoTemplate stays null and the not-found error
                // below is raised.
                if (gpoTemplate == null && this.InputGPOTemplate == null)
                {
                    gpoTemplate = GPOHelper.GetGPO(templateDomain, templateName, templateGuid);
                }

                // When the lookup returns null, no copy is made and an error is raised.
                if (gpoTemplate != null)
                {
                    logGPOTemplate = gpoTemplate.DisplayName;
                    GPMGMTLib.GPMClass gpmgmt = new GPMClass();
                    // Opens the destination domain through any available domain controller; the
                    // template may come from a different domain than newDomain.
                    GPMDomain gpmDomain = (GPMDomain)gpmgmt.GetDomain(newDomain, null, ((GPMConstants)gpmgmt.GetConstants()).UseAnyDC);

                    // One null migration table is passed for all three ref table arguments of
                    // CopyTo.
                    object migrationTable = null;
                    int flags = 0;
                    // CopyDACLs is stored as a string, so it is converted and parsed here. flags
                    // becomes 2 only when it reads as true; otherwise 0 is passed.
                    if (Obrotro.WorkflowStudio.Common.GlobalUtilities.GetBooleanValue(LocalUtilities.ConvertObjectToString(this.CopyDACLs)))
                    {
                        flags = 2;
                    }
                    // CopyTo takes the display name by ref as an object, which is why it is held
                    // in a boxed local.
                    object displayName = newDisplayName;
                    GPMResult result = (GPMResult)gpoTemplate.CopyTo(flags, gpmDomain, ref displayName, ref migrationTable, ref migrationTable, ref migrationTable);
                    // A null Result means no GPO was created. The status messages are then joined
                    // with no separator and thrown as the error text.
                    if (result.Result != null)
                    {
                        GPMGPO newGpo = (GPMGPO)result.Result;
                        GPOObject gpoOut = new GPOObject(newGpo);
                        // Wraps the new GPO in a GPOObject and converts it with ToObject before
                        // storing it in Output.
                        this.Output = this.ToObject(gpoOut);
                    } else {
                        string sErr = "";
                        foreach (string statusMsg in result.Status)
                        {
                            sErr += statusMsg;
                        }
                        throw new System.ArgumentException(sErr);
                    }                   
                }
                else
                {
                    throw new System.ArgumentException(Properties.Resources.ERR_NoGPOFoundMatchingProperties);
                }


            }
            catch (Exception ex)
            {
                // Every failure in the try, including the ArgumentExceptions thrown above, is
                // rewrapped here. The inner exception's full ToString text is appended when
                // present, but the new exception is created without an InnerException.
                string errorMsg = String.Format(Properties.Resources.ERR_SomeError, ex.Message.ToString());
                if (ex.InnerException != null && ex.InnerException.ToString().Length > 0)
                {
                    errorMsg = errorMsg + String.Format(Properties.Resources.ERR_AdditionalErrorInfo, System.Environment.NewLine, ex.InnerException.ToString());
                }
                throw new System.Exception(errorMsg);
            }

            // Work finishes synchronously, so a successful copy closes the activity at once.
            return ActivityExecutionStatus.Closed;
        }
    }
}
