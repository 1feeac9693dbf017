/*
 * Holds the design-time parameter values for one run of the New-XAApplication cmdlet as a workflow
 * activity. Each parameter is a public property backed by one of the dependency properties
 * registered in the static fields below, so its value lives in the activity's property store and
 * not in an instance field. Getters of drop-down properties first overwrite the shared static
 * DropDownList.listEntries with that property's choices, so the list holds whatever the most
 * recent such getter put there. Setters adjust input before storing it. Enumeration setters ignore
 * null and empty text, boolean and switch setters store the string that EditorHelper returns, and
 * two string setters turn empty text into null.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Diagnostics;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Drawing;
using System.Management.Automation;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.Activities;
using System.Workflow.ComponentModel.Serialization;
using System.CodeDom;
using System.CodeDom.Compiler;
using System.Security.Principal;

using Microsoft.Win32;
using Obrotro.WorkflowStudio;
using Obrotro.WorkflowStudio.Common;
using Obrotro.WorkflowStudio.Activities.XenAppActivityLibrary.Properties;
using Obrotro.XenApp.Commands;
using Obrotro.WorkflowStudio.CustomActivities.Designers;
using Obrotro.WorkflowStudio.CustomActivities.Editors;
using Obrotro.WorkflowStudio.User;

namespace Obrotro.WorkflowStudio.Activities.XenAppActivityLibrary
{
	/// <summary>
	/// Designer activity for the New-XAApplication cmdlet in the Obrotro.XenApp.Commands module.
	/// Each public parameter property has a CTXPSParameterInfo attribute. Its first argument is the
	/// cmdlet parameter name, and its AttributeType (String, Bool, Enum, Switch, Object,
	/// ObjectArray, Integer) says how the stored value is treated. Values live in workflow
	/// dependency properties so they can be bound to other activities and saved with the workflow.
	/// NewXAApplicationValidator is attached as the activity validator, and the two image resources
	/// give the designer and toolbox icons.
	/// </summary>
	[BaseActivityDesigner(ImageResourceName = "Resources.000_NewApplication_h32bit_32.png", AssemblyType = typeof(NewXAApplication))]
    [CTXPSCmdletInfo("New-XAApplication", "Obrotro.XenApp.Commands")]
	[Designer(typeof(BaseActivityDesigner))]
	[LocDisplayName("DisplayName_NewApplication", typeof(NewXAApplication))]	
	[LocDescription("Description_NewApplication", typeof(NewXAApplication))]
	[ActivityTreePath("ActivityTreePath", typeof(NewXAApplication))]
	[ToolboxBitmap(typeof(NewXAApplication), "Resources.000_NewApplication_h32bit_16.png")]
	[ActivityValidator(typeof(NewXAApplicationValidator))]
	public class NewXAApplication : XenAppActivityBase
	{
		#region Member variables and class and enumeration members
		#region Dependency Properties
		/// <summary>
		/// Backing store for ApplicationType. It is registered as object so it can hold either an
		/// ApplicationType enum value or a string, the two types its BindTypes attribute allows.
		/// The setter puts null here when it receives the localized Clear entry.
		/// </summary>
		public static DependencyProperty ApplicationTypeProperty = DependencyProperty.Register("ApplicationType", typeof(object), typeof(NewXAApplication));
        /// <summary>
        /// Backing store for DisplayName. Because of how the setter adjusts its input, it only ever
        /// writes null or non-empty text here.
        /// </summary>
        public static DependencyProperty DisplayNameProperty = DependencyProperty.Register("DisplayName", typeof(string), typeof(NewXAApplication));
        /// <summary>
        /// Backing store for FolderPath. The setter writes null in place of an empty string, so a
        /// cleared folder path is stored as null.
        /// </summary>
        public static DependencyProperty FolderPathProperty = DependencyProperty.Register("FolderPath", typeof(string), typeof(NewXAApplication));
        /// <summary>
        /// Plain string slot. BrowserName's setter writes whatever it is given, including empty
        /// text.
        /// </summary>
        public static DependencyProperty BrowserNameProperty = DependencyProperty.Register("BrowserName", typeof(string), typeof(NewXAApplication));
        public static DependencyProperty ApplicationDescriptionProperty = DependencyProperty.Register("ApplicationDescription", typeof(string), typeof(NewXAApplication));
        /// <summary>
        /// Registered as object, like every boolean flag in this class. Even so, the setter always
        /// writes the string returned by EditorHelper, so a value assigned through the property
        /// ends up as text rather than a bool.
        /// </summary>
        public static DependencyProperty ApplicationEnabledProperty = DependencyProperty.Register("ApplicationEnabled", typeof(object), typeof(NewXAApplication)); 
        public static DependencyProperty HideWhenDisabledProperty = DependencyProperty.Register("HideWhenDisabled", typeof(object), typeof(NewXAApplication)); 
        /// <summary>
        /// Switch parameter, held in an object slot and written as text in the same way as the
        /// boolean flags. WhatIf is the one switch handled differently.
        /// </summary>
        public static DependencyProperty SkipPassThruProperty = DependencyProperty.Register("SkipPassThru", typeof(object), typeof(NewXAApplication)); 
        public static DependencyProperty CommandLineExecutableProperty = DependencyProperty.Register("CommandLineExecutable", typeof(string), typeof(NewXAApplication));
        public static DependencyProperty CommandLineArgumentsProperty = DependencyProperty.Register("CommandLineArguments", typeof(string), typeof(NewXAApplication));
        public static DependencyProperty WorkingDirectoryProperty = DependencyProperty.Register("WorkingDirectory", typeof(string), typeof(NewXAApplication));
        /// <summary>
        /// The server list is a single string in one slot. This class never splits it, even though
        /// the parameter is flagged StringList.
        /// </summary>
        public static DependencyProperty ServerNamesProperty = DependencyProperty.Register("ServerNames", typeof(string), typeof(NewXAApplication));
        /// <summary>
        /// Follows the same pattern as ApplicationEnabledProperty: an object-typed slot that the
        /// setter fills with text.
        /// </summary>
        public static DependencyProperty AnonymousConnectionsAllowedProperty = DependencyProperty.Register("AnonymousConnectionsAllowed", typeof(object), typeof(NewXAApplication)); 
        /// <summary>
        /// The account list is kept as a single string, like ServerNames, with no splitting in this
        /// class.
        /// </summary>
        public static DependencyProperty AccountsProperty = DependencyProperty.Register("Accounts", typeof(string), typeof(NewXAApplication));
        /// <summary>
        /// Object slot for an XAIcon, the only type listed in its BindTypes. The property is hidden
        /// from the grid but still marked for serialization.
        /// </summary>
        public static DependencyProperty IconStreamProperty = DependencyProperty.Register("IconStream", typeof(object), typeof(NewXAApplication));
        /// <summary>
        /// Text form of the icon, stored separately from IconStream. Nothing in this class keeps
        /// the two consistent or checks the encoding.
        /// </summary>
        public static DependencyProperty EncodedIconDataProperty = DependencyProperty.Register("EncodedIconData", typeof(string), typeof(NewXAApplication));
        public static DependencyProperty ClientFolderProperty = DependencyProperty.Register("ClientFolder", typeof(string), typeof(NewXAApplication));
        public static DependencyProperty AddToClientStartMenuProperty = DependencyProperty.Register("AddToClientStartMenu", typeof(object), typeof(NewXAApplication)); 
        public static DependencyProperty PlaceUnderProgramsFolderProperty = DependencyProperty.Register("PlaceUnderProgramsFolder", typeof(object), typeof(NewXAApplication)); 
        public static DependencyProperty StartMenuFolderProperty = DependencyProperty.Register("StartMenuFolder", typeof(string), typeof(NewXAApplication));
        public static DependencyProperty AddToClientDesktopProperty = DependencyProperty.Register("AddToClientDesktop", typeof(object), typeof(NewXAApplication)); 
        public static DependencyProperty ConnectionsThroughAccessGatewayAllowedProperty = DependencyProperty.Register("ConnectionsThroughAccessGatewayAllowed", typeof(object), typeof(NewXAApplication)); 
        public static DependencyProperty AccessSessionConditionsEnabledProperty = DependencyProperty.Register("AccessSessionConditionsEnabled", typeof(object), typeof(NewXAApplication)); 
        public static DependencyProperty OtherConnectionsAllowedProperty = DependencyProperty.Register("OtherConnectionsAllowed", typeof(object), typeof(NewXAApplication)); 
        /// <summary>
        /// Key=Value conditions are stored as one string, with no parsing or format check in this
        /// class.
        /// </summary>
        public static DependencyProperty AccessSessionConditionsProperty = DependencyProperty.Register("AccessSessionConditions", typeof(string), typeof(NewXAApplication));
        /// <summary>
        /// File type names and extensions are stored as one string, with no parsing in this class.
        /// </summary>
        public static DependencyProperty FileTypeNamesProperty = DependencyProperty.Register("FileTypeNames", typeof(string), typeof(NewXAApplication));
        /// <summary>
        /// Object slot so it can take either an int or a string, per its BindTypes. The setter
        /// stores anything here, including null or non-numeric text.
        /// </summary>
        public static DependencyProperty InstanceLimitProperty = DependencyProperty.Register("InstanceLimit", typeof(object), typeof(NewXAApplication));
        public static DependencyProperty MultipleInstancesPerUserAllowedProperty = DependencyProperty.Register("MultipleInstancesPerUserAllowed", typeof(object), typeof(NewXAApplication)); 
        /// <summary>
        /// Enumeration parameter kept in an object slot. Its setter rejects only null and empty
        /// text and stores everything else as it arrives.
        /// </summary>
        public static DependencyProperty CpuPriorityLevelProperty = DependencyProperty.Register("CpuPriorityLevel", typeof(object), typeof(NewXAApplication));
        /// <summary>
        /// Same enumeration pattern as CpuPriorityLevelProperty.
        /// </summary>
        public static DependencyProperty AudioTypeProperty = DependencyProperty.Register("AudioType", typeof(object), typeof(NewXAApplication));
        public static DependencyProperty AudioRequiredProperty = DependencyProperty.Register("AudioRequired", typeof(object), typeof(NewXAApplication)); 
        public static DependencyProperty SslConnectionEnabledProperty = DependencyProperty.Register("SslConnectionEnabled", typeof(object), typeof(NewXAApplication)); 
        /// <summary>
        /// Same enumeration pattern as CpuPriorityLevelProperty.
        /// </summary>
        public static DependencyProperty EncryptionLevelProperty = DependencyProperty.Register("EncryptionLevel", typeof(object), typeof(NewXAApplication));
        public static DependencyProperty EncryptionRequiredProperty = DependencyProperty.Register("EncryptionRequired", typeof(object), typeof(NewXAApplication)); 
        public static DependencyProperty WaitOnPrinterCreationProperty = DependencyProperty.Register("WaitOnPrinterCreation", typeof(object), typeof(NewXAApplication)); 
        /// <summary>
        /// The window type is plain text, entered through a text editor rather than a drop-down
        /// list, and stored without checks.
        /// </summary>
        public static DependencyProperty WindowTypeProperty = DependencyProperty.Register("WindowType", typeof(string), typeof(NewXAApplication));
        /// <summary>
        /// Enumeration slot for color depth, using the same pattern as CpuPriorityLevelProperty.
        /// </summary>
        public static DependencyProperty ColorDepthProperty = DependencyProperty.Register("ColorDepth", typeof(object), typeof(NewXAApplication));
        public static DependencyProperty TitleBarHiddenProperty = DependencyProperty.Register("TitleBarHidden", typeof(object), typeof(NewXAApplication)); 
        public static DependencyProperty MaximizedOnStartupProperty = DependencyProperty.Register("MaximizedOnStartup", typeof(object), typeof(NewXAApplication)); 
        public static DependencyProperty ProfileLocationProperty = DependencyProperty.Register("ProfileLocation", typeof(string), typeof(NewXAApplication));
        public static DependencyProperty ProfileProgramNameProperty = DependencyProperty.Register("ProfileProgramName", typeof(string), typeof(NewXAApplication));
        public static DependencyProperty ProfileProgramArgumentsProperty = DependencyProperty.Register("ProfileProgramArguments", typeof(string), typeof(NewXAApplication));
        public static DependencyProperty AlternateProfilesProperty = DependencyProperty.Register("AlternateProfiles", typeof(string), typeof(NewXAApplication));
        /// <summary>
        /// The content address is stored as given, whether it is a URL or a path. This class does
        /// not validate it.
        /// </summary>
        public static DependencyProperty ContentAddressProperty = DependencyProperty.Register("ContentAddress", typeof(string), typeof(NewXAApplication));
        /// <summary>
        /// Switch parameter in an object slot, holding text written by EditorHelper like the
        /// boolean flags.
        /// </summary>
        public static DependencyProperty SkipLogOnCheckProperty = DependencyProperty.Register("SkipLogOnCheck", typeof(object), typeof(NewXAApplication));
        /// <summary>
        /// The only switch registered as string. WhatIf's setter writes only text that
        /// GlobalUtilities.IsValidBooleanValue accepts, so a rejected value never reaches this
        /// slot.
        /// </summary>
        public static DependencyProperty WhatIfProperty = DependencyProperty.Register("WhatIf", typeof(string), typeof(NewXAApplication));
        #endregion
        #endregion

        #region Constructor(s)
		/// <summary>
		/// InitializeComponent gives every new instance the activity Name "newApplication". Nothing
		/// else is assigned, so every parameter slot starts at null.
		/// </summary>
		public NewXAApplication()
		{
			// Required by the designer
			InitializeComponent();
		}
		#endregion

        #region New Input/Output Properties
        /// <summary>
        /// This override exists only to attach the localized display name, description and category
        /// attributes, so the input appears under the PropParameters category in the property grid.
        /// Reads and writes go straight to the base class.
        /// </summary>
        [LocDisplayName("PropDisplayName_Applications", typeof(NewXAApplication))]
        [LocDescription("PropDescription_Applications", typeof(NewXAApplication))]
        [LocCategory("PropParameters", typeof(NewXAApplication))]
        [Browsable(true)]
        public override Object Input
        {
            get
            {
                return base.Input;
            }
            set
            {
                base.Input = value;
            }
        }

        /// <summary>
        /// Marked read-only and as an output whose bind type is XAApplication[], so other
        /// activities can bind to it while the grid blocks manual edits. The value itself is still
        /// kept by the base class.
        /// </summary>
        [ReadOnly(true)]
        [BindTypes(new Type[] { typeof(XAApplication[]) })]
        [ShowInWFSEditors]
        [Output]
        [Browsable(true)]
        [LocDescription("PropOutput_Description_Application", typeof(NewXAApplication))]
        public override Object Output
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

        #region GALRETIA Parameter Properties
        /// <summary>
        ///  Specifies the type of application to create. Valid values are Content and Server DesktopApplication.
        /// </summary>
        [CTXPSParameterInfo("ApplicationType", AttributeType = CTXPSParameterInfoAttribute.GALRETIAAttributeType.Enumeration)]
        [BindTypes(new Type[] { typeof(Obrotro.XenApp.Commands.ApplicationType), typeof(string) })]
        [Editor(typeof(DropDownList), typeof(UITypeEditor))]
        [LocDisplayName("PropDisplay_ApplicationType", typeof(NewXAApplication))]
        [LocDescription("PropDescription_ApplicationType", typeof(NewXAApplication))]
        [LocCategory("PropParameters", typeof(NewXAApplication))]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public Object ApplicationType
        {
            // Builds the drop-down list before returning the stored value: the enum names,
            // followed by one extra Clear entry. With N enum names the array has N+1 slots, with
            // the names at indexes 0 to N-1 and the Clear text at index N. For example, two names
            // give a three-slot array with Clear at index 2.
            get
            {
                String[] oldEntries = Enum.GetNames(typeof(Obrotro.XenApp.Commands.ApplicationType));
                string[] entries = new string[oldEntries.GetLength(0) + 1];
                oldEntries.CopyTo(entries, 0);
                // Length minus one is the only slot that CopyTo left empty, so the Clear text
                // always ends up as the last entry.
                entries[entries.GetLength(0) - 1] = Obrotro.WorkflowStudio.Activities.XenAppActivityLibrary.Properties.Resources.Clear;
                // Overwrites the static list shared by every drop-down property, so these entries
                // last only until another drop-down getter runs.
                DropDownList.listEntries = entries;
                return (base.GetValue(ApplicationTypeProperty));
            }
            // Null and empty text are ignored, so the previous value stays. Through this setter,
            // choosing the Clear entry is the only way to reset the parameter to null. Any other
            // value is stored without conversion, so a string naming an enum member stays a
            // string.
            set
            {
                if (value != null)
                {
                    if (value.ToString().Length > 0)
                    {
                        // Compares ToString against the localized Resources.Clear text. Any value
                        // whose text matches is taken as a clear request, whatever its type.
                        if (value.ToString() == Obrotro.WorkflowStudio.Activities.XenAppActivityLibrary.Properties.Resources.Clear)
                        {
                            this.SetValue(NewXAApplication.ApplicationTypeProperty, null);
                        }
                        else
                        {
                            // Stores the incoming object itself, not its ToString, so an enum
                            // value stays an enum and a string stays a string.
                            this.SetValue(NewXAApplication.ApplicationTypeProperty, value);
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Specifies the display name of the application.
        /// </summary>
        [CTXPSParameterInfo("DisplayName", AttributeType = CTXPSParameterInfoAttribute.GALRETIAAttributeType.String)]
        [LocDisplayName("PropDisplayName", typeof(NewXAApplication))]
        [LocDescription("PropNewApplication_DisplayName_Description", typeof(NewXAApplication))]
        [Editor(typeof(TextEditor), typeof(UITypeEditor))]
        [LocCategory("PropParameters", typeof(NewXAApplication))]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public string DisplayName
        {
            get
            {
                return ((string)base.GetValue(DisplayNameProperty));
            }
            // Adjusts input so that only null or non-empty text is stored. Null passes through as
            // null, an empty string also becomes null, and anything else is kept. For example, ""
            // is stored as null, while " " (one space) is kept because its length is 1.
            set
            {
                if (value == null)
                {
                    base.SetValue(DisplayNameProperty, value);
                }
                else if (value.Length == 0)
                {
                    base.SetValue(DisplayNameProperty, null);
                }
                else
                {
                    base.SetValue(DisplayNameProperty, value);
                }
            }
        }
        
        /// <summary>
        /// Specifies the folder path for the application.
        /// </summary>
        [CTXPSParameterInfo("FolderPath", AttributeType = CTXPSParameterInfoAttribute.GALRETIAAttributeType.String)]
        [LocDisplayName("PropDisplayName_FoldePath", typeof(NewXAApplication))]
        [Browsable(true)]
        [LocDescription("PropNewApp_FolderPath_Description", typeof(NewXAApplication))]
        [Editor(typeof(TextEditor), typeof(UITypeEditor))]
        [LocCategory("PropParameters", typeof(NewXAApplication))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public string FolderPath
        {
            get
            {
                return ((string)base.GetValue(FolderPathProperty));
            }
            // Gives the same result as DisplayName's setter with a shorter test. Only String.Empty
            // is swapped for null, and null itself falls into the else branch and is stored as
            // null.
            set
            {
                if (value == String.Empty)
                {
                    base.SetValue(FolderPathProperty, null);
                }
                else
                {
                    // Whitespace-only text is not equal to String.Empty, so it reaches this branch
                    // and is stored unchanged.
                    base.SetValue(FolderPathProperty, value);
                }
            }
        }
        
        /// <summary>
        /// Specifies the default web browser name.
        /// </summary>
        [CTXPSParameterInfo("BrowserName", AttributeType = CTXPSParameterInfoAttribute.GALRETIAAttributeType.String)]
        [LocDisplayName("PropDisplayName_BrowserName", typeof(NewXAApplication))]
        [Editor(typeof(TextEditor), typeof(UITypeEditor))]
        [LocDescription("PropNewApp_BrowserName_Description", typeof(NewXAApplication))]
        [LocCategory("PropParameters", typeof(NewXAApplication))]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public string BrowserName
        {
            get
            {
                return ((string)base.GetValue(BrowserNameProperty));
            }
            // No adjustment here. An empty string is stored as empty text, unlike DisplayName and
            // FolderPath, which store null.
            set
            {
                base.SetValue(BrowserNameProperty, value);
            }
        }
        
        /// <summary>
        /// Specifies the application description.
        /// </summary>
        [CTXPSParameterInfo("Description", AttributeType = CTXPSParameterInfoAttribute.GALRETIAAttributeType.String)]
        [LocDisplayName("PropNewApp_ApplicationDescription_DisplayName", typeof(NewXAApplication))]
        [Editor(typeof(TextEditor), typeof(UITypeEditor))]
        [LocDescription("PropNewApp_ApplicationDescription_Description", typeof(NewXAApplication))]
        [LocCategory("PropParameters", typeof(NewXAApplication))]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public string ApplicationDescription
        {
            get
            {
                return ((string)base.GetValue(ApplicationDescriptionProperty));
            }
            // Stored as given. The cmdlet parameter name on the attribute is Description, so this
            // property's name differs from the parameter it feeds.
            set
            {
                base.SetValue(ApplicationDescriptionProperty, value);
            }
        }

        /// <summary>
        ///  Specifies whether the application is enabled.
        /// </summary>
        [CTXPSParameterInfo("Enabled", AttributeType = CTXPSParameterInfoAttribute.GALRETIAAttributeType.Boolean)]
        [BindTypes(new Type[] { typeof(bool), typeof(string) })]
        [Editor(typeof(DropDownList), typeof(UITypeEditor))]
        [LocDisplayName("PropNewApp_ApplicationEnabled_DisplayName", typeof(NewXAApplication))]
        [LocDescription("PropNewApp_ApplicationEnabled_Description", typeof(NewXAApplication))]
        [LocCategory("PropParametersAdvanced", typeof(NewXAApplication))]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public Object ApplicationEnabled
        {
            // Before returning the stored value, fills the shared drop-down list with a new copy
            // of GlobalUtilities.BoolValues, sized to its length. Because the editor gets a
            // separate array, writing to listEntries cannot change the elements of BoolValues. The
            // cmdlet parameter this property feeds is named Enabled.
            get
            {
                DependencyProperty prop = NewXAApplication.ApplicationEnabledProperty;
                DropDownList.listEntries = new string[GlobalUtilities.BoolValues.GetLength(0)];
                GlobalUtilities.BoolValues.CopyTo(DropDownList.listEntries, 0);
                // Returns whatever is in the store. After a set through this property that is the
                // helper's string, not a bool.
                return (GetValue(prop));
            }
            // A null value is ignored and the stored value stays as it was. Otherwise the incoming
            // value, the currently stored value, this activity and the dependency property are
            // passed to EditorHelper.GetStringPropertyValueWithTextEditor, and the string it
            // returns is stored.
            set
            {
                DependencyProperty prop = NewXAApplication.ApplicationEnabledProperty;
                if(value != null)
            	{
                    // The helper reports the property type and name through these two outputs.
                    // This setter does not use either of them.
                    string propertyType = null;
                    string propertyName = null;
                    string valueFromTextEditor = EditorHelper.GetStringPropertyValueWithTextEditor(value, this.GetValue(prop), this, prop, out propertyType, out propertyName);
               		// Stores the helper's result as returned, with no boolean check here, unlike
               		// WhatIf's setter.
               		SetValue(prop, valueFromTextEditor);
            	}
            }        
        }

        /// <summary>
        /// Enables/disables whether the application is hidden when it is disabled.
        /// </summary>
        [CTXPSParameterInfo("HideWhenDisabled", AttributeType = CTXPSParameterInfoAttribute.GALRETIAAttributeType.Boolean)]
        [BindTypes(new Type[] { typeof(bool), typeof(string) })]
        [Editor(typeof(DropDownList), typeof(UITypeEditor))]
        [LocDisplayName("PropHideWhenDisabled", typeof(NewXAApplication))]
        [LocDescription("PropHideWhenDisabled_Desc", typeof(NewXAApplication))]
        [LocCategory("PropParametersAdvanced", typeof(NewXAApplication))]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public Object HideWhenDisabled
        {
            // Same drop-down fill as ApplicationEnabled's getter. If BoolValues holds two entries,
            // a new two-slot array is built on every read and replaces the shared list.
            get
            {
            	DependencyProperty prop = NewXAApplication.HideWhenDisabledProperty;
            	DropDownList.listEntries = new string[GlobalUtilities.BoolValues.GetLength(0)];
                GlobalUtilities.BoolValues.CopyTo(DropDownList.listEntries, 0);
                return (GetValue(prop));               
            }
            // Ignores null. Any other value goes through EditorHelper along with the currently
            // stored value, and the returned string replaces what was stored.
            set
            {
                DependencyProperty prop = NewXAApplication.HideWhenDisabledProperty;
                if(value != null)
            	{
                    string propertyType = null;
                    string propertyName = null;
                    string valueFromTextEditor = EditorHelper.GetStringPropertyValueWithTextEditor(value, this.GetValue(prop), this, prop, out propertyType, out propertyName);
               		SetValue(prop, valueFromTextEditor);
            	}
            }
        }
        
        /// <summary>
        /// Specifies whether to directly start the application executable.
        /// </summary>
        [CTXPSParameterInfo("SkipPassThru", AttributeType = CTXPSParameterInfoAttribute.GALRETIAAttributeType.Switch)]
        [BindTypes(new Type[] { typeof(bool), typeof(string) })]
        [Editor(typeof(DropDownList), typeof(UITypeEditor))]
        [LocDisplayName("PropSkipPassThru", typeof(NewXAApplication))]
        [LocDescription("PropSkipPassThru_Desc", typeof(NewXAApplication))]
        [LocCategory("PropParametersAdvanced", typeof(NewXAApplication))]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public Object SkipPassThru
        {
            // Although SkipPassThru is a switch, its drop-down list offers the same boolean
            // entries as the flags, copied from GlobalUtilities.BoolValues.
            get
            {
                DependencyProperty prop = NewXAApplication.SkipPassThruProperty;
                DropDownList.listEntries = new string[GlobalUtilities.BoolValues.GetLength(0)];
                GlobalUtilities.BoolValues.CopyTo(DropDownList.listEntries, 0);
                return (GetValue(prop));               
            }
            // Handled like the boolean flags: null leaves the value alone, and anything else is
            // stored as the string EditorHelper returns. No switch-specific check is made.
            set
            {
            	DependencyProperty prop = NewXAApplication.SkipPassThruProperty;;
                if(value != null)
                {
                    string propertyType = null;
                    string propertyName = null;
                    string valueFromTextEditor = EditorHelper.GetStringPropertyValueWithTextEditor(value, this.GetValue(prop), this, prop, out propertyType, out propertyName);
               		SetValue(prop, valueFromTextEditor);
                }
      		}        
        }

        /// <summary>
        /// Specifies the file name of the application executable.
        /// </summary>
        [CTXPSParameterInfo("CommandLineExecutable", AttributeType = CTXPSParameterInfoAttribute.GALRETIAAttributeType.String)]
        [LocDisplayName("PropCommandLineExecutable", typeof(NewXAApplication))]
        [LocDescription("PropCommandLineExecutable_Desc", typeof(NewXAApplication))]
        [Editor(typeof(OpenFileEditor), typeof(UITypeEditor))]
        [LocCategory("PropParameters", typeof(NewXAApplication))]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public string CommandLineExecutable
        {
            get
            {
                return ((string)base.GetValue(CommandLineExecutableProperty));
            }
            // Stored unchanged, including null and empty text. The OpenFileEditor named on the
            // property is only how the value is picked in the designer.
            set
            {
                base.SetValue(CommandLineExecutableProperty, value);
            }
        }
        
        /// <summary>
        /// Specifies the command-line parameters for the application.
        /// </summary>
        [CTXPSParameterInfo("CommandLineArguments", AttributeType = CTXPSParameterInfoAttribute.GALRETIAAttributeType.String)]
        [LocDisplayName("PropCommandLineArguments", typeof(NewXAApplication))]
        [Browsable(false)]
        [LocDescription("PropCommandLineArguments_Desc", typeof(NewXAApplication))]
        [Editor(typeof(TextEditor), typeof(UITypeEditor))]
        [LocCategory("PropParameters", typeof(NewXAApplication))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public string CommandLineArguments
        {
            get
            {
                return ((string)base.GetValue(CommandLineArgumentsProperty));
            }
            // Stored unchanged. The property is hidden from the grid, but its serialization
            // visibility is Visible, so a value set here is still marked to be written out.
            set
            {
                base.SetValue(CommandLineArgumentsProperty, value);
            }
        }
        
        /// <summary>
        /// Specifies the application's working directory.
        /// </summary>
        [CTXPSParameterInfo("WorkingDirectory", AttributeType = CTXPSParameterInfoAttribute.GALRETIAAttributeType.String)]
        [LocDisplayName("PropWorkingDirectory", typeof(NewXAApplication))]
        [LocDescription("PropWorkingDirectory_Desc", typeof(NewXAApplication))]
        [Editor(typeof(OpenFolderEditor), typeof(UITypeEditor))]
        [LocCategory("PropParametersAdvanced", typeof(NewXAApplication))]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public string WorkingDirectory
        {
            get
            {
                return ((string)base.GetValue(WorkingDirectoryProperty));
            }
            // Stored unchanged, including null and empty text.
            set
            {
                base.SetValue(WorkingDirectoryProperty, value);
            }
        }
        
        /// <summary>
        /// Specifies the list of servers on which to add the application in a farm.
        /// </summary>
        [CTXPSParameterInfo("ServerNames", AttributeType = CTXPSParameterInfoAttribute.GALRETIAAttributeType.StringList)]
        [LocDisplayName("PropServerNames", typeof(NewXAApplication))]
        [LocDescription("PropServerNames_Desc", typeof(NewXAApplication))]
        [Editor(typeof(TextEditor), typeof(UITypeEditor))]
        [LocCategory("PropParameters", typeof(NewXAApplication))]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public string ServerNames
        {
            get
            {
                return ((string)base.GetValue(ServerNamesProperty));
            }
            // The whole server list is written as one string. Any separator inside it is kept
            // exactly as typed.
            set
            {
                base.SetValue(ServerNamesProperty, value);
            }
        }
        
        /// <summary>
        /// Specifies whether anonymous connections are allowed to the application.
        /// </summary>
        [CTXPSParameterInfo("AnonymousConnectionsAllowed", AttributeType = CTXPSParameterInfoAttribute.GALRETIAAttributeType.Boolean)]
        [BindTypes(new Type[] { typeof(bool), typeof(string) })]
        [Editor(typeof(DropDownList), typeof(UITypeEditor))]
        [LocDisplayName("PropAnonymousConnectionsAllowed", typeof(NewXAApplication))]
        [LocDescription("PropAnonymousConnectionsAllowed_Desc", typeof(NewXAApplication))]
        [LocCategory("PropParametersAdvanced", typeof(NewXAApplication))]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public Object AnonymousConnectionsAllowed
        {
            // Refreshes the shared boolean drop-down list from GlobalUtilities.BoolValues and then
            // returns the stored value, which may be text written by the setter.
            get
            {
                DependencyProperty prop = NewXAApplication.AnonymousConnectionsAllowedProperty;
                DropDownList.listEntries = new string[GlobalUtilities.BoolValues.GetLength(0)];
                GlobalUtilities.BoolValues.CopyTo(DropDownList.listEntries, 0);
                return (GetValue(prop));               
            }
            // A null value leaves the current setting in place. Otherwise the value and the
            // previous setting go to EditorHelper, and its string result is what gets stored.
            set
            {
                DependencyProperty prop = NewXAApplication.AnonymousConnectionsAllowedProperty;;
                if (value != null)
            	{
                    string propertyType = null;
                    string propertyName = null;
                    string valueFromTextEditor = EditorHelper.GetStringPropertyValueWithTextEditor(value, this.GetValue(prop), this, prop, out propertyType, out propertyName);
               		SetValue(prop, valueFromTextEditor);
            	}
            }
        }
        
        /// <summary>
        /// Specifies the list of account names that have access permissions to the application.
        /// </summary>
        [CTXPSParameterInfo("Accounts", AttributeType = CTXPSParameterInfoAttribute.GALRETIAAttributeType.StringList)]
        [LocDisplayName("PropAccounts", typeof(NewXAApplication))]
        [LocDescription("PropAccounts_Desc", typeof(NewXAApplication))]
        [Editor(typeof(TextEditor), typeof(UITypeEditor))]
        [LocCategory("PropParameters", typeof(NewXAApplication))]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public string Accounts
        {
            get
            {
                return ((string)base.GetValue(AccountsProperty));
            }
            // Stored unchanged as one string, like ServerNames.
            set
            {
                base.SetValue(AccountsProperty, value);
            }
        }
        
        /// <summary>
        /// Specifies the icon file object associated with the application.
        /// </summary>
        [CTXPSParameterInfo("IconStream", AttributeType = CTXPSParameterInfoAttribute.GALRETIAAttributeType.Object)]
        [BindTypes(new Type[] { typeof(Obrotro.XenApp.Commands.XAIcon) })]
        [LocDisplayName("PropIconStream", typeof(NewXAApplication))]
        [Browsable(false)]
        [LocDescription("PropIconStreamDesc", typeof(NewXAApplication))]
        [LocCategory("PropParametersAdvanced", typeof(NewXAApplication))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public Object IconStream
        {
            get
            {
                return(base.GetValue(IconStreamProperty));
            }
            // Stores the object as given, with no type check against the XAIcon bind type and no
            // conversion.
            set
            {
                base.SetValue(IconStreamProperty, value);
            }
        }
        
        /// <summary>
        /// Specifies a Base 64-encoded string of the icon file object associated with the application.
        /// </summary>
        [CTXPSParameterInfo("EncodedIconData", AttributeType = CTXPSParameterInfoAttribute.GALRETIAAttributeType.String)]
        [LocDisplayName("PropEncodedIconData", typeof(NewXAApplication))]
        [Browsable(false)]
        [LocDescription("PropEncodedIconData_Desc", typeof(NewXAApplication))]
        [Editor(typeof(TextEditor), typeof(UITypeEditor))]
        [LocCategory("PropParametersAdvanced", typeof(NewXAApplication))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public string EncodedIconData
        {
            get
            {
                return ((string)base.GetValue(EncodedIconDataProperty));
            }
            // Stored unchanged. Setting this property does not touch IconStream, and setting
            // IconStream does not touch this one.
            set
            {
                base.SetValue(EncodedIconDataProperty, value);
            }
        }
        
        /// <summary>
        /// Specifies the client folder in which to add the application.
        /// </summary>
        [CTXPSParameterInfo("ClientFolder", AttributeType = CTXPSParameterInfoAttribute.GALRETIAAttributeType.String)]
        [LocDisplayName("PropClientFolder", typeof(NewXAApplication))]
        [LocDescription("PropClientFolder_Desc", typeof(NewXAApplication))]
        [Editor(typeof(TextEditor), typeof(UITypeEditor))]
        [LocCategory("PropParametersAdvanced", typeof(NewXAApplication))]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public string ClientFolder
        {
            get
            {
                return ((string)base.GetValue(ClientFolderProperty));
            }
            // Stored unchanged, including null and empty text.
            set
            {
                base.SetValue(ClientFolderProperty, value);
            }
        }
        
        /// <summary>
        /// Specifies whether to add the application to the client start menu. 
        /// </summary>
        [CTXPSParameterInfo("AddToClientStartMenu", AttributeType = CTXPSParameterInfoAttribute.GALRETIAAttributeType.Boolean)]
        [BindTypes(new Type[] { typeof(bool), typeof(string) })]
        [Editor(typeof(DropDownList), typeof(UITypeEditor))]
        [LocDisplayName("PropAddToClientStartMenu", typeof(NewXAApplication))]
        [LocDescription("PropAddToClientStartMenu_Desc", typeof(NewXAApplication))]
        [LocCategory("PropParametersAdvanced", typeof(NewXAApplication))]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public Object AddToClientStartMenu
        {
            // Replaces the shared drop-down list with a new copy of the boolean entries before
            // reading the store, as every boolean getter here does.
            get
            {
                DependencyProperty prop = NewXAApplication.AddToClientStartMenuProperty;
                DropDownList.listEntries = new string[GlobalUtilities.BoolValues.GetLength(0)];
                GlobalUtilities.BoolValues.CopyTo(DropDownList.listEntries, 0);
                return (GetValue(prop));               
            }
            // Same boolean pattern: null is skipped, and otherwise the helper is given the new
            // value and the current one, and its string is stored.
            set
            {
                DependencyProperty prop = NewXAApplication.AddToClientStartMenuProperty;
                if(value != null)
            	{
                    string propertyType = null;
                    string propertyName = null;
                    string valueFromTextEditor = EditorHelper.GetStringPropertyValueWithTextEditor(value, this.GetValue(prop), this, prop, out propertyType, out propertyName);
               		SetValue(prop, valueFromTextEditor);
            	}
    		}        
        }
        
        /// <summary>
        /// Specifies whether to add the application to the Programs folder.
        /// </summary>
        [CTXPSParameterInfo("PlaceUnderProgramsFolder", AttributeType = CTXPSParameterInfoAttribute.GALRETIAAttributeType.Boolean)]
        [BindTypes(new Type[] { typeof(bool), typeof(string) })]
        [Editor(typeof(DropDownList), typeof(UITypeEditor))]
        [LocDisplayName("PropPlaceUnderProgramsFolder", typeof(NewXAApplication))]
        [LocDescription("PropPlaceUnderProgramsFolder_Desc", typeof(NewXAApplication))]
        [LocCategory("PropParametersAdvanced", typeof(NewXAApplication))]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public Object PlaceUnderProgramsFolder
        {
            // Resets the drop-down list to a copy of GlobalUtilities.BoolValues and returns the
            // stored value.
            get
            {
                DependencyProperty prop = NewXAApplication.PlaceUnderProgramsFolderProperty;
                DropDownList.listEntries = new string[GlobalUtilities.BoolValues.GetLength(0)];
                GlobalUtilities.BoolValues.CopyTo(DropDownList.listEntries, 0);
                return (GetValue(prop));               
            }
            // Null is skipped. Any other value is converted by EditorHelper, which also receives
            // the previous value, and the resulting string is stored.
            set
            {
            	DependencyProperty prop = NewXAApplication.PlaceUnderProgramsFolderProperty;;
                if(value != null)
            	{
                    string propertyType = null;
                    string propertyName = null;
                    string valueFromTextEditor = EditorHelper.GetStringPropertyValueWithTextEditor(value, this.GetValue(prop), this, prop, out propertyType, out propertyName);
               		SetValue(prop, valueFromTextEditor);
            	}
            }        
        }
        
        /// <summary>
        /// Specifies the Start Menu folder in which the applications will be grouped and displayed in.
        /// </summary>
        [CTXPSParameterInfo("StartMenuFolder", AttributeType = CTXPSParameterInfoAttribute.GALRETIAAttributeType.String)]
        [LocDisplayName("PropStartMenuFolder", typeof(NewXAApplication))]
        [LocDescription("PropStartMenuFolder_Desc", typeof(NewXAApplication))]
        [Editor(typeof(TextEditor), typeof(UITypeEditor))]
        [LocCategory("PropParametersAdvanced", typeof(NewXAApplication))]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public string StartMenuFolder
        {
            get
            {
                return ((string)base.GetValue(StartMenuFolderProperty));
            }
            // Stored unchanged. Nothing here links it to PlaceUnderProgramsFolder or
            // AddToClientStartMenu.
            set
            {
                base.SetValue(StartMenuFolderProperty, value);
            }
        }
        
        /// <summary>
        /// Specifies whether to the application shortcut to the client's desktop.
        /// </summary>
        [CTXPSParameterInfo("AddToClientDesktop", AttributeType = CTXPSParameterInfoAttribute.GALRETIAAttributeType.Boolean)]
        [BindTypes(new Type[] { typeof(bool), typeof(string) })]
        [Editor(typeof(DropDownList), typeof(UITypeEditor))]
        [LocDisplayName("PropAddToClientDesktop", typeof(NewXAApplication))]
        [LocDescription("PropAddToClientDesktop_Desc", typeof(NewXAApplication))]
        [LocCategory("PropParametersAdvanced", typeof(NewXAApplication))]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public Object AddToClientDesktop
        {
            // Same boolean drop-down refresh as the other flags, followed by a plain read of the
            // store.
            get
            {
                DependencyProperty prop = NewXAApplication.AddToClientDesktopProperty;
                DropDownList.listEntries = new string[GlobalUtilities.BoolValues.GetLength(0)];
                GlobalUtilities.BoolValues.CopyTo(DropDownList.listEntries, 0);
                return (GetValue(prop));               
            }
            // Null leaves the value unchanged. Otherwise the string returned by EditorHelper is
            // stored.
            set
            {
                DependencyProperty prop = NewXAApplication.AddToClientDesktopProperty;
                if(value != null)
            	{
                    string propertyType = null;
                    string propertyName = null;
                    string valueFromTextEditor = EditorHelper.GetStringPropertyValueWithTextEditor(value, this.GetValue(prop), this, prop, out propertyType, out propertyName);
               		SetValue(prop, valueFromTextEditor);
            	}
    		}        
        }
        
        /// <summary>
        /// Specifies whether the application allows connections to be made through the Access Gateway.
        /// </summary>
        [CTXPSParameterInfo("ConnectionsThroughAccessGatewayAllowed", AttributeType = CTXPSParameterInfoAttribute.GALRETIAAttributeType.Boolean)]
        [BindTypes(new Type[] { typeof(bool), typeof(string) })]
        [Editor(typeof(DropDownList), typeof(UITypeEditor))]
        [LocDisplayName("PropConnectionsThroughAccessGatewayAllowed", typeof(NewXAApplication))]
        [LocDescription("PropConnectionsThroughAccessGatewayAllowed_Desc", typeof(NewXAApplication))]
        [LocCategory("PropParametersAdvanced", typeof(NewXAApplication))]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public Object ConnectionsThroughAccessGatewayAllowed
        {
            // Refreshes the shared boolean list and returns the stored value.
            get
            {
                DependencyProperty prop = NewXAApplication.ConnectionsThroughAccessGatewayAllowedProperty;
                DropDownList.listEntries = new string[GlobalUtilities.BoolValues.GetLength(0)];
                GlobalUtilities.BoolValues.CopyTo(DropDownList.listEntries, 0);
                return (GetValue(prop));               
            }
            // Null is skipped. Anything else passes through EditorHelper with the previous value,
            // and the returned string is stored.
            set
            {
                DependencyProperty prop = NewXAApplication.ConnectionsThroughAccessGatewayAllowedProperty;;
                if(value != null)
            	{
                    string propertyType = null;
                    string propertyName = null;
                    string valueFromTextEditor = EditorHelper.GetStringPropertyValueWithTextEditor(value, this.GetValue(prop), this, prop, out propertyType, out propertyName);
               		SetValue(prop, valueFromTextEditor);
            	}
    		}        
        }
        
        /// <summary>
        /// Enables/disables the conditions of Access Gateway.
        /// </summary>
        [CTXPSParameterInfo("AccessSessionConditionsEnabled", AttributeType = CTXPSParameterInfoAttribute.GALRETIAAttributeType.Boolean)]
        [BindTypes(new Type[] { typeof(bool), typeof(string) })]
        [Editor(typeof(DropDownList), typeof(UITypeEditor))]
        [LocDisplayName("PropAccessSessionConditionsEnabled", typeof(NewXAApplication))]
        [LocDescription("PropAccessSessionConditionsEnabled_Desc", typeof(NewXAApplication))]
        [LocCategory("PropParametersAdvanced", typeof(NewXAApplication))]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public Object AccessSessionConditionsEnabled
        {
            // Same boolean drop-down refresh and read as the other flags.
            get
            {
                DependencyProperty prop = NewXAApplication.AccessSessionConditionsEnabledProperty;
                DropDownList.listEntries = new string[GlobalUtilities.BoolValues.GetLength(0)];
                GlobalUtilities.BoolValues.CopyTo(DropDownList.listEntries, 0);
                return (GetValue(prop));               
            }
            // Null leaves the setting alone. Otherwise EditorHelper's string result is stored. The
            // AccessSessionConditions text is not checked against this flag.
            set
            {
                DependencyProperty prop = NewXAApplication.AccessSessionConditionsEnabledProperty;;
                if(value != null)
            	{
                    string propertyType = null;
                    string propertyName = null;
                    string valueFromTextEditor = EditorHelper.GetStringPropertyValueWithTextEditor(value, this.GetValue(prop), this, prop, out propertyType, out propertyName);
               		SetValue(prop, valueFromTextEditor);
            	}
    		}        
        }
        
        /// <summary>
        /// Specifies whether to allow connections to be made outside of an Access Gateway.
        /// </summary>
        [CTXPSParameterInfo("OtherConnectionsAllowed", AttributeType = CTXPSParameterInfoAttribute.GALRETIAAttributeType.Boolean)]
        [BindTypes(new Type[] { typeof(bool), typeof(string) })]
        [Editor(typeof(DropDownList), typeof(UITypeEditor))]
        [LocDisplayName("PropOtherConnectionsAllowed", typeof(NewXAApplication))]
        [LocDescription("PropOtherConnectionsAllowed_Desc", typeof(NewXAApplication))]
        [LocCategory("PropParametersAdvanced", typeof(NewXAApplication))]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public Object OtherConnectionsAllowed
        {
            // Refreshes the shared boolean list and returns the stored value.
            get
            {
                DependencyProperty prop = NewXAApplication.OtherConnectionsAllowedProperty;
                DropDownList.listEntries = new string[GlobalUtilities.BoolValues.GetLength(0)];
                GlobalUtilities.BoolValues.CopyTo(DropDownList.listEntries, 0);
                return (GetValue(prop));               
            }
            // Same boolean pattern: null is skipped, and otherwise the helper's string is stored.
            set
            {
                DependencyProperty prop = NewXAApplication.OtherConnectionsAllowedProperty;;
                if(value != null)
            	{
                    string propertyType = null;
                    string propertyName = null;
                    string valueFromTextEditor = EditorHelper.GetStringPropertyValueWithTextEditor(value, this.GetValue(prop), this, prop, out propertyType, out propertyName);
               		SetValue(prop, valueFromTextEditor);
            	}
    		}        
        }
        
        /// <summary>
        /// Associates an access session condition in a "Key=Value" pair.
        /// </summary>
        [CTXPSParameterInfo("AccessSessionConditions", AttributeType = CTXPSParameterInfoAttribute.GALRETIAAttributeType.StringList)]
        [LocDisplayName("PropAccessSessionConditions", typeof(NewXAApplication))]
        [LocDescription("PropAccessSessionConditions_Desc", typeof(NewXAApplication))]
        [Editor(typeof(TextEditor), typeof(UITypeEditor))]
        [LocCategory("PropParametersAdvanced", typeof(NewXAApplication))]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public string AccessSessionConditions
        {
            get
            {
                return ((string)base.GetValue(AccessSessionConditionsProperty));
            }
            // Stored unchanged as one string, with no Key=Value parsing or check in this class.
            set
            {
                base.SetValue(AccessSessionConditionsProperty, value);
            }
        }
        
        /// <summary>
        /// Specifies file types (example: .html) and/or filename extensions (example: txt) that the application is associated with. 
        /// </summary>
        [CTXPSParameterInfo("FileTypeNames", AttributeType = CTXPSParameterInfoAttribute.GALRETIAAttributeType.StringList)]
        [LocDisplayName("PropFileTypeNames", typeof(NewXAApplication))]
        [LocDescription("PropFileTypeNames_Desc", typeof(NewXAApplication))]
        [Editor(typeof(TextEditor), typeof(UITypeEditor))]
        [LocCategory("PropParametersAdvanced", typeof(NewXAApplication))]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public string FileTypeNames
        {
            get
            {
                return ((string)base.GetValue(FileTypeNamesProperty));
            }
            // Stored unchanged as one string. Entries such as .html or txt are not normalized
            // here.
            set
            {
                base.SetValue(FileTypeNamesProperty, value);
            }
        }
        
        /// <summary>
        /// Specifies a limit to the number of instances of this application that can run concurrently in a farm.
        /// </summary>
        [CTXPSParameterInfo("InstanceLimit", AttributeType = CTXPSParameterInfoAttribute.GALRETIAAttributeType.Int)]
        [BindTypes(new Type[] { typeof(int), typeof(string) })]
        [LocDisplayName("PropInstanceLimit", typeof(NewXAApplication))]
        [LocDescription("PropInstanceLimit_Desc", typeof(NewXAApplication))]
        [Editor(typeof(TextEditor), typeof(UITypeEditor))]
        [LocCategory("PropParametersAdvanced", typeof(NewXAApplication))]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public Object InstanceLimit
        {
            // Returns the stored object as it is, which may be an int, a string or null. No
            // drop-down list is touched, because this property uses a text editor.
            get
            {
                return (base.GetValue(InstanceLimitProperty));

            }
            // Stores any object unchanged. Null, negative numbers and non-numeric text all reach
            // the store, since there is no range or type check.
            set
            {
                base.SetValue(InstanceLimitProperty, value);
            }
        }
        
        /// <summary>
        /// Specifies whether an additional instance of the application is launched or whether the user is switched to the existing instance, when multiple instances are allowed.
        /// </summary>
        [CTXPSParameterInfo("MultipleInstancesPerUserAllowed", AttributeType = CTXPSParameterInfoAttribute.GALRETIAAttributeType.Boolean)]
        [BindTypes(new Type[] { typeof(bool), typeof(string) })]
        [Editor(typeof(DropDownList), typeof(UITypeEditor))]
        [LocDisplayName("PropMultipleInstancesPerUserAllowed", typeof(NewXAApplication))]
        [LocDescription("PropMultipleInstancesPerUserAllowed_Desc", typeof(NewXAApplication))]
        [LocCategory("PropParametersAdvanced", typeof(NewXAApplication))]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public Object MultipleInstancesPerUserAllowed
        {
            // Refreshes the shared boolean list and returns the stored value.
            get
            {
                DependencyProperty prop = NewXAApplication.MultipleInstancesPerUserAllowedProperty;
                DropDownList.listEntries = new string[GlobalUtilities.BoolValues.GetLength(0)];
                GlobalUtilities.BoolValues.CopyTo(DropDownList.listEntries, 0);
                return (GetValue(prop));               
            }
            // Null is skipped. Any other value is turned into a string by EditorHelper, with the
            // previous value also supplied, and that string is stored.
            set
            {
                DependencyProperty prop = NewXAApplication.MultipleInstancesPerUserAllowedProperty;;
                if(value != null)
            	{
                    string propertyType = null;
                    string propertyName = null;
                    string valueFromTextEditor = EditorHelper.GetStringPropertyValueWithTextEditor(value, this.GetValue(prop), this, prop, out propertyType, out propertyName);
               		SetValue(prop, valueFromTextEditor);
            	}
    		}        
        }
        
        /// <summary>
        /// Specifies the CPU priority level for the application.
        /// </summary>
        [CTXPSParameterInfo("CpuPriorityLevel", AttributeType = CTXPSParameterInfoAttribute.GALRETIAAttributeType.Enumeration)]
        [BindTypes(new Type[] { typeof(Obrotro.XenApp.Commands.CpuPriorityLevel), typeof(string) })]
        [LocDisplayName("PropCpuPriorityLevel", typeof(NewXAApplication))]
        [LocDescription("PropCpuPriorityLevel_Desc", typeof(NewXAApplication))]
        [Editor(typeof(DropDownList), typeof(UITypeEditor))]
        [LocCategory("PropParametersAdvanced", typeof(NewXAApplication))]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public Object CpuPriorityLevel
        {
            // Unlike ApplicationType's getter, this one assigns the Enum.GetNames array directly,
            // with no added Clear entry, so the list has exactly one entry per enum member.
            get
            {
                DropDownList.listEntries = Enum.GetNames(typeof(Obrotro.XenApp.Commands.CpuPriorityLevel));
                return base.GetValue(CpuPriorityLevelProperty);

            }
            // Rejects only null and text whose ToString is empty. Without a Clear entry, a value
            // set here cannot be reset to null through this setter. Anything else, enum or string,
            // is stored unconverted.
            set
            {
                if (value != null)
                {
                    if (value.ToString().Length > 0)
                    {
                        base.SetValue(CpuPriorityLevelProperty, value);
                    }
                }
            }
        }
        
        /// <summary>
        /// Specifies the audio types enabled for the application.
        /// </summary>
        [CTXPSParameterInfo("AudioType", AttributeType = CTXPSParameterInfoAttribute.GALRETIAAttributeType.Enumeration)]
        [BindTypes(new Type[] { typeof(Obrotro.XenApp.Commands.AudioType), typeof(string) })]
        [LocDisplayName("PropAudioType", typeof(NewXAApplication))]
        [LocDescription("PropAudioType_Desc", typeof(NewXAApplication))]
        [Editor(typeof(DropDownList), typeof(UITypeEditor))]
        [LocCategory("PropParametersAdvanced", typeof(NewXAApplication))]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public Object AudioType
        {
            // The list is the AudioType enum names, assigned directly, with no Clear entry.
            get
            {
                DropDownList.listEntries = Enum.GetNames(typeof(Obrotro.XenApp.Commands.AudioType));
                return (base.GetValue(AudioTypeProperty));

            }
            // Null and empty text are ignored and the previous value stays. Any other object is
            // stored as given, so a string stays a string.
            set
            {
                if (value != null)
                {
                    if (value.ToString().Length > 0)
                    {
                        base.SetValue(AudioTypeProperty, value);
                    }
                }
            }
        }
        
        /// <summary>
        /// Enables/disables whether audio (bidirectional) is required for an application to be launched.
        /// </summary>
        [CTXPSParameterInfo("AudioRequired", AttributeType = CTXPSParameterInfoAttribute.GALRETIAAttributeType.Boolean)]
        [BindTypes(new Type[] { typeof(bool), typeof(string) })]
        [Editor(typeof(DropDownList), typeof(UITypeEditor))]
        [LocDisplayName("PropAudioRequired", typeof(NewXAApplication))]
        [LocDescription("PropAudioRequired_Desc", typeof(NewXAApplication))]
        [LocCategory("PropParametersAdvanced", typeof(NewXAApplication))]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public Object AudioRequired
        {
            // Refreshes the shared boolean list and returns the stored value.
            get
            {
                DependencyProperty prop = NewXAApplication.AudioRequiredProperty;
                DropDownList.listEntries = new string[GlobalUtilities.BoolValues.GetLength(0)];
                GlobalUtilities.BoolValues.CopyTo(DropDownList.listEntries, 0);
                return (GetValue(prop));               
            }
            // Null leaves the value alone. Otherwise the string from EditorHelper is stored, with
            // no check that it is a boolean.
            set
            {
                DependencyProperty prop = NewXAApplication.AudioRequiredProperty;;
                if(value != null)
            	{
                    string propertyType = null;
                    string propertyName = null;
                    string valueFromTextEditor = EditorHelper.GetStringPropertyValueWithTextEditor(value, this.GetValue(prop), this, prop, out propertyType, out propertyName);
               		SetValue(prop, valueFromTextEditor);
            	}
            }
        }
        
        /// <summary>
        /// Specifies whether to enable SSL-only connections for the application.
        /// For information about SSL encryption levels and configuration, see Preparing XenApp to run with SSL.
        /// </summary>
        [CTXPSParameterInfo("SslConnectionEnabled", AttributeType = CTXPSParameterInfoAttribute.GALRETIAAttributeType.Boolean)]
        [BindTypes(new Type[] { typeof(bool), typeof(string) })]
        [Editor(typeof(DropDownList), typeof(UITypeEditor))]
        [LocDisplayName("PropSslConnectionEnabled", typeof(NewXAApplication))]
        [LocDescription("PropSslConnectionEnabled_Desc", typeof(NewXAApplication))]
        [LocCategory("PropParametersAdvanced", typeof(NewXAApplication))]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public Object SslConnectionEnabled
        {
            // Same boolean drop-down refresh as the other flags, then a plain read of the store.
            get
            {
                DependencyProperty prop = NewXAApplication.SslConnectionEnabledProperty;
                DropDownList.listEntries = new string[GlobalUtilities.BoolValues.GetLength(0)];
                GlobalUtilities.BoolValues.CopyTo(DropDownList.listEntries, 0);
                return (GetValue(prop));               
            }
            // Null is skipped. Otherwise EditorHelper's string result is stored.
            // EncryptionRequired and EncryptionLevel are stored independently of this flag.
            set
            {
                DependencyProperty prop = NewXAApplication.SslConnectionEnabledProperty;
                if(value != null)
            	{
                    string propertyType = null;
                    string propertyName = null;
                    string valueFromTextEditor = EditorHelper.GetStringPropertyValueWithTextEditor(value, this.GetValue(prop), this, prop, out propertyType, out propertyName);
               		SetValue(prop, valueFromTextEditor);
            	}
            }
        }
        
        /// <summary>
        /// Specifies the encryption level for the application.
        /// </summary>
        [CTXPSParameterInfo("EncryptionLevel", AttributeType = CTXPSParameterInfoAttribute.GALRETIAAttributeType.Enumeration)]
        [BindTypes(new Type[] { typeof(Obrotro.XenApp.Commands.EncryptionLevel), typeof(object) })]
        [LocDisplayName("PropEncryptionLevel", typeof(NewXAApplication))]
        [LocDescription("PropEncryptionLevel_Desc", typeof(NewXAApplication))]
        [Editor(typeof(DropDownList), typeof(UITypeEditor))]
        [LocCategory("PropParametersAdvanced", typeof(NewXAApplication))]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public Object EncryptionLevel
        {
            // The list is the EncryptionLevel enum names, assigned directly, with no Clear entry.
            get
            {
                DropDownList.listEntries = Enum.GetNames(typeof(Obrotro.XenApp.Commands.EncryptionLevel));
                return (base.GetValue(EncryptionLevelProperty));

            }
            // Same rule as the other enumeration setters: null and empty text are ignored, and any
            // other object is stored unconverted.
            set
            {
                if (value != null)
                {
                    if (value.ToString().Length > 0)
                    {
                        base.SetValue(EncryptionLevelProperty, value);
                    }
                }
            }
        }

        /// <summary>
        /// Specifies whether connections must use at least SSL to access the application.
        /// For information about SSL encryption levels and configuration, see Preparing XenApp to run with SSL.
        /// </summary>
        [CTXPSParameterInfo("EncryptionRequired", AttributeType = CTXPSParameterInfoAttribute.GALRETIAAttributeType.Boolean)]
        [BindTypes(new Type[] { typeof(bool), typeof(string) })]
        [Editor(typeof(DropDownList), typeof(UITypeEditor))]
        [LocDisplayName("PropEncryptionRequired", typeof(NewXAApplication))]
        [LocDescription("PropEncryptionRequired_Desc", typeof(NewXAApplication))]
        [LocCategory("PropParametersAdvanced", typeof(NewXAApplication))]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public Object EncryptionRequired
        {
            // Refreshes the shared boolean list and returns the stored value.
            get
            {
                DependencyProperty prop = NewXAApplication.EncryptionRequiredProperty;
                DropDownList.listEntries = new string[GlobalUtilities.BoolValues.GetLength(0)];
                GlobalUtilities.BoolValues.CopyTo(DropDownList.listEntries, 0);
                return (GetValue(prop));               
            }
            // Null is skipped. Any other value is passed through EditorHelper with the previous
            // one, and the resulting string is stored.
            set
            {
                DependencyProperty prop = NewXAApplication.EncryptionRequiredProperty;;
                if(value != null)
            	{
                    string propertyType = null;
                    string propertyName = null;
                    string valueFromTextEditor = EditorHelper.GetStringPropertyValueWithTextEditor(value, this.GetValue(prop), this, prop, out propertyType, out propertyName);
               		SetValue(prop, valueFromTextEditor);
            	}
            }
        }
        
        /// <summary>
        /// Enables/disables whether a client printer is created for all instances of the application. 
        /// </summary>
        [CTXPSParameterInfo("WaitOnPrinterCreation", AttributeType = CTXPSParameterInfoAttribute.GALRETIAAttributeType.Boolean)]
        [BindTypes(new Type[] { typeof(bool), typeof(string) })]
        [Editor(typeof(DropDownList), typeof(UITypeEditor))]
        [LocDisplayName("PropWaitOnPrinterCreation", typeof(NewXAApplication))]
        [LocDescription("PropWaitOnPrinterCreation_Desc", typeof(NewXAApplication))]
        [LocCategory("PropParametersAdvanced", typeof(NewXAApplication))]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public Object WaitOnPrinterCreation
        {
            // Same boolean drop-down refresh and read as the other flags.
            get
            {
                DependencyProperty prop = NewXAApplication.WaitOnPrinterCreationProperty;
                DropDownList.listEntries = new string[GlobalUtilities.BoolValues.GetLength(0)];
                GlobalUtilities.BoolValues.CopyTo(DropDownList.listEntries, 0);
                return (GetValue(prop));               
            }
            // Null leaves the setting unchanged. Otherwise the string returned by EditorHelper is
            // stored.
            set
            {
                DependencyProperty prop = NewXAApplication.WaitOnPrinterCreationProperty;
                if(value != null)
            	{
                    string propertyType = null;
                    string propertyName = null;
                    string valueFromTextEditor = EditorHelper.GetStringPropertyValueWithTextEditor(value, this.GetValue(prop), this, prop, out propertyType, out propertyName);
               		SetValue(prop, valueFromTextEditor);
            	}
    		}        
        }
        
        /// <summary>
        /// Specifies the window type for the application.
        /// </summary>
        [CTXPSParameterInfo("WindowType", AttributeType = CTXPSParameterInfoAttribute.GALRETIAAttributeType.String)]
        [LocDisplayName("PropWindowType", typeof(NewXAApplication))]
        [LocDescription("PropWindowType_Desc", typeof(NewXAApplication))]
        [Editor(typeof(TextEditor), typeof(UITypeEditor))]
        [LocCategory("PropParametersAdvanced", typeof(NewXAApplication))]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public string WindowType
        {
            get
            {
                return ((string)base.GetValue(WindowTypeProperty));
            }
            // Stored unchanged. There is no drop-down list and no check against any set of window
            // types.
            set
            {
                base.SetValue(WindowTypeProperty, value);
            }
        }
        
        /// <summary>
        /// Specifies the color depth for the application.
        /// </summary>
        [CTXPSParameterInfo("ColorDepth", AttributeType = CTXPSParameterInfoAttribute.GALRETIAAttributeType.Enumeration)]
        [BindTypes(new Type[] { typeof(Obrotro.XenApp.Commands.ColorDepth), typeof(string) })]
        [LocDisplayName("PropColorDepth", typeof(NewXAApplication))]
        [LocDescription("PropColorDepth_Desc", typeof(NewXAApplication))]
        [Editor(typeof(DropDownList), typeof(UITypeEditor))]
        [LocCategory("PropParametersAdvanced", typeof(NewXAApplication))]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public Object ColorDepth
        {
            // The list is the ColorDepth enum names, assigned directly, with no Clear entry.
            get
            {
                DropDownList.listEntries = Enum.GetNames(typeof(Obrotro.XenApp.Commands.ColorDepth));
                return (base.GetValue(ColorDepthProperty));

            }
            // Null and empty text are ignored. Any other value, enum or string, is stored as
            // given.
            set
            {
                if (value != null)
                {
                    if (value.ToString().Length > 0)
                    {
                        base.SetValue(ColorDepthProperty, value);
                    }
                }
            }
        }
        
        /// <summary>
        /// Specifies whether to hide the title bar of the application.
        /// </summary>
        [CTXPSParameterInfo("TitleBarHidden", AttributeType = CTXPSParameterInfoAttribute.GALRETIAAttributeType.Boolean)]
        [BindTypes(new Type[] { typeof(bool), typeof(string) })]
        [Editor(typeof(DropDownList), typeof(UITypeEditor))]
        [LocDisplayName("PropTitleBarHidden", typeof(NewXAApplication))]
        [LocDescription("PropTitleBarHidden_Desc", typeof(NewXAApplication))]
        [LocCategory("PropParametersAdvanced", typeof(NewXAApplication))]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public Object TitleBarHidden
        {
            // Refreshes the shared boolean list and returns the stored value.
            get
            {
                DependencyProperty prop = NewXAApplication.TitleBarHiddenProperty;
                DropDownList.listEntries = new string[GlobalUtilities.BoolValues.GetLength(0)];
                GlobalUtilities.BoolValues.CopyTo(DropDownList.listEntries, 0);
                return (GetValue(prop));               
            }
            // Same boolean pattern: null is skipped, and otherwise the helper's string is stored.
            set
            {
            	DependencyProperty prop = NewXAApplication.TitleBarHiddenProperty;;
                if(value != null)
            	{
                    string propertyType = null;
                    string propertyName = null;
                    string valueFromTextEditor = EditorHelper.GetStringPropertyValueWithTextEditor(value, this.GetValue(prop), this, prop, out propertyType, out propertyName);
               		SetValue(prop, valueFromTextEditor);
            	}
    		}        
        }
        
        /// <summary>
        /// Specifies whether to start the application maximized.
        /// </summary>
        [CTXPSParameterInfo("MaximizedOnStartup", AttributeType = CTXPSParameterInfoAttribute.GALRETIAAttributeType.Boolean)]
        [BindTypes(new Type[] { typeof(bool), typeof(string) })]
        [Editor(typeof(DropDownList), typeof(UITypeEditor))]
        [LocDisplayName("PropMaximizedOnStartup", typeof(NewXAApplication))]
        [LocDescription("PropMaximizedOnStartup_Desc", typeof(NewXAApplication))]
        [LocCategory("PropParametersAdvanced", typeof(NewXAApplication))]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public Object MaximizedOnStartup
        {
            // Refreshes the shared boolean list and returns the stored value.
            get
            {
                DependencyProperty prop = NewXAApplication.MaximizedOnStartupProperty;
                DropDownList.listEntries = new string[GlobalUtilities.BoolValues.GetLength(0)];
                GlobalUtilities.BoolValues.CopyTo(DropDownList.listEntries, 0);
                return (GetValue(prop));               
            }
            // Null leaves the value alone. Otherwise EditorHelper converts the value, with the
            // previous one also supplied, and its string is stored.
            set
            {
            	DependencyProperty prop = NewXAApplication.MaximizedOnStartupProperty;;
                if(value != null)
            	{
                    string propertyType = null;
                    string propertyName = null;
                    string valueFromTextEditor = EditorHelper.GetStringPropertyValueWithTextEditor(value, this.GetValue(prop), this, prop, out propertyType, out propertyName);
               		SetValue(prop, valueFromTextEditor);
            	}
    		}        
        }
        
        /// <summary>
        /// Specifies the absolute path of a user profile directory to get the profile program from.
        /// </summary>
        [CTXPSParameterInfo("ProfileLocation", AttributeType = CTXPSParameterInfoAttribute.GALRETIAAttributeType.String)]
        [LocDisplayName("PropProfileLocation", typeof(NewXAApplication))]
        [LocDescription("PropProfileLocation_Desc", typeof(NewXAApplication))]
        [Editor(typeof(TextEditor), typeof(UITypeEditor))]
        [LocCategory("PropParametersAdvanced", typeof(NewXAApplication))]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public string ProfileLocation
        {
            get
            {
                return ((string)base.GetValue(ProfileLocationProperty));
            }
            // Stored unchanged. The text is not checked to be an absolute path.
            set
            {
                base.SetValue(ProfileLocationProperty, value);
            }
        }
        
        /// <summary>
        /// Specifies the file name of a profile program to override the application profile.
        /// </summary>
        [CTXPSParameterInfo("ProfileProgramName", AttributeType = CTXPSParameterInfoAttribute.GALRETIAAttributeType.String)]
        [LocDisplayName("PropProfileProgramName", typeof(NewXAApplication))]
        [LocDescription("PropProfileProgramName_Desc", typeof(NewXAApplication))]
        [Editor(typeof(TextEditor), typeof(UITypeEditor))]
        [LocCategory("PropParametersAdvanced", typeof(NewXAApplication))]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public string ProfileProgramName
        {
            get
            {
                return ((string)base.GetValue(ProfileProgramNameProperty));
            }
            // Stored unchanged. Nothing here requires ProfileLocation to be set as well.
            set
            {
                base.SetValue(ProfileProgramNameProperty, value);
            }
        }
        
        /// <summary>
        /// Specifies the command-line parameters for the program defined by the ProfileProgramName parameter to override the application profile.
        /// </summary>
        [CTXPSParameterInfo("ProfileProgramArguments", AttributeType = CTXPSParameterInfoAttribute.GALRETIAAttributeType.String)]
        [LocDisplayName("PropProfileProgramArguments", typeof(NewXAApplication))]
        [LocDescription("PropProfileProgramArguments_Desc", typeof(NewXAApplication))]
        [Editor(typeof(TextEditor), typeof(UITypeEditor))]
        [LocCategory("PropParametersAdvanced", typeof(NewXAApplication))]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public string ProfileProgramArguments
        {
            get
            {
                return ((string)base.GetValue(ProfileProgramArgumentsProperty));
            }
            // Stored unchanged, independently of ProfileProgramName.
            set
            {
                base.SetValue(ProfileProgramArgumentsProperty, value);
            }
        }
        
        /// <summary>
        /// Specifies a list of absolute paths of user profile directories to configure alternate user profiles for the application that are used if the primary profile (specified by the ProfileLocation parameter) is unavailable.
        /// </summary>
        [CTXPSParameterInfo("AlternateProfiles", AttributeType = CTXPSParameterInfoAttribute.GALRETIAAttributeType.StringList)]
        [LocDisplayName("PropAlternateProfiles", typeof(NewXAApplication))]
        [LocDescription("PropAlternateProfiles_Desc", typeof(NewXAApplication))]
        [Editor(typeof(TextEditor), typeof(UITypeEditor))]
        [LocCategory("PropParametersAdvanced", typeof(NewXAApplication))]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public string AlternateProfiles
        {
            get
            {
                return ((string)base.GetValue(AlternateProfilesProperty));
            }
            // Stored unchanged as one string. Any separator between paths is kept as typed.
            set
            {
                base.SetValue(AlternateProfilesProperty, value);
            }
        }
        
        /// <summary>
        /// Specifies the content address for the application. The content address can be a URL or file path. For example, \\\\policies\\acctg\\assets\\cover.doc.
        /// </summary>
        [CTXPSParameterInfo("ContentAddress", AttributeType = CTXPSParameterInfoAttribute.GALRETIAAttributeType.String)]
        [LocDisplayName("PropContentAddress", typeof(NewXAApplication))]
        [LocDescription("PropContentAddress_Desc", typeof(NewXAApplication))]
        [Editor(typeof(TextEditor), typeof(UITypeEditor))]
        [LocCategory("PropParametersAdvanced", typeof(NewXAApplication))]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public string ContentAddress
        {
            get
            {
                return ((string)base.GetValue(ContentAddressProperty));
            }
            // Stored unchanged, with no check that the text is a URL or a file path.
            set
            {
                base.SetValue(ContentAddressProperty, value);
            }
        }
        
        /// <summary>
        /// Specifies whether to start the application directly without validating user authentication credentials or secondary authentication credentials.
        /// </summary>
        [CTXPSParameterInfo("SkipLogOnCheck", AttributeType = CTXPSParameterInfoAttribute.GALRETIAAttributeType.Switch)]
        [BindTypes(new Type[] { typeof(bool), typeof(string) })]
        [Editor(typeof(DropDownList), typeof(UITypeEditor))]
        [LocDisplayName("PropSkipLogOnCheck", typeof(NewXAApplication))]
        [LocDescription("PropSkipLogOnCheck_Desc", typeof(NewXAApplication))]
        [LocCategory("PropParametersAdvanced", typeof(NewXAApplication))]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public Object SkipLogOnCheck
        {
            // Although SkipLogOnCheck is a switch, it shares the boolean drop-down entries copied
            // from GlobalUtilities.BoolValues.
            get
            {
                DependencyProperty prop = NewXAApplication.SkipLogOnCheckProperty;
                DropDownList.listEntries = new string[GlobalUtilities.BoolValues.GetLength(0)];
                GlobalUtilities.BoolValues.CopyTo(DropDownList.listEntries, 0);
                return (GetValue(prop));               
            }
            // Handled like the boolean flags: null is skipped, and otherwise the string from
            // EditorHelper is stored without a boolean check.
            set
            {
            	DependencyProperty prop = NewXAApplication.SkipLogOnCheckProperty;
                if(value != null)
            	{
                    string propertyType = null;
                    string propertyName = null;
                    string valueFromTextEditor = EditorHelper.GetStringPropertyValueWithTextEditor(value, this.GetValue(prop), this, prop, out propertyType, out propertyName);
               		SetValue(prop, valueFromTextEditor);
            	}
            }        
        }
        
        /// <summary>
        /// Describes what would happen if you executed the command without actually executing the command.
        /// </summary>
        [Category("Parameters")]
        [DisplayName("WhatIf")]
        [Description("Describes what would happen if you executed the command without actually executing the command.")]
        [Editor(typeof(DropDownList), typeof(UITypeEditor))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Browsable(false)]
        [CTXPSParameterInfo("WhatIf", AttributeType = CTXPSParameterInfoAttribute.GALRETIAAttributeType.Switch)]
        public string WhatIf
        {
            // Fills the shared boolean drop-down list, then returns the store cast to string,
            // which matches the string slot and the text the setter writes.
            get
            {
                DropDownList.listEntries = new string[GlobalUtilities.BoolValues.GetLength(0)];
                GlobalUtilities.BoolValues.CopyTo(DropDownList.listEntries, 0);
                return (string)base.GetValue(WhatIfProperty);
            }
            // The only setter here that checks its result. The value is passed through
            // EditorHelper, and the returned string is stored only if
            // GlobalUtilities.IsValidBooleanValue accepts it. A null value is ignored before any
            // of this happens.
            set
            {
                if (value != null)
                {
                    DependencyProperty prop = NewXAApplication.WhatIfProperty;
                    string propertyType = null;
                    string propertyName = null;
                    string valueFromTextEditor = EditorHelper.GetStringPropertyValueWithTextEditor(value, this.GetValue(prop), this, prop, out propertyType, out propertyName);
                    // If the check fails, nothing is written and the previous WhatIf value
                    // remains.
                    if (GlobalUtilities.IsValidBooleanValue(valueFromTextEditor))
                    {
                        base.SetValue(prop, valueFromTextEditor);
                    }
                    else
                    {
                        // Shows a modal box with a Stop icon that quotes the property name
                        // reported by the helper and the original value, not the helper's
                        // converted string. For example, if the check rejects the text maybe, the
                        // message says the value of 'maybe' is not a boolean value and WhatIf
                        // keeps its old value.
                        MessageBox.Show(string.Format("The \"" + propertyName + "\" property value of '{0}' is not a boolean value. Please provide a boolean value.", value), "Invalid Property Value", MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Stop);
                    }
                }
            }
        }
        #endregion
		
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
        [DebuggerNonUserCode]
        private void InitializeComponent()
        {
            this.Name = "newApplication";

        }
    }
}
