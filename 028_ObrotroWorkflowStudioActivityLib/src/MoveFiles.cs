/*
 * Moves files that match one or more wildcard patterns from an existing source folder into a
 * destination folder, and can also take matches from subfolders. The property getters and setters
 * keep each option as a dependency property; the four yes/no options are held as text and turned
 * into booleans only when Execute runs. Execute resolves the paths and rejects a missing source or
 * a source equal to the destination. It then moves each match to the same relative path under the
 * destination, creating folders when asked. Every failure is rethrown as one plain exception whose
 * message is built from resources.
 */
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
	#region MoveFiles Activity
	/// <summary>
	/// Activity that moves a file or a set of files from a source folder to another existing folder
	/// </summary>
	[LocDisplayName("ActivityName_MoveFile", typeof(MoveFiles))]
	[LocDescription("ActivityDesc_MoveFile", typeof(MoveFiles))]
	[ActivityTreePath("ActivityTreePath_Windows", typeof(MoveFiles))]
	[ActivityValidator(typeof(MoveFilesValidator))]
	[Designer(typeof(CustomActivities.Designers.BaseActivityDesigner))]
	[ToolboxBitmap(typeof(MoveFiles), "Resources.MoveFiles16.png")]
	[CustomActivities.Designers.BaseActivityDesigner(ImageResourceName = "Resources.MoveFiles32.png", AssemblyType = typeof(MoveFiles))]
	public class MoveFiles : User.ActivityBase
	{

		#region Activity Properties

		#region Source Directory
		/// <summary>
		/// Backing store for the source folder, read by Execute after ExpandStringProperties; it is
		/// trimmed and made absolute there.
		/// </summary>
		public static DependencyProperty SourceDirectoryProperty = DependencyProperty.Register("SourceDirectory",
				 typeof(System.String), typeof(MoveFiles));
		[Editor(typeof(OpenFolderEditor), typeof(UITypeEditor))]
		[LocCategory("Parameters", typeof(MoveFiles))]
		[LocDisplayName("PropName_SourceFolder", typeof(MoveFiles))]
		[LocDescription("PropDesc_MoveFiles_SourceFolder", typeof(MoveFiles))]
		[Browsable(true)]
		public String SourceDirectory
		{
			get
			{
				return ((string)(base.GetValue(MoveFiles.SourceDirectoryProperty)));
			}
			set
			{
				base.SetValue(MoveFiles.SourceDirectoryProperty, value);
			}
		}
		#endregion

		#region Destination Directory
		public static DependencyProperty DestinationDirectoryProperty = DependencyProperty.Register("DestinationDirectory",
				 typeof(System.String), typeof(MoveFiles));
		[Editor(typeof(OpenFolderEditor), typeof(UITypeEditor))]
		[LocCategory("Parameters", typeof(MoveFiles))]
		[LocDisplayName("PropName_DestinationFolder", typeof(MoveFiles))]
		[LocDescription("PropDesc_DestinationFolder", typeof(MoveFiles))]
		[Browsable(true)]
		public String DestinationDirectory
		{
			get
			{
				return ((string)(base.GetValue(MoveFiles.DestinationDirectoryProperty)));
			}
			set
			{
				base.SetValue(MoveFiles.DestinationDirectoryProperty, value);
			}
		}
		#endregion

		#region Create Destination Directory
		/// <summary>
		/// Registered as System.Object, not bool, so the value is text such as the true/false
		/// constants and is parsed only in Execute.
		/// </summary>
		public static DependencyProperty CreateDestinationDirectoryProperty = DependencyProperty.Register("CreateDestinationDirectory",
				 typeof(System.Object), typeof(MoveFiles));
		[Editor(typeof(DropDownList), typeof(UITypeEditor))]
		[LocCategory("Parameters", typeof(MoveFiles))]
		[LocDefaultValue(typeof(string), "Const_True", typeof(MoveFiles), ResourceSet = "Obrotro.WorkflowStudio.ActivityLibrary.Windows.EnglishOnly")]
		[LocDisplayName("PropName_CreateDestinationFolder", typeof(MoveFiles))]
		[LocDescription("PropDesc_CreateDestinationFolder", typeof(MoveFiles))]
		[Browsable(true)]
		public Object CreateDestinationDirectory
		{
			get
			{
				// Each read copies GlobalUtilities.BoolValues into the static
				// DropDownList.listEntries, so the shared drop-down shows the boolean choices for
				// whichever option was read last; a copy is made so the editor does not hold the
				// shared array itself.
				string[] listEntries = new string[GlobalUtilities.BoolValues.GetLength(0)];
				GlobalUtilities.BoolValues.CopyTo(listEntries, 0);
				DropDownList.listEntries = listEntries;
				return base.GetValue(MoveFiles.CreateDestinationDirectoryProperty);
			}
			set
			{
				// A null assignment restores the default of true instead of storing null, so the
				// ToString call in Execute always has a value to work on.
				if (value == null)
				{
					base.SetValue(MoveFiles.CreateDestinationDirectoryProperty, EnglishOnly.Const_True);
				}
				else
				{
					DependencyProperty prop = MoveFiles.CreateDestinationDirectoryProperty;
					String displayValue = null, defaultValue = null;
					// A non-null value is stored as whatever EditorHelper returns for the new and
					// current values; the display and default outputs are discarded.
					base.SetValue(prop, EditorHelper.GetStringPropertyValueWithTextEditor(value, base.GetValue(prop), this, prop, out displayValue, out defaultValue));
				}
			}
		}
		#endregion

		#region Overwrite Existing Files
		public static DependencyProperty OverwriteExistingFilesProperty = DependencyProperty.Register("OverwriteExistingFiles",
				 typeof(System.Object), typeof(MoveFiles));
		[Editor(typeof(DropDownList), typeof(UITypeEditor))]
		[LocCategory("Parameters", typeof(MoveFiles))]
		[LocDefaultValue(typeof(string), "Const_False", typeof(MoveFiles), ResourceSet = "Obrotro.WorkflowStudio.ActivityLibrary.Windows.EnglishOnly")]
		[LocDisplayName("PropName_OverwriteExistingFiles", typeof(MoveFiles))]
		[LocDescription("PropDesc_OverwriteExistingFiles", typeof(MoveFiles))]
		[Browsable(true)]
		public Object OverwriteExistingFiles
		{
			get
			{
				string[] listEntries = new string[GlobalUtilities.BoolValues.GetLength(0)];
				GlobalUtilities.BoolValues.CopyTo(listEntries, 0);
				DropDownList.listEntries = listEntries;
				return base.GetValue(MoveFiles.OverwriteExistingFilesProperty);
			}
			set
			{
				if (value == null)
				{
					// Null restores the false default, which matches the LocDefaultValue attribute
					// above.
					base.SetValue(MoveFiles.OverwriteExistingFilesProperty, EnglishOnly.Const_False);
				}
				else
				{
					DependencyProperty prop = MoveFiles.OverwriteExistingFilesProperty;
					String displayValue = null, defaultValue = null;
					base.SetValue(prop, EditorHelper.GetStringPropertyValueWithTextEditor(value, base.GetValue(prop), this, prop, out displayValue, out defaultValue));
				}
			}
		}
		#endregion

		#region Stop Move on Exception
		public static DependencyProperty StopMoveOnExceptionProperty = DependencyProperty.Register("StopMoveOnException",
				 typeof(System.Object), typeof(MoveFiles));
		[Editor(typeof(DropDownList), typeof(UITypeEditor))]
		[LocCategory("Parameters", typeof(MoveFiles))]
		[LocDefaultValue(typeof(string), "Const_False", typeof(MoveFiles), ResourceSet = "Obrotro.WorkflowStudio.ActivityLibrary.Windows.EnglishOnly")]
		[LocDisplayName("PropName_StopMovingFilesonFirstFailure", typeof(MoveFiles))]
		[LocDescription("PropDesc_StopMovingFilesonFirstFailure", typeof(MoveFiles))]
		[Browsable(true)]
		public Object StopMoveOnException
		{
			get
			{
				// Same shared drop-down setup as in the other boolean options.
				string[] listEntries = new string[GlobalUtilities.BoolValues.GetLength(0)];
				GlobalUtilities.BoolValues.CopyTo(listEntries, 0);
				DropDownList.listEntries = listEntries;
				return base.GetValue(MoveFiles.StopMoveOnExceptionProperty);
			}
			set
			{
				if (value == null)
				{
					base.SetValue(MoveFiles.StopMoveOnExceptionProperty, EnglishOnly.Const_False);
				}
				else
				{
					DependencyProperty prop = MoveFiles.StopMoveOnExceptionProperty;
					String displayValue = null, defaultValue = null;
					base.SetValue(prop, EditorHelper.GetStringPropertyValueWithTextEditor(value, base.GetValue(prop), this, prop, out displayValue, out defaultValue));
				}
			}
		}
		#endregion

		#region Include Sub Directories
		public static DependencyProperty IncludeSubDirectoriesProperty = DependencyProperty.Register("IncludeSubDirectories",
				 typeof(System.Object), typeof(MoveFiles));
		[Editor(typeof(DropDownList), typeof(UITypeEditor))]
		[LocCategory("Parameters", typeof(MoveFiles))]
		[LocDefaultValue(typeof(string), "Const_False", typeof(MoveFiles), ResourceSet = "Obrotro.WorkflowStudio.ActivityLibrary.Windows.EnglishOnly")]
		[LocDisplayName("PropName_IncludeSubFolders", typeof(MoveFiles))]
		[LocDescription("PropDesc_IncludeSubFolders", typeof(MoveFiles))]
		[Browsable(true)]
		public Object IncludeSubDirectories
		{
			get
			{
				string[] listEntries = new string[GlobalUtilities.BoolValues.GetLength(0)];
				GlobalUtilities.BoolValues.CopyTo(listEntries, 0);
				DropDownList.listEntries = listEntries;
				return base.GetValue(MoveFiles.IncludeSubDirectoriesProperty);
			}
			set
			{
				if (value == null)
				{
					// Null falls back to false, so the search stays in the top folder only.
					base.SetValue(MoveFiles.IncludeSubDirectoriesProperty, EnglishOnly.Const_False);
				}
				else
				{
					DependencyProperty prop = MoveFiles.IncludeSubDirectoriesProperty;
					String displayValue = null, defaultValue = null;
					base.SetValue(prop, EditorHelper.GetStringPropertyValueWithTextEditor(value, base.GetValue(prop), this, prop, out displayValue, out defaultValue));
				}
			}
		}
		#endregion

		#region FileName
		/// <summary>
		/// One pattern or several joined by ':' in one string, for example "*.txt:*.log".
		/// </summary>
		public static DependencyProperty FileNameProperty = DependencyProperty.Register("FileName",
				 typeof(System.String), typeof(MoveFiles));
		[Editor(typeof(TextEditor), typeof(UITypeEditor))]
		[LocCategory("Parameters", typeof(MoveFiles))]
		[LocDisplayName("PropName_FileName", typeof(MoveFiles))]
		[LocDescription("PropDesc_FileName", typeof(MoveFiles))]
		[Browsable(true)]
		public String FileName
		{
			get
			{
				return ((string)(base.GetValue(MoveFiles.FileNameProperty)));
			}
			set
			{
				base.SetValue(MoveFiles.FileNameProperty, value);
			}
		}
		#endregion

		#region Read only properties

		#region Int32Output
		/// <summary>
		/// Written by Execute only after every pattern has been processed without an exception, so
		/// a failed run leaves the previous count in place.
		/// </summary>
		public static DependencyProperty Int32OutputProperty = DependencyProperty.Register("Int32Output",
			typeof(int), typeof(MoveFiles));
		[Output]
		[LocCategory("Category_ReadOnlyOutput", typeof(MoveFiles))]
		[LocDisplayName("PropName_NumberofMovedFiles", typeof(MoveFiles))]
		[LocDescription("PropDesc_NumberofMovedFiles", typeof(MoveFiles))]
		[ReadOnly(true)]
		public Int32 Int32Output
		{
			get
			{
				return ((Int32)(base.GetValue(MoveFiles.Int32OutputProperty)));
			}
			set
			{
				base.SetValue(MoveFiles.Int32OutputProperty, value);
			}
		}
		#endregion

		#endregion

		#endregion

		#region Constructor
		[DebuggerNonUserCode]
		private void InitializeComponent()
		{
			this.Name = "moveFiles";
		}

		/// <summary>
		/// The defaults are assigned through the setters, so even these constant values pass
		/// through EditorHelper before they are stored.
		/// </summary>
		public MoveFiles()
			: base()
		{
			InitializeComponent();
			this.IncludeSubDirectories = EnglishOnly.Const_False;
			this.CreateDestinationDirectory = EnglishOnly.Const_True;
			this.OverwriteExistingFiles = EnglishOnly.Const_False;
			this.StopMoveOnException = EnglishOnly.Const_False;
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
				//Get the variables
				string filePattern = this.FileName.Trim();
				// Each option is read as text and parsed, so a text value the helper does not
				// treat as true counts as false, or raises an error that the outer catch wraps.
				bool includeSubDirs = GlobalUtilities.GetBooleanValue(this.IncludeSubDirectories.ToString());
				bool createDestination = GlobalUtilities.GetBooleanValue(this.CreateDestinationDirectory.ToString());
				bool overwrite = GlobalUtilities.GetBooleanValue(this.OverwriteExistingFiles.ToString());
				bool includeFailure = GlobalUtilities.GetBooleanValue(this.StopMoveOnException.ToString());

				//Get the Source Directory
				string srcDir = Path.GetFullPath(this.SourceDirectory.Trim());
				SearchOption searchOption = includeSubDirs ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly;


				//If Source Directory does not exist then throw DirNotFoundException
				DirectoryInfo dirInfo = new DirectoryInfo(srcDir.ToString());
				// The source must exist before the destination is looked at; a missing source ends
				// the run before any file is moved.
				if (dirInfo.Exists == false)
				{
					throw new System.IO.DirectoryNotFoundException(String.Format(Properties.Resources.ERR_SourceFolderNotFound, Properties.Resources.PropName_SourceFolder, srcDir.ToString()));
				}

				//Get the Destination Directory
				string destDir = Path.GetFullPath(this.DestinationDirectory.Trim());
				// Trailing separators are removed from both paths so that the comparison and the
				// Replace below line up, for example "C:\In\" becomes "C:\In".
				while (destDir.EndsWith(EnglishOnly.DirectorySeparator))
				{
					destDir = destDir.Substring(0, destDir.Length - 1);
				}
				while (srcDir.EndsWith(EnglishOnly.DirectorySeparator))
				{
					srcDir = srcDir.Substring(0, srcDir.Length - 1);
				}

				// The comparison ignores case, so "C:\In" and "c:\in\" count as the same folder
				// once trimmed and the run stops before anything moves.
				if(String.Compare(srcDir,destDir,true) == 0)
				{
					String str = String.Format(Properties.Resources.ERR_SourceAndDestinationFolderSame, srcDir);
					throw new Exception(str);
				}				

				//If there are more than 1 file pattern seperated by ":"
				int count = 0;
				// The patterns are handled in order, and files moved under earlier patterns stay
				// moved if a later pattern fails.
				foreach (string fileSearchPattern in filePattern.Split(':'))
				{
					FileInfo[] fileInfo = dirInfo.GetFiles(fileSearchPattern, searchOption);
					if (fileInfo.Length > 0)
					{

						foreach (FileInfo file in fileInfo)
						{
							// Replace substitutes every occurrence of srcDir in the full name;
							// with srcDir "C:\In" and destDir "D:\Out", "C:\In\sub\a.txt" becomes
							// "D:\Out\sub\a.txt".
							string destFilePath = file.FullName.Replace(srcDir, destDir);
							// This is the file's own parent under the destination, so with
							// subfolders included each one is created or checked on its own.
							DirectoryInfo destDirInfo = new DirectoryInfo(Path.GetDirectoryName(destFilePath));
							bool directoryExists = false;
							//If Destination Directory does not exist
							if (destDirInfo.Exists)
							{
								directoryExists = true;
							}
							else
							{
								// A failure to create the folder is always thrown and ends the
								// run, whatever StopMoveOnException says.
								if (createDestination)
								{
									try
									{
										destDirInfo.Create();
										directoryExists = true;
									}
									catch (Exception e)
									{
										throw new Exception(String.Format(Properties.Resources.ERR_CreateFolderFailed, destDirInfo.FullName.ToString(), e.Message.ToString()));
									}
								}
								else
								{
									// With creation off, the file is skipped without being counted
									// unless StopMoveOnException is set, in which case this
									// message ends the run.
									string excStr = String.Format(Properties.Resources.ERR_UnableToMoveFiles, file.FullName.ToString(), destDirInfo.FullName.ToString());
									if (includeFailure)
										throw new Exception(excStr);
								}
							}
							if (directoryExists)
							{
								// Both strings start empty so that the message joined in the
								// finally block is never built from null.
								string displayStr = "", excStr = "";
								Exception moveException = null;
								try
								{
									// The check comes first because FileInfo.MoveTo throws when
									// the target already exists.
									if (File.Exists(destFilePath.ToString()))
									{
										if (overwrite)
										{
											// The existing target is deleted first so that MoveTo
											// can take its name; if the delete works and the move
											// fails, the old target is already gone.
											File.Delete(destFilePath.ToString());
											file.MoveTo(destFilePath.ToString());
											displayStr = Properties.Resources.MSG_SuccessfullyMoved;
											count++;
											moveException = null;
										}
										else
										{
											// An existing target with overwrite off leaves moveException
											// null, so the file is skipped, not counted, and never
											// stops the run.
											displayStr = String.Format(Properties.Resources.ERR_CannotMoveFile, file.FullName.ToString(), destDirInfo.FullName.ToString());
											excStr = Properties.Resources.MSG_OverwriteExistingFilesFalse;
										}
									}
									else
									{
										// A successful MoveTo also changes the path the FileInfo
										// reports, so the message text built next uses the new
										// location.
										file.MoveTo(destFilePath.ToString());
										displayStr = String.Format(Properties.Resources.MSG_SuccessfullyMovedTo, file.FullName.ToString(), destDirInfo.FullName.ToString());
										count++;
										moveException = null;
									}
								}
								catch (Exception ex)
								{
									moveException = ex;
									displayStr = String.Format(Properties.Resources.ERR_FailedToMove, file.FullName.ToString(), destDirInfo.FullName.ToString());
									excStr = String.Format(Properties.Resources.ERR_SomeError, ex.Message.ToString());
									// With overwrite off, the detail text becomes the
									// overwrite-off message in place of the caught error's
									// message.
									if (!overwrite)
									{
										excStr = Properties.Resources.MSG_OverwriteExistingFilesFalse;
									}
								}
								finally
								{
									// This runs after the catch, so moveException is set only by a failed
									// delete or move. Only then, and only with
									// StopMoveOnException, does the loop stop.
									string excMessage = displayStr + ". " + excStr.ToString();
									if (moveException != null)
									{
										if (includeFailure)
											throw new Exception(excMessage);
									}
								}
							}
						}
					}
					else
					{
						// Any pattern that matches nothing ends the whole run, and the message
						// names the full pattern string, not just the piece that failed.
						throw new Exception(String.Format(Properties.Resources.ERR_NoFilesMatchCriteria, filePattern.ToString()));
					}
				}
				Int32Output = count;
			}
			catch (Exception ex)
			{
				// Every exception, a DirectoryNotFoundException included, is rethrown as a plain
				// Exception with no inner exception, so callers see only this message text.
				string message = String.Format(Properties.Resources.ERR_SomeError, ex.Message.ToString());
				if (ex.InnerException != null && ex.InnerException.ToString().Length > 0)
				{
					message += String.Format(Properties.Resources.ERR_AdditionalErrorInfo, ex.InnerException.ToString());
				}
				throw new Exception(message);
			}
			// The move runs synchronously, so the activity reports Closed as soon as Execute
			// returns.
			return ActivityExecutionStatus.Closed;
		}
		#endregion
	}
	#endregion
}
