using System;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using System.Windows.Forms;
using Obrotro.WorkflowStudio.CustomActivities.Editors;
using Obrotro.WorkflowStudio.CustomActivities.Forms;
using Obrotro.WorkflowStudio.CustomActivities.Designers;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Resources;
using Obrotro.WorkflowStudio.Common;
using System.Drawing;

using Obrotro.WorkflowStudio.User;
using Obrotro.WorkflowStudio.CustomActivities.UserInteraction.V2.Properties;

namespace Obrotro.WorkflowStudio.CustomActivities.UserInteraction.V2
{
	#region UserInput

	/// <summary>
	/// Provides an activity for prompting a user to enter a text value.
	/// </summary>
	[Designer(typeof(UserInteractionActivityDesigner))]
	[ActivityValidator(typeof(UserInputValidator))]
	[ToolboxBitmap(typeof(UserInput), "Resources.UserInput16.png")]
	[BaseActivityDesigner(ImageResourceName = "Resources.UserInput32.png", AssemblyType = typeof(UserInput))]
	[LocDisplayName("ActivityName_UserInput", typeof(UserInput))]
	[LocDescription("ActivityDesc_UserInput", typeof(UserInput))]
	[ActivityTreePath("ActivityTreePath_WorkflowControlDebugging", typeof(UserInput))]
	public class UserInput : UIActivityBase
	{
		[DebuggerNonUserCode]
		private void InitializeComponent()
		{
			this.Name = "userInput";	//Don't localize... Non-identifier does not generate a variable!!!
		}

		/// <summary>
		/// This is a plain field, not a registered DependencyProperty, so PasswordChar cannot be
		/// bound like the other properties.
		/// </summary>
		private string _passwordChar = "";

		/// <summary>
		/// Default constructor. 
		/// </summary>
		public UserInput()
		{
			InitializeComponent();

			//Initialize properties
			this.Message = "";
			this.DefaultText = "";
			this.InputRequired = "False";
			this.WindowTitle = "";
			this.ResultingValue = "";
			this.PasswordChar = "";
		}

		/// <summary>
		/// Defines the character, if any, to display instead of the actual characters typed by the user.
		/// </summary>
		[LocDescription("PropDesc_PasswordCharacter", typeof(UserInput))]
		[LocCategory("Parameters", typeof(UserInput))]
		[LocDisplayName("PropName_PasswordCharacter", typeof(UserInput))]
		public string PasswordChar
		{
			get
			{
				return _passwordChar;
			}
			set
			{	//May be something more than length 1, but first character is assumed to be correct
				_passwordChar = value;
			}
		}

		/// <summary>
		/// Custom message to display in the UserInput during execution.
		/// </summary>
		[LocDescription("PropDesc_Message", typeof(UserInput))]
		[Editor(typeof(TextEditor), typeof(System.Drawing.Design.UITypeEditor))]
		[LocDisplayName("PropName_Message", typeof(UserInput))]
		[LocCategory("Parameters", typeof(UserInput))]
		public string Message
		{
			get
			{
				return (string)base.GetValue(UserInput.MessageProperty);
			}
			set
			{
				base.SetValue(UserInput.MessageProperty, value);
			}
		}
		public static DependencyProperty MessageProperty = DependencyProperty.Register("Message", typeof(string), typeof(UserInput));

		/// <summary>
		/// The default value to be initially displayed in the input box when the form is activated when 
		/// running the workflow.
		/// </summary>
		[LocCategory("Parameters", typeof(UserInput))]
		[Editor(typeof(TextEditor), typeof(System.Drawing.Design.UITypeEditor))]
		[LocDisplayName("PropName_DefaultText", typeof(UserInput))]
		[LocDescription("PropDesc_DefaultText", typeof(UserInput))]
		public string DefaultText
		{
			get
			{
				return (string)base.GetValue(UserInput.DefaultTextProperty);
			}
			set
			{
				base.SetValue(UserInput.DefaultTextProperty, value);
			}
		}
		public static DependencyProperty DefaultTextProperty = DependencyProperty.Register("DefaultText", typeof(string), typeof(UserInput));




