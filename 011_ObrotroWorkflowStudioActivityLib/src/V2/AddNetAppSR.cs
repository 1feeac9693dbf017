/*
 * Creates a NetApp storage repository on a XenServer host through XenAPI and publishes the new SR
 * as the activity's output. Inputs live in registered dependency properties; flag-like inputs hold
 * drop-down strings, and both passwords are stored as EncryptedPasswordInfo strings that the
 * Hidden… and …Data wrappers decode and re-encode. Execute expands string properties, checks every
 * input, builds the device-config dictionary for SR.create, then reads back the SR record and
 * wraps it in CTXSR. The nested AddNetAppSRValidator repeats most of those checks at design time.
 * XenAPI Failure exceptions are rethrown as XenServerException carrying the joined error
 * descriptions.
 */
namespace Obrotro.WorkflowStudio.ActivityLibrary.XenServer.V2
{
    using System;
    using System.Collections.Generic;
    using System.Text;
    using System.Text.RegularExpressions;
    using System.ComponentModel;
    using System.ComponentModel.Design.Serialization;
    using System.Drawing;
    using System.Workflow.ComponentModel;
    using System.Workflow.ComponentModel.Compiler;
    using System.Workflow.ComponentModel.Design;
    using System.Workflow.ComponentModel.Serialization;

    using XenAPI;

    using Obrotro.WorkflowStudio.Common;
    using Obrotro.WorkflowStudio.CustomActivities.Designers;
    using Obrotro.WorkflowStudio.CustomActivities.Editors;
    using Obrotro.WorkflowStudio.CustomActivities.Serializers;
    using Obrotro.WorkflowStudio.ActivityLibrary.ActivityUtilities;
    using Obrotro.WorkflowStudio.ActivityLibrary.XenServer.V2.Properties;

    /// <summary>
    /// The attributes wire the activity into the designer: toolbox and designer images, localized
    /// name and description, tree placement, AddNetAppSRValidator for design-time checks, and
    /// BindingListSerializer for workflow markup.
    /// </summary>
    [BaseActivityDesigner(ImageResourceName="Resources.000_AttachStorageRepository_h32bit_32.png", 
        AssemblyType=typeof(AddNetAppSR))]
    [ActivityReferenceAssemblies(new string[] {"XenServer, Version=5.0.0.3, Culture=neutral, PublicKeyToken=102be611e60e8ddc"})]
    [Designer(typeof(BaseActivityDesigner))]
    [LocDisplayName("ActivityName_AddNetAppSR", typeof(AddNetAppSR))]
    [LocDescription("ActivityDesc_AddNetAppSR", typeof(AddNetAppSR))]
    [ActivityTreePath("ActivityTreePath_XenServer_Host", typeof(AddNetAppSR))]
    [ActivityValidator(typeof(AddNetAppSRValidator))]
    [ToolboxBitmap(typeof(AddNetAppSR), "Resources.000_AttachStorageRepository_h32bit_16.png")]
    [DesignerSerializer(typeof(BindingListSerializer), typeof(WorkflowMarkupSerializer))]
    public class AddNetAppSR : XenServerActivityBase
    {
        // The host to create the SR on; Execute reads it only when Shared evaluates to false,
        // otherwise it uses the session's own host.
        public static DependencyProperty HostInputProperty =
                                        System.Workflow.ComponentModel.DependencyProperty.Register(
                                        "HostInput", typeof(CTXHost), typeof(AddNetAppSR));
        public static DependencyProperty SRNameProperty =
                                        System.Workflow.ComponentModel.DependencyProperty.Register(
                                        "SRName", typeof(string), typeof(AddNetAppSR));
        public static DependencyProperty NetAppIPProperty =
                                        System.Workflow.ComponentModel.DependencyProperty.Register(
                                        "NetAppIP", typeof(string), typeof(AddNetAppSR));
        public static DependencyProperty UserNameProperty =
                                        System.Workflow.ComponentModel.DependencyProperty.Register(
                                        "UserName", typeof(string), typeof(AddNetAppSR));
        // Holds the password in the string form produced by EncryptedPasswordInfo.GetString once
        // it has passed through HiddenPassword's setter; Password, HiddenPassword and PasswordData
        // are all views over this one value.
        public static DependencyProperty PasswordProperty =
                                        System.Workflow.ComponentModel.DependencyProperty.Register(
                                        "Password", typeof(string), typeof(AddNetAppSR));
        public static DependencyProperty AggregateNameProperty =
                                        System.Workflow.ComponentModel.DependencyProperty.Register(
                                        "AggregateName", typeof(string), typeof(AddNetAppSR));
        // Registered as Object although the FlexVols property exposes a string; the getter
        // converts whatever is stored back to a string.
        public static DependencyProperty FlexVolsProperty =
                                        System.Workflow.ComponentModel.DependencyProperty.Register(
                                        "FlexVols", typeof(Object), typeof(AddNetAppSR));
        public static DependencyProperty CHAPUserNameProperty =
                                        System.Workflow.ComponentModel.DependencyProperty.Register(
                                        "CHAPUserName", typeof(string), typeof(AddNetAppSR));
        // Same storage scheme as PasswordProperty, read and written through CHAPPassword,
        // HiddenCHAPPassword and CHAPPasswordData.
        public static DependencyProperty CHAPPasswordProperty =
                                        System.Workflow.ComponentModel.DependencyProperty.Register(
                                        "CHAPPassword", typeof(string), typeof(AddNetAppSR));
        // AllocationType, ASIS, UseCHAP, Shared and Multihomed are registered as Object, and their
        // properties are typed Object; the setters store drop-down strings, and Execute later
        // reads them through ToString.
        public static DependencyProperty AllocationTypeProperty =
                                        System.Workflow.ComponentModel.DependencyProperty.Register(
                                        "AllocationType", typeof(Object), typeof(AddNetAppSR));
        public static DependencyProperty ASISProperty =
                                        System.Workflow.ComponentModel.DependencyProperty.Register(
                                        "ASIS", typeof(Object), typeof(AddNetAppSR));
        public static DependencyProperty UseCHAPProperty =
                                        System.Workflow.ComponentModel.DependencyProperty.Register(
                                        "UseCHAP", typeof(Object), typeof(AddNetAppSR));
        public static DependencyProperty SharedProperty =
                                        System.Workflow.ComponentModel.DependencyProperty.Register(
                                        "Shared", typeof(Object), typeof(AddNetAppSR));
        public static DependencyProperty SRContentTypeProperty =
                                        System.Workflow.ComponentModel.DependencyProperty.Register(
                                        "SRContentType", typeof(string), typeof(AddNetAppSR));
        public static DependencyProperty MultihomedProperty =
                                        System.Workflow.ComponentModel.DependencyProperty.Register(
                                        "Multihomed", typeof(Object), typeof(AddNetAppSR));
        // Filled at the end of a successful Execute with the record of the newly created SR.
        public static DependencyProperty SROutputProperty =
                                        System.Workflow.ComponentModel.DependencyProperty.Register(
                                        "SROutput", typeof(CTXSR), typeof(AddNetAppSR));


