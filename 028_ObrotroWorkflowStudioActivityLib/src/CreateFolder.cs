/*
 * Defines a workflow activity that creates one directory, named by FolderName, inside
 * ParentFolder. All three settings are dependency properties. CreateAll is typed object and holds
 * a string such as "True", so the designer can offer it through a drop-down of boolean values.
 * Execute first expands the string properties, then resolves the parent to a full path. It checks
 * that the parent exists only when CreateAll is false, refuses a target that already exists, and
 * creates the directory. Any failure leaves the method as a plain Exception with a
 * resource-formatted message, and CreateFolderValidator checks the same properties before the
 * activity runs.
 */
namespace Obrotro.WorkflowStudio.ActivityLibrary.Windows
{
	using System;
	using System.IO;
	using System.Drawing;
	using System.Drawing.Design;
	using System.Windows.Forms;
	using System.ComponentModel;
	using System.ComponentModel.Design;
	using System.Collections.Generic;
	using System.Workflow.ComponentModel;
	using System.Workflow.ComponentModel.Compiler;
	using System.Workflow.ComponentModel.Serialization;

	using Obrotro.WorkflowStudio;
	using Obrotro.WorkflowStudio.Common;
	using Obrotro.WorkflowStudio.CustomActivities.Editors;
	using Obrotro.WorkflowStudio.CustomActivities.Designers;


	[BaseActivityDesignerAttribute(ImageResourceName = "Resources.CreateFolder32.png", AssemblyType = typeof(CreateFolder))]
	[ToolboxBitmap(typeof(CreateFolder), "Resources.CreateFolder16.png")]
	[LocDisplayName("ActivityName_CreateFolder", typeof(CreateFolder))]
	[LocDescription("ActivityDesc_CreateFolder", typeof(CreateFolder))]
	[ActivityTreePath("ActivityTreePath_Windows", typeof(CreateFolder))]
	[ActivityValidator(typeof(CreateFolderValidator))]
	[Designer(typeof(BaseActivityDesigner))]
	public class CreateFolder : Obrotro.WorkflowStudio.User.ActivityBase
	{
		/// <summary>
		/// CreateAll is assigned through its setter, so the default "True" passes through
		/// EditorHelper like any edited value.
		/// </summary>
		public CreateFolder()
		{
			InitializeComponent();
			CreateAll = "True";
		}
			
		#region Properties			
			
		//
		// CreateAll property
		//
		public static DependencyProperty CreateAllProperty = System.Workflow.ComponentModel.DependencyProperty.Register("CreateAll", typeof(object), typeof(Obrotro.WorkflowStudio.ActivityLibrary.Windows.CreateFolder));

