namespace Obrotro.WorkflowStudio.CustomActivities.XenDesktop
{
    using Obrotro.WorkflowStudio.CustomActivities.Designers;
    using Obrotro.WorkflowStudio.User;
    using Obrotro.WorkflowStudio.CustomActivities.Editors;
    using Obrotro.WorkflowStudio.Common;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Workflow.Activities;
    using System.Workflow.ComponentModel;
    using System.Workflow.ComponentModel.Compiler;
    using System.Collections.ObjectModel;
    using System.Collections.Generic;
    using System.Security.Principal;
    
    [Designer(typeof(BaseActivityDesigner))]
    [LocDisplayName("ActivityName_NewUser", typeof(NewUser))]
    [ActivityReferenceAssemblies(new string[] {"XdsCmdlets, Version=4.0.4522.0, Culture=neutral, PublicKeyToken=30e225d3abd10ab4"})]
    [ActivityTreePath("ActivityTreePath_XenDesktop", typeof(NewUser))]
    [LocDescription("ActivityDesc_NewUser", typeof(NewUser))]
    [BaseActivityDesignerAttribute(ImageResourceName = "Resources.000_NewUser_h32bit_32.png", AssemblyType = typeof(NewUser))]
    [ToolboxBitmap(typeof(NewUser), "Resources.000_NewUser_h32bit_16.png")]
    [CTXPSCmdletInfo("New-XdUser", "XDCommands")]
    [ActivityValidator(typeof(NewUserValidator))]
    public class NewUser : XenDesktopActivityBase
    {        
        private List<SecurityIdentifier> sidObjs;
        private Obrotro.PS.Commands.XdAdminConnection connObject;

        #region Dependency Properties

        public static DependencyProperty UserNameProperty = DependencyProperty.Register("UserName", typeof(string), typeof(NewUser));
        public static DependencyProperty GroupProperty = DependencyProperty.Register("Group", typeof(string), typeof(NewUser));
        public static DependencyProperty AdminAddressProperty = DependencyProperty.Register("AdminAddress", typeof(string), typeof(NewUser));
        public static DependencyProperty SidProperty = DependencyProperty.Register("Sid", typeof(List<string>), typeof(NewUser));

        #endregion

        #region Properties

