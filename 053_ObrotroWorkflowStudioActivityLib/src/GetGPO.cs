/*
 * Runs as a workflow activity that finds the Group Policy objects in a domain, optionally narrowed
 * by name and GUID, and outputs them wrapped as GPOObject instances. At design time, assigning
 * GPODomain queries that domain and caches its GUIDs and names. The GPOName and GPOGuid getters
 * then pass those lists to the DropDownList editor. At run time Execute requires a verified
 * domain, runs the filtered lookup, fails when nothing matches, and rethrows any failure as a
 * single combined message.
 */
namespace Obrotro.WorkflowStudio.ActivityLibrary.GroupPolicy
{
    using System;
    using System.ComponentModel;
    using System.Collections.ObjectModel;
    using System.Drawing;
    using System.Drawing.Design;
    using System.Diagnostics;
    using System.Workflow.ComponentModel;
    using System.Workflow.ComponentModel.Compiler;
    using System.Workflow.ComponentModel.Design;
    using System.Workflow.Runtime;

    using Obrotro.WorkflowStudio;
    using Obrotro.WorkflowStudio.Common;
    using Obrotro.WorkflowStudio.CustomActivities.Designers;
    using Obrotro.WorkflowStudio.CustomActivities.Editors;
    using Obrotro.WorkflowStudio.User;
    using GPMGMTLib;
    using Obrotro.WorkflowStudio.ActivityLibrary.ActivityUtilities;
    using Obrotro.WorkflowStudio.ActivityLibrary.GroupPolicy.Properties;

    /// <summary>
    /// GetGPO
    /// </summary>
    [LocDisplayName("ActivityName_GetGPO", typeof(GetGPO))]
    [LocDescription("ActivityDesc_GetGPO", typeof(GetGPO))]
    [ActivityTreePath("ActivityTreePath_GroupPolicy", typeof(GetGPO))]
    [Designer(typeof(BaseActivityDesigner))]
    [BaseActivityDesigner(AssemblyType = typeof(GetGPO), ImageResourceName = "Resources.GetGPO32.png")]
    [ActivityValidator(typeof(GetGPOValidator))]
    [ToolboxBitmap(typeof(GetGPO), "Resources.GetGPO16.png")]
    public class GetGPO : ActivityBase
    {
        /// <summary>
        /// GPODomainProperty
        /// </summary>
        public static DependencyProperty GPODomainProperty = DependencyProperty.Register("GPODomain", typeof(string), typeof(GetGPO));

        [Editor(typeof(TextEditor), typeof(UITypeEditor))]
        [LocDisplayName("PropName_GPODomain", typeof(GetGPO))]
        [LocDescription("PropDesc_GPODomain_GetGPO", typeof(GetGPO))]
        [LocCategory("Parameters", typeof(GetGPO))]
        public string GPODomain
        {
            get
            {
                return ((string)(base.GetValue(GetGPO.GPODomainProperty)));
            }
            set
            {
                base.SetValue(GetGPO.GPODomainProperty, value);
                // Each assignment reruns the lookup, so the cached drop-down entries follow the
                // most recently assigned domain.
                Collection<GPMGPO> gpos = GPOHelper.GetGPOList(value);

                _GuidList = GPOHelper.GetListEntriesForGuids(gpos);
                _NameList = GPOHelper.GetListEntriesForNames(gpos);
            }
        }

        /// <summary>
        /// GPONameProperty
        /// </summary>
        public static DependencyProperty GPONameProperty = DependencyProperty.Register("GPOName", typeof(string), typeof(GetGPO));

        [Editor(typeof(DropDownList), typeof(UITypeEditor))]
        [LocDisplayName("PropName_GPOName", typeof(GetGPO))]
        [LocDescription("PropDesc_GPOName_GetGPO", typeof(GetGPO))]
        [LocCategory("Parameters", typeof(GetGPO))]
        public string GPOName
        {
            get
            {
                // Points the editor's type-level entry list at this instance's cached names just
                // before the value is read.
                DropDownList.listEntries = _NameList;
                return ((string)(base.GetValue(GetGPO.GPONameProperty)));
            }
            set
            {
                base.SetValue(GetGPO.GPONameProperty, value);
            }
        }

        /// <summary>
        /// GPOGuidProperty
        /// </summary>
        public static DependencyProperty GPOGuidProperty = DependencyProperty.Register("GPOGuid", typeof(string), typeof(GetGPO));

