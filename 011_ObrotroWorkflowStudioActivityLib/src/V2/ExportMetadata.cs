using System;
using System.Collections.Generic;
using System.Drawing;
using System.Net;
using System.Text;
using System.Web.Services;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel.Serialization;
using System.Workflow.Runtime;
using System.Xml.Serialization;
using System.IO;
using XenAPI;
using Obrotro.WorkflowStudio.ActivityLibrary.ActivityUtilities;
using Obrotro.WorkflowStudio.Common;
using Obrotro.WorkflowStudio.CustomActivities.Designers;
using Obrotro.WorkflowStudio.CustomActivities.Serializers;
using Obrotro.WorkflowStudio.ActivityLibrary.XenServer.V2.Properties;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using Obrotro.WorkflowStudio.CustomActivities.Editors;

namespace Obrotro.WorkflowStudio.ActivityLibrary.XenServer.V2
{
    /// <summary>
    /// Workflow activity that exports a VM's or template's metadata. It checks that the input
    /// matches the chosen VMType, that the server allows export and that the VM is halted. It then
    /// downloads the metadata over HTTP from the session's host into FolderPath\Filename.
    /// </summary>
    [ActivityValidator(typeof(ExportMetadataValidator))]
    [LocDisplayName("ActivityName_ExportMetadata", typeof(ExportMetadata))]
    [LocDescription("ActivityDesc_ExportMetadata", typeof(ExportMetadata))]
    [DesignerSerializer(typeof(BindingListSerializer), typeof(WorkflowMarkupSerializer))]
    [Designer(typeof(BaseActivityDesigner))]
    [BaseActivityDesignerAttribute(ImageResourceName = "Resources.000_ExportMetadata_h32bit_32.png", AssemblyType = typeof(ExportMetadata))]
    [ToolboxBitmap(typeof(ExportMetadata), "Resources.000_ExportMetadata_h32bit_16.png")]
    [ActivityTreePathAttribute("ActivityTreePath_XenServer_VM", typeof(ExportMetadata))]
    [ActivityReferenceAssembliesAttribute(new string[] { "XenServer, Version=5.0.0.3, Culture=neutral, PublicKeyToken=102be611e60e8ddc" })]
    public class ExportMetadata : XenServerActivityBase
    {
        // The allowed VMType choices, filled in the constructor. The dropdown editor and the
        // execute-time check both use this list.
        private string[] vmTypeList;

        #region properties
        public static DependencyProperty VMInputProperty = DependencyProperty.Register("VMInput", typeof(CTXVM), typeof(ExportMetadata));
        /// <summary>Defines the VM to export/import.</summary>
        /// <param name="typeof([])">typeof(CTXVM)[]</param>
        [LocDisplayName("PropName_VMObjInput", typeof(ExportMetadata))]
        [BindTypes(new Type[] { typeof(CTXVM) })]
        [LocCategory("PropCat_Parameters", typeof(ExportMetadata))]
        [LocDescription("PropDesc_VMExportMetadataInput", typeof(ExportMetadata))]
        [Browsable(true)]
        public CTXVM VMInput
        {
            get
            {
                return ((CTXVM)(base.GetValue(VMInputProperty)));
            }
            set
            {
                base.SetValue(VMInputProperty, value);
            }
        }

