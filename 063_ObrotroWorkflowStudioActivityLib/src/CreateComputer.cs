/*
 * Creates a computer account in Active Directory under a chosen container and exposes the new
 * entry as the OutputComp output. At design time, setting DisplayName also fills SAMName from it
 * (upper-cased, cut to 14 characters, with '$' appended) until SAMName has been given a value of
 * its own; the samChanged and ignoreChange flags tell the two setters' writes apart. Execute works
 * on trimmed local copies of the properties. It rejects missing or over-long values and rejects a
 * name already used anywhere in the domain. It then creates the entry, sets its account attributes
 * and commits it. CreateComputerValidator applies the same mandatory and length rules in the
 * designer, but skips the length rules for values that are bound or that contain a binding
 * expression.
 */
using System;
using Obrotro.WorkflowStudio.Common;
using System.IO;
using System.Windows;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Design;
using System.Workflow.ComponentModel.Compiler;
using System.DirectoryServices;
using Obrotro.WorkflowStudio.CustomActivities.Designers;
using Obrotro.WorkflowStudio.ActivityLibrary.ActivityUtilities;
using Obrotro.WorkflowStudio.CustomActivities.Editors;
using Obrotro.WorkflowStudio.User;

namespace Obrotro.WorkflowStudio.ActivityLibrary.ActiveDirectory
{
    [Designer(typeof(BaseActivityDesigner))]
    [ActivityReferenceAssemblies("System.DirectoryServices, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
    [ActivityValidator(typeof(CreateComputerValidator))]
    [BaseActivityDesigner(ImageResourceName = "Resources.CreateComputer32.png",
                          AssemblyType = typeof(CreateComputer))]
    [ToolboxBitmap(typeof(CreateComputer), "Resources.CreateComputer16.png")]
    [LocDisplayName("ActivityName_CreateComputer", typeof(CreateComputer))]
    [LocDescription("ActivityDesc_CreateComputer", typeof(CreateComputer))]
    [ActivityTreePath("ActivityTreePath_ActiveDirectory", typeof(CreateComputer))]
    public class CreateComputer : ActivityBase
    {
        /// <summary>
        /// Both flags start false, so the first non-null DisplayName assignment fills in SAMName
        /// automatically.
        /// </summary>
        public CreateComputer()
        {
            InitializeComponent();
            OutputComp = null;
            samChanged = false;
        }

        public static readonly DependencyProperty DisplayNameProperty = DependencyProperty.Register("DisplayName", typeof(string), typeof(CreateComputer));
        public static readonly DependencyProperty SAMNameProperty = DependencyProperty.Register("SAMName", typeof(string), typeof(CreateComputer));
        public static readonly DependencyProperty TargetOUProperty = DependencyProperty.Register("TargetOU", typeof(string), typeof(CreateComputer));
        /// <summary>
        /// This property is assigned only at the end of a successful Execute, with the created
        /// entry wrapped in a DirectoryObject.
        /// </summary>
        public static DependencyProperty OutputCompProperty = System.Workflow.ComponentModel.DependencyProperty.Register("OutputComp", typeof(DirectoryObject), typeof(CreateComputer));

        //Set the default domain DNS
        private string _domainDNS = "";
        /// <summary>
        /// Becomes true once SAMName receives a non-null value from anywhere other than the
        /// DisplayName setter. Only the constructor resets it, so from then on DisplayName changes
        /// no longer overwrite SAMName.
        /// </summary>
        private bool samChanged;
        /// <summary>
        /// True only while the DisplayName setter writes SAMName, so that this write is not
        /// mistaken for a user edit that would set samChanged.
        /// </summary>
        private bool ignoreChange;

        /// <summary>
        /// Refreshed whenever TargetOU is given a non-null value. Execute works out its own local
        /// domain DNS from the trimmed path rather than reading this value.
        /// </summary>
        private string domainDNS 
        {
            get
            {
                return _domainDNS;
            }
            set
            {
                _domainDNS = value;
            }
        }

        //Collection Properties - they must be defined as DependencyProperty objects

        [LocCategory("Parameters", typeof(CreateComputer))]
        [LocDisplayName("PropName_ComputerName", typeof(CreateComputer))]
        [LocDescription("PropDesc_ComputerName", typeof(CreateComputer))]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Editor(typeof(TextEditor), typeof(UITypeEditor))]
        public string DisplayName
        {
            get
            {
                return ((string)(base.GetValue(CreateComputer.DisplayNameProperty)));
            }
            set
            {
                base.SetValue(CreateComputer.DisplayNameProperty, value);

                // A null DisplayName is still stored, but it leaves SAMName as it was.
                if (value != null)
                {
                    if (!samChanged)
                    {
                        ignoreChange = true;
                        //set some value for SAMName automatically.
                        int len = 14;
                        // Names shorter than 15 characters are kept whole, for example "pc01"
                        // becomes "PC01$". Longer names are cut to 14 characters, so a
                        // 20-character name yields 14 characters plus "$", which is 15, the
                        // SAMName limit. A value containing a binding expression is never cut, so
                        // the expression stays intact for run-time expansion.
                        if (value.Length < 15 || GlobalUtilities.StringContainsBindingString(value))
                        {
                            len = value.Length;
                        }

                        SAMName = value.Substring(0, len).ToUpper() + "$";
                        ignoreChange = false;
                    }
                }
            }
        }

        [LocDisplayName("PropName_ComputerNamepre_Windows2000", typeof(CreateComputer))]
        [LocDescription("PropDesc_ComputerNamepre_Windows2000", typeof(CreateComputer))]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Editor(typeof(TextEditor), typeof(UITypeEditor))]
        [LocCategory("Category_Parameters_GeneratedNames", typeof(CreateComputer))]
        public string SAMName
        {
            get
            {
                return ((string)(base.GetValue(CreateComputer.SAMNameProperty)));
            }
            set
            {
                // The value is stored first, and only afterwards does the code decide whether this
                // write counts as an explicit user choice. Assigning null never sets samChanged.
                base.SetValue(CreateComputer.SAMNameProperty, value);
                if (!ignoreChange)
                {
                    if (value != null)
                        samChanged = true;
                }
            }
        }

        [LocCategory("Parameters", typeof(CreateComputer))]
        [LocDisplayName("PropName_TargetADContainer", typeof(CreateComputer))]
        [LocDescription("PropDesc_TargetADContainer_CreateComputer", typeof(CreateComputer))]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Editor(typeof(DSOUPicker), typeof(UITypeEditor))]
        public string TargetOU
        {
            get
            {
                return ((string)(base.GetValue(CreateComputer.TargetOUProperty)));
            }
            set
            {
                // A null assignment is ignored entirely: the previous TargetOU stays in place and
                // domainDNS is not recalculated.
                if (value != null)
                {
                    base.SetValue(CreateComputer.TargetOUProperty, value);
                    this.domainDNS = ADHelper.GetDomainDNSFromPath(value);
                }
            }
        }