		/// <summary>
		/// Controls the whether or not an empty input box is allowed/sufficient.
		/// </summary>
		[Browsable(true)]
		[LocDescription("PropDesc_InputRequired", typeof(UserInput))]
		[Editor(typeof(DropDownList), typeof(System.Drawing.Design.UITypeEditor))]
		[LocCategory("Parameters", typeof(UserInput))]
		[LocDisplayName("PropName_InputRequired", typeof(UserInput))]
		public object InputRequired
		{
			get
			{
				// The getter fills the shared dropdown list with the boolean choices each time the
				// property is read. It uses a copy, so the dropdown never holds a reference to the
				// BoolValues array itself.
				string[] boolStrings = new string[GlobalUtilities.BoolValues.GetLength(0)];
				GlobalUtilities.BoolValues.CopyTo(boolStrings, 0);
				DropDownList.listEntries = boolStrings;

				return base.GetValue(UserInput.InputRequiredProperty);
			}
			set
			{
				DependencyProperty prop = UserInput.InputRequiredProperty;
				string withDotStudio, withoutDotStudio;
				// Null resets the value to "False", the same default the constructor sets.
				if (value != null)
				{
					base.SetValue(prop, 
						EditorHelper.GetStringPropertyValueWithTextEditor(value, 
						base.GetValue(prop), this, prop, out withDotStudio, out withoutDotStudio));
				}
				else
					base.SetValue(prop, "False");
			}
		}
		public static DependencyProperty InputRequiredProperty = DependencyProperty.Register("InputRequired", typeof(object), typeof(UserInput));


		/// <summary>
		/// Custom title to put on the UserInput window.
		/// </summary>
		[Editor(typeof(TextEditor), typeof(System.Drawing.Design.UITypeEditor))]
		[LocCategory("Parameters", typeof(UserInput))]
		[LocDisplayName("PropName_WindowTitle", typeof(UserInput))]
		[LocDescription("PropDesc_WindowTitle", typeof(UserInput))]
		public string WindowTitle
		{
			get
			{
				return (string)base.GetValue(UserInput.WindowTitleProperty);
			}
			set
			{
				base.SetValue(UserInput.WindowTitleProperty, value);
			}
		}
		public static DependencyProperty WindowTitleProperty = DependencyProperty.Register("WindowTitle", typeof(string), typeof(UserInput));

		/// <summary>
		/// The resulting value the user entered. May be required to be nonempty or may be empty string.
		/// </summary>
		[LocDisplayName("PropName_UserEnteredValue", typeof(UserInput))]
		[Output]
		[Browsable(true)]
		[Category("Read-Only Output")]
		[ReadOnly(true)]
		public string ResultingValue
		{
			get
			{
				return (string)base.GetValue(UserInput.ResultingValueProperty);
			}
			set
			{
				base.SetValue(UserInput.ResultingValueProperty, value);
			}
		}
		public static DependencyProperty ResultingValueProperty = DependencyProperty.Register("ResultingValue", typeof(string), typeof(UserInput));

		/// <summary>
		/// Executes the current activity / Execution happens differently if UI is unavailable
		/// </summary>
		/// <param name="executionContext">The execution context for the activity</param>
		/// <returns>The new status of the activity upon completion</returns>
		/// 
		protected override ActivityExecutionStatus Execute(ActivityExecutionContext executionContext)
		{
			// This runs before any property is read below, so the form and the unattended branch
			// see the expanded values.
			ExpandStringProperties(executionContext.Activity);

			//Start w/ GUI preference, but default to individual properties if system/user is not interactive
			//Console and other sessions MUST specify a default value for the user input...

			string resultingString = "";

			if (System.Environment.UserInteractive)
			{
				UserInputForm uif = new UserInputForm();
				uif.Message = this.Message;
				// An empty PasswordChar leaves the input unmasked and no password image is shown.
				if (this.PasswordChar.Length > 0)
				{
					uif.SetPasswordImage = true;
				}

				//Default window title...
				if (this.WindowTitle == null || this.WindowTitle.Trim().Length == 0)
				{
					uif.Text = "Workflow Studio";
				}
				else
				{
					uif.Text = this.WindowTitle;
				}

				if (this.PasswordChar.Length > 0)
				{
					// Only the first character is used. The validator flags values longer than one
					// character, so extra characters never reach the form.
					uif.PasswordChar = this.PasswordChar.Substring(0, 1);
				}

				//Default user entry text...
				if (this.DefaultText.Length > 0)
				{
					uif.UserText = this.DefaultText;
				}
				else
				{	//May not be length 0...
					uif.UserText = "";
				}

				bool repeatAllowed = true;

				do
				{
					repeatAllowed = true;

					DialogResult dlgResult = DialogResult.None;
					// OwnerWindow is passed as the owner so the dialog stays on top of it and is
					// modal to it.
					dlgResult = uif.ShowDialog(OwnerWindow);

					//Cancel is default, but to avoid repeats, check for NPE first...
					if (dlgResult == System.Windows.Forms.DialogResult.Cancel)
					{
						// A required input cannot be cancelled: the run ends with an exception and
						// ResultingValue keeps its previous value.
						if (this.InputRequired != null && GlobalUtilities.GetBooleanValue(this.InputRequired.ToString()))
						{
							throw new Exception("User Cancelled.");
						}
						else
						{
							resultingString = "";
						}
					}
					else
					{
						// The text is trimmed, so whitespace-only input counts as empty for the
						// required check. The unattended branch stores DefaultText untrimmed.
						resultingString = uif.UserText.Trim();
					}

					//Here, we check the correctness of the form before exiting...
					if (this.InputRequired != null && GlobalUtilities.GetBooleanValue(this.InputRequired.ToString()) && resultingString.Length == 0)
					{
						System.Windows.Forms.MessageBox.Show(OwnerWindow,
							"An input string is required. Please provide an input string with at least one non-blank character.",
						"Invalid Input",
						System.Windows.Forms.MessageBoxButtons.OK,
						System.Windows.Forms.MessageBoxIcon.Error);

						//Here, we force the repeat of the UI since it was not correct...
						repeatAllowed = false;
					}
				} while (!repeatAllowed);
			}
			else	//Unattended
			{	//Make sure the default value has actually been set...
				// Only a zero-length default is rejected here. A default of spaces passes and is
				// stored as-is.
				if (DefaultText.Length == 0)
				{
					throw new Exception("The workflow is running in an unattended session and " +
						"no default value was given for the user input task.");
				}
				else
				{
					resultingString = DefaultText;
				}
			}

			// This is reached only on success. Every exception path above leaves ResultingValue
			// untouched.
			this.ResultingValue = resultingString;

			return ActivityExecutionStatus.Closed;
		}
	}

