/*
 * Wraps the Send-XASessionMessage cmdlet as a workflow activity that sends a message with a title,
 * body, icon, timeout and wait setting; the target sessions come from ServerName, SessionId or the
 * Sessions input. Every parameter is a property backed by a dependency property in a static field,
 * and its CTXPSParameterInfo attribute gives the cmdlet parameter name and value kind. The
 * constructor stores "0" into Timeout, whose setter also turns null into "0". Wait and WhatIf are
 * edited through a drop-down of boolean strings. Each of their getters loads the shared static
 * DropDownList.listEntries before returning, and each setter passes the incoming value through
 * EditorHelper and stores the resulting string. WhatIf rejects non-boolean results with a message
 * box.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel.Design;
using Obrotro.WorkflowStudio.Common;
using Obrotro.WorkflowStudio.CustomActivities.Designers;
using Obrotro.WorkflowStudio.CustomActivities.Editors;
using Obrotro.WorkflowStudio.User;

namespace Obrotro.WorkflowStudio.Activities.XenAppActivityLibrary
{
    /// <summary>
    /// Activity wrapper class for the the Send-XASessionMessage cmdlet
    /// </summary>
    [ToolboxBitmap(typeof(SendXASessionMessage), "Resources.000_SendUserMessage_h32bit_16.png")]
    [LocDescription("ActSendSessionMessage_Desc", typeof(SendXASessionMessage))]
    [LocDisplayName("ActSendSessionMessage", typeof(SendXASessionMessage))]
    [CTXPSCmdletInfo("Send-XASessionMessage", "Obrotro.XenApp.Commands")]
    [ActivityValidator(typeof(SendXASessionMessageValidator))]
    [Designer(typeof(BaseActivityDesigner))]
    [ActivityTreePath("ActivityTreePath", typeof(SendXASessionMessage))]
    [BaseActivityDesigner(ImageResourceName = "Resources.000_SendUserMessage_h32bit_32.png", AssemblyType = typeof(SendXASessionMessage))] 
    public class SendXASessionMessage : XenAppActivityBase
    {        
        #region Private Methods

        /// <summary>
        /// Gives each new instance the default activity name "sendXASessionMessage"; only the
        /// constructor calls it.
        /// </summary>
        private void InitializeComponent()
        {
            this.Name = "sendXASessionMessage";
        }

        #endregion 

        #region Public Methods

        public SendXASessionMessage()
        {
            InitializeComponent();
            // Goes through the Timeout setter, so the activity starts with the string "0" instead
            // of null; the value is a string even though the parameter kind is Int.
            Timeout = "0";
        }

        #endregion

        #region Properties

        
        #region Dependency Propeties
        
        public static DependencyProperty ServerNameProperty = DependencyProperty.Register("ServerName", typeof(string), typeof(SendXASessionMessage));

        public static DependencyProperty SessionIdProperty = DependencyProperty.Register("SessionId", typeof(int[]), typeof(SendXASessionMessage));

        public static DependencyProperty MessageTitleProperty = DependencyProperty.Register("MessageTitle", typeof(string), typeof(SendXASessionMessage));

        public static DependencyProperty MessageBodyProperty = DependencyProperty.Register("MessageBody", typeof(string), typeof(SendXASessionMessage));

        /// <summary>
        /// Registered with the enum type so the cast in the MessageBoxIcon getter matches the
        /// stored value.
        /// </summary>
        public static DependencyProperty MessageBoxIconProperty = DependencyProperty.Register("MessageBoxIcon", typeof(Obrotro.XenApp.Commands.MessageBoxIcon), typeof(SendXASessionMessage));

        /// <summary>
        /// Registered as object so Timeout can hold either a literal typed in the text editor, such
        /// as "0" or "30", or a bound value of any type listed in its BindTypes attribute.
        /// </summary>
        public static DependencyProperty TimeoutProperty = DependencyProperty.Register("Timeout", typeof(object), typeof(SendXASessionMessage));

        /// <summary>
        /// Also registered as object; in practice the Wait setter stores the string returned by
        /// EditorHelper, so a boolean bound through Wait ends up as a string here.
        /// </summary>
        public static DependencyProperty WaitProperty = DependencyProperty.Register("Wait", typeof(object), typeof(SendXASessionMessage));

        /// <summary>
        /// Registered as string because the WhatIf setter only ever stores the validated string
        /// from EditorHelper.
        /// </summary>
        public static DependencyProperty WhatIfProperty = DependencyProperty.Register("WhatIf", typeof(string), typeof(SendXASessionMessage));

        /// <summary>
        /// Backs the Sessions property, which maps to the cmdlet parameter named "InputObject" and
        /// not to a parameter named Sessions.
        /// </summary>
        public static DependencyProperty SessionsProperty = DependencyProperty.Register("Sessions", typeof(object), typeof(SendXASessionMessage));
        
        #endregion


        /// <summary>
        /// The override only forwards to the base property; its purpose is to hide Output from the
        /// property grid for this activity.
        /// </summary>
        [Browsable(false)]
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


        // /////////////////////////////////////////////////////////////////////////
        // ///////////////////////////Parameter Sets////////////////////////////////
        // /////////////////////////////////////////////////////////////////////////


        [CTXPSParameterInfo("ServerName", AttributeType = CTXPSParameterInfoAttribute.GALRETIAAttributeType.String)]
        [DisplayName("ServerName")]
        [Description("Specifies the name of the server running the session.")]
        [Category("Parameters")]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Editor(typeof(TextEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public String ServerName
        {
            get { return (String)GetValue(ServerNameProperty); }
            set { SetValue(ServerNameProperty, value); }
        }

        /// <summary>
        /// Hidden from the grid like ServerName but still serialized; the getter cast expects int[]
        /// or null in the store.
        /// </summary>
        [CTXPSParameterInfo("SessionId", AttributeType = CTXPSParameterInfoAttribute.GALRETIAAttributeType.Object)]
        [DisplayName("SessionId")]
        [Description("Specifies the session IDs.")]
        [Category("Parameters")]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public Int32[] SessionId
        {
            get { return (Int32[])GetValue(SessionIdProperty); }
            set { SetValue(SessionIdProperty, value); }
        }

        [CTXPSParameterInfo("MessageTitle", AttributeType = CTXPSParameterInfoAttribute.GALRETIAAttributeType.String)]
        [LocDisplayName("PropMessageTitle", typeof(SendXASessionMessage))]
        [LocDescription("PropMessageTitle_Desc", typeof(SendXASessionMessage))]
        [LocCategory("PropParameters", typeof(SendXASessionMessage))]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Editor(typeof(TextEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public String MessageTitle
        {
            get { return (String)GetValue(MessageTitleProperty); }
            set { SetValue(MessageTitleProperty, value); }
        }

        [CTXPSParameterInfo("MessageBody", AttributeType = CTXPSParameterInfoAttribute.GALRETIAAttributeType.String)]
        [LocDisplayName("PropMessageBody", typeof(SendXASessionMessage))]
        [LocDescription("PropMessageBody_Desc", typeof(SendXASessionMessage))]
        [LocCategory("PropParameters", typeof(SendXASessionMessage))]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Editor(typeof(TextEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public String MessageBody
        {
            get { return (String)GetValue(MessageBodyProperty); }
            set { SetValue(MessageBodyProperty, value); }
        }

        /// <summary>
        /// Uses the Enumeration value kind and no Editor attribute, so the grid falls back to the
        /// enum's default drop-down.
        /// </summary>
        [CTXPSParameterInfo("MessageBoxIcon", AttributeType = CTXPSParameterInfoAttribute.GALRETIAAttributeType.Enumeration)]
        [LocDisplayName("PropMessageBoxIcon", typeof(SendXASessionMessage))]
        [LocDescription("PropMessageBoxIcon_Desc", typeof(SendXASessionMessage))]
        [LocCategory("PropParameters", typeof(SendXASessionMessage))]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public Obrotro.XenApp.Commands.MessageBoxIcon MessageBoxIcon
        {
            get { return (Obrotro.XenApp.Commands.MessageBoxIcon)GetValue(MessageBoxIconProperty); }
            set { SetValue(MessageBoxIconProperty, value); }
        }

        /// <summary>
        /// The Int value kind describes the cmdlet parameter, while the property itself is typed
        /// object so it can take the literal strings and any of the bindable numeric, bool or
        /// string types listed below.
        /// </summary>
        [CTXPSParameterInfo("Timeout", AttributeType = CTXPSParameterInfoAttribute.GALRETIAAttributeType.Int)]
        [LocDisplayName("PropTimeout", typeof(SendXASessionMessage))]
        [LocDescription("PropTimeout_Desc", typeof(SendXASessionMessage))]
        [LocCategory("PropParameters", typeof(SendXASessionMessage))]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Editor(typeof(TextEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [BindTypes(new Type[] { typeof(int), typeof(string), typeof(short), typeof(long), typeof(ushort), typeof(uint), typeof(ulong), typeof(float), typeof(double), typeof(decimal), typeof(byte), typeof(bool), typeof(sbyte)})]
        public object Timeout
        {
            get { return (object)GetValue(TimeoutProperty); }
            // Null becomes "0", so clearing the field through this setter resets the timeout to
            // "0" instead of leaving it empty; for example, setting Timeout = null and then
            // reading it returns "0".
            set { SetValue(TimeoutProperty, value == null ? "0" : value); }
        }

        /// <summary>
        /// Switch value kind: the stored string is expected to be one of the boolean values offered
        /// by the drop-down editor.
        /// </summary>
        [CTXPSParameterInfo("Wait", AttributeType = CTXPSParameterInfoAttribute.GALRETIAAttributeType.Switch)]
        [LocDisplayName("PropWait", typeof(SendXASessionMessage))]
        [LocDescription("PropWait_Desc", typeof(SendXASessionMessage))]
        [LocCategory("PropParameters", typeof(SendXASessionMessage))]
        [Browsable(true)]
        [BindTypes(new Type[] { typeof(bool), typeof(string) })]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Editor(typeof(DropDownList), typeof(System.Drawing.Design.UITypeEditor))]
        public object Wait
        {
            get
            {
                // DropDownList.listEntries is static and shared by every property using that
                // editor, so each getter reloads it with the boolean strings before the drop-down
                // opens; WhatIf does the same with the same values.
                DropDownList.listEntries = new string[GlobalUtilities.BoolValues.GetLength(0)];
                // BoolValues must be one-dimensional for CopyTo to work, so GetLength(0) above is
                // simply its length and the new array is exactly large enough.
                GlobalUtilities.BoolValues.CopyTo(DropDownList.listEntries, 0);
                return (object)GetValue(WaitProperty);
            }
            set
            {
                // A null value is ignored, so Wait keeps its previous value and cannot be cleared
                // through this setter.
                if (value != null)
                {
                    DependencyProperty setDp = WaitProperty;
                    string propertyStringValue;
                    string propertyName;
                    // The helper receives the incoming value, the currently stored value, this
                    // activity and the dependency property, and returns the string to store; the
                    // two out values are not used here.
                    string newObjectValue = EditorHelper.GetStringPropertyValueWithTextEditor(value, this.GetValue(setDp), this, setDp, out propertyStringValue, out propertyName);
                    // Wait is not checked for being a boolean, unlike WhatIf below; whatever
                    // string the helper returns is stored.
                    this.SetValue(setDp, newObjectValue);
                }
            }
        }

        [CTXPSParameterInfo("WhatIf", AttributeType = CTXPSParameterInfoAttribute.GALRETIAAttributeType.Switch)]
        [DisplayName("WhatIf")]
        [Description("Describes what would happen if you executed the command without actually executing the command.")]
        [Category("Parameters")]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Editor(typeof(DropDownList), typeof(System.Drawing.Design.UITypeEditor))]
        public String WhatIf
        {
            get
            {
                // Reloads the shared drop-down entries with the boolean strings, as the Wait
                // getter does, because the same static list serves both properties.
                DropDownList.listEntries = new string[GlobalUtilities.BoolValues.GetLength(0)];
                GlobalUtilities.BoolValues.CopyTo(DropDownList.listEntries, 0);
                return (string)GetValue(WhatIfProperty);
            }
            set
            {
                // A null value leaves the current WhatIf value unchanged.
                if (value == null)
                    return;

                var propName = WhatIfProperty;
                string specifiedPropValue;
                string propName2;
                // propName2 comes back from the helper and is used only to name the property in
                // the error message below.
                var newObjectValue = EditorHelper.GetStringPropertyValueWithTextEditor(value, this.GetValue(propName), this, propName, out specifiedPropValue, out propName2);

                // Only strings that GlobalUtilities accepts as boolean values are stored; anything
                // else stops here.
                if (!Common.GlobalUtilities.IsValidBooleanValue(newObjectValue))
                {
                    // The message shows the value as it was passed in, not the converted string,
                    // and the box is modal, so the property edit waits until the user closes it.
                    MessageBox.Show(string.Format("The \"" + propName2 + "\" property value of '{0}' is not a boolean value. Please provide a boolean value.", value), "Invalid Property Value", MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                    // Returning here keeps the previously stored WhatIf value.
                    return;
                }

                // Stores the validated string under WhatIfProperty, which the getter then casts
                // back to string.
                SetValue(propName, newObjectValue);
            }
        }
        
        /// <summary>
        /// Shown in the grid under a localized name but sent to the cmdlet as its InputObject
        /// parameter with the PSObjectArray kind, and bindable only to an XASession array.
        /// </summary>
        [LocDisplayName("PropDisplayName_Sessions", typeof(SendXASessionMessage))]
        [LocDescription("SendSessionMessage_PropSession_Desc", typeof(SendXASessionMessage))]
        [LocCategory("PropParameters", typeof(SendXASessionMessage))]
        [Browsable(true)]
        [CTXPSParameterInfo("InputObject", AttributeType = CTXPSParameterInfoAttribute.GALRETIAAttributeType.PSObjectArray)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [BindTypes(new Type[] { typeof(XenApp.Commands.XASession[])})]
        public object Sessions
        {
            get { return (object)GetValue(SessionsProperty); }
            // No conversion or validation takes place; the object is stored as given, including
            // null.
            set { SetValue(SessionsProperty, value); }
        }

        #endregion
    }
}