        // Two entries, thick then thin; the AllocationType getter hands this array to the
        // drop-down editor.
        string[] allocationTypeList;
        // A three-slot array that the constructor fills from GlobalUtilities.BoolValues; it is
        // both the drop-down list for the four flag properties and the allowed-value list for
        // UseCHAP in Execute.
        string[] boolDropDownList;

        // Gives the activity its default name in the workflow.
        private void InitializeComponent()
        {
            this.Name = "addNetAppSR";
        }

        public AddNetAppSR() :
            base()
        {
            // Runs before the lists are built and the defaults are applied, so the name is set
            // even if a later default assignment throws.
            InitializeComponent();

            // The lists must exist before any of the drop-down getters run, because each getter
            // passes its list to DropDownList.
            this.allocationTypeList = new String[] { Resources.AllocationTypeDropDown_Thick, Resources.AllocationTypeDropDown_Thin };
            this.boolDropDownList = new String[3];
            GlobalUtilities.BoolValues.CopyTo(this.boolDropDownList, 0);

            // Defaults go through the public setters, so the four flag values pass through
            // EditorHelper just as a value entered in the designer would; FlexVols starts at
            // Resources.Num8.
            this.AllocationType = Resources.AllocationTypeDropDown_Thick;
            this.ASIS = Resources.BoolDropdown_False;
            this.Shared = Resources.BoolDropdown_False;
            this.Multihomed = Resources.BoolDropdown_False;
            this.UseCHAP = Resources.BoolDropdown_False;
            this.FlexVols = Resources.Num8;
        }

        // Bindable only to CTXHost; there is no text editor, so the value can come only from a
        // binding.
        [Browsable(true)]
        [LocCategory("PropCat_Parameters", typeof(AddNetAppSR))]
        [LocDisplayName("PropName_XSHost", typeof(AddNetAppSR))]
        [LocDescription("PropDesc_AddSR_XSHost", typeof(AddNetAppSR))]
        [BindTypesAttribute(new Type[] { typeof(CTXHost) })]
        public CTXHost HostInput
        {
            get { return (CTXHost)base.GetValue(HostInputProperty); }
            set { base.SetValue(HostInputProperty, value); }
        }