	/// <summary>
	/// Provides a Validator for the UserInput activity to force users to include all necessary information.
	/// </summary>
	public class UserInputValidator : System.Workflow.ComponentModel.Compiler.ActivityValidator
	{
		public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
		{
			UserInput uiActivity = obj as UserInput;

			//Make sure the object is not null
			ValidationErrorCollection validationErrors = new ValidationErrorCollection();

			// An activity with no parent gets no validation errors at all.
			if (uiActivity != null && uiActivity.Parent != null)
			{
				//PasswordChar...
				if (uiActivity.PasswordChar.Length > 1)
				{
					validationErrors.Add(new ValidationError(
						Properties.Resources.VALERR_PasswordChar, 101, false,
						EnglishOnly.Activity_Prop_PasswordChar));
				}

				//Message...
				if (!GlobalUtilities.StringValidates(uiActivity, uiActivity.Message, UserInput.MessageProperty))
				{
					validationErrors.Add(new ValidationError(
						Properties.Resources.VALERR_Message, 101, false,
						EnglishOnly.Activity_Prop_Message));
				}

				//InputRequired must be a valid boolean value...
				if (uiActivity.InputRequired != null &&
					!GlobalUtilities.BooleanValidates(uiActivity.InputRequired.ToString()))
				{
					validationErrors.Add(new ValidationError(
						Properties.Resources.VALERR_InputRequired, 101, false,
						EnglishOnly.Activity_Prop_InputRequired));
				}

				//WindowTitle...
				if (!GlobalUtilities.OptionalBindingValidates(uiActivity, UserInput.WindowTitleProperty) ||
						(!uiActivity.IsBindingSet(UserInput.WindowTitleProperty) &&
						!GlobalUtilities.StringValidates(uiActivity, uiActivity.WindowTitle, UserInput.WindowTitleProperty)))
				{
					// Passing true marks this as a warning, so an invalid title does not block the
					// workflow the way the other entries do.
					validationErrors.Add(new ValidationError(
						Properties.Resources.VALERR_WindowTitle, 101, true,
						EnglishOnly.Activity_Prop_WindowTitle));
				}
				#region Common code: Validation for StopOnError

				//Make sure stop on error is indicated if NO fault handler has been specified...
				//So, first check that it is not specified...
				if (!uiActivity.StopOnError)
				{
					bool foundFaultHandler = false;

					//If it has activities, let's see if it has a Fault Handler and, more specifically, if it has
					//contents...
					if (uiActivity.Activities != null)
					{
						// The loop stops at the first fault handler found, so only that one's
						// children are checked.
						for (int i = 0; i < uiActivity.Activities.Count && !foundFaultHandler; i++)
						{
							// Only direct children are searched, and the exact type must match, so
							// a subclass of FaultHandlersActivity is not counted.
							if (uiActivity.Activities[i].GetType() == typeof(FaultHandlersActivity))
							{//Here, we only find the FaultHandlersActivity as the first level beneath
								//the current activity...
								foundFaultHandler = true;
								CompositeActivity subActivity = (CompositeActivity)uiActivity.Activities[i];

								//We found it, but may not have sub-activities indicating a fault (aka, error)
								//was expected...
								if (subActivity.Activities == null || subActivity.Activities.Count == 0)
								{
									validationErrors.Add(new ValidationError(
										string.Format(CultureInfo.CurrentCulture, Properties.Resources.VALERR_StopOnError, 
											GlobalUtilities.GetPropertyDisplayName(uiActivity, EnglishOnly.ActivityProp_StopOnError)), 
										101, false, EnglishOnly.ActivityProp_StopOnError));
								}//Else, there are valid sub-activities...
							}
						}//End looping through all child activities for this activity

						//Alternatively, we did not find any fault handlers whatsoever...
						if (!foundFaultHandler)
						{
							validationErrors.Add(new ValidationError(
								string.Format(CultureInfo.CurrentCulture, Properties.Resources.VALERR_StopOnError,
									GlobalUtilities.GetPropertyDisplayName(uiActivity, EnglishOnly.ActivityProp_StopOnError)), 
								101, false, EnglishOnly.ActivityProp_StopOnError));
						}
					}//End checking child activities exist
				}//End StopOnError cannot be false with no Fault Handler set up
				#endregion
			}//End object not null check

			return validationErrors;
		}
	}
	#endregion

