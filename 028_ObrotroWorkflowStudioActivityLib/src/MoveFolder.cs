using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Drawing;
using System.Diagnostics;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel.Serialization;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Design;
using System.IO;
using Obrotro.WorkflowStudio.ActivityLibrary;
using Obrotro.WorkflowStudio.Common;
// using Obrotro.WorkflowStudio.CustomActivitiesLibrary;
using Obrotro.WorkflowStudio.CustomActivities.Editors;

namespace Obrotro.WorkflowStudio.ActivityLibrary.Windows
{
	#region MoveFolder Activity
	/// <summary>
	/// Activity that moves a folder into another folder
	/// </summary>
	[LocDisplayName("ActivityName_MoveFolder", typeof(MoveFolder))]
	[LocDescription("ActivityDesc_MoveFolder", typeof(MoveFolder))]
	[ActivityTreePath("ActivityTreePath_Windows", typeof(MoveFolder))]
	[ActivityValidator(typeof(MoveFolderValidator))]
	[Designer(typeof(CustomActivities.Designers.BaseActivityDesigner))]
	[ToolboxBitmap(typeof(MoveFolder), "Resources.MoveFolder16.png")]
	[CustomActivities.Designers.BaseActivityDesigner(ImageResourceName = "Resources.MoveFolder32.png", AssemblyType = typeof(MoveFolder))]
	public class MoveFolder : User.ActivityBase
	{

		#region Activity Properties

		#region Source Directory
		public static DependencyProperty SourceDirectoryProperty = DependencyProperty.Register("SourceDirectory",
				 typeof(System.String), typeof(MoveFolder));
		[Editor(typeof(OpenFolderEditor), typeof(UITypeEditor))]
		[LocCategory("Parameters", typeof(MoveFolder))]
		[LocDisplayName("PropName_SourceFolder", typeof(MoveFolder))]
		[LocDescription("PropDesc_MoveFolder_SourceFolder", typeof(MoveFolder))]
		[Browsable(true)]
		public String SourceDirectory
		{
			get
			{
				return ((string)(base.GetValue(MoveFolder.SourceDirectoryProperty)));
			}
			set
			{
				base.SetValue(MoveFolder.SourceDirectoryProperty, value);
			}
		}
		#endregion

		#region Destination Directory
		public static DependencyProperty DestinationDirectoryProperty = DependencyProperty.Register("DestinationDirectory",
				 typeof(System.String), typeof(MoveFolder));
		[Editor(typeof(OpenFolderEditor), typeof(UITypeEditor))]
		[LocCategory("Parameters", typeof(MoveFolder))]
		[LocDisplayName("PropName_DestinationFolder", typeof(MoveFolder))]
		[LocDescription("PropDesc_DestinationFolder", typeof(MoveFolder))]
		[Browsable(true)]
		public String DestinationDirectory
		{
			get
			{
				return ((string)(base.GetValue(MoveFolder.DestinationDirectoryProperty)));
			}
			set
			{
				base.SetValue(MoveFolder.DestinationDirectoryProperty, value);
			}
		}
		#endregion

		#endregion

		#region Constructor
		[DebuggerNonUserCode]
		private void InitializeComponent()
		{
			this.Name = "moveFolder";
		}

		public MoveFolder()
			: base()
		{
			InitializeComponent();
		}
		#endregion
		#region Execute
		/// <summary>
		/// Execute the Move File/Folder activity
		/// </summary>
		protected override ActivityExecutionStatus Execute(ActivityExecutionContext executionContext)
		{
			// resolve string properties
			this.ExpandStringProperties(executionContext.Activity);
			try
			{
				// Stores the source of the folder to be moved
				string srcDir = this.SourceDirectory.Trim();
				// Stores the destination where the folder needs to be moved
				string destDir = this.DestinationDirectory.Trim();
				// Validate the source and destination
				if (destDir.Contains(srcDir + EnglishOnly.DirectorySeparator))
				{
					// Raised when the destination lies inside the source, tested on the raw
					// trimmed strings before GetFullPath. For example, if DirectorySeparator is
					// '\', source C:\a and destination C:\a\b are refused, since a folder cannot
					// be moved into itself.
					throw new Exception(string.Format(Properties.Resources.ERR_SourceAndDestinationFolderSame, srcDir));
				}

				// Take the absolute pth of the source directory
				srcDir = Path.GetFullPath(srcDir).TrimEnd(EnglishOnly.DirectorySeparator.ToString().ToCharArray());
				// Initialize with DirectoryInfo
				DirectoryInfo dirInfo = new DirectoryInfo(srcDir.ToString());
				if (dirInfo.Exists == false)
				{					
					throw new System.IO.DirectoryNotFoundException(String.Format(Properties.Resources.ERR_SourceFolderNotFound, Properties.Resources.PropName_SourceFolder, srcDir.ToString()));
				}
				// The moved folder keeps its own name. destDirPath is the destination plus the
				// source's last segment with its leading separator, e.g. if DirectorySeparator is
				// '\', C:\data\logs into D:\archive gives D:\archive\logs.
				string destDirPath = destDir + srcDir.Substring(srcDir.LastIndexOf(EnglishOnly.DirectorySeparator), srcDir.Length - srcDir.LastIndexOf(EnglishOnly.DirectorySeparator));
				//Create the destination directory if it does not exist 
				if (!GlobalUtilities.DirectoryExists(destDirPath.Substring(0, destDirPath.LastIndexOf(EnglishOnly.DirectorySeparator))))
				{
					// Only the parent, the destination folder itself, is created. The last segment
					// must not exist yet, because Directory.Move throws IOException when the
					// target already exists.
					GlobalUtilities.CreateDirectory(destDirPath.Substring(0, destDirPath.LastIndexOf(EnglishOnly.DirectorySeparator)));
				}
				// Builds the same path as destDirPath. Directory.Move throws IOException when the
				// target is on a different root, so source and destination must share a volume.
				Directory.Move(srcDir, destDir + srcDir.Substring(srcDir.LastIndexOf(EnglishOnly.DirectorySeparator), srcDir.Length - srcDir.LastIndexOf(EnglishOnly.DirectorySeparator)));
			}
			catch (Exception ex)
			{
				// Throw the exception
				string message = String.Format(Properties.Resources.ERR_SomeError, ex.Message.ToString());
				// Every failure, including a missing source, leaves as a plain Exception with the
				// ERR_SomeError text. The inner exception's text is appended only when there is
				// one.
				if(ex.InnerException != null && ex.InnerException.ToString().Length > 0)
				{
					message += String.Format(Properties.Resources.ERR_AdditionalErrorInfo, ex.InnerException.ToString());
				}
				throw new Exception(message);
			}
			return ActivityExecutionStatus.Closed;
		}
		#endregion
	}
	#endregion