        [Browsable(true)]
        [LocCategory("PropCat_Parameters", typeof(AddNetAppSR))]
        [LocDisplayName("PropName_SRName", typeof(AddNetAppSR))]
        [LocDescription("PropDesc_SRName", typeof(AddNetAppSR))]
        [BindTypesAttribute(new Type[] { typeof(string) })]
        [Editor(typeof(TextEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public string SRName
        {
            get { return (string)base.GetValue(SRNameProperty); }
            set { base.SetValue(SRNameProperty, value); }
        }

        [Browsable(true)]
        [LocCategory("PropCat_Parameters", typeof(AddNetAppSR))]
        [LocDisplayName("PropName_AddNetAppSR_NetAppIP", typeof(AddNetAppSR))]
        [LocDescription("PropDesc_AddNetAppSR_NetAppIP", typeof(AddNetAppSR))]
        [BindTypesAttribute(new Type[] { typeof(string) })]
        [Editor(typeof(TextEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public string NetAppIP
        {
            get { return (string)base.GetValue(NetAppIPProperty); }
            set { base.SetValue(NetAppIPProperty, value); }
        }

        [Browsable(true)]
        [LocCategory("PropCat_Parameters", typeof(AddNetAppSR))]
        [LocDisplayName("PropName_XSUserName", typeof(AddNetAppSR))]
        [LocDescription("PropDesc_AddNetAppSR_UserName", typeof(AddNetAppSR))]
        [BindTypesAttribute(new Type[] { typeof(string) })]
        [Editor(typeof(TextEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public string UserName
        {
            get { return (string)base.GetValue(UserNameProperty); }
            set { base.SetValue(UserNameProperty, value); }
        }

        [Browsable(true)]
        [LocCategory("PropCat_Parameters", typeof(AddNetAppSR))]
        [LocDisplayName("PropName_XSPassword", typeof(AddNetAppSR))]
        [LocDescription("PropDesc_AddNetAppSR_Password", typeof(AddNetAppSR))]
        [BindTypesAttribute(new Type[] { typeof(string) })]
        [Editor(typeof(PasswordEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public string Password
        {
            get 
            {
                // HiddenPassword never returns null because it always builds a new object, so only
                // the encryption-type test decides this branch: when the stored string decodes to
                // a known encryption type, the getter returns the decoded object's ToString
                // instead of the raw stored string.
                if (this.HiddenPassword != null && 
                    this.HiddenPassword.encryptionType != CTXPasswordEncryptionType.NotSet)
                {
                    return this.HiddenPassword.ToString();
                }
                return (string)base.GetValue(PasswordProperty);
            }
            set 
            {
                // A null assignment is ignored and the previous password is kept; a string that
                // SetData rejects is ignored as well.
                if (value != null)
                {
                    EncryptedPasswordInfo inf = new EncryptedPasswordInfo();
                    if (inf.SetData(value.ToString()))
                    {
                        // Decrypting decides whether the value clears the password or replaces it:
                        // empty plaintext clears it, anything else is stored through
                        // HiddenPassword's setter as inf.GetString().
                        string potentiallyClearedPassword = inf.DecryptPassword();
                        if (string.IsNullOrEmpty(potentiallyClearedPassword))
                        {
                            // Setting HiddenPassword to null writes null, and the next line
                            // overwrites it with "", so a cleared password is stored as an empty
                            // string rather than null.
                            this.HiddenPassword = null;
                            base.SetValue(PasswordProperty, "");
                        }
                        else
                        {
                            this.HiddenPassword = inf;
                        }
                    }
                }
            }
        }

        // Hidden from serialization; PasswordData is the serialized view of the same value.
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public EncryptedPasswordInfo HiddenPassword
        {
            get 
            {
                // A fresh EncryptedPasswordInfo is built on each read, so changes made to the
                // returned object are not stored until it is assigned back through the setter.
                EncryptedPasswordInfo hidden = new EncryptedPasswordInfo();
                string inf = base.GetValue(PasswordProperty) as string;
                if (inf != null)
                {
                    // When nothing is stored, the object is returned without SetData, so callers
                    // get an empty info object rather than null.
                    hidden.SetData(inf);
                }
                return hidden;
            }
            set 
            {
                if (value != null)
                {
                    // Stores the encoded form from GetString, which the getter can parse again
                    // with SetData.
                    base.SetValue(PasswordProperty, value.GetString());
                }
                else
                {
                    base.SetValue(PasswordProperty, null);
                }
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public string PasswordData
        {
            get
            {
                // The getter of HiddenPassword never yields null, so this always returns GetString
                // of the decoded info, even when no password has been stored.
                if (this.HiddenPassword != null)
                {
                    return this.HiddenPassword.GetString();
                }
                return null;
            }
            set
            {
                EncryptedPasswordInfo inf = new EncryptedPasswordInfo();
                // Only strings that parse and carry a known encryption type are accepted; any
                // other string leaves the stored password unchanged.
                if (inf.SetData(value) &&
                    inf.encryptionType != CTXPasswordEncryptionType.NotSet)
                {
                    this.HiddenPassword = inf;
                }
            }
        }

        [Browsable(true)]
        [LocCategory("PropCat_Parameters", typeof(AddNetAppSR))]
        [LocDisplayName("PropName_AddNetAppSR_AggregateName", typeof(AddNetAppSR))]
        [LocDescription("PropDesc_AddNetAppSR_AggregateName", typeof(AddNetAppSR))]
        [BindTypesAttribute(new Type[] { typeof(string) })]
        [Editor(typeof(TextEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public string AggregateName
        {
            get { return (string)base.GetValue(AggregateNameProperty); }
            set { base.SetValue(AggregateNameProperty, value); }
        }

        // Bind type is int while the property is a string; validation and Execute both require it
        // to parse as an Int32 within the bounds 1 and 32.
        [Browsable(true)]
        [LocCategory("PropCat_Parameters", typeof(AddNetAppSR))]
        [LocDisplayName("PropName_AddNetAppSR_FlexVols", typeof(AddNetAppSR))]
        [LocDescription("PropDesc_AddNetAppSR_FlexVols", typeof(AddNetAppSR))]
        [BindTypesAttribute(new Type[] { typeof(int) })]
        [Editor(typeof(TextEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public string FlexVols
        {
            get 
            {
                // Convert.ToString on a null stored object returns an empty string, so this getter
                // never returns null.
                return Convert.ToString(base.GetValue(FlexVolsProperty));
            }
            set 
            {
                // Null is replaced with Resources.Num8, the same default the constructor sets.
                if (value == null)
                {
                    base.SetValue(FlexVolsProperty, Resources.Num8);
                }
                else
                {
                    base.SetValue(FlexVolsProperty, value);
                }
            }
        }

        [Browsable(true)]
        [LocCategory("PropCat_Parameters", typeof(AddNetAppSR))]
        [LocDisplayName("PropName_AddNetAppSR_CHAPUserName", typeof(AddNetAppSR))]
        [LocDescription("PropDesc_AddNetAppSR_CHAPUserName", typeof(AddNetAppSR))]
        [BindTypesAttribute(new Type[] { typeof(string) })]
        [Editor(typeof(TextEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public string CHAPUserName
        {
            get { return (string)base.GetValue(CHAPUserNameProperty); }
            set { base.SetValue(CHAPUserNameProperty, value); }
        }

        // Works exactly like Password but reads and writes CHAPPasswordProperty through
        // HiddenCHAPPassword; it is required only when UseCHAP is true.
        [Browsable(true)]
        [LocCategory("PropCat_Parameters", typeof(AddNetAppSR))]
        [LocDisplayName("PropName_AddNetAppSR_CHAPPassword", typeof(AddNetAppSR))]
        [LocDescription("PropDesc_AddNetAppSR_CHAPPassword", typeof(AddNetAppSR))]
        [BindTypesAttribute(new Type[] { typeof(string) })]
        [Editor(typeof(PasswordEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public string CHAPPassword
        {
            get 
            {
                // HiddenCHAPPassword never returns null, so the encryption-type test alone decides
                // whether the decoded object or the raw stored string is returned.
                if (this.HiddenCHAPPassword != null &&
                    this.HiddenCHAPPassword.encryptionType != CTXPasswordEncryptionType.NotSet)
                {
                    return this.HiddenCHAPPassword.ToString();
                }
                return (string)base.GetValue(CHAPPasswordProperty);
            }
            set 
            {
                // Null and strings that SetData rejects are ignored; empty decrypted text clears
                // the value to "", and anything else is stored in encoded form.
                if (value != null)
                {
                    EncryptedPasswordInfo inf = new EncryptedPasswordInfo();
                    if (inf.SetData(value.ToString()))
                    {
                        string potentiallyClearedPassword = inf.DecryptPassword();
                        if (string.IsNullOrEmpty(potentiallyClearedPassword))
                        {
                            this.HiddenCHAPPassword = null;
                            base.SetValue(CHAPPasswordProperty, "");
                        }
                        else
                        {
                            this.HiddenCHAPPassword = inf;
                        }
                    }
                }
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public EncryptedPasswordInfo HiddenCHAPPassword
        {
            get 
            {
                // Built anew on each read from the stored string; mutating the result does not
                // change the activity.
                EncryptedPasswordInfo hidden = new EncryptedPasswordInfo();
                string inf = base.GetValue(CHAPPasswordProperty) as string;
                if (inf != null)
                {
                    hidden.SetData(inf);
                }
                return hidden;
            }
            set 
            {
                if (value != null)
                {
                    base.SetValue(CHAPPasswordProperty, value.GetString());
                }
                else
                {
                    base.SetValue(CHAPPasswordProperty, null);
                }
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public string CHAPPasswordData
        {
            get
            {
                if (this.HiddenCHAPPassword != null)
                {
                    return this.HiddenCHAPPassword.GetString();
                }
                return null;
            }
            set
            {
                EncryptedPasswordInfo inf = new EncryptedPasswordInfo();
                // Accepts only parsable values with a known encryption type; others are dropped
                // silently.
                if (inf.SetData(value) &&
                    inf.encryptionType != CTXPasswordEncryptionType.NotSet)
                {
                    this.HiddenCHAPPassword = inf;
                }
            }
        }

        // Only the literal drop-down entries are offered, and whatever value is stored is passed
        // unchanged to SR.create as the "allocation" entry.
        [Browsable(true)]
        [LocCategory("PropCat_Parameters", typeof(AddNetAppSR))]
        [LocDisplayName("PropName_AddNetAppSR_AllocationType", typeof(AddNetAppSR))]
        [LocDescription("PropDesc_AddNetAppSR_AllocationType", typeof(AddNetAppSR))]
        [BindTypesAttribute(new Type[] { typeof(string) })]
        [Editor(typeof(DropDownList), typeof(System.Drawing.Design.UITypeEditor))]
        public Object AllocationType
        {
            get 
            {
                // DropDownList.listEntries is static, so every drop-down getter must assign its
                // own list before returning; the list the editor shows is whichever one the most
                // recently read property assigned.
                DropDownList.listEntries = allocationTypeList;
                return (base.GetValue(AllocationTypeProperty));
            }
            set 
            {
                // Null resets to the thick entry instead of storing null, so Execute always has a
                // non-null allocation value unless one is bound.
                if (value != null)
                {
                    base.SetValue(AllocationTypeProperty, value);
                }
                else
                {
                    base.SetValue(AllocationTypeProperty, Resources.AllocationTypeDropDown_Thick);
                }
            }
        }

        [Browsable(true)]
        [LocCategory("PropCat_Parameters", typeof(AddNetAppSR))]
        [LocDefaultValue(typeof(Object), "BoolDropdown_False", typeof(AddNetAppSR))]
        [LocDisplayName("PropName_AddNetAppSR_ASIS", typeof(AddNetAppSR))]
        [LocDescription("PropDesc_AddNetAppSR_ASIS", typeof(AddNetAppSR))]
        [Editor(typeof(DropDownList), typeof(System.Drawing.Design.UITypeEditor))]
        public Object ASIS
        {
            get 
            {
                // Points the shared drop-down at the boolean list before returning the value.
                DropDownList.listEntries = boolDropDownList;
                return (base.GetValue(ASISProperty));
            }
            set 
            {
                // Non-null values are routed through EditorHelper together with the current stored
                // value, and only the resulting string is stored; the expStr and desc outputs are
                // not used here.
                if (value != null)
                {
                    DependencyProperty prop = ASISProperty;
                    string expStr;
                    string desc;
                    string val = EditorHelper.GetStringPropertyValueWithTextEditor(value, base.GetValue(prop),
                        this, prop, out expStr, out desc);
                    base.SetValue(prop, val);
                }
                else
                {
                    // Null resets to the false entry, matching the LocDefaultValue attribute and
                    // the constructor default.
                    base.SetValue(ASISProperty, Resources.BoolDropdown_False);
                }
            }
        }

        [Browsable(true)]
        [LocCategory("PropCat_Parameters", typeof(AddNetAppSR))]
        [LocDefaultValue(typeof(Object), "BoolDropdown_False", typeof(AddNetAppSR))]
        [LocDisplayName("PropName_AddNetAppSR_UseCHAP", typeof(AddNetAppSR))]
        [LocDescription("PropDesc_AddNetAppSR_UseCHAP", typeof(AddNetAppSR))]
        [Editor(typeof(DropDownList), typeof(System.Drawing.Design.UITypeEditor))]
        public Object UseCHAP
        {
            get 
            {
                // Same shared drop-down list as ASIS, Shared and Multihomed.
                DropDownList.listEntries = boolDropDownList;
                return (base.GetValue(UseCHAPProperty));
            }
            set 
            {
                // Same EditorHelper path as ASIS; the result decides in Execute and in the
                // validator whether the CHAP credentials are required.
                if (value != null)
                {
                    DependencyProperty prop = UseCHAPProperty;
                    string expStr;
                    string desc;
                    string val = EditorHelper.GetStringPropertyValueWithTextEditor(value, base.GetValue(prop),
                        this, prop, out expStr, out desc);
                    base.SetValue(prop, val);
                }
                else
                {
                    // Null resets to the false entry, which turns CHAP off.
                    base.SetValue(UseCHAPProperty, Resources.BoolDropdown_False);
                }
            }
        }

        // When it evaluates to true, the SR is created as shared on the session's host and
        // HostInput is ignored; when it evaluates to false, HostInput must be set.
        [Browsable(true)]
        [LocCategory("PropCat_Parameters", typeof(AddNetAppSR))]
        [LocDefaultValue(typeof(Object), "BoolDropdown_False", typeof(AddNetAppSR))]
        [LocDisplayName("PropName_AddNetAppSR_Shared", typeof(AddNetAppSR))]
        [LocDescription("PropDesc_AddNetAppSR_Shared", typeof(AddNetAppSR))]
        [Editor(typeof(DropDownList), typeof(System.Drawing.Design.UITypeEditor))]
        public Object Shared
        {
            get 
            {
                DropDownList.listEntries = boolDropDownList;
                return (base.GetValue(SharedProperty));
            }
            set 
            {
                // Non-null values go through the same EditorHelper call as the other flag
                // properties before being stored.
                if (value != null)
                {
                    DependencyProperty prop = SharedProperty;
                    string expStr;
                    string desc;
                    string val = EditorHelper.GetStringPropertyValueWithTextEditor(value, base.GetValue(prop),
                        this, prop, out expStr, out desc);
                    base.SetValue(prop, val);
                }
                else
                {
                    base.SetValue(SharedProperty, Resources.BoolDropdown_False);
                }
            }
        }

        // Passed unchanged as the content_type argument of SR.create; its default is an empty
        // string.
        [Browsable(true)]
        [LocCategory("PropCat_Parameters", typeof(AddNetAppSR))]
        [LocDefaultValue("")]
        [LocDisplayName("PropName_SRContentType", typeof(AddNetAppSR))]
        [LocDescription("PropDesc_SRContentType", typeof(AddNetAppSR))]
        [BindTypesAttribute(new Type[] { typeof(string) })]
        [Editor(typeof(TextEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public string SRContentType
        {
            get 
            {
                return (string)base.GetValue(SRContentTypeProperty);
            }
            set
            {
                base.SetValue(SRContentTypeProperty, value);
            }
        }

        // Converted to "True" or "False" through GetBooleanValue and sent as the "multihomed"
        // device-config entry.
        [Browsable(true)]
        [LocCategory("PropCat_Parameters", typeof(AddNetAppSR))]
        [LocDefaultValue(typeof(Object), "BoolDropdown_False", typeof(AddNetAppSR))]
        [LocDisplayName("PropName_AddNetAppSR_Multihomed", typeof(AddNetAppSR))]
        [LocDescription("PropDesc_AddNetAppSR_Multihomed", typeof(AddNetAppSR))]
        [Editor(typeof(DropDownList), typeof(System.Drawing.Design.UITypeEditor))]
        public Object Multihomed
        {
            get 
            {
                DropDownList.listEntries = boolDropDownList;
                return (base.GetValue(MultihomedProperty));
            }
            set 
            {
                // Same EditorHelper path as the other flags; null resets to the false entry.
                if (value != null)
                {
                    DependencyProperty prop = MultihomedProperty;
                    string expStr;
                    string desc;
                    string val = EditorHelper.GetStringPropertyValueWithTextEditor(value, base.GetValue(prop),
                        this, prop, out expStr, out desc);
                    base.SetValue(prop, val);
                }
                else
                {
                    base.SetValue(MultihomedProperty, Resources.BoolDropdown_False);
                }
            }
        }

        // Read-only in the property grid and marked as output, so later activities can bind to the
        // created SR.
        [Output]
        [LocCategory("PropCat_ListOutput", typeof(AddNetAppSR))]
        [LocDisplayName("PropName_SROutput", typeof(AddNetAppSR))]
        [LocDescription("PropDesc_AddNetAppSR_SROutput", typeof(AddNetAppSR))]
        [ReadOnly(true)]
        [BindTypesAttribute(new Type[] { typeof(CTXSR) })]
        public CTXSR SROutput
        {
            get { return (CTXSR)base.GetValue(SROutputProperty); }
            set { base.SetValue(SROutputProperty, value); }
        }

        protected override ActivityExecutionStatus Execute(ActivityExecutionContext executionContext)
        {
            // Expansion must happen before any property is read, so that every check and every
            // device-config value below sees the expanded strings.
            this.ExpandStringProperties(executionContext.Activity);

            // Only XenAPI Failure is caught below; the input-check exceptions and the
            // ArgumentNullException for a missing host propagate unchanged.
            try
            {
                Session conn = null;
                // The connection is obtained before the input checks, so a connection problem
                // surfaces before any input error.
                conn = base.GetConnection();

                // Inputs Validation.
                if (String.IsNullOrEmpty(this.NetAppIP))
                {
                    throw new Exception(String.Format(Resources.ERR_Value0_IsNull,
                        GlobalUtilities.GetPropertyDisplayName(this, NetAppIPProperty.Name)));
                }
                if (String.IsNullOrEmpty(this.UserName))
                {
                    throw new Exception(String.Format(Resources.ERR_Value0_IsNull,
                        GlobalUtilities.GetPropertyDisplayName(this, UserNameProperty.Name)));
                }
                if (String.IsNullOrEmpty(this.Password))
                {
                    throw new Exception(String.Format(Resources.ERR_Value0_IsNull,
                        GlobalUtilities.GetPropertyDisplayName(this,PasswordProperty.Name)));
                }
                if (String.IsNullOrEmpty(this.AggregateName))
                {
                    throw new Exception(String.Format(Resources.ERR_Value0_IsNull,
                        GlobalUtilities.GetPropertyDisplayName(this,AggregateNameProperty.Name)));
                }
                // FlexVols must parse as an Int32 within the bounds 1 and 32 as Int32Validates
                // applies them; for example "8" passes, while "abc" fails.
                if (!GlobalUtilities.Int32Validates(FlexVols, 1, 32))
                {
                    throw new Exception(String.Format(Resources.ERR_IntValue0_OutOfRange,
                        1, 32, "FlexVols"));
                }
                // UseCHAP is checked twice, first against the drop-down entries and then as a
                // general boolean string; ASIS, Shared and Multihomed get only the boolean check.
                if (!XenServerUtility.IsValidDropDownValue(boolDropDownList, UseCHAP.ToString()))
                {
                    throw new Exception(String.Format(Resources.ERR_Boolean0_Invalid, UseCHAP.ToString()));
                }
                if (!GlobalUtilities.IsValidBooleanValue(UseCHAP.ToString()))
                {
                    throw new Exception(String.Format(Resources.ERR_Boolean0_Invalid, UseCHAP.ToString()));
                }
                if (!GlobalUtilities.IsValidBooleanValue(ASIS.ToString()))
                {
                    throw new Exception(String.Format(Resources.ERR_Boolean0_Invalid, ASIS.ToString()));
                }
                if (!GlobalUtilities.IsValidBooleanValue(Shared.ToString()))
                {
                    throw new Exception(String.Format(Resources.ERR_Boolean0_Invalid, Shared.ToString()));
                }
                if (!GlobalUtilities.IsValidBooleanValue(Multihomed.ToString()))
                {
                    throw new Exception(String.Format(Resources.ERR_Boolean0_Invalid, Multihomed.ToString()));
                }

                // detailed validation for the properties taken from the UI
                if (GlobalUtilities.GetBooleanValue(UseCHAP.ToString()) == true)
                {
                    // CHAP user name and password are required only when UseCHAP is true;
                    // otherwise they are ignored and not sent.
                    if (String.IsNullOrEmpty(this.CHAPUserName))
                    {
                        throw new Exception(String.Format(Resources.ERR_Value0_IsNull,
                            GlobalUtilities.GetPropertyDisplayName(this, CHAPUserNameProperty.Name)));
                    }
                    if (String.IsNullOrEmpty(this.CHAPPassword))
                    {
                        throw new Exception(String.Format(Resources.ERR_Value0_IsNull,
                            GlobalUtilities.GetPropertyDisplayName(this, CHAPPasswordProperty.Name)));
                    }
                }

                Session session = conn;

                Dictionary<string, string> attributes = new Dictionary<string, string>();

                // This one flag decides both which host the SR is created on and the shared
                // argument of SR.create.
                bool sharedFlag = GlobalUtilities.GetBooleanValue(Shared.ToString());

                string hostUUID = null;
                // For a non-shared SR the UUID comes from HostInput; for a shared SR hostUUID
                // stays null, and the session's own host is used below.
                if (!sharedFlag)
                {
                    if (HostInput == null)
                        throw new ArgumentNullException(String.Format(Resources.ERR_Value0_IsNull,
                            GlobalUtilities.GetPropertyDisplayName(this, HostInputProperty.Name)));

                    hostUUID = HostInput.uuid;
                }

                // The dictionary becomes the device_config argument of SR.create; the keys are the
                // names the NetApp SR type reads.
                attributes.Add("target", this.NetAppIP);
                attributes.Add("username", this.UserName);
                // Combines the displayed and decoded password forms into the clear password sent
                // to the server.
                string decPassword = GlobalUtilities.GetPasswordValue(this.Password, 
                    this.HiddenPassword);
                attributes.Add("password", decPassword);
                attributes.Add("aggregate", this.AggregateName);

                // The FlexVols getter returns "" for a null stored value, so this fallback sends
                // Resources.Num8 in that case.
                if (!String.IsNullOrEmpty(this.FlexVols))
                {
                    attributes.Add("FlexVols", this.FlexVols);
                }
                else
                {
                    attributes.Add("FlexVols", Resources.Num8);
                }

                // The CHAP entries are added only when CHAP is on, so the server sees no chapuser
                // key otherwise.
                if (GlobalUtilities.GetBooleanValue(UseCHAP.ToString()))
                {
                    attributes.Add("chapuser", this.CHAPUserName);
                    string decCHAPPassword = GlobalUtilities.GetPasswordValue(this.CHAPPassword,
                        this.HiddenCHAPPassword);
                    attributes.Add("chappassword", decCHAPPassword);
                }

                // The allocation value is passed as stored; a null or empty value falls back to
                // the thick entry.
                if (this.AllocationType != null && !String.IsNullOrEmpty(this.AllocationType.ToString()))
                {
                    attributes.Add("allocation", this.AllocationType.ToString());
                }
                else
                {
                    attributes.Add("allocation", Resources.AllocationTypeDropDown_Thick);
                }

                // The flag is normalized through GetBooleanValue and bool.ToString, so a drop-down
                // entry becomes "True" or "False"; an empty value sends the false drop-down entry
                // as it is.
                if (this.ASIS != null && !String.IsNullOrEmpty(this.ASIS.ToString()))
                {
                    attributes.Add("asis", 
                        GlobalUtilities.GetBooleanValue(this.ASIS.ToString()).ToString());
                }
                else
                {
                    attributes.Add("asis", Resources.BoolDropdown_False);
                }
                
                // Same normalization as ASIS, producing "True" or "False" for the "multihomed"
                // key.
                if (this.Multihomed != null && !String.IsNullOrEmpty(this.Multihomed.ToString()))
                {
                    attributes.Add("multihomed",
                        GlobalUtilities.GetBooleanValue(this.Multihomed.ToString()).ToString());
                }
                else
                {
                    attributes.Add("multihomed", Resources.BoolDropdown_False);
                }

                XenRef<Host> hostRef = null;
                // A null hostUUID means a shared SR; the reference is built from the opaque
                // reference of the host the session is connected to.
                if (hostUUID == null)
                {
                    hostRef =
                        XenRef<Host>.Create(session.this_host);
                }
                else
                {
                    // Resolves the chosen host's UUID to a server-side reference; an unknown UUID
                    // makes XenAPI raise a Failure, which the catch below wraps.
                    hostRef = Host.get_by_uuid(session, hostUUID);
                }
                // The arguments are the host, the device config, a physical size of 0, SRName as
                // the name label, an empty description, the "netapp" type, the content type and
                // the shared flag.
                XenRef<SR> srRef = SR.create(session, hostRef, attributes, 0, 
                    this.SRName, "", "netapp", this.SRContentType, sharedFlag);

                // Reads back the full record of the new SR so that CTXSR can be built from server
                // data rather than from the inputs.
                SR srRecord = SR.get_record(session, srRef.opaque_ref);

                CTXSR CTXsrObj = new CTXSR(srRecord);
                this.SROutput = CTXsrObj;
            }
            catch (Failure ex)
            {
                // Joins each XenAPI error description entry followed by ": " and ends with
                // ERR_Dot; for example, entries "A" and "B" give "A: B: " followed by the dot
                // text.
                StringBuilder sError = new StringBuilder();
                if (ex.ErrorDescription != null)
                {
                    foreach (string s in ex.ErrorDescription)
                    {
                        sError.Append(s + ": ");
                    }
                    sError.Append(Resources.ERR_Dot + " ");
                }
                else
                {
                    // With no descriptions available, the generic ERR_IP_Retrieve_Failed message
                    // is used instead.
                    sError.Append(Resources.ERR_IP_Retrieve_Failed);
                }
                // The original Failure is kept as the inner exception.
                throw new XenServerException(sError.ToString(), ex);
            }
            // The activity completes synchronously; reaching this line means SROutput has been
            // set.
            return ActivityExecutionStatus.Closed;
        }


        #region AddNetAppSRValidator

        // Design-time checks that mirror Execute's input rules, added to the errors returned by
        // the base validator.
        public class AddNetAppSRValidator : XenServerActivityBaseValidator
        {
            #region Validate Method

            public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
            {
                AddNetAppSR activity = obj as AddNetAppSR;
                // The base validator's errors are collected first, and every check below adds to
                // that same collection.
                ValidationErrorCollection validationErrors = base.Validate(manager, obj);

                // The activity's own checks run only when the object is an AddNetAppSR that has a
                // parent; otherwise only the base errors are returned.
                if (activity != null && activity.Parent != null)
                {
                    // The literal value is checked as a boolean string only when
                    // ValidateObjectBindings returns false; the same pattern is applied to
                    // UseCHAP, Shared and Multihomed.
                    if (!LocalUtilities.ValidateObjectBindings(activity, AddNetAppSR.ASISProperty,
                        activity.ASIS, ref validationErrors))
                    {
                        LocalUtilities.ValidateStringAsBoolean(activity, AddNetAppSR.ASISProperty,
                            activity.ASIS.ToString(), ref validationErrors);
                    }

                    if (!LocalUtilities.ValidateObjectBindings(activity, AddNetAppSR.UseCHAPProperty,
                        activity.UseCHAP, ref validationErrors))
                    {
                        LocalUtilities.ValidateStringAsBoolean(activity, AddNetAppSR.UseCHAPProperty,
                            activity.UseCHAP.ToString(), ref validationErrors);
                    }

                    if (!LocalUtilities.ValidateObjectBindings(activity, AddNetAppSR.SharedProperty,
                        activity.Shared, ref validationErrors))
                    {
                        LocalUtilities.ValidateStringAsBoolean(activity, AddNetAppSR.SharedProperty,
                            activity.Shared.ToString(), ref validationErrors);
                    }

                    if (!LocalUtilities.ValidateObjectBindings(activity, AddNetAppSR.MultihomedProperty,
                        activity.Multihomed, ref validationErrors))
                    {
                        LocalUtilities.ValidateStringAsBoolean(activity, AddNetAppSR.MultihomedProperty,
                            activity.Multihomed.ToString(), ref validationErrors);
                    }

                    // The comparison ignores case, and it runs only when Shared is not bound; a
                    // bound Shared skips the host requirement because its value is not known at
                    // design time.
                    if (!activity.IsBindingSet(AddNetAppSR.SharedProperty) &&
                        activity.Shared.ToString().ToLower() == Resources.BoolDropdown_False.ToLower())
                    {
                        // HostInput has no text editor, so the only way to satisfy this check is a
                        // binding.
                        if (!activity.IsBindingSet(AddNetAppSR.HostInputProperty))
                        {
                            ValidationError error = new ValidationError(
                                String.Format(Resources.ERR_Prop0_Must_Set,
                                GlobalUtilities.GetPropertyDisplayName(activity, AddNetAppSR.HostInputProperty.Name)),
                                101, false,
                                AddNetAppSR.HostInputProperty.Name);
                            validationErrors.Add(error);
                        }
                    }

                    if (!LocalUtilities.ValidateObjectBindings(activity, AddNetAppSR.NetAppIPProperty,
                        activity.NetAppIP, ref validationErrors))
                    {
                        string ipRegExpr = @"^([1-9]|[1-9][0-9]|1[0-9][0-9]|2[0-4][0-9]|25[0-5])(\.([0-9]|[1-9][0-9]|1[0-9][0-9]|2[0-4][0-9]|25[0-5])){3}$";
                        Regex ipRegex = new Regex(ipRegExpr);
                        if (!ipRegex.IsMatch(activity.NetAppIP))
                        {
                            ValidationError error = new ValidationError(
                                String.Format(Resources.ERR_IPAddress0_Invalid,
                                    AddNetAppSR.NetAppIPProperty.Name),
                                    101, false, AddNetAppSR.NetAppIPProperty.Name);
                            validationErrors.Add(error);
                        }
                    }

                    // The password check uses the decoded HiddenPassword rather than the Password
                    // string.
                    if (!GlobalUtilities.PasswordValidates(activity, activity.HiddenPassword,
                        AddNetAppSR.PasswordProperty, null, "Password"))
                    {
                        ValidationError error = new ValidationError(
                            String.Format(Resources.ERR_Prop0_Must_Set,
                            GlobalUtilities.GetPropertyDisplayName(activity, AddNetAppSR.PasswordProperty.Name)),
                            101, false,
                            AddNetAppSR.PasswordProperty.Name);
                        validationErrors.Add(error);
                    }

                    // UserName, AggregateName and SRName get only the binding check here; Execute
                    // rejects an empty UserName or AggregateName at run time.
                    LocalUtilities.ValidateObjectBindings(activity, AddNetAppSR.UserNameProperty,
                        activity.UserName, ref validationErrors);

                    LocalUtilities.ValidateObjectBindings(activity, AddNetAppSR.AggregateNameProperty,
                        activity.AggregateName, ref validationErrors);

                    LocalUtilities.ValidateObjectBindings(activity, AddNetAppSR.SRNameProperty,
                        activity.SRName, ref validationErrors);

                    // Uses the same bounds, 1 and 32, as the range check in Execute.
                    if (!LocalUtilities.ValidateObjectBindings(activity, AddNetAppSR.FlexVolsProperty,
                        activity.FlexVols, ref validationErrors))
                    {
                        LocalUtilities.ValidateStringAsInt32(activity, AddNetAppSR.FlexVolsProperty,
                            activity.FlexVols.ToString(), 1, 32, ref validationErrors);
                    }

                    // CHAP credentials are checked only when UseCHAP is unbound and its literal
                    // value is true; a bound UseCHAP defers that decision to Execute.
                    if (!LocalUtilities.ValidateObjectBindings(activity, AddNetAppSR.UseCHAPProperty,
                        activity.UseCHAP, ref validationErrors))
                    {
                        if (GlobalUtilities.GetBooleanValue(activity.UseCHAP.ToString()))
                        {
                            LocalUtilities.ValidateObjectBindings(activity, AddNetAppSR.CHAPUserNameProperty,
                                activity.CHAPUserName, ref validationErrors);

                            LocalUtilities.ValidateObjectBindings(activity, AddNetAppSR.CHAPPasswordProperty,
                                activity.CHAPPassword, ref validationErrors);
                        }
                    }

                    // Runs after all the property checks, with the same error collection.
                    LocalUtilities.ValidateStopOnError(activity, ref validationErrors);
                }
                return validationErrors;
            }
            #endregion
        }
        #endregion 
    }
}
