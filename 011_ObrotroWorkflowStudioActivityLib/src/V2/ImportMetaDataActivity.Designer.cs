namespace Obrotro.WorkflowStudio.ActivityLibrary.XenServer.V2
{
    using Obrotro.WorkflowStudio.ActivityLibrary.XenServer.V2.Properties;
    using Obrotro.WorkflowStudio.ActivityLibrary.ActivityUtilities;
    using Obrotro.WorkflowStudio.CustomActivities.Designers;
    using Obrotro.WorkflowStudio.CustomActivities.Editors;
    using Obrotro.WorkflowStudio.CustomActivities.Serializers;
    using Obrotro.WorkflowStudio.Common;

    using System;
    using System.Collections.Generic;
    using System.Workflow.ComponentModel;
    using System.Workflow.ComponentModel.Compiler;
    using System.Workflow.ComponentModel.Serialization;
    using System.ComponentModel;
    using System.ComponentModel.Design.Serialization;
    using System.Drawing;
    using System.Diagnostics;
    using System.Drawing.Design;
    using System.IO;
    using System.Net;
    using System.Text;
    using XenAPI;

    [LocDisplayName("ActivityName_ImportMetadata", typeof(ImportMetadata))]
    [LocDescription("ActivityDesc_ImportMetadata", typeof(ImportMetadata))]
    [ActivityTreePath("ActivityTreePath_XenServer_VM", typeof(ImportMetadata))]

    [BaseActivityDesigner(ImageResourceName = "Resources.000_ImportMetadata_h32bit_32.png", AssemblyType = typeof(ImportMetadata))]
    [ToolboxBitmap(typeof(ImportMetadata), "Resources.000_ImportMetadata_h32bit_16.png")]
    [ActivityValidator(typeof(ImportMetadataValidator))]
    [DesignerSerializer(typeof(BindingListSerializer), typeof(WorkflowMarkupSerializer))]
    [Designer(typeof(BaseActivityDesigner))]
    [ActivityReferenceAssemblies(new String[] { "XenServer, Version=5.0.0.3, Culture=neutral, PublicKeyToken=102be611e60e8ddc" })]

    public partial class ImportMetadata : XenServerActivityBase
    {
        #region Private Members
        private static String[] dropDownList = null;
        #endregion
        public ImportMetadata()
        {
            InitializeComponent();

            dropDownList = new String[GlobalUtilities.BoolValues.GetLength(0)];
            GlobalUtilities.BoolValues.CopyTo(dropDownList, 0);

            //Populate drop-downs with default values
            Force = Resources.BoolDropdown_False;
            Restore = Resources.BoolDropdown_False;
        }

        public static readonly DependencyProperty FolderPathProperty = DependencyProperty.Register("FolderPath", typeof(System.String), typeof(ImportMetadata));
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Editor(typeof(OpenFolderEditor), typeof(UITypeEditor))]
        [LocCategoryAttribute("PropCat_Parameters", typeof(ImportMetadata))]
        [LocDescriptionAttribute("PropDesc_ImportMetadata_FolderPath", typeof(ImportMetadata))]
        [LocDisplayNameAttribute("PropName_FolderPath", typeof(ImportMetadata))]
        [Browsable(true)]
        public string FolderPath
        {
            get
            {
                return ((String)(base.GetValue(FolderPathProperty)));
            }
            set
            {
                base.SetValue(FolderPathProperty, value);
            }
        }

        public static readonly DependencyProperty FilenameProperty = DependencyProperty.Register("Filename", typeof(System.String), typeof(ImportMetadata));
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [LocCategoryAttribute("PropCat_Parameters", typeof(ImportMetadata))]
        [LocDescriptionAttribute("PropDesc_ImportMetadata_Filename", typeof(ImportMetadata))]
        [LocDisplayNameAttribute("PropName_Filename", typeof(ImportMetadata))]
        [Editor(typeof(TextEditor), typeof(UITypeEditor))]
        [Browsable(true)]
        public string Filename
        {
            get
            {
                return ((String)(base.GetValue(FilenameProperty)));
            }
            set
            {
                base.SetValue(FilenameProperty, value);
            }
        }

        public static DependencyProperty RestoreProperty = DependencyProperty.Register("Restore", typeof(object), typeof(ImportMetadata));
        [LocDefaultValueAttribute(typeof(Object), "BoolDropdown_False", typeof(ImportMetadata))]
        [LocCategoryAttribute("PropCat_Parameters", typeof(ImportMetadata))]
        [LocDisplayNameAttribute("PropName_Restore", typeof(ImportMetadata))]
        [Editor(typeof(DropDownList), typeof(UITypeEditor))]
        [LocDescriptionAttribute("PropDesc_ImportMetadata_Restore", typeof(ImportMetadata))]
        [Browsable(true)]
        public object Restore
        {
            get
            {
                DropDownList.listEntries = dropDownList;
                return ((object)(base.GetValue(RestoreProperty)));
            }
            set
            {
                if (value != null)
                {
                    DependencyProperty localProperty = RestoreProperty;

                    object matchedValue = value;
                    object propergtValue = base.GetValue(localProperty);
                    Activity localObject = this;

                    String matchedValueDescriptor;
                    String propergtNewValue;
                    String returnValue = EditorHelper.GetStringPropertyValueWithTextEditor(matchedValue,
                        propergtValue, localObject, localProperty, out matchedValueDescriptor, out propergtNewValue);

                    base.SetValue(localProperty, returnValue);
                    return;
                }
                base.SetValue(RestoreProperty, Resources.BoolDropdown_False);
            }
        }

        public static DependencyProperty ForceProperty = DependencyProperty.Register("Force", typeof(object), typeof(ImportMetadata));
        [LocDefaultValueAttribute(typeof(Object), "BoolDropdown_False", typeof(ImportMetadata))]
        [LocDisplayNameAttribute("PropName_Force", typeof(ImportMetadata))]
        [Editor(typeof(DropDownList), typeof(UITypeEditor))]
        [LocCategoryAttribute("PropCat_Parameters", typeof(ImportMetadata))]
        [LocDescriptionAttribute("PropDesc_ImportMetadata_Force", typeof(ImportMetadata))]
        [Browsable(true)]
        public object Force
        {
            get
            {
                DropDownList.listEntries = dropDownList;
                return ((object)(base.GetValue(ForceProperty)));
            }
            set
            {
                if (value != null)
                {
                    DependencyProperty localProperty = ForceProperty;

                    object matchedValue = value;
                    object propergtValue = base.GetValue(localProperty);
                    Activity localObject = this;

                    String matchedValueDescriptor;
                    String propergtNewValue;
                    String returnValue = EditorHelper.GetStringPropertyValueWithTextEditor(matchedValue,
                        propergtValue, localObject, localProperty, out matchedValueDescriptor, out propergtNewValue);

                    base.SetValue(localProperty, returnValue);
                    return;
                }
                base.SetValue(ForceProperty, Resources.BoolDropdown_False);                
            }
        }

        public static DependencyProperty SRuuidProperty = DependencyProperty.Register("SRuuid", typeof(System.String), typeof(ImportMetadata));
        [Editor(typeof(TextEditor), typeof(UITypeEditor))]
        [BindTypes(new Type[] { typeof(String) })]
        [LocCategoryAttribute("PropCat_Parameters", typeof(ImportMetadata))]
        [LocDescriptionAttribute("PropDesc_ImportMetadata_SRuuid", typeof(ImportMetadata))]
        [Browsable(true)]
        [LocDisplayName("PropName_SRuuid", typeof(ImportMetadata))]
        public String SRuuid
        {
            get
            {
                return ((String)(base.GetValue(SRuuidProperty)));
            }
            set
            {
                base.SetValue(SRuuidProperty, value);
            }
        }

        #region Activity Methods

        #region Execute

        /// <summary>
        /// Isolates parameters dependent upon the user environment and executes
        /// a session-specific operation.
        /// </summary>        
        /// <param name="executionContext"></param>
        /// <returns>ActivityExecutionStatus.Closed</returns>
        protected override ActivityExecutionStatus Execute(ActivityExecutionContext executionContext)
        {
            base.ExpandStringProperties(executionContext.Activity);

            // Perform ImportMetaData action
            try
            {
                XenAPI.Session session = null;
                session = this.GetConnection();

                // Validate that our input is valid
                if (String.IsNullOrEmpty(FolderPath))
                {
                    throw new Exception(String.Format(Resources.ERR_Value0_IsNull,
                        GlobalUtilities.GetPropertyDisplayName(this, FolderPathProperty.Name)));
                }
                else if (String.IsNullOrEmpty(Filename))
                {
                    throw new Exception(String.Format(Resources.ERR_Value0_IsNull,
                        GlobalUtilities.GetPropertyDisplayName(this, FilenameProperty.Name)));
                }
                else if (!GlobalUtilities.BooleanValidates(Restore.ToString()))
                {
                    throw new Exception(String.Format(Resources.ERR_Boolean0_Invalid,
                        GlobalUtilities.GetPropertyDisplayName(this, RestoreProperty.Name)));
                }
                else if (!GlobalUtilities.BooleanValidates(Force.ToString()))
                {
                    throw new Exception(String.Format(Resources.ERR_Boolean0_Invalid,
                        GlobalUtilities.GetPropertyDisplayName(this, ForceProperty.Name)));
                }

                StringBuilder builder = new StringBuilder(@"http://");
                Session s = session;
                builder.Append(Host.get_address(s, s.this_host));
                builder.Append(String.Format("/import_metadata?session_id={0}", s.uuid));
                builder.Append(String.Format("&restore={0}", Restore.ToString()));
                builder.Append(String.Format("&force={0}", Force.ToString()));
                if (SRuuid != null)
                {
                    builder.Append(String.Format("&sr_uuid={0}", SRuuid));
                }
                Uri u = new Uri(builder.ToString());
                HttpWebRequest h = (HttpWebRequest)WebRequest.Create(u);
                uploadFile(h);
            }
            catch (XenAPI.Failure e)
            {
                StringBuilder errorMessage = new StringBuilder();
                if (null != e.ErrorDescription)
                {
                    foreach (string message in e.ErrorDescription)
                    {
                        errorMessage.Append(message + ": ");
                    }
                    errorMessage.Append(Resources.ERR_Dot + " ");
                }
                else
                {
                    errorMessage.Append(Resources.ERR_IP_Retrieve_Failed);
                }
                throw new XenServerException(errorMessage.ToString(), e);
            }

            return ActivityExecutionStatus.Closed;
        }

        private void uploadFile(HttpWebRequest web)
        {
            web.ContentType = "application/octet-stream";
            web.Method = "PUT";
            web.KeepAlive = true;
            web.Timeout = Int32.MaxValue;
            web.ReadWriteTimeout = Int32.MaxValue;
            web.AllowWriteStreamBuffering = false;
            FileStream stream = new FileStream(FolderPath + "\\" + Filename, FileMode.Open, FileAccess.Read);
            web.ContentLength = stream.Length;
            Stream s = web.GetRequestStream();
            long size = stream.Length;
            long bytesWritten = 0;
            int c = 10000;
            byte[] data = new byte[c];
            int total = 0;
            while (bytesWritten < size)
            {
                total = stream.Read(data, 0, c);
                s.Write(data, 0, total);
                bytesWritten += total;
            }            
            s.Close();
            stream.Close();
            using (HttpWebResponse response = (HttpWebResponse)web.GetResponse())
            {
            }
        }
        #endregion

        #endregion

        [DebuggerNonUserCode]
        private void InitializeComponent()
        {
            this.Name = "importMetadata";
        }
    }
}