        public static DependencyProperty VMTypeProperty = DependencyProperty.Register("VMType", typeof(object), typeof(ExportMetadata));
        /// <summary>Defines the VM Operation to export/import.</summary>
        /// <param name="typeof([])">string</param>
        [Editor(typeof(DropDownList), typeof(System.Drawing.Design.UITypeEditor))]
        [LocDisplayName("PropName_VMType", typeof(ExportMetadata))]
        [LocCategory("PropCat_Parameters", typeof(ExportMetadata))]
        [LocDefaultValue(typeof(object),"BoolDropdown_False", typeof(ExportMetadata))]
        [LocDescription("PropDesc_ExportMetadata_VMType", typeof(ExportMetadata))]
        [Browsable(true)]
        public object VMType
        {
            get
            {
                // listEntries is static, so every activity that uses DropDownList shares it. It is
                // set again on each read so the editor lists this activity's choices.
                DropDownList.listEntries = vmTypeList;
                return base.GetValue(VMTypeProperty);
            }
            set
            {
                // Assigning null selects the VM entry instead. A null set through this setter
                // therefore never reaches the ToString calls in Execute.
                if (value != null)
                {
                    base.SetValue(VMTypeProperty, value);
                }
                else
                {
                    base.SetValue(VMTypeProperty, Resources.VMTypeDropDown_VM);
                }
            }
        }
        
       
        public static readonly DependencyProperty FolderPathProperty = DependencyProperty.Register("FolderPath", typeof(string), typeof(ExportMetadata));
        /// <summary>
        /// This parameter set the folder path for the export file
        /// </summary>
        /// <param name="Input">The folder path</param>
        [Editor(typeof(OpenFolderEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [LocCategory("PropCat_Parameters", typeof(ExportMetadata))]
        [LocDisplayName("PropName_FolderPath", typeof(ExportMetadata))]
        [LocDescription("PropDesc_ExportMetadata_FolderPath", typeof(ExportMetadata))]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public string FolderPath
        {
            get
            {
                return ((string)(base.GetValue(FolderPathProperty)));
            }
            set
            {
                base.SetValue(FolderPathProperty, value);
            }
        }

        public static readonly DependencyProperty FilenameProperty = DependencyProperty.Register("Filename", typeof(string), typeof(ExportMetadata));
        /// <summary>This parameter set the filename for the export metadata file</summary>
        /// <param name="Input">The filename</param>
        [Editor(typeof(TextEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [LocCategory("PropCat_Parameters", typeof(ExportMetadata))]
        [LocDisplayName("PropName_Filename", typeof(ExportMetadata))]
        [LocDescription("PropDesc_ExportMetadata_Filename", typeof(ExportMetadata))]
        public string Filename
        {
            get
            {
                return (string)(base.GetValue(FilenameProperty));
            }
            set
            {
                base.SetValue(FilenameProperty, value);
            }
        }
        #endregion

        #region Constructor

        [System.Diagnostics.DebuggerNonUserCode]
        private void InitializeComponent()
        {
            this.Name = "exportMetadata";
        }

        /// <summary>
        /// Default Constructor
        /// This constructor will call InitialComponent()
        /// </summary>
        public ExportMetadata()
        {
            InitializeComponent();
            vmTypeList = new string[2];
            vmTypeList[0] = Resources.VMTypeDropDown_VM;
            vmTypeList[1] = Resources.VMTypeDropDown_Template;
            // Set after vmTypeList is built, because the getter hands that list to the editor.
            VMType = Resources.VMTypeDropDown_VM;
        }
        #endregion

        #region Override Methods

        /// <summary>
        /// Overrides the method ActivityExecutionStatus
        /// This activity will execute the export metadata operation
        /// The method executes in workflow engine
        /// </summary>
        /// <param name="executionContext"></param>
        /// <returns>Status of Activity Execution</returns>
        protected override ActivityExecutionStatus Execute(ActivityExecutionContext executionContext)
        {
            ExpandStringProperties(executionContext.Activity);

            try
            {
                XenAPI.Session session = null;
                // get configured handle
                session = GetConnection();

                //Validate the input VM
                if (VMInput == null)
                {
                    // Like the other checks here, this is not a XenAPI.Failure, so it passes the
                    // catch below unchanged.
                    throw new ArgumentNullException(Resources.ERR_Need_ValidVM);
                }

                if (string.IsNullOrEmpty(FolderPath))
                {
                    throw new Exception(string.Format(Resources.ERR_Value0_IsNull,GlobalUtilities.GetPropertyDisplayName(this,FolderPathProperty.Name)));
                }
                if (string.IsNullOrEmpty(Filename))
                {
                    throw new Exception(string.Format(Resources.ERR_Value0_IsNull,GlobalUtilities.GetPropertyDisplayName(this,FilenameProperty.Name)));
                }

                //Validate the VMType input
                if (!XenServerUtility.IsValidDropDownValue(vmTypeList, VMType.ToString()))
                {
                    throw new Exception(string.Format(Resources.ERR_VMType0_ExportMetadata_Invalid, VMType.ToString()));
                }

                XenAPI.Session xenSession = session;

                //Verify the validity of the VM input
                if (isValidVM())
                {
                    //Verify if the supplied VM is in a valid state
                    if (isValidOperation(xenSession) && isValidPowerState())
                    {
                        //Compose the URL for issuing a HTTP Request to export metadata
                        StringBuilder ubuilder = new StringBuilder("http://");
                        ubuilder.Append(XenAPI.Host.get_address(xenSession, xenSession.this_host));
                        ubuilder.Append(string.Format("/export_metadata?session_id={0}&uuid={1}", xenSession.uuid, VMInput.uuid));
                        Uri uridownload = new Uri(ubuilder.ToString());

                        //Create HTTP object to issue the GET request to retrieve metadata
                        HttpWebRequest reqDownload = (HttpWebRequest)HttpWebRequest.Create(uridownload);

                        reqDownload.Method = "GET";

                        //Download file
                        downloadFile(reqDownload);
                    }
                    else
                    {
                        //Throw an exception since the specified VM is not in a valid state
                        StringBuilder exceptionString = new StringBuilder(string.Format(Resources.ERR_Op0_Failed, Resources.OP_ExportMetadata, VMType.ToString(), VMInput.name_label));
                        // The halted hint is added only when the power state is the cause. If
                        // export was simply not allowed, only the generic failure text is thrown.
                        if (!isValidPowerState())
                        {
                            exceptionString.Append(" " + string.Format(Resources.ERR_Invalid0_PowerState, VMInput.name_label, XenAPI.vm_power_state.Halted.ToString()));
                        }
                        throw new XenServerException(exceptionString.ToString());
                    }
                }
                else
                {
                    // This message is formatted with the chosen VMType, not the VM's name.
                    throw new XenServerException(string.Format(Resources.ERR_Invalid0_VMObject, VMType));
                }

            }
            catch (XenAPI.Failure xenex)
            {
                StringBuilder errorDescription = new StringBuilder();

                //Compose a meaningful message using XenAPIFailure Object
                if (xenex.ErrorDescription != null)
                {
                    // Joins the description parts with ": " and ends with ERR_Dot, as in
                    // GetVMDVDDrive.
                    for (int i = 0; i < xenex.ErrorDescription.Count; i++)
                    {
                        errorDescription.Append(xenex.ErrorDescription[i]);
                        if (i < xenex.ErrorDescription.Count - 1)
                        {
                            errorDescription.Append(": ");
                        }
                    }
                    errorDescription.Append(Resources.ERR_Dot + " ");
                }
                else
                {
                    errorDescription.Append(Resources.ERR_IP_Retrieve_Failed);
                }
                // throw custom exception
                throw new XenServerException(errorDescription.ToString(), xenex);
            }

            return ActivityExecutionStatus.Closed; // the return method if no exception happens
        }
        #endregion

        #region Internal Methods Definition
        /// <summary>
        /// This method checks is the metadata is exported for supported VM types only.
        /// Note: This is a limitiation of XenServer
        /// </summary>
        /// <returns>Returns true/false depending on the VM Type</returns>
        private bool isValidVM()
        {
            // This is compared untrimmed and lower-cased. A value with surrounding spaces passes
            // IsValidDropDownValue but matches neither branch, so it reaches the throw below.
            String vmTypeValue = VMType.ToString().ToLower();
            if (vmTypeValue.Equals(Resources.VMTypeDropDown_VM.ToLower()))
            {
                // For the VM choice the input must be neither a template nor a snapshot. Snapshots
                // are rejected under both choices.
                if ((!VMInput.is_a_template) && (!VMInput.is_a_snapshot))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else if (vmTypeValue.Equals(Resources.VMTypeDropDown_Template.ToLower()))
            {
                if (VMInput.is_a_template && !VMInput.is_a_snapshot)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                throw new XenServerException(string.Format(Resources.ERR_VMType_NotSupported, VMType));
            }
        }

        /// <summary>
        /// This method determines whether the supplied VM has the supported operation to be exported
        /// </summary>
        /// <param name="session">A session handle to retrieve the operations on VM</param>
        /// <returns>Returns true/false depending on whether the VM has the supported operations</returns>
        private bool isValidOperation(Session session)
        {
            // The VM is looked up again by uuid, so the allowed operations reflect the server's
            // current state rather than the input object.
            XenAPI.XenRef<XenAPI.VM> vmRef = XenAPI.VM.get_by_uuid(session, VMInput.uuid);

            //Retrieve a list of operations on the specified VM
            List<XenAPI.vm_operations> allowableOps = XenAPI.VM.get_allowed_operations(session, vmRef);

            bool success = false;

            //The metadata can be exported only if the VM supports export operation
            foreach (XenAPI.vm_operations operation in allowableOps)
            {
                // Metadata export is permitted only when the server lists the full export
                // operation for this VM.
                if (operation == XenAPI.vm_operations.export)
                {
                    success = true;
                    break;
                }
            }
            return success;
        }

        /// <summary>
        /// This method checks if the power state of the supplied VM is Halted
        /// </summary>
        /// <returns>Returns true/false depending on the power state of the VM</returns>
        private bool isValidPowerState()
        {
            // Only Halted passes. The value comes from the input object, not a fresh server read.
            if (VMInput.power_state == XenAPI.vm_power_state.Halted)
                return true;
            else
                return false;
        }

        // Writes the response body to FolderPath\Filename. An existing file is replaced only after
        // the content type has been accepted.
        private void downloadFile(HttpWebRequest request)
        {
            using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
            {

            //Verify if the response is acceptable
            if (response.ContentType == "application/octet-stream")
            {
                Stream resstream = response.GetResponseStream();
                using (FileStream fs = new FileStream(FolderPath + "\\" + Filename, FileMode.Create, FileAccess.Write))
                {
                    int byteSize = 10000;
                    byte[] bytes = new byte[byteSize];
                    // The body is copied in chunks of up to 10000 bytes until Read returns 0 at
                    // end of stream. Each write uses len, because Read may return fewer bytes than
                    // asked.
                    int len = resstream.Read(bytes, 0, byteSize);
                    while (len != 0)
                    {
                        fs.Write(bytes, 0, len);
                        len = resstream.Read(bytes, 0, byteSize);
                    }
                    fs.Flush();
                    fs.Close();
                }
            }
            else
            {
                // The message includes the content type that was actually received, to help
                // diagnose a server error page.
                throw (new XenServerException(string.Format(Resources.ERR_InvalidStream0_Type, response.ContentType)));
            }
            }
        }
        #endregion

        #region Validator
        /// <summary>
        /// Validator class for making mandatory check
        /// </summary>
        public class ExportMetadataValidator : XenServerActivityBaseValidator
        {

            /// <summary>
            /// Override the base class and include custom validation
            /// </summary>
            /// <param name="manager"></param>
            /// <param name="obj"></param>
            /// <returns></returns>
            public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
            {

                ExportMetadata thisActivity = obj as ExportMetadata;

                ValidationErrorCollection validationErrors = base.Validate(manager, obj);
                // Custom checks run only for an ExportMetadata that has a parent. Otherwise only
                // the base errors are returned.
                if (thisActivity != null && thisActivity.Parent != null)
                {
                    //Make sure properties - FolderPath, Filename and VMType have valid bindings
                    LocalUtilities.ValidateObjectBindings(thisActivity, ExportMetadata.FolderPathProperty, thisActivity.FolderPath, ref validationErrors);
                    LocalUtilities.ValidateObjectBindings(thisActivity, ExportMetadata.FilenameProperty, thisActivity.Filename, ref validationErrors);
                    LocalUtilities.ValidateObjectBindings(thisActivity, ExportMetadata.VMTypeProperty, thisActivity.VMType, ref validationErrors); 
                    //mandatory validation check
                    if (!thisActivity.IsBindingSet(ExportMetadata.VMInputProperty))
                    {
                        // Error number 101, raised as an error rather than a warning, attached to
                        // the VMInput property.
                        validationErrors.Add(new ValidationError(string.Format(Resources.ERR_Prop0_Must_Set, GlobalUtilities.GetPropertyDisplayName(thisActivity, ExportMetadata.VMInputProperty.Name)), 101, false, ExportMetadata.VMInputProperty.Name));
                    }


                    //Stop on error validation check
                    LocalUtilities.ValidateStopOnError(thisActivity, ref validationErrors);

                }
                return validationErrors;
            }
        }
        #endregion
    }
}