        [LocDisplayName("PropName_GPOGUID", typeof(GetGPO))]
        [LocCategory("Parameters", typeof(GetGPO))]
        [LocDescription("PropDesc_GPOGUID_GetGPO", typeof(GetGPO))]
        [Editor(typeof(DropDownList), typeof(UITypeEditor))]
        public string GPOGuid
        {
            get
            {
                // Same hand-off as GPOName, but with the cached GUIDs for the GUID drop-down.
                DropDownList.listEntries = _GuidList;
                return ((string)(base.GetValue(GetGPO.GPOGuidProperty)));
            }
            set
            {
                base.SetValue(GetGPO.GPOGuidProperty, value);
            }
        }



        /// <summary>
        /// GPOOutputProperty
        /// </summary>
        public static DependencyProperty GPOOutputProperty = DependencyProperty.Register("GPOOutput", typeof(object), typeof(GetGPO));

        /// <summary>
        /// Execute always stores a Collection&lt;GPOObject&gt; here, even when exactly one GPO
        /// matched.
        /// </summary>
        [LocDescription("PropDesc_GroupPolicyObjects", typeof(GetGPO))]
        [LocCategory("Category_ReadOnlyOutput", typeof(GetGPO))]
        [LocDisplayName("PropName_GroupPolicyObjects", typeof(GetGPO))]
        [Output()]
        [ReadOnly(true)]
        [BindTypes(new Type[] { typeof(GPOObject), typeof(Collection<GPOObject>) })]
        public Object GPOOutput
        {
            get
            {
                return ((Object)(base.GetValue(GetGPO.GPOOutputProperty)));
            }
            set
            {
                base.SetValue(GetGPO.GPOOutputProperty, value);
            }
        }

        /// <summary>
        /// GUID entries for the last assigned domain; null until GPODomain is set.
        /// </summary>
        private string[] _GuidList;

        private string[] _NameList;

        public GetGPO()
        {
            this.InitializeComponent();
        }

        [DebuggerNonUserCode]
        private void InitializeComponent()
        {
            this.Name = "getGPO";
        }

        protected override ActivityExecutionStatus Execute(ActivityExecutionContext executionContext)
        {
            // Runs before the checks below, so they test the values this call leaves in the
            // properties.
            ExpandStringProperties(executionContext.Activity);

            try
            {
                // Unlike BackupGPO, there is no input object to fall back on, so the domain is
                // mandatory.
                if (string.IsNullOrEmpty(GPODomain))
                {
                    throw new ArgumentException(string.Format(Resources.ERR_RequiredProperties_7, Resources.PropName_GPODomain));
                }

                // Verifies the domain before searching, so an unknown domain yields a message that
                // names it rather than an empty result.
                if (!GPOHelper.IsValidDomain(GPODomain))
                {
                    throw new ArgumentException(string.Format(Resources.ERR_CouldNotVerifyDomain, GPODomain));
                }

                Collection<GPMGPO> gpos = new Collection<GPMGPO>();
                // The empty collection created above is replaced here; the name and GUID are
                // passed through as the properties hold them.
                gpos = GPOHelper.GetGPOList(GPODomain, this.GPOName, this.GPOGuid);

                // Zero matches is treated as an error, so GPOOutput is never set to an empty
                // collection.
                if (gpos.Count == 0)
                {
                    throw new ArgumentException(Resources.ERR_NoGPOsMatchFilters);
                }

                // Each GPMGPO is wrapped in a GPOObject, and the result becomes the bindable
                // output.
                Collection<GPOObject> gpoObjects = new Collection<GPOObject>();
                foreach (GPMGPO gpo in gpos)
                {
                    gpoObjects.Add(new GPOObject(gpo));
                }
                GPOOutput = gpoObjects;
            }
            catch (Exception e)
            {
                // Validation failures and lookup failures alike become a plain Exception with the
                // original message plus any inner exception text appended.
                string errMsg = string.Format(Resources.ERR_SomeError, e.Message.ToString());
                if (e.InnerException != null && e.InnerException.ToString().Length > 0)
                {
                    errMsg += string.Format(Resources.ERR_AdditionalErrorInfo, Environment.NewLine, e.InnerException.ToString());
                }
                throw new Exception(errMsg);
            }

            // Returned only when the lookup succeeded and GPOOutput has been set.
            return ActivityExecutionStatus.Closed;
        }
    }
}