		/// <summary>
		/// Typed object rather than bool so it can hold either a literal string or some other
		/// value; Execute reads it only through ToString.
		/// </summary>
		[Editor(typeof(DropDownList), typeof(UITypeEditor))]
		[Browsable(true)]
		[LocDefaultValue(typeof(string), "Const_True", typeof(CreateFolder), ResourceSet = "Obrotro.WorkflowStudio.ActivityLibrary.Windows.EnglishOnly")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[LocCategory("Parameters", typeof(CreateFolder))]
		[LocDisplayName("PropName_CreateAllFolders", typeof(CreateFolder))]
		[LocDescription("PropDesc_CreateFolder", typeof(CreateFolder))]
		public object CreateAll
		{
			get
			{
				// listEntries is a static field, so each read of CreateAll overwrites it with a
				// fresh copy of BoolValues for the drop-down editor; GetLength(0) sizes the copy
				// to the array's first dimension.
				DropDownList.listEntries = new string[GlobalUtilities.BoolValues.GetLength(0)];
				GlobalUtilities.BoolValues.CopyTo(DropDownList.listEntries, 0);
				return GetValue(CreateAllProperty);
			}
			set
			{
				DependencyProperty property = CreateAllProperty;
				if (value != null)
				{
					string messageOut = null;
					string messageIn = null;
					// The incoming and current values both go to EditorHelper, which yields the
					// string that is stored; the two out messages are ignored.
					string resultValue = EditorHelper.GetStringPropertyValueWithTextEditor(value, GetValue(property), this, property, out messageOut, out messageIn);
					SetValue(property, resultValue);
				}
				else
					SetValue(CreateAllProperty, "True");
			}	
		}

		//
		// FolderName property
		//
		public static DependencyProperty FolderNameProperty = System.Workflow.ComponentModel.DependencyProperty.Register("FolderName", typeof(System.String), typeof(Obrotro.WorkflowStudio.ActivityLibrary.Windows.CreateFolder));

		/// <summary>
		/// Trimmed at run time and appended to the parent path as the new directory's name.
		/// </summary>
		[LocDescription("PropDesc_FolderName", typeof(CreateFolder))]
		[LocCategory("Parameters", typeof(CreateFolder))]
		[LocDisplayName("PropName_FolderName", typeof(CreateFolder))]
		[Browsable(true)]
		[Editor(typeof(TextEditor), typeof(UITypeEditor))]
		public string FolderName
		{
			get
			{
				return ((string)(base.GetValue(Obrotro.WorkflowStudio.ActivityLibrary.Windows.CreateFolder.FolderNameProperty)));
			}
			set
			{
				base.SetValue(Obrotro.WorkflowStudio.ActivityLibrary.Windows.CreateFolder.FolderNameProperty, value);
			}
		}
		
		//
		// ParentFolder property
		//
		public static DependencyProperty ParentFolderProperty = System.Workflow.ComponentModel.DependencyProperty.Register("ParentFolder", typeof(System.String), typeof(Obrotro.WorkflowStudio.ActivityLibrary.Windows.CreateFolder));

		/// <summary>
		/// Trimmed and made absolute at run time, so a relative value resolves against the
		/// process's current directory.
		/// </summary>
		[Editor(typeof(OpenFolderEditor), typeof(UITypeEditor))]
		[Browsable(true)]
		[LocCategory("Parameters", typeof(CreateFolder))]
		[LocDisplayName("PropName_ParentFolder", typeof(CreateFolder))]
		[LocDescription("PropDesc_ParentFolder", typeof(CreateFolder))]
		public string ParentFolder 
		{
			get
			{
				return ((string)(base.GetValue(Obrotro.WorkflowStudio.ActivityLibrary.Windows.CreateFolder.ParentFolderProperty)));
			}
			set
			{
				base.SetValue(Obrotro.WorkflowStudio.ActivityLibrary.Windows.CreateFolder.ParentFolderProperty, value);
			}
		}

		#endregion
	
		#region Methods

		//
		// The C# side of our custom activity
		//
		protected override ActivityExecutionStatus Execute(ActivityExecutionContext executionContext)
		{
			// Runs before any property is read below, so those reads see whatever this call leaves
			// in the properties.
			ExpandStringProperties(executionContext.Activity);
			try
			{
				// A null ParentFolder throws here and is rewrapped by the catch; for example "out"
				// with current directory C:\work becomes C:\work\out.
				string parent = Path.GetFullPath(ParentFolder.Trim());
				DirectoryInfo parentDir = new DirectoryInfo(parent); 
				
				// Only when CreateAll parses as false must the parent already exist; when true,
				// Directory.CreateDirectory later creates any missing ancestors as well.
				if (!GlobalUtilities.GetBooleanValue(CreateAll.ToString()))
				{
					if (parentDir == null || !parentDir.Exists)
					{
						throw new DirectoryNotFoundException(string.Format(Properties.Resources.ERR_ParentFolderNotExist, parent));
					}
				}
				
				// The separator is added only when missing, so "C:\data" and "C:\data\" both
				// become "C:\data\new" for FolderName "new".
				if (!parent.EndsWith(EnglishOnly.DirectorySeparator))
				{
					parent += EnglishOnly.DirectorySeparator;
				}
				parent += FolderName.Trim();
				DirectoryInfo targetDir = new DirectoryInfo(parent);
				
				//Check if directory exists
				if(targetDir.Exists)
				{
					// Directory.CreateDirectory would succeed quietly on an existing directory, so
					// this check is what turns an existing target into an error.
					throw new Exception(string.Format(Properties.Resources.ERR_FolderAlreadyExists, targetDir.FullName.ToString()));
				}
					
				//Create directory
				System.IO.Directory.CreateDirectory(parent);
			}
			catch(Exception ex)
			{
				// Every exception from the try, including the two thrown above, becomes this
				// message, and the inner exception's full text is appended when there is one. The
				// new Exception carries no InnerException, so callers see only the text, not the
				// original exception type.
				string message = string.Format(Properties.Resources.ERR_SomeError, ex.Message.ToString());
				if (ex.InnerException != null && ex.InnerException.ToString().Length > 0)
				{
					message += string.Format(Properties.Resources.ERR_AdditionalErrorInfo, ex.InnerException.ToString());
				}
				throw new Exception(message);
			}
			// Reached only when creation succeeded; the activity completes in this single call.
			return ActivityExecutionStatus.Closed;
		}
		#endregion

		#region Activity InitializeComponent
	
		/// <summary>
		/// Sets the default activity name "createFolder".
		/// </summary>
		[System.Diagnostics.DebuggerNonUserCode]
		private void InitializeComponent()
		{
			this.Name = "createFolder";
		}
		#endregion
	}
}
