/*
 * Searches Active Directory for computer accounts as a workflow activity and returns them as a
 * collection of ComputerObject values. Execute expands bound strings, trims the inputs, and picks
 * the search root in this order of preference: the container path, then a domain DNS name, then
 * the default naming context. It builds an LDAP filter from an optional name, which may use the *
 * wildcard, and an optional operating-system category. It then runs the search and copies selected
 * attributes of each hit into a ComputerObject. An empty result counts as a failure, and every
 * failure is rethrown as a plain Exception with a localized message.
 */
using System;
using System.Drawing;
using System.Text;
using System.DirectoryServices;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using System.Diagnostics;
using System.ComponentModel;
using System.Collections.ObjectModel;

using Obrotro.WorkflowStudio.User;
using Obrotro.WorkflowStudio.CustomActivities.Designers;
using Obrotro.WorkflowStudio.CustomActivities.Editors;
using Obrotro.WorkflowStudio.Common;
using Obrotro.WorkflowStudio.ActivityLibrary.ActivityUtilities;
using Obrotro.WorkflowStudio.ActivityLibrary.ActiveDirectory.Properties;

namespace Obrotro.WorkflowStudio.ActivityLibrary.ActiveDirectory
{
    #region GetComputers Workflow Activity

    /// <summary>
    /// These attributes register the activity with the shared designer, its localized toolbox text
    /// and the Active Directory tree path. They attach GetComputersValidator and list
    /// System.DirectoryServices as a reference assembly.
    /// </summary>
    [
    ToolboxBitmap(typeof(GetComputers), "Resources.GetComputers16.png"),
    Designer(typeof(BaseActivityDesigner)),
    LocDisplayName("ActivityName_GetComputers", typeof(GetComputers)),
    LocDescription("ActivityDesc_GetComputers", typeof(GetComputers)),
    ActivityTreePath("ActivityTreePath_ActiveDirectory", typeof(GetComputers)),
    ActivityValidator(typeof(GetComputersValidator)),
    ActivityReferenceAssemblies(new string[] { "System.DirectoryServices, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a" }),
    BaseActivityDesigner(
        ImageResourceName = "Resources.GetComputers32.png",
        AssemblyType = typeof(GetComputers))
    ]
    public class GetComputers : ActivityBase
    {
        // Holds the number of computers from the last successful run. It is set together with
        // OutputComputers.
        private int computersFound = 0;

        // These are the attribute names requested from the directory and read back from each
        // result. The same field serves both the load list and the read, so the two uses share one
        // name.
        private string ATTR_DN = EnglishOnly.Property_distinguishedName;
        private string ATTR_NAME = EnglishOnly.Property_name;
        private string ATTR_DESC = EnglishOnly.Property_description;
        private string ATTR_DNS = EnglishOnly.Property_dNSHostName;
        private string ATTR_LOC = EnglishOnly.Property_location;
        private string ATTR_ADDR = EnglishOnly.Property_networkAddress;
        private string ATTR_OS = EnglishOnly.Property_operatingSystem;
        private string ATTR_OSSP = EnglishOnly.Property_operatingSystemServicePack;
        private string ATTR_OSVER = EnglishOnly.Property_operatingSystemVersion;
        private string ATTR_SPN = EnglishOnly.Property_servicePrincipalName;
        private string ATTR_CRITICAL = EnglishOnly.Property_isCriticalSystemObject;