	#region RunScript Activity

	#region Script Type Converter

	#region ScriptLanguageConverter
	/// <summary>
	/// Shows ScriptLanguage values by their localized resource names and parses those names back.
	/// The names are read from resources when the converter is built, so they follow the UI culture
	/// at that moment.
	/// </summary>
	class ScriptLanguageConverter : EnumConverter
	{
		private string VBScript = Properties.Resources.ScriptLanguage_VBScript;
		private string JScript = Properties.Resources.ScriptLanguage_JScript;

		/// <summary>
		/// The constructor
		/// </summary>
		/// <param name="type">Type to be converted</param>
		public ScriptLanguageConverter(Type type)
			: base(type)
		{
		}

		/// <summary>
		/// This method overrides and returns true for conversion of values to ScriptLanguage type
		/// </summary>
		/// <param name="context">The context</param>
		/// <param name="destinationType">Type of the value</param>
		/// <returns>Whether conversion is possible or not</returns>
		public override bool CanConvertTo(ITypeDescriptorContext context, System.Type destinationType)
		{
			if (destinationType == typeof(ScriptLanguage))
				return true;
			return base.CanConvertTo(context, destinationType);
		}

		/// <summary>
		/// This method converts actual value of script into display value to show to the user
		/// </summary>
		/// <param name="context">The context of the converter</param>
		/// <param name="culture">The culture info</param>
		/// <param name="value">The value to be converted</param>
		/// <param name="destinationType">The destination type</param>
		/// <returns>Returns the converted value</returns>
		public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, System.Type destinationType)
		{
			if (destinationType == typeof(string) && value is ScriptLanguage)
			{
				ScriptLanguage scriptLanguage = (ScriptLanguage)value;
				switch (scriptLanguage)
				{
					case ScriptLanguage.VBScript:
						return VBScript;
					case ScriptLanguage.JScript:
						return JScript;
					default:
						// An enum value without a resource name shows as empty text.
						return "";
				}
			}
			return base.ConvertTo(context, culture, value, destinationType);
		}

		/// <summary>
		/// This method overrides and returns true for conversion of string values to ScriptLanguage type
		/// </summary>
		/// <param name="context">The context</param>
		/// <param name="sourceType">Type of the value</param>
		/// <returns>Whether conversion is possible or not</returns>
		public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
		{
			if (sourceType == typeof(string))
				return true;
			return base.CanConvertFrom(context, sourceType);
		}

		/// <summary>
		/// This method converts display language type into actual value of the script
		/// </summary>
		/// <param name="context">The context of the converter</param>
		/// <param name="culture">The culture info</param>
		/// <param name="value">The value to be converted</param>
		public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
		{
			if (value is string)
			{
				string displayLang = (string)value;
				// Case-insensitive match against the display names. Any other string, such as an
				// enum member name, is left to EnumConverter.
				if (String.Compare(displayLang, VBScript, StringComparison.CurrentCultureIgnoreCase) == 0)
					return ScriptLanguage.VBScript;
				if (String.Compare(displayLang, JScript, StringComparison.CurrentCultureIgnoreCase) == 0)
					return ScriptLanguage.JScript;
			}
			return base.ConvertFrom(context, culture, value);
		}
	}
	#endregion
	#endregion

	#endregion
}
