/*
 * Defines a workflow activity that attaches an NFS storage repository to a XenServer pool through
 * XenAPI and outputs a CTXSR snapshot of the new repository. Design-time properties are held as
 * dependency properties. Execute reads them after string expansion, checks them, builds the NFS
 * device config and calls SR.create on the session from GetConnection. The nested validator
 * applies the same rules when the workflow is edited. The Shared flag controls the host: when it
 * is false HostInput is required, and when it is true the session's own host is used.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Design;
using System.Text;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel.Serialization;
using System.Workflow.Runtime;
using System.Workflow.Runtime.Hosting;

using Obrotro.WorkflowStudio.Common;
using Obrotro.WorkflowStudio.CustomActivities;
using Obrotro.WorkflowStudio.CustomActivities.Designers;
using Obrotro.WorkflowStudio.CustomActivities.Editors;
using Obrotro.WorkflowStudio.CustomActivities.Serializers;
using Obrotro.WorkflowStudio.ActivityLibrary.XenServer.V2.Properties;
using Obrotro.WorkflowStudio.ActivityLibrary.ActivityUtilities;
using XenAPI;

namespace Obrotro.WorkflowStudio.ActivityLibrary.XenServer.V2
{
    /// <summary>
    /// These attributes register the toolbox and designer images, the localized name and tree path,
    /// the binding-list serializer and AddNFSSRValidator as the design-time validator.
    /// </summary>
    [ToolboxBitmap(typeof(AddNetAppSR), "Resources.000_AttachStorageRepository_h32bit_16.png")]
    [LocDisplayName("ActivityName_AddNFSSR", typeof(AddNFSSR))]
    [LocDescription("ActivityDesc_AddNFSSR", typeof(AddNFSSR))]
    [ActivityTreePath("ActivityTreePath_XenServer_Host", typeof(AddNFSSR))]
    [BaseActivityDesigner(AssemblyType=typeof(AddNFSSR), ImageResourceName="Resources.000_AttachStorageRepository_h32bit_32.png")]                //allow to define ShapeType property in .wsd file and customize activity shape
    [DesignerSerializer(typeof(BindingListSerializer), typeof(WorkflowMarkupSerializer))]        //Adopt bindinglist serialization
    [Designer(typeof(BaseActivityDesigner))] //Adopt custom Activity Designer
    [ActivityValidator(typeof(AddNFSSRValidator))]
    [ActivityReferenceAssemblies("XenServer, Version=5.0.0.3, Culture=neutral, PublicKeyToken=102be611e60e8ddc")]  //Auto check-in and add specified assembly references to wfui.xml file. One can specify multiple assemblies by using | as separator.
    public class AddNFSSR : XenServerActivityBase
    {
        
        string[] allocationTypeList;
        /// <summary>
        /// Holds the entries for the Shared dropdown; the Shared getter copies this array into the
        /// static DropDownList.listEntries.
        /// </summary>
        string[] boolDropDownList;
        public AddNFSSR()
        {
            InitializeComponent();
            allocationTypeList = new String[2];
            allocationTypeList[0]=Resources.AllocationTypeDropDown_Thick;
            allocationTypeList[1]=Resources.AllocationTypeDropDown_Thin;
            boolDropDownList = new String[3];
            // The destination has three slots, so the CopyTo call would throw if
            // GlobalUtilities.BoolValues held more than three entries.
            GlobalUtilities.BoolValues.CopyTo(boolDropDownList,0);
            // Assigning through the property setter sends the default through the same
            // EditorHelper path as a value typed in the designer, so the stored value is a string
            // and not null.
            Shared = Resources.BoolDropdown_False;
        }
    

        // Use the DependencyProperty helper to declare and define a property
        // member property with whatever UI characteristics you would like for
        // your new activity.
        // 
        // The arguments to use when calling the helper are:
        //  1) Type - Type of the property.
        //  2) OwnerType - Owning Type name in form of OwnerType.OwnerProperty
        //  3) PropertyName - Name of the property.



        [BindTypes(new Type[]{typeof(CTXHost)})]
        [LocCategory("PropCat_Parameters",typeof(AddNFSSR))]
        [LocDisplayName("PropName_XSHost",typeof(AddNFSSR))]
        [LocDescription("PropDesc_AddSR_XSHost", typeof(AddNFSSR))]
        [Browsable(true)]
        public CTXHost HostInput
        {
            get { return ((CTXHost)(base.GetValue(HostInputProperty)));  }
            set { base.SetValue(HostInputProperty, value);              }
        }

        /// <summary>
        /// Read only when Shared evaluates to false; for a shared repository Execute ignores it.
        /// </summary>
        public static DependencyProperty HostInputProperty = DependencyProperty.Register("HostInput", typeof(CTXHost), typeof(AddNFSSR));

        
        
        [LocDisplayName("PropName_SRName",typeof(AddNFSSR))]
        [LocDescription("PropDesc_SRName", typeof(AddNFSSR))]
        [Editor(typeof(TextEditor), typeof(UITypeEditor))]
        [LocCategory("PropCat_Parameters",typeof(AddNFSSR))]
        [Browsable(true)]
        [BindTypes(new Type[]{typeof(string)})]
        public string SRName
        {
            get {return ((string)(base.GetValue(SRNameProperty)));}
                set {base.SetValue(SRNameProperty, value);}
            }
        

    // Defines a design time property that participates in workflow change
        // tracking.
        public static DependencyProperty SRNameProperty = DependencyProperty.Register("SRName", typeof(string), typeof(AddNFSSR));
        
        /// <summary>
        /// Must be a dotted IPv4 address when set as a literal, because the validator checks it
        /// with a regular expression.
        /// </summary>
        [Browsable(true)]
        [LocDisplayName("PropName_AddNFSSR_NFSIP", typeof(AddNFSSR))]
        [LocCategory("PropCat_Parameters", typeof(AddNFSSR))]
        [Editor(typeof(TextEditor), typeof(UITypeEditor))]
        [LocDescription("PropDesc_AddNFSSR_NFSIP", typeof(AddNFSSR))]
        [BindTypes(new Type[] { typeof(string) })]
        public string NFSIP
        {
            get { return ((string)(base.GetValue(NFSIPProperty))); }
            set { base.SetValue(NFSIPProperty, value); }
        }



        // Defines a design time property that participates in workflow change
        // tracking.
        public static DependencyProperty NFSIPProperty = DependencyProperty.Register("NFSIP", typeof(string), typeof(AddNFSSR));
        


        [Browsable(true)]
        [LocDescription("PropDesc_AddNFSSR_NFSExportPath", typeof(AddNFSSR))]
        [LocDisplayName("PropName_AddNFSSR_NFSExportPath", typeof(AddNFSSR))]
        [LocCategory("PropCat_Parameters", typeof(AddNFSSR))]
        [Editor(typeof(TextEditor), typeof(UITypeEditor))]
        [BindTypes(new Type[] { typeof(string) })]
        public string NFSExportPath
        {
            get { return ((string)(base.GetValue(NFSExportPathProperty))); }
            set { base.SetValue(NFSExportPathProperty, value); }
        }
   


        // Defines a design time property that participates in workflow change
        // tracking.
        public static DependencyProperty NFSExportPathProperty = DependencyProperty.Register("NFSExportPath", typeof(string), typeof(AddNFSSR));

        [Editor(typeof(DropDownList), typeof(UITypeEditor))]
        [LocCategory("PropCat_Parameters", typeof(AddNFSSR))]
        [Browsable(true)]
        [LocDefaultValue(typeof(object), "BoolDropdown_False", typeof(AddNFSSR))]
        [LocDisplayName("PropName_AddNFSSR_Shared",typeof(AddNFSSR))]
        [LocDescription("PropDesc_AddNFSSR_Shared", typeof(AddNFSSR))]
        public object Shared
        {
            get
            {
                // DropDownList.listEntries is static and shared by every dropdown, so each read of
                // Shared points it back at this activity's boolean choices before the editor
                // opens.
                DropDownList.listEntries = boolDropDownList;
                return base.GetValue(SharedProperty);
            }
            set 
            {
                if (value != null)
                {
                    DependencyProperty property = SharedProperty;

                    string invalidReason, validReason;
                    // The new value and the current stored value both go to EditorHelper, and its
                    // string result is what gets stored; the invalid and valid reason outputs are
                    // not used here.
                    string validValue =EditorHelper.GetStringPropertyValueWithTextEditor(value,base.GetValue(property), this, property, out invalidReason, out validReason);
                    base.SetValue(property, validValue);
                }
                else
                {
                    // A null assignment resets the property to the localized false string rather
                    // than storing null, so Execute and the validator can call Shared.ToString()
                    // safely.
                    base.SetValue(SharedProperty, Resources.BoolDropdown_False);
                }
            }
        }
        

    // Defines a design time property that participates in workflow change
        // tracking.
        public static DependencyProperty SharedProperty = DependencyProperty.Register("Shared", typeof(object), typeof(AddNFSSR));

        /// <summary>
        /// Passed directly to SR.create as the repository content type; an empty string is the
        /// declared default.
        /// </summary>
        [Browsable(true)]
        [LocDisplayName("PropName_SRContentType", typeof(AddNFSSR))]
        [LocCategory("PropCat_Parameters", typeof(AddNFSSR))]
        [Editor(typeof(TextEditor), typeof(UITypeEditor))]
        [LocDescription("PropDesc_SRContentType", typeof(AddNFSSR))]
        [LocDefaultValue("")]
        [BindTypes(new Type[] {typeof(string)})]
        public string SRContentType
        {
            get { return ((string)(base.GetValue(SRContentTypeProperty))); }
            set { base.SetValue(SRContentTypeProperty, value); }
        }
   


        // Defines a design time property that participates in workflow change
        // tracking.
        public static DependencyProperty SRContentTypeProperty = DependencyProperty.Register("SRContentType", typeof(string), typeof(AddNFSSR));

        /// <summary>
        /// Set only when SR.create succeeds, and it holds a CTXSR copy of the new repository's
        /// record.
        /// </summary>
        [BindTypes(new Type[] {typeof(CTXSR)})]
        [Browsable(true)]
        [LocDescription("PropDesc_AddNFSSR_SROutput", typeof(AddNFSSR))]
        [LocDisplayName("PropName_SROutput", typeof(AddNFSSR))]
        [LocCategory("PropCat_ListOutput", typeof(AddNFSSR))]
        [Output]
        [ReadOnly(true)]
        public CTXSR SROutput
        {
            get { return ((CTXSR)(base.GetValue(SROutputProperty))); }
            set { base.SetValue(SROutputProperty, value); }
        }

        // Defines a design time property that participates in workflow change
        // tracking.
        public static DependencyProperty SROutputProperty = DependencyProperty.Register("SROutput", typeof(CTXSR), typeof(AddNFSSR));
        
        // Defines what should happen when activity executes.
        // This function should return an ActivityExecutionStatus signifying
        // its result. Typically at the end of this function Closed is returned.
        protected override ActivityExecutionStatus Execute(ActivityExecutionContext executionContext)
        {
           // Bound and placeholder strings are expanded first, so the null and boolean checks
           // below see the final values.
           ExpandStringProperties(executionContext.Activity);

            try
            {
                Session session = null;
                // The connection is opened before the property checks, so a connection error is
                // reported before a missing NFSIP or NFSExportPath.
                session = GetConnection();
                if (string.IsNullOrEmpty(NFSIP))
                {
                    throw new Exception(string.Format(Resources.ERR_Value0_IsNull, GlobalUtilities.GetPropertyDisplayName(this, NFSIPProperty.Name)));
                }
                if (string.IsNullOrEmpty(NFSExportPath))
                {
                    throw new Exception(string.Format(Resources.ERR_Value0_IsNull, GlobalUtilities.GetPropertyDisplayName(this, NFSExportPathProperty.Name)));
                }
                // Shared is checked as text, for example the localized true or false strings;
                // anything else throws, and the message shows the rejected value.
                if (!GlobalUtilities.IsValidBooleanValue(Shared.ToString()))
                {
                    throw new Exception(string.Format(Resources.ERR_Boolean0_Invalid, Shared.ToString()));
                }
                Session sx = session;
                Dictionary<string, string> dcDeviceConfig = new Dictionary<string, string>();
                bool bShared = GlobalUtilities.GetBooleanValue(Shared.ToString());
                string sHostUUID = null;
                // For a non-shared repository the caller must name the host, and its UUID is used
                // to look it up in XenAPI.
                if (!bShared)
                {
                    if (HostInput == null)
                    {
                        throw new ArgumentNullException(string.Format(Resources.ERR_Value0_IsNull, GlobalUtilities.GetPropertyDisplayName(this, AddNetAppSR.HostInputProperty.Name)));
                    }
                    sHostUUID = HostInput.uuid;
                }
                // The XenAPI NFS driver reads these two device-config keys, "server" and
                // "serverpath", to locate the export.
                dcDeviceConfig.Add("server", NFSIP);
                dcDeviceConfig.Add("serverpath", NFSExportPath);
                XenRef<Host> hostRef = null;
                // A null UUID happens only when bShared is true, and then the repository is
                // created against the host this session is connected to.
                if (sHostUUID == null)
                {
                    hostRef = XenRef<Host>.Create(sx.this_host); //not required to specify host if shared is set to true
                }
                else
                {
                    hostRef = XenAPI.Host.get_by_uuid(sx, sHostUUID);
                }
                
                // Arguments in order are host, device config, physical size 0, name label SRName,
                // an empty description, the type "nfs", the content type and the shared flag.
                XenRef<SR> newSRRef = SR.create(sx, hostRef, dcDeviceConfig, 0, SRName, "", "nfs", SRContentType, bShared); //the 0 is phy size new SR
                // The full record is fetched after creation so the output carries values filled in
                // by the server, such as uuid and sizes.
                SR newSR = SR.get_record(sx, newSRRef);
                CTXSR returnedSR = new CTXSR(newSR);
                SROutput = returnedSR;
            }
            catch (Failure xenFailure)
            {
                // The XenAPI error parts are joined with ": " separators. For example,
                // ["SR_BACKEND_FAILURE", "x"] becomes "SR_BACKEND_FAILURE: x: " followed by
                // ERR_Dot and a space.
                StringBuilder strBldError = new StringBuilder();
                List<string> errDetail = xenFailure.ErrorDescription;
                if (errDetail != null)
                {
                    foreach (string str in errDetail)
                    {
                        strBldError.Append(str + ": ");
                    }
                    strBldError.Append(Resources.ERR_Dot + " ");
                }
                else
                {
                    strBldError.Append(Resources.ERR_IP_Retrieve_Failed);
                }
                // Only XenAPI Failure exceptions are wrapped; the input-check exceptions thrown
                // above propagate unchanged.
                throw new XenServerException(strBldError.ToString(), xenFailure);
            }
            // The activity always completes synchronously; on any error an exception is thrown
            // instead of returning a status.
            return ActivityExecutionStatus.Closed;
        }

        [System.Diagnostics.DebuggerNonUserCode]
        private void InitializeComponent()
        {
            this.Name = "addNFSSR";
        }

        public class AddNFSSRValidator : XenServerActivityBaseValidator
        {
            /// <summary>
            /// Runs at design time. The activity-specific rules apply only when obj is an AddNFSSR
            /// that already has a parent, meaning it has been placed in a workflow.
            /// </summary>
            public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
            {
                AddNFSSR addNFSSRActivity = obj as AddNFSSR;
              

            // Base validation runs first, and the rules below add to its collection.
            ValidationErrorCollection errors = base.Validate(manager, obj);
            //Dynamic Validation Rules
                    
            if (addNFSSRActivity != null && addNFSSRActivity.Parent != null)
            {
                //Shared
                //boolean
                if (!LocalUtilities.ValidateObjectBindings(addNFSSRActivity, AddNFSSR.SharedProperty, addNFSSRActivity.Shared, ref errors))
                {
                    // The boolean text check runs only when ValidateObjectBindings returns false
                    // for Shared.
                    LocalUtilities.ValidateStringAsBoolean(addNFSSRActivity, AddNFSSR.SharedProperty, addNFSSRActivity.Shared.ToString(), ref errors);
                }
                
                       //if the bool is set to True, SR is shared across hosts.
                       if ((!addNFSSRActivity.IsBindingSet(AddNFSSR.SharedProperty)) && (addNFSSRActivity.Shared.ToString().ToLower() == Resources.BoolDropdown_False.ToLower()) && (!addNFSSRActivity.IsBindingSet(AddNFSSR.HostInputProperty)))
                       {
                            // This error is raised only when Shared is not bound, its literal
                            // value is false in any letter case, and HostInput is not bound. In
                            // that case the host needed by Execute could never be supplied.
                            errors.Add(new ValidationError(String.Format(Resources.ERR_Prop0_Must_Set, GlobalUtilities.GetPropertyDisplayName(addNFSSRActivity, AddNFSSR.HostInputProperty.Name))
                             , 101, false, AddNFSSR.HostInputProperty.Name));
                        }
                //NFSIP
                       if (!LocalUtilities.ValidateObjectBindings(addNFSSRActivity, AddNFSSR.NFSIPProperty, addNFSSRActivity.NFSIP, ref errors))
                       {
                           string pattern = @"^([1-9]|[1-9][0-9]|1[0-9][0-9]|2[0-4][0-9]|25[0-5])(\.([0-9]|[1-9][0-9]|1[0-9][0-9]|2[0-4][0-9]|25[0-5])){3}$";
                           System.Text.RegularExpressions.Regex r = new System.Text.RegularExpressions.Regex(pattern);
                           if (!r.IsMatch(addNFSSRActivity.NFSIP))
                           {
                               errors.Add(new ValidationError(String.Format(Resources.ERR_IPAddress0_Invalid, AddNFSSR.NFSIPProperty.Name),
                                101, false, AddNFSSR.NFSIPProperty.Name));
                           }
                       }
                
                //NFSExportPath
                LocalUtilities.ValidateObjectBindings(addNFSSRActivity, AddNFSSR.NFSExportPathProperty, addNFSSRActivity.NFSExportPath, ref errors);
                

                //SRName
                
                LocalUtilities.ValidateObjectBindings(addNFSSRActivity, AddNFSSR.SRNameProperty, addNFSSRActivity.SRName, ref errors);
                               
                // Common properties of the base activity are checked last, after all NFS-specific
                // errors have been added.
                LocalUtilities.ValidateStopOnError(addNFSSRActivity, ref errors); //Validate the common properties
            }

            return errors;
            }
        }
    }
}
