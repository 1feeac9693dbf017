/*
 * Lists the XenServer hosts whose name label matches a filter, as a workflow activity, and checks
 * at design time that the activity sits under a server connection. Execute expands bound strings
 * and opens a session through the base class. It then fetches each host record, wraps it in a
 * CTXHost and keeps those whose lowercased name passes a condition string built from the filter;
 * the kept list becomes ListOutput. GetHostValidator is attached by attribute and reports when the
 * ConnectToServer ancestor or the XenServerConnection binding is missing or ambiguous.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Design;

using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel.Design;
using System.Workflow.ComponentModel.Serialization;
using System.Xml.Serialization;

using Obrotro.WorkflowStudio.ActivityLibrary.ActivityUtilities;
using Obrotro.WorkflowStudio.Common;
using Obrotro.WorkflowStudio.CustomActivities;
using Obrotro.WorkflowStudio.CustomActivities.Designers;
using Obrotro.WorkflowStudio.CustomActivities.Editors;
using Obrotro.WorkflowStudio.CustomActivities.Serializers;

using Obrotro.WorkflowStudio.ActivityLibrary.XenServer.V2.Properties;

namespace Obrotro.WorkflowStudio.ActivityLibrary.XenServer.V2
{
    [LocDescription("ActivityDesc_GetHost", typeof(ActivityLibrary.XenServer.V2.GetHost))]
    [LocDisplayName("ActivityName_GetHost", typeof(ActivityLibrary.XenServer.V2.GetHost))]
    [ActivityTreePath("ActivityTreePath_XenServer_Host", typeof(ActivityLibrary.XenServer.V2.GetHost))]
    [Designer(typeof(BaseActivityDesigner))]
    [BaseActivityDesignerAttribute(ImageResourceName = "Resources.000_GetHost_h32bit_32.png", AssemblyType = typeof(ActivityLibrary.XenServer.V2.GetHost))]
    [ToolboxBitmap(typeof(ActivityLibrary.XenServer.V2.GetHost), "Resources.000_GetHost_h32bit_16.png")]
    [DesignerSerializer(typeof(BindingListSerializer), typeof(WorkflowMarkupSerializer))]
    [ActivityReferenceAssemblies(new string[] { "XenServer, Version=5.0.0.3, Culture=neutral, PublicKeyToken=102be611e60e8ddc" })]
    [ActivityValidator(typeof(GetHostValidator))]
    public class GetHost : XenServerActivityBase
    {
        #region Public Properties

        // Name filter read by Execute. A value containing * or ? is matched as a wildcard pattern,
        // any other value as an exact name, and null or empty falls back to *.
        [LocCategory("PropCat_Parameters", typeof(GetHost))]
        [LocDisplayName("PropName_HostNameFilter", typeof(GetHost))]
        [LocDescription("PropDesc_HostNameFilter", typeof(GetHost))]
        [Browsable(true)]
        [Editor(typeof(TextEditor), typeof(UITypeEditor))]
        [DefaultValue("*")]
        public String HostNameFilter
        {
            get
            {
                return ((String)(base.GetValue(GetHost.HostNameFilterProperty)));
            }
            set
            {
                base.SetValue(GetHost.HostNameFilterProperty, value);
            }
        }

        // Execute assigns a List<CTXHost> here, which is empty when no host matches; BindTypes
        // also lists a single CTXHost.
        [LocCategory("PropCat_ListOutput", typeof(GetHost))]
        [LocDisplayName("PropName_HostsListOutput", typeof(GetHost))]
        [LocDescription("PropDesc_HostsListOutput", typeof(GetHost))]
        [Browsable(true)]
        [ReadOnly(true)]
        [BindTypes(typeof(CTXHost), typeof(List<CTXHost>))]
        [Output]
        public Object ListOutput
        {
            get
            {
                return GetValue(GetHost.ListOutputProperty);
            }
            set
            {
                SetValue(GetHost.ListOutputProperty, value);
            }
        }

        #endregion

        #region Public Methods
        // Gives a new instance the default activity name getHost.
        private void InitializeComponent()
        {
            this.Name = "getHost";
        }
        
        public GetHost()
            : base()
        {
            InitializeComponent();
            // The filter is set explicitly from a resource at construction, so that is the value a
            // new activity holds; the DefaultValue attribute only affects designer reset and
            // serialization.
            this.HostNameFilter = Properties.Resources.PropDefVal_Asterisk;
        }
        #endregion

        #region Protected Methods

        // Runs synchronously: every server call happens here and the activity returns Closed, so
        // nothing is scheduled or awaited.
        protected override ActivityExecutionStatus Execute(ActivityExecutionContext executionContext)
        {
            // Process any Binding Strings
            base.ExpandStringProperties(executionContext.Activity);

            // Only XenAPI.Failure is caught and wrapped below; any other exception type, including
            // one from GetConnection, leaves unchanged.
            try
            {
                XenAPI.Session session = null;

                session = GetConnection();

                // One call lists all host references, then one get_record call follows per host,
                // so a pool of n hosts costs n+1 round trips.
                List<XenAPI.XenRef<XenAPI.Host>> _hostOpaqueRefList = XenAPI.Host.get_all(session);
                List<CTXHost> _ctxHostList = new List<CTXHost>();

                XenAPI.Host host;
                CTXHost ctxHost;
                foreach (XenAPI.XenRef<XenAPI.Host> _hostOpaqueRef in _hostOpaqueRefList)
                {
                    host = XenAPI.Host.get_record(session, _hostOpaqueRef);
                    ctxHost = new CTXHost(session, host);

                    // The pattern is recomputed for every host; a null or empty filter becomes *,
                    // which keeps every host.
                    string _hostNamePattern = "*";
                    if (this.HostNameFilter != null && this.HostNameFilter.Length > 0)
                    {
                        _hostNamePattern = this.HostNameFilter;
                    }

                    // Lowercasing both sides makes the match case-insensitive. For example, filter
                    // HOST* and name Host01 give the condition host01 -like host*.
                    String _pattern = _hostNamePattern.ToLower();
                    String _operator = " -eq ";
                    // A filter without * or ? uses -eq, so the filter Host01 yields host01 -eq
                    // host01 and keeps only that exact name.
                    if ((_pattern.Contains("*")) || (_pattern.Contains("?")))
                    {
                        _operator = " -like ";
                    }

                    // The name, operator and pattern are joined into one condition string that
                    // GlobalUtilities.IsConditionTrue evaluates.
                    if (GlobalUtilities.IsConditionTrue(ctxHost.name_label.ToLower() + _operator + _pattern))
                    {
                        _ctxHostList.Add(ctxHost);
                    }
                }

                // Assigned only after the loop, so a failure midway leaves ListOutput at whatever
                // it held before.
                ListOutput = _ctxHostList;

            }
            catch (XenAPI.Failure rcfx)
            {                                
                // Surfaces the server failure's message as a XenServerException and keeps the
                // failure itself as the inner exception.
                throw new XenServerException(rcfx.Message, rcfx); //re-throw the exception
            }

            return ActivityExecutionStatus.Closed;
        }
        #endregion

        #region DependencyProperty Definitions

        // The registered names match the CLR property names, because the workflow runtime and
        // markup serializer look values up by them.
        public static DependencyProperty HostNameFilterProperty = System.Workflow.ComponentModel.DependencyProperty.Register("HostNameFilter", typeof(String), typeof(GetHost));
        public static DependencyProperty ListOutputProperty = System.Workflow.ComponentModel.DependencyProperty.Register("ListOutput", typeof(Object), typeof(GetHost));
        #endregion
    }

    /// <summary>
    /// Design-time checks for GetHost that report their problems against the XenServerConnection
    /// property with error number 101.
    /// </summary>
    public class GetHostValidator : ActivityValidator
    {
        public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
        {

            GetHost _getHostActivity = obj as GetHost;
            ValidationErrorCollection validationErrors = new ValidationErrorCollection();


            // A null or detached activity gets no checks and returns an empty collection.
            if (_getHostActivity != null && _getHostActivity.Parent != null)
            {
                // Make sure the required ConnectToServer ancestor activity exists

                if (!GlobalUtilities.DependentActivityValidates(_getHostActivity, "ConnectToServer", typeof(XenServerActivityBase)))
                {
                    // A missing ConnectToServer ancestor is reported as an error, because the
                    // isWarning argument is false.
                    validationErrors.Add(new ValidationError(Properties.Resources.ERR_Need_ConnectToServer, 101, false, XenServerActivityBase.XenServerConnectionProperty.Name));
                }
                else if (!GlobalUtilities.BindingValidates(_getHostActivity, XenServerActivityBase.XenServerConnectionProperty))
                {
                    // Make sure that only one ancestor ConnectToServer activity exists
                    if (!GlobalUtilities.OnlyOneDependentActivityValidates(_getHostActivity, "ConnectToServer", typeof(XenServerActivityBase)))
                    {
                        // This runs only when an ancestor exists but the connection binding
                        // doesn't validate. More than one ConnectToServer ancestor is then
                        // reported as a warning (isWarning true), naming the property by its
                        // display name.
                        validationErrors.Add(new ValidationError(String.Format(Properties.Resources.ERR_Multiple_ConnectToServer, GlobalUtilities.GetPropertyDisplayName(_getHostActivity, XenServerActivityBase.XenServerConnectionProperty.Name)), 101, true, XenServerActivityBase.XenServerConnectionProperty.Name));
                    }
                }

                // Make sure the optional XenServerConnection, if present, is locally bound correctly
                if (!GlobalUtilities.OptionalBindingValidates(_getHostActivity, XenServerActivityBase.XenServerConnectionProperty))
                {
                    // This check runs independently of the ones above, so a bad optional binding
                    // adds a second 101 entry alongside any ancestor error.
                    validationErrors.Add(new ValidationError(String.Format(Properties.Resources.ERR_ConnectToServer_BindStrInvalid, GlobalUtilities.GetPropertyDisplayName(_getHostActivity, XenServerActivityBase.XenServerConnectionProperty.Name)), 101, false, XenServerActivityBase.XenServerConnectionProperty.Name));
                }

                // Validate the StopOnError binding if present
                ActivityUtilities.LocalUtilities.ValidateStopOnError(_getHostActivity, ref validationErrors);

            }
            // ValidateStopOnError may have appended entries through its ref argument before this
            // collection is returned.
            return validationErrors;
        }
    }
}
