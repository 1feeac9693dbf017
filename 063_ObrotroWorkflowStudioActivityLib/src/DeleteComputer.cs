/*
 * Deletes one computer account from Active Directory as a workflow activity, given the account's
 * container path and the computer's name. At design time the attached validator checks that both
 * inputs are set and that a literal name fits in 64 characters. At run time Execute expands bound
 * strings and repeats those checks. It then builds the computer's distinguished name from the name
 * and the container path, asks ADHelper whether a matching entry exists, and removes that entry
 * from the container. The string output IsDeleted starts as the false string and becomes the true
 * string only after the removal and commit return.
 */
using System;
using System.Drawing;
using System.DirectoryServices;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using System.Diagnostics;
using System.ComponentModel;

using Obrotro.WorkflowStudio.User;
using Obrotro.WorkflowStudio.CustomActivities.Designers;
using Obrotro.WorkflowStudio.CustomActivities.Editors;
using Obrotro.WorkflowStudio.Common;
using Obrotro.WorkflowStudio.ActivityLibrary.ActivityUtilities;
using Obrotro.WorkflowStudio.ActivityLibrary.ActiveDirectory.Properties;


namespace Obrotro.WorkflowStudio.ActivityLibrary.ActiveDirectory
{
    #region DeleteComputer Workflow Activity