	#region GALRETIAMessageBoxIconConverter
	[TypeConverter(typeof(GALRETIAMessageBoxIconConverter))]
	[Serializable()]
	public enum GALRETIAMessageBoxIcon
	{
		None,
		Error,
		Information,
		Question,
		Warning
	};
	#endregion

	#region FADialogResultButtonsConverter

	/// <summary>
	/// This converter maps FADialogResultButtons to localized resource text for display and parses
	/// that text back.
	/// </summary>
	internal class FADialogResultButtonsConverter : EnumConverter
	{
		string encodeYes, encodeNo, encodeOK, encodeCancel;

		public FADialogResultButtonsConverter(Type type)
			: base(type)
		{
			// The resource strings are read once, in the culture in effect when the converter is
			// built. Later culture changes do not update them.
			encodeYes = Properties.Resources.FADialogResultButtons_Yes;
			encodeNo = Properties.Resources.FADialogResultButtons_No;
			encodeOK = Properties.Resources.FADialogResultButtons_OK;
			encodeCancel = Properties.Resources.FADialogResultButtons_Cancel;
		}

		public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
		{
			if (destinationType == typeof(FADialogResultButtons))
				return true;
			return base.CanConvertTo(context, destinationType);
		}

		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value,
			Type destinationType)
		{
			if ((destinationType == typeof(string)) && (value is FADialogResultButtons))
			{
				FADialogResultButtons result = (FADialogResultButtons)value;

				switch (result)
				{
					case (FADialogResultButtons.Yes):
						return this.encodeYes;
					case (FADialogResultButtons.No):
						return this.encodeNo;
					case (FADialogResultButtons.OK):
						return this.encodeOK;
					case (FADialogResultButtons.Cancel):
						return this.encodeCancel;
					// An undefined enum value converts to an empty string instead of throwing.
					default:
						return "";
				}
			}
			return base.ConvertTo(context, culture, value, destinationType);
		}

		public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
		{
			if (sourceType == typeof(String))
				return true;

			return base.CanConvertFrom(context, sourceType);
		}

		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
		{
			if (value is string)
			{
				string name = (string)value;

				// The comparison ignores case and uses the current culture. For example, any
				// casing of the localized "Yes" text parses to Yes.
				if (String.Compare(name, this.encodeYes, true, CultureInfo.CurrentCulture) == 0)
					return FADialogResultButtons.Yes;
				if (String.Compare(name, this.encodeNo, true, CultureInfo.CurrentCulture) == 0)
					return FADialogResultButtons.No;
				if (String.Compare(name, this.encodeOK, true, CultureInfo.CurrentCulture) == 0)
					return FADialogResultButtons.OK;
				if (String.Compare(name, this.encodeCancel, true, CultureInfo.CurrentCulture) == 0)
					return FADialogResultButtons.Cancel;
			}
			// Text that matches none of the localized strings, and non-string values, go to the
			// base EnumConverter.
			return base.ConvertFrom(context, culture, value);
		}
	}
	#endregion

	#region FADialogResultButtons

	[TypeConverter(typeof(FADialogResultButtonsConverter))]
	[Serializable()]
	public enum FADialogResultButtons
	{
		Yes,
		No,
		OK,
		Cancel
	};
	#endregion

	#region FAMessageBoxButtonsConverter
	[TypeConverter(typeof(FAMessageBoxButtonsConverter))]
	[Serializable()]
	public enum FAMessageBoxButtons
	{
		YesNo, YesNoCancel, OKCancel
	};
	#endregion

	#region MessagePriorityConverter
	[TypeConverter(typeof(MessagePriorityConverter))]
	[Serializable()]
	public enum MessagePriority
	{
		High, Normal, Low
	};
	#endregion
}