        // Holds the optional search root. When it is non-blank it takes precedence over
        // TargetDomain.
        public static readonly DependencyProperty TargetOUPathProperty = DependencyProperty.Register("TargetOUPath", typeof(string), typeof(GetComputers));
        [Editor(typeof(DSOUPicker), typeof(System.Drawing.Design.UITypeEditor))]
        [LocDescription("PropDesc_TargetADContainer_GetADComputers", typeof(GetComputers))]
        [Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [LocDisplayName("PropName_TargetADContainer", typeof(GetComputers)),
        LocCategory("Parameters", typeof(GetComputers))]
        public string TargetOUPath
        {
            get { return ((string)(base.GetValue(GetComputers.TargetOUPathProperty))); }
            set
            {
                // A null assignment leaves the stored path unchanged.
                if (value != null)
                {
                    base.SetValue(GetComputers.TargetOUPathProperty, value);
                }
            }
        }

        // Holds the optional name filter. Execute escapes it before placing it in the LDAP filter
        // and keeps * as a wildcard.
        public static readonly DependencyProperty ComputerNameProperty = DependencyProperty.Register("ComputerName", typeof(string), typeof(GetComputers));
        [Editor(typeof(TextEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [LocDescription("PropDesc_ComputerName", typeof(GetComputers))]
        [Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [LocDisplayName("PropName_ComputerName", typeof(GetComputers)),
        LocCategory("Parameters", typeof(GetComputers))]
        public string ComputerName
        {
            get { return ((string)(base.GetValue(GetComputers.ComputerNameProperty))); }
            set { base.SetValue(GetComputers.ComputerNameProperty, value); }
        }

        // Holds an optional domain DNS name, used for the search root only when TargetOUPath is
        // blank.
        public static readonly DependencyProperty TargetDomainProperty = DependencyProperty.Register("TargetDomain", typeof(string), typeof(GetComputers));
        [Editor(typeof(TextEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [LocDescription("PropDesc_TargetDomain", typeof(GetComputers))]
        [Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [LocDisplayName("PropName_TargetDomain", typeof(GetComputers)),
        LocCategory("Parameters", typeof(GetComputers))]
        public string TargetDomain
        {
            get { return ((string)(base.GetValue(GetComputers.TargetDomainProperty))); }
            set { base.SetValue(GetComputers.TargetDomainProperty, value); }
        }

        // Holds the operating-system category, backed by a plain field rather than a dependency
        // property. It defaults to All, which adds no operating-system clause to the filter.
        private ComputerOSType _computerOSType = ComputerOSType.All;

        [DefaultValue(ComputerOSType.All)]
        [LocDescription("PropDesc_ComputerType", typeof(GetComputers))]
        [Browsable(true)]
        [LocDisplayName("PropName_ComputerType", typeof(GetComputers)),
        LocCategory("Parameters", typeof(GetComputers))]
        public ComputerOSType ComputerOS
        {
            get { return _computerOSType; }
            set { _computerOSType = value; }
        }

        // Declared as object so it can bind to either a single ComputerObject or a
        // Collection<ComputerObject>. Execute assigns a Collection<ComputerObject>, and only after
        // at least one computer was found.
        public static DependencyProperty OutputComputersProperty = DependencyProperty.Register("OutputComputers", typeof(object), typeof(GetComputers));
        [BindTypes(new Type[] { typeof(ComputerObject), typeof(Collection<ComputerObject>) })]
        [ShowInWFSEditors]
        [LocDisplayName("PropName_OutputComputers", typeof(GetComputers))]
        [LocCategory("Category_ReadOnlyOutput", typeof(GetComputers))]
        [LocDescription("PropDesc_OutputComputers", typeof(GetComputers))]
        [Browsable(true)]
        [Output, ReadOnly(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public object OutputComputers
        {
            get { return base.GetValue(GetComputers.OutputComputersProperty); }
            set
            {
                base.SetValue(GetComputers.OutputComputersProperty, value);
            }
        }

        public GetComputers()
        {
            this.InitializeComponent();
        }

        [DebuggerNonUserCode()]
        private void InitializeComponent()
        {
            this.Name = "getComputers";
        }

        // escapes filter metacharacters, leaving '*' as the name wildcard
        private static string EscapeLdapFilterValue(string value)
        {
            // Works in a single pass over the characters, so a backslash produced by one escape is
            // never escaped again. For example, PC(1) becomes PC\281\29, and WS\* becomes WS\5c*
            // with the wildcard intact. The caller passes only non-empty strings; a null value
            // would throw on value.Length.
            StringBuilder escaped = new StringBuilder(value.Length);
            foreach (char ch in value)
            {
                switch (ch)
                {
                    case '\\': escaped.Append("\\5c"); break;
                    case '(': escaped.Append("\\28"); break;
                    case ')': escaped.Append("\\29"); break;
                    case '\0': escaped.Append("\\00"); break;
                    default: escaped.Append(ch); break;
                }
            }
            return escaped.ToString();
        }

        protected override ActivityExecutionStatus Execute(ActivityExecutionContext executionContext)
        {
            // Expands binding strings in the string properties before they are trimmed and used.
            this.ExpandStringProperties(executionContext.Activity);

            try
            {
                // retrieve input parameters
                string tempInput_TargetOU = TargetOUPath;
                // Each input is trimmed only when it has non-blank content. A null stays null, and
                // the root and filter choices below test each value for null or empty.
                if (tempInput_TargetOU != null && tempInput_TargetOU.Trim().Length > 0)
                {
                    tempInput_TargetOU = tempInput_TargetOU.Trim();
                }
                string tempInput_computerName = ComputerName;
                if (tempInput_computerName != null && tempInput_computerName.Trim().Length > 0)
                {
                    tempInput_computerName = tempInput_computerName.Trim();
                }
                string tempInput_TargetDomain = TargetDomain;
                if (tempInput_TargetDomain != null && tempInput_TargetDomain.Trim().Length > 0)
                {
                    tempInput_TargetDomain = tempInput_TargetDomain.Trim();
                }

                // create variables needed later
                Collection<ComputerObject> colComputers = new Collection<ComputerObject>();

                // bind search to the LDAP path
                DirectoryEntry entry = null;
                // Picks the root in three steps. A non-blank container path is bound directly.
                // Otherwise a non-blank domain DNS name is turned into an LDAP path by ADHelper.
                // Otherwise the LDAP prefix is joined to the naming context that ADHelper returns
                // for a null argument.
                if (tempInput_TargetOU != null && tempInput_TargetOU.Length > 0)
                {
                    entry = new DirectoryEntry(tempInput_TargetOU);
                }
                else if (tempInput_TargetDomain != null && tempInput_TargetDomain.Length > 0)
                {
                    // use the supplied target domain dns for the LDAP path
                    entry = new DirectoryEntry(ADHelper.BuildLDAPPathFromDomainDNS(tempInput_TargetDomain));
                }
                else
                {
                    string lDAPPathRoot = EnglishOnly.LDAP_PathPrefix + ADHelper.GetDomainNamingContext(null);
                    entry = new DirectoryEntry(lDAPPathRoot);
                }

                if (entry != null)
                {
                    // create the directory searcher object
                    DirectorySearcher searcher = new DirectorySearcher(entry);

                    // define the attributes returned in results
                    searcher.PropertiesToLoad.Add(ATTR_DN);
                    // Limits each SearchResult to these attributes. An attribute left off this
                    // list would never pass the Contains checks in the copy loop below.
                    searcher.PropertiesToLoad.Add(ATTR_NAME);
                    searcher.PropertiesToLoad.Add(ATTR_DESC);
                    searcher.PropertiesToLoad.Add(ATTR_DNS);
                    searcher.PropertiesToLoad.Add(ATTR_LOC);
                    searcher.PropertiesToLoad.Add(ATTR_ADDR);
                    searcher.PropertiesToLoad.Add(ATTR_OS);
                    searcher.PropertiesToLoad.Add(ATTR_OSSP);
                    searcher.PropertiesToLoad.Add(ATTR_OSVER);
                    searcher.PropertiesToLoad.Add(ATTR_SPN);
                    searcher.PropertiesToLoad.Add(ATTR_CRITICAL);

                    // construct search filter based upon parms passed in
                    // strings for beginning of search filter
                    string searchFilter = EnglishOnly.LDAPSearchFilter_Prefix;
                    // Records whether the filter was opened with the OpenParenAmpersand constant,
                    // so that exactly one CloseParen is appended at the end.
                    bool openAmpsAdded = false;

                    // check if an computer name was supplied as input
                    if (tempInput_computerName != null && tempInput_computerName.Length > 0)
                    {
                        // With a name, the filter becomes the opener, the base prefix and the
                        // escaped name element. For example, name PC* with ComputerOS All gives
                        // opener + prefix + name element + CloseParen. With no name and All, the
                        // filter is the prefix alone.
                        searchFilter = EnglishOnly.OpenParenAmpersand + searchFilter + string.Format(EnglishOnly.LDAP_ConnonicalNameElement, EscapeLdapFilterValue(tempInput_computerName));
                        openAmpsAdded = true;
                    }

                    // An operating-system category also needs the opener. The StartsWith test
                    // stops it being added a second time when the name step already added it, so a
                    // name plus XPSP2 gives opener + prefix + name element + XPSP2 clause + one
                    // CloseParen.
                    if (this.ComputerOS != ComputerOSType.All && !searchFilter.StartsWith(EnglishOnly.OpenParenAmpersand))
                    {
                        searchFilter = EnglishOnly.OpenParenAmpersand + searchFilter;
                        openAmpsAdded = true;
                    }

                    // check which os to retrieve
                    if (this.ComputerOS == ComputerOSType.AllW2K)
                    {
                        // Each category in this chain appends one predefined clause from
                        // EnglishOnly, and at most one branch runs. All matches no branch, so it
                        // leaves the filter as built above.
                        searchFilter += EnglishOnly.searchFilterOperatingSystemWindows2000;
                    }
                    else if (this.ComputerOS == ComputerOSType.AllW2K3)
                    {
                        searchFilter += EnglishOnly.searchFilterOperatingSystemWindowsServer2003;
                    }
                    else if (this.ComputerOS == ComputerOSType.AllXP)
                    {
                        searchFilter += EnglishOnly.searchFilterOperatingSystemWindowsXP;
                    }
                    else if (this.ComputerOS == ComputerOSType.W2K8)
                    {
                        searchFilter += EnglishOnly.searchFilterOperatingSystemVersion6OperatingSystemWindowsVista;
                    }
                    else if (this.ComputerOS == ComputerOSType.W2K3NoSP)
                    {
                        searchFilter += EnglishOnly.searchFilterOperatingSystemWindowsServer2003OperatingSystemServicePack;
                    }
                    else if (this.ComputerOS == ComputerOSType.W2K3SP1)
                    {
                        searchFilter += EnglishOnly.searchFilterOperatingSystemWindowsServer2003OperatingSystemServicePackServicePack1;
                    }
                    else if (this.ComputerOS == ComputerOSType.W2K3SP2)
                    {
                        searchFilter += EnglishOnly.searchFilterOperatingSystemWindowsServer2003OperatingSystemServicePackServicePack2;
                    }
                    else if (this.ComputerOS == ComputerOSType.W2KPro)
                    {
                        searchFilter += EnglishOnly.searchFilterOperatingSystemWindows2000Professional;
                    }
                    else if (this.ComputerOS == ComputerOSType.W2KServer)
                    {
                        searchFilter += EnglishOnly.searchFilterOperatingSystemWindows2000Server;
                    }
                    else if (this.ComputerOS == ComputerOSType.XPNoSP)
                    {
                        searchFilter += EnglishOnly.searchFilterOperatingSystemWindowsXPOperatingSystemServicePack;
                    }
                    else if (this.ComputerOS == ComputerOSType.XPSP1)
                    {
                        searchFilter += EnglishOnly.searchFilterOperatingSystemWindowsXPOperatingSystemServicePackServicePack1;
                    }
                    else if (this.ComputerOS == ComputerOSType.XPSP2)
                    {
                        searchFilter += EnglishOnly.searchFilterOperatingSystemWindowsXPOperatingSystemServicePackServicePack2;
                    }
                    else if (this.ComputerOS == ComputerOSType.XPSP3)
                    {
                        searchFilter += EnglishOnly.searchFilterOperatingSystemWindowsXPOperatingSystemServicePackServicePack3;
                    }
                    else if (this.ComputerOS == ComputerOSType.Workstations)
                    {
                        searchFilter += EnglishOnly.searchFilterOperatingSystemWindowsXPOperatingSystemWindowsVistaOperatingSystemWindows2000Professional;
                    }
                    else if (this.ComputerOS == ComputerOSType.Servers)
                    {
                        searchFilter += EnglishOnly.searchFilterOperatingSystemVersion6OperatingSystemWindowsVistaOperatingSystemWindowsServer2003OperatingSystemWindows2000Server;
                    }
                    else if (this.ComputerOS == ComputerOSType.VistaNoSP)
                    {
                        searchFilter += EnglishOnly.searchFilterOperatingSystemWindowsVistaOperatingSystemServicePack;
                    }
                    else if (this.ComputerOS == ComputerOSType.VistaSP1)
                    {
                        searchFilter += EnglishOnly.searchFilterOperatingSystemWindowsVistaOperatingSystemServicePackServicePack1;
                    }
                    else if (this.ComputerOS == ComputerOSType.AllVista)
                    {
                        searchFilter += EnglishOnly.searchFilterOperatingSystemWindowsVista;
                    }

                    // add closing parenthesis if any opening ampersands/parenthesis were added
                    if (openAmpsAdded == true)
                    {
                        // Closes the group opened by the name or operating-system step. It is
                        // appended only once, however many of those steps ran.
                        searchFilter += EnglishOnly.CloseParen;
                    }

                    // set the filter for the search
                    searcher.Filter = searchFilter;

                    // get the search results
                    using (SearchResultCollection results = searcher.FindAll())
                    {
                    // The using block disposes the result collection after the loop. By then each
                    // hit has been turned into a ComputerObject holding its own DirectoryEntry
                    // from GetDirectoryEntry.
                    if (results != null)
                    {
                        foreach (SearchResult sr in results)
                        {
                            // An attribute is copied only if it is present, and only its first
                            // value is taken, so a multi-valued attribute contributes a single
                            // value. The critical-object flag is cast to bool; the other
                            // attributes are cast to string.
                            ComputerObject tempComputer = new ComputerObject(sr.GetDirectoryEntry());
                            if (sr.Properties.Contains(ATTR_NAME)) { tempComputer.Name = (string)sr.Properties[ATTR_NAME][0]; }
                            if (sr.Properties.Contains(ATTR_DESC)) { tempComputer.Description = (string)sr.Properties[ATTR_DESC][0]; }
                            if (sr.Properties.Contains(ATTR_DNS)) { tempComputer.DNSName = (string)sr.Properties[ATTR_DNS][0]; }
                            if (sr.Properties.Contains(ATTR_CRITICAL)) { tempComputer.IsCriticalSystemObject = (bool)sr.Properties[ATTR_CRITICAL][0]; }
                            if (sr.Properties.Contains(ATTR_LOC)) { tempComputer.Location = (string)sr.Properties[ATTR_LOC][0]; }
                            if (sr.Properties.Contains(ATTR_ADDR)) { tempComputer.NetworkAddress = (string)sr.Properties[ATTR_ADDR][0]; }
                            if (sr.Properties.Contains(ATTR_OS)) { tempComputer.OperatingSystem = (string)sr.Properties[ATTR_OS][0]; }
                            if (sr.Properties.Contains(ATTR_OSSP)) { tempComputer.OperatingSystemServicePack = (string)sr.Properties[ATTR_OSSP][0]; }
                            if (sr.Properties.Contains(ATTR_OSVER)) { tempComputer.OperatingSystemVersion = (string)sr.Properties[ATTR_OSVER][0]; }
                            if (sr.Properties.Contains(ATTR_SPN)) { tempComputer.ServicePrincipalName = (string)sr.Properties[ATTR_SPN][0]; }

                            // add the computer to collection
                            colComputers.Add(tempComputer);
                        }
                    }
                    }
                }


                // see if any computers found, if not throw error
                if (colComputers.Count == 0)
                {
                    // No matches is treated as a failure. The empty result is recorded through
                    // TrackData, and the exception thrown here is caught below and rewrapped like
                    // any other, so OutputComputers is not assigned in that run.
                    this.TrackData(EnglishOnly.UserTrack_Key_GetComp_NoneFound, Resources.UserTrack_Value_GetComp_NoneFound);
                    throw new Exception(Resources.ERR_FailedFindComputersByFilters);
                }
                // log # of computers found to Track sink
                this.TrackData(EnglishOnly.UserTrack_Key_GetComp_NumFound, string.Format(Resources.UserTrack_Value_GetComp_NumFound, colComputers.Count));

                // set output values
                this.computersFound = colComputers.Count;
                // The output is set last, so it changes only when the search found at least one
                // computer.
                this.OutputComputers = colComputers;
            }
            catch (Exception ex)
            {
                // Wraps the original message, plus the inner exception's full text when there is
                // one, in a new plain Exception. Unlike DeleteComputer, no output is reset here.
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

    #region ActivityValidator for GetComputers

    /// <summary>
    /// Design-time validation runs only the shared StopOnError check, and only for an activity that
    /// has a parent. No search input is required here because Execute falls back to a default
    /// search root.
    /// </summary>
    public class GetComputersValidator : ActivityValidator
    {
        public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
        {
            GetComputers getComputerActivity = obj as GetComputers;
            ValidationErrorCollection validationErrors = new ValidationErrorCollection();

            if (getComputerActivity != null && getComputerActivity.Parent != null)
            {
                LocalUtilities.ValidateStopOnError(getComputerActivity, ref validationErrors);
            }

            return validationErrors;
        }
    }
    #endregion
}