    /// <summary>
    /// These attributes register the activity with the shared designer, its localized toolbox name
    /// and description, and the Active Directory tree path. They attach DeleteComputerValidator and
    /// list System.DirectoryServices as a reference assembly.
    /// </summary>
    [
    ToolboxBitmap(typeof(DeleteComputer), "Resources.DeleteComputer16.png"),
    Designer(typeof(BaseActivityDesigner)),
    LocDisplayName("ActivityName_DeleteComputer", typeof(DeleteComputer)),
    LocDescription("ActivityDesc_DeleteComputer", typeof(DeleteComputer)),
    ActivityTreePath("ActivityTreePath_ActiveDirectory", typeof(DeleteComputer)),
    ActivityValidator(typeof(DeleteComputerValidator)),
    ActivityReferenceAssemblies(new string[] { "System.DirectoryServices, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a" }),
    BaseActivityDesigner(
        ImageResourceName = "Resources.DeleteComputer32.png",
        AssemblyType = typeof(DeleteComputer))
    ]
    public class DeleteComputer : ActivityBase
    {
        // Holds the computer name to delete as a dependency property, so it can be bound or can
        // contain binding strings that Execute expands before use.
        public static readonly DependencyProperty DisplayNameProperty = DependencyProperty.Register("DisplayName", typeof(string), typeof(DeleteComputer));
        [Editor(typeof(TextEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [LocDisplayName("PropName_ComputerName", typeof(DeleteComputer))]
        [LocCategory("Parameters", typeof(DeleteComputer))]
        [LocDescription("PropDesc_ComputerName_DeleteComputer", typeof(DeleteComputer))]
        [Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public string DisplayName
        {
            get { return ((string)(base.GetValue(DeleteComputer.DisplayNameProperty))); }
            set { base.SetValue(DeleteComputer.DisplayNameProperty, value); }
        }

        // Holds the container path of the computer. Both the validator and Execute treat it as
        // mandatory.
        public static readonly DependencyProperty TargetOUProperty = DependencyProperty.Register("TargetOU", typeof(string), typeof(DeleteComputer));
        [Editor(typeof(DSOUPicker), typeof(System.Drawing.Design.UITypeEditor))]
        [LocDisplayName("PropName_TargetADContainer", typeof(DeleteComputer))]
        [LocCategory("Parameters", typeof(DeleteComputer))]
        [LocDescription("PropDesc_TargetADContainer_DeleteComputer", typeof(DeleteComputer))]
        [Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public string TargetOU
        {
            get { return ((string)(base.GetValue(DeleteComputer.TargetOUProperty))); }
            // A null assignment is ignored, so the previous path stays in place. Otherwise the
            // path is stored and the domain DNS name that ADHelper derives from it is cached in
            // domainDNS.
            set
            {
                if (value != null)
                {
                    base.SetValue(DeleteComputer.TargetOUProperty, value);
                    domainDNS = ADHelper.GetDomainDNSFromPath(value);
                }
            }
        }

        // The output is text rather than bool and holds either the true or the false string
        // constant. Execute resets it to the false string on any failure.
        public static DependencyProperty IsDeletedProperty = DependencyProperty.Register("IsDeleted", typeof(string), typeof(DeleteComputer));
        [LocDisplayName("PropName_IsDeleted", typeof(DeleteComputer))]
        [LocCategory("Category_ReadOnlyOutput", typeof(DeleteComputer))]
        [LocDescription("PropDesc_IsDeleted", typeof(DeleteComputer))]
        [Browsable(true)]
        [Output, ShowInWFSEditors, ReadOnly(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public string IsDeleted
        {
            get { return ((string)(base.GetValue(DeleteComputer.IsDeletedProperty))); }
            set { base.SetValue(DeleteComputer.IsDeletedProperty, value); }
        }

        // Receives the trimmed computer name of the current run. Execute records it before the
        // input checks.
        private string logObject = "";
        private string _domainDNS = "";

        private string domainDNS
        {
            get { return _domainDNS; }
            set { _domainDNS = value; }
        }

        // Starting IsDeleted at the false string means a workflow that reads the output before, or
        // without, a successful run sees false.
        public DeleteComputer()
        {
            this.InitializeComponent();
            this.IsDeleted = EnglishOnly.FalseString;
        }

        [DebuggerNonUserCode()]
        private void InitializeComponent()
        {
            this.Name = "deleteComputer";
        }

        protected override ActivityExecutionStatus Execute(ActivityExecutionContext executionContext)
        {
            // Resolves binding strings in the string properties first, so the trimming and checks
            // below work on the final values.
            this.ExpandStringProperties(executionContext.Activity);

            try
            {
                // retrieve input parameters
                string tempInput_ComputerOU = TargetOU;
                // A value is trimmed only when it has non-blank content. A null stays null and is
                // rejected by the mandatory checks below.
                if (tempInput_ComputerOU != null && tempInput_ComputerOU.Trim().Length > 0)
                {
                    tempInput_ComputerOU = tempInput_ComputerOU.Trim();
                }
                string tempInput_ComputerName = DisplayName;
                if (tempInput_ComputerName != null && tempInput_ComputerName.Trim().Length > 0)
                {
                    tempInput_ComputerName = tempInput_ComputerName.Trim();
                }
                logObject = tempInput_ComputerName;

                // invalid input check - OU required
                if (tempInput_ComputerOU == null || tempInput_ComputerOU.Length == 0)
                {
                    throw new ArgumentException(string.Format(Resources.VALERR_MandatoryPropertyMissing, Resources.PropName_TargetADContainer));
                }

                // invalid input check - Computer name required
                if (tempInput_ComputerName == null || tempInput_ComputerName.Length == 0)
                {
                    throw new ArgumentException(string.Format(Resources.VALERR_MandatoryPropertyMissing, Resources.PropName_ComputerName));
                }

                // invalid input check - computer name too long
                if (tempInput_ComputerName.Length > 64)
                {
                    throw new ArgumentException(string.Format(Resources.VALERR_PropertyExceedsMaxLength, Resources.PropName_ComputerName, 64));
                }

                // get vars needed to create DirectoryEntry object
                string domainDNS = ADHelper.GetDomainDNSFromPath(tempInput_ComputerOU);
                string lDAPPath = ADHelper.BuildLDAPPathFromDomainDNS(domainDNS);
                // Builds the distinguished name from four parts: the canonical-name prefix, the
                // computer name, a comma, and the container path with its LDAP prefix removed.
                string connoncialName = EnglishOnly.LDAP_ConnonicalNamePrefix + tempInput_ComputerName + EnglishOnly.Comma;
                string targetOUNotYetParsed = tempInput_ComputerOU.Substring(EnglishOnly.LDAP_PathPrefix.Length);

                // If the remainder after the prefix contains a forward slash, everything up to and
                // including the first slash is dropped, so a server part is not copied into the
                // name. For example, a remainder of server/OU=Sales,DC=corp contributes
                // OU=Sales,DC=corp.
                if (targetOUNotYetParsed.IndexOf(EnglishOnly.ForwardSlash) != -1)
                {
                    connoncialName = connoncialName + targetOUNotYetParsed.Substring(targetOUNotYetParsed.IndexOf(EnglishOnly.ForwardSlash) + 1);
                }
                else
                {
                    connoncialName = connoncialName + targetOUNotYetParsed;
                }

                // delete the computer if found in specified domain by connical name & OU
                if (ADHelper.IsComputerNameADuplicate(lDAPPath, EnglishOnly.Property_distinguishedName, connoncialName))
                {
                    DirectoryEntry entry = new DirectoryEntry(tempInput_ComputerOU);
                    if (entry != null)
                    {
                        // Binds to the child by adding the LDAP prefix to the built distinguished
                        // name, removes it through the container's Children collection, then calls
                        // CommitChanges on the container. IsDeleted becomes true only if all of
                        // these calls return without throwing.
                        DirectoryEntry oldEntry = new DirectoryEntry(EnglishOnly.LDAP_PathPrefix + connoncialName);
                        entry.Children.Remove(oldEntry);
                        entry.CommitChanges();
                        this.IsDeleted = EnglishOnly.TrueString;
                    }
                    else
                    {
                        throw new ArgumentException(string.Format(Resources.ERR_ConnectToOU, tempInput_ComputerOU, Resources.PropName_TargetADContainer));
                    }
                }
                else
                {
                    throw new ArgumentException(string.Format(Resources.ERR_DeleteComputerFailed, connoncialName, tempInput_ComputerOU));
                }
            }
            catch (Exception ex)
            {
                // action failed, set output to False
                this.IsDeleted = EnglishOnly.FalseString;

                string errMsg = string.Format(Resources.ERR_SomeError, ex.Message.ToString());
                if (ex.InnerException != null && ex.InnerException.ToString().Length > 0)
                {
                    errMsg += string.Format(Resources.ERR_AdditionalErrorInfo, Environment.NewLine, ex.InnerException.ToString());
                }
                throw new Exception(errMsg);
            }


            return ActivityExecutionStatus.Closed;
        }
    }
    #endregion

    #region ActivityValidator for DeleteComputer

    /// <summary>
    /// Performs design-time checks for DeleteComputer. Errors are collected only when the activity
    /// has a parent, so an instance without one yields an empty collection.
    /// </summary>
    public class DeleteComputerValidator : ActivityValidator
    {
        public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
        {
            DeleteComputer DeleteComputerActivity = obj as DeleteComputer;
            ValidationErrorCollection validationErrors = new ValidationErrorCollection();

            if (DeleteComputerActivity != null && DeleteComputerActivity.Parent != null)
            {
                // If StringValidates fails for either input, a mandatory-property error is added
                // with code 101. It is flagged as an error rather than a warning and tied to the
                // property's name.
                if (GlobalUtilities.StringValidates(DeleteComputerActivity, DeleteComputerActivity.TargetOU, DeleteComputer.TargetOUProperty).Equals(false))
                {
                    validationErrors.Add(new ValidationError(string.Format(Resources.VALERR_MandatoryPropertyMissing, Resources.PropName_TargetADContainer), 101, false, EnglishOnly.Activity_Prop_TargetOU));
                }

                if (GlobalUtilities.StringValidates(DeleteComputerActivity, DeleteComputerActivity.DisplayName, DeleteComputer.DisplayNameProperty).Equals(false))
                {
                    validationErrors.Add(new ValidationError(string.Format(Resources.VALERR_MandatoryPropertyMissing, Resources.PropName_ComputerName), 101, false, EnglishOnly.Activity_Prop_DisplayName));
                }

                // The 64-character check applies only to a literal name. Bound properties and
                // values containing a binding string are skipped because their final length is
                // known only after expansion, and Execute repeats the check at that point.
                if (!DeleteComputerActivity.IsBindingSet(DeleteComputer.DisplayNameProperty))
                {
                    if (DeleteComputerActivity.DisplayName != null && !GlobalUtilities.StringContainsBindingString(DeleteComputerActivity.DisplayName) && DeleteComputerActivity.DisplayName.Length > 64)
                    {
                        validationErrors.Add(new ValidationError(string.Format(Resources.VALERR_PropertyExceedsMaxLength, Resources.PropName_ComputerName, 64), 101, false, EnglishOnly.Activity_Prop_DisplayName));
                    }
                }

                // Adds the shared StopOnError checks to the same error collection, passed by
                // reference.
                LocalUtilities.ValidateStopOnError(DeleteComputerActivity, ref validationErrors);

            }
            return validationErrors;
        }
    }
    #endregion
}