        [LocDisplayName("PropName_NewUser_UserName", typeof(NewUser))]
        [Editor(typeof(TextEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [LocDescription("PropDesc_NewUser_UserName", typeof(NewUser))]
        [LocCategory("Parameters", typeof(NewUser))]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public String UserName
        {
            get
            {
                return (string)(base.GetValue(NewUser.UserNameProperty));
            }
            set
            {
                base.SetValue(NewUser.UserNameProperty, value);
            }
        }

        [CTXPSParameterInfo("Group", AttributeType = CTXPSParameterInfoAttribute.GALRETIAAttributeType.Switch)]
        [LocCategory("Parameters", typeof(NewUser))]
        [LocDisplayName("PropName_NewUser_Group", typeof(NewUser))]
        [LocDefaultValue("FALSE")]
        [LocDescription("PropDesc_NewUser_Group", typeof(NewUser))]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Editor(typeof(DropDownList), typeof(System.Drawing.Design.UITypeEditor))]
        public String Group
        {
            get
            {
                DropDownList.listEntries = new string[GlobalUtilities.BoolValues.GetLength(0)];
                GlobalUtilities.BoolValues.CopyTo(DropDownList.listEntries, 0);
                return (string)(base.GetValue(NewUser.GroupProperty));
            }
            set
            {
                if (value != null)
                {
                    DependencyProperty targetProperty = NewUser.GroupProperty;
                    string returnedVal = null; string propName = null;
                    returnedVal = EditorHelper.GetStringPropertyValueWithTextEditor(value, base.GetValue(targetProperty),
                                                                                    this, targetProperty, out returnedVal, out propName);
                    if (GlobalUtilities.IsValidBooleanValue(returnedVal))
                        base.SetValue(targetProperty, returnedVal);
                    else
                        System.Windows.Forms.MessageBox.Show(String.Format("The \"" + propName + "\" property value of '{0}' is not a boolean value. Please provide a boolean value.", value), "Invalid Property Value", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                }
            }
        }

        [CTXPSParameterInfo("AdminAddress", AttributeType = CTXPSParameterInfoAttribute.GALRETIAAttributeType.String)]
        [LocCategory("OptionalParameters", typeof(NewUser))]
        [LocDisplayName("PropName_NewUser_AdminAddress", typeof(NewUser))]
        [LocDescription("PropDesc_NewUser_AdminAddress", typeof(NewUser))]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Editor(typeof(TextEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public String AdminAddress
        {
            get
            {
                return (string)(base.GetValue(NewUser.AdminAddressProperty));
            }
            set
            {
                base.SetValue(NewUser.AdminAddressProperty, value);
            }
        }

        
        [Editor(typeof(TrusteeEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [LocCategory("Parameters", typeof(NewUser))]
        [LocDisplayName("PropName_NewUser_Sid", typeof(NewUser))]
        [DisplayName("Sid")]
        [LocDescription("PropDesc_NewUser_Sid", typeof(NewUser))]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public List<String> Sid
        {
            get
            {
                return (List<String>)(base.GetValue(NewUser.SidProperty));
            }
            set
            {
                if ((value != null) && (value.Count == 0))
                {
                    value = null;
                }
                base.SetValue(NewUser.SidProperty, value);
            }
        }


        [ShowInWFSEditors]
        [BindTypes(new Type[] { typeof(Obrotro.PS.Commands.XdUser), typeof(Collection<Obrotro.PS.Commands.XdUser>) })]
        [LocCategory("ReadOnly", typeof(NewUser))]
        [LocDisplayName("PropName_NewUser_Output", typeof(NewUser))]
        [LocDescription("PropDesc_NewUser_Output", typeof(NewUser))]
        [Browsable(true),
            DesignerSerializationVisibility(DesignerSerializationVisibility.Visible),
            ReadOnly(true),
            Output()]
        public override object Output
        {
            get
            {
                return base.Output;
            }
            set
            {
                base.Output = value;
            }
        }

        #endregion

        #region Methods      

        public NewUser()
        {
            InitializeComponent();
            Group = Properties.Resources.FALSE;          
        }

        protected override void ExtraParameterValidation()
        {
            // validate UserName and Sid parameters as one should be provided            
            if ((this.UserName == null || this.UserName.Trim().Length == 0))
            {
                if ((this.Sid == null) || (this.Sid.Count==0))
                {
                    throw new Exception(string.Format(Properties.Resources.ERR_MandatoryParameterNotProvided, GlobalUtilities.GetPropertyDisplayName(this, "UserName"), GlobalUtilities.GetPropertyDisplayName(this, "Sid")));
                }
            }

            //Validating user given SID
            if (Sid != null && Sid.Count > 0)
            {
                sidObjs = new List<SecurityIdentifier>();
                try
                {
                    foreach (string sid  in Sid){
                        sidObjs.Add(new SecurityIdentifier(sid));
                    }
                }
                catch
                {
                    throw new Exception(string.Format(Properties.Resources.ERR_InvalidType, GlobalUtilities.GetPropertyDisplayName(this, "Sid")));
                }
            }

            // Get connection object
            object conn = GetConnectionObject();
            if (conn != null)
            {
                GetAs(conn, ref connObject);
                if (connObject == null)
                {
                    throw new Exception(string.Format(Properties.Resources.ERR_InvalidType, GlobalUtilities.GetPropertyDisplayName(this, "XenDesktopConnection")));
                }
            }
            else
            {
                throw new Exception(Properties.Resources.ERR_NoXenDesktopConnection);
            }

        }

        protected override void AddParameters(System.Management.Automation.Runspaces.Command cmd)
        {
            // Add other parameters normally.
            base.AddParameters(cmd);

            // Add Name            
            if ((this.UserName != null && this.UserName.Trim().Length > 0))
            {
                AddStringListParameter(cmd, "Name", this.UserName);
            }
            // Add SID
            else
            {
                AddGenericParameter(cmd, "Sid", sidObjs.ToArray());
            }

            // Add connection object                                                
            AddGenericParameter(cmd, "AdminConnection", connObject);
        }        

        [System.Diagnostics.DebuggerNonUserCode]
        private void InitializeComponent()
        {
            base.Name = "newUser";
        }
        
        #endregion
    }
}