        //Output computer properties - these are readonly
        [LocCategory("Category_ReadOnlyOutput", typeof(CreateComputer))]
        [LocDisplayName("PropName_OutputComputer", typeof(CreateComputer))]
        [LocDescription("PropDesc_OutputComputer", typeof(CreateComputer))]
        [Output]
        [Browsable(true)]
        [ReadOnly(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [ShowInWFSEditors]
        public DirectoryObject OutputComp
        {
            get
            {
                return ((DirectoryObject)(base.GetValue(CreateComputer.OutputCompProperty)));
            }
            set
            {
                base.SetValue(CreateComputer.OutputCompProperty, value);
            }
        }

        /// <summary>
        /// Holds the name used in error messages. It starts as DisplayName and is replaced by the
        /// created entry's path once the entry exists.
        /// </summary>
        private string logObject = "";
        /// <summary>
        /// Runs synchronously and returns Closed only when the computer was created. Any failure,
        /// including the validation ArgumentExceptions, ends up as a rethrown Exception from the
        /// catch block below.
        /// </summary>
        protected override ActivityExecutionStatus Execute(ActivityExecutionContext executionContext)
        {
            //The new computer entry
            DirectoryEntry ADComp = null;

            //Handle expanded properties
            base.ExpandStringProperties(executionContext.Activity);

            try
            {
                //Make local copies of all the String properties without leading and trailing spaces
                string TargetOU = this.TargetOU;
                if (TargetOU != null)
                    if (TargetOU.Trim().Length > 0)
                        TargetOU = TargetOU.Trim();

                string DisplayName = this.DisplayName;
                if (DisplayName != null)
                    if (DisplayName.Trim().Length > 0)
                        DisplayName = DisplayName.Trim();

                string SAMName = this.SAMName;
                if (SAMName != null)
                    if (SAMName.Trim().Length > 0)
                        SAMName = SAMName.Trim();

                //Now, perform additional validation to ensure correctness and consistency
                logObject = DisplayName;

                // The checks run in a fixed order: TargetOU, then DisplayName, then SAMName, then
                // the two length limits. The first one that fails stops execution.
                if (TargetOU == null || TargetOU.Length == 0)
                {
                    throw new ArgumentException(string.Format(Properties.Resources.VALERR_MandatoryPropertyMissing, Properties.Resources.PropName_TargetADContainer));
                }

                if (DisplayName == null || DisplayName.Length == 0)
                {
                    throw new ArgumentException(string.Format(Properties.Resources.VALERR_MandatoryPropertyMissing, Properties.Resources.PropName_ComputerName));
                }

                if (SAMName == null || SAMName.Length == 0)
                {
                    throw new ArgumentException(string.Format(Properties.Resources.VALERR_MandatoryPropertyMissing, Properties.Resources.PropName_ComputerNamepre_Windows2000));
                }

                // These limits, 64 and 15, are the same ones CreateComputerValidator applies. Here
                // they catch values that came from bindings, which the validator cannot check.
                if (DisplayName.Length > 64)
                {
                    throw new ArgumentException(string.Format(Properties.Resources.VALERR_PropertyExceedsMaxLength, Properties.Resources.PropName_ComputerName, 64));
                }

                if (SAMName.Length > 15)
                {
                    throw new ArgumentException(string.Format(Properties.Resources.VALERR_PropertyExceedsMaxLength, Properties.Resources.PropName_ComputerNamepre_Windows2000, 15));
                }

                //Verify the computer is unique; it may be in any subordinate OU
                string ADDomainDNS = ADHelper.GetDomainDNSFromPath(TargetOU);
                // Both duplicate searches start at the domain root derived from TargetOU, so a
                // clash in any container of that domain is found, not only one in TargetOU.
                string ADPath = ADHelper.BuildLDAPPathFromDomainDNS(ADDomainDNS);

                //Check if a computer with the same CN already exists under the targeted container, if so we can't create duplicates.
                string TargetOUPathNoPrefix = TargetOU.Substring(EnglishOnly.LDAP_PathPrefix.Length);
                string FullComputerDN = EnglishOnly.LDAP_ConnonicalNamePrefix + DisplayName + EnglishOnly.Comma;
                // If a server part precedes the distinguished name, everything up to and including
                // the first forward slash is dropped. For example, a remainder of
                // "server/OU=Labs,DC=corp" leaves "OU=Labs,DC=corp", which is appended after the
                // CN prefix, DisplayName and comma.
                if (TargetOUPathNoPrefix.IndexOf(EnglishOnly.ForwardSlash) != -1)
                {
                    FullComputerDN += TargetOUPathNoPrefix.Substring(TargetOUPathNoPrefix.IndexOf(EnglishOnly.ForwardSlash) + 1);
                }
                else
                {
                    FullComputerDN += TargetOUPathNoPrefix;
                }
                if (ADHelper.IsComputerNameADuplicate(ADPath, EnglishOnly.Property_distinguishedName, FullComputerDN))
                {
                    throw new ArgumentException(string.Format(Properties.Resources.ERR_CreateComputerFailed, DisplayName, TargetOU));
                }

                // The samAccountName search uses SAMName as trimmed, before the upper-casing and
                // '$' suffix that are applied when the entry is written.
                if (ADHelper.IsObjectNameADuplicate(ADPath, EnglishOnly.Property_samAccountName, SAMName))
                {
                    throw new ArgumentException(string.Format(Properties.Resources.ERR_CreateComputerFailed_Pre2000, SAMName, ADDomainDNS));
                }

                //create the ADSI entry
                DirectoryEntry parentOU = new DirectoryEntry(TargetOU);

                if (parentOU != null)
                {
                    int max = 64;
                    // DisplayName has already been limited to 64 characters above, so this clamp
                    // keeps the whole name.
                    if (DisplayName.Length < 64)
                        max = DisplayName.Length;
                    ADComp = parentOU.Children.Add(EnglishOnly.LDAP_ConnonicalNamePrefix + DisplayName.Substring(0, max), EnglishOnly.Property_computer);

                    if (ADComp != null)
                    {
                        // For example, "pc01" is stored as "PC01$" and "PC01$" stays "PC01$". A
                        // '$' is appended only when it is missing.
                        int samMax = 15;
                        if (SAMName.Length < 15)
                            samMax = SAMName.Length;
                        string tempName = SAMName.Substring(0, samMax).ToUpper();
                        if (!tempName.EndsWith(EnglishOnly.DollarSign))
                            tempName += EnglishOnly.DollarSign;
                        ADComp.Properties[EnglishOnly.Property_samAccountName].Add(tempName);
                        ADComp.Properties[EnglishOnly.Property_userAccountControl].Value = 4096; // workstation trust account
                        // The new child is committed first, which writes the object with its
                        // attributes; the parent is committed afterwards.
                        ADComp.CommitChanges();

                        // From here on, error messages and the execution log name the created
                        // entry by its path instead of its display name.
                        logObject = ADComp.Path; //post activity execution log
                    }

                    parentOU.CommitChanges();
                }
                else
                {
                    throw new ArgumentException(string.Format(Properties.Resources.ERR_ConnectToOU, TargetOU, Properties.Resources.PropName_TargetADContainer));
                }

                if (ADComp == null)
                {
                    throw new Exception(string.Format(Properties.Resources.ERR_FailedToCreateComputer, logObject));
                }

                // Reached only after a successful create, so on failure OutputComp keeps whatever
                // it held before (null from the constructor on a first run).
                OutputComp = new DirectoryObject(ADComp);
            }
            catch (Exception ex)
            {
                //Catch, wrap and rethrow all exceptions that occur
                string ErrMessage = string.Format(Properties.Resources.ERR_SomeError, ex.Message.ToString());
                // Non-empty inner exception text is appended to the message. The new Exception
                // carries only this message text, so the original exception type is not passed on.
                if (ex.InnerException != null)
                {
                    if (ex.InnerException.ToString().Length > 0)
                        ErrMessage += string.Format(Properties.Resources.ERR_AdditionalErrorInfo, Environment.NewLine, ex.InnerException.ToString());
                }

                throw new Exception(ErrMessage);
            }

            return ActivityExecutionStatus.Closed;
        }

        /// <summary>
        /// Sets the default activity name used when the activity is dropped into a workflow.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        private void InitializeComponent()
        {
            this.Name = "createComputer";
        }
    }

    public class CreateComputerValidator : ActivityValidator
    {
        /// <summary>
        /// Returns an empty collection when obj is not a CreateComputer or is not yet placed under
        /// a parent activity. Every error uses number 101 and isWarning false, and each is tied to
        /// its property name so the designer marks the right field.
        /// </summary>
        public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
        {
            CreateComputer activity = obj as CreateComputer;
            ValidationErrorCollection validationErrors = new ValidationErrorCollection();
            if (activity != null && activity.Parent != null)
            {
                // check to see if required properties are missing
                if (!GlobalUtilities.StringValidates(activity, activity.TargetOU, CreateComputer.TargetOUProperty))
                {
                    validationErrors.Add(new ValidationError(string.Format(Properties.Resources.VALERR_MandatoryPropertyMissing,
                                                                        Properties.Resources.PropName_TargetADContainer), 101, false, EnglishOnly.Activity_Prop_TargetADContainer));
                }

                if (!GlobalUtilities.StringValidates(activity, activity.DisplayName, CreateComputer.DisplayNameProperty))
                {
                    validationErrors.Add(new ValidationError(string.Format(Properties.Resources.VALERR_MandatoryPropertyMissing,
                                                                        Properties.Resources.PropName_ComputerName), 101, false, CreateComputer.DisplayNameProperty.Name));
                }

                if (!GlobalUtilities.StringValidates(activity, activity.SAMName, CreateComputer.SAMNameProperty))
                {
                    validationErrors.Add(new ValidationError(string.Format(Properties.Resources.VALERR_MandatoryPropertyMissing,
                                                                        Properties.Resources.PropName_ComputerNamepre_Windows2000), 101, false, EnglishOnly.Activity_Prop_SAMName));
                }

                // check to see that string meet maximum lengths requirements
                if (!activity.IsBindingSet(CreateComputer.DisplayNameProperty))
                {
                    if (activity.DisplayName != null && !GlobalUtilities.StringContainsBindingString(activity.DisplayName) &&
                        activity.DisplayName.Length > 64)
                    {
                        validationErrors.Add(new ValidationError(string.Format(Properties.Resources.VALERR_PropertyExceedsMaxLength,
                                                                               Properties.Resources.PropName_ComputerName, 64), 101, false, CreateComputer.DisplayNameProperty.Name));
                    }
                }

                if (!activity.IsBindingSet(CreateComputer.SAMNameProperty))
                {
                    if (activity.SAMName != null && !GlobalUtilities.StringContainsBindingString(activity.SAMName) &&
                        activity.SAMName.Length > 15)
                    {
                        validationErrors.Add(new ValidationError(string.Format(Properties.Resources.VALERR_PropertyExceedsMaxLength,
                                                                               Properties.Resources.PropName_ComputerNamepre_Windows2000, 15), 101, false, EnglishOnly.Activity_Prop_SAMName));
                    }
                }

                // Runs last, on the collection already built, which is passed by ref.
                LocalUtilities.ValidateStopOnError(activity, ref validationErrors);
            }

            return validationErrors;
        }
    }
}
