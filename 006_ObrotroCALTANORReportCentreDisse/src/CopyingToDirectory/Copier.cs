using System;
using System.IO;

using Obrotro.CMI.ReportCentre.Interface;

namespace Obrotro.CMI.ReportCentre.Dissemination.CopyingToDirectory
{
	/// <summary>
	/// Encapsulates a <see cref="Disseminator"/> that copies all file of a report to a specified directory.
	/// </summary>
	[Serializable]
	public class Copier : Disseminator
	{
		#region Constructors
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="args">The copying arguments for this disseminator.</param>
		/// <param name="method">The dissemination method being used.</param>
        /// <param name="format">The report format of the report which is being disseminated.</param>
        public Copier(DestinationDirArguments args, Method method, IReportFormat format) : base(args, method, format)
        {
        }
		#endregion //

		#region Disseminator override
		public override Arguments Arguments
		{
			get { return base.Arguments; }
			set
			{
				// Keeps the cast in DestDirArgs from failing. Null is rejected too, since null is
				// not a DestinationDirArguments.
				if (!(value is DestinationDirArguments))
					throw new ArgumentException("Copier arguments must be DestinationDirArguments", "value");
				base.Arguments = value;
			}
		}

		private DestinationDirArguments DestDirArgs
		{
			get { return (DestinationDirArguments)Arguments; }
		}

		/// <summary>
		/// Copies the report to the desintation folder.
		/// </summary>
		/// <param name="reportDirPath">Directory of the report.</param>
		/// <param name="reportFilePaths">Relative paths of files in the report.</param>
		/// <remarks>The user is able to choose either to archive new reports or overwrite existing files. If archiving, 
		/// The name of the archive directory will be in the form of the name of initial archive directory with 
		/// a "_<I>n+1</I>" appended to it for every existing file with the name such that this "_<I>n+1</I>" suffix 
		/// would result in a unique name. E.g. if the name of the archive directory is 'dir' there is a directory
		/// 'dir', there is a file 'dir_1' but no 'dir_2' then the new archive directory would be 'dir_2'.</remarks>
		
		public override void Disseminate(string reportDirPath, string[] reportFilePaths)
		{
			// Archive picks the first free name: Destination, then Destination_1, _2 and so on.
			// E.g. with folders 'dir' and 'dir_1' present, the report goes to 'dir_2'.
			string destination = DestDirArgs.Destination;
			if (DestDirArgs.Archive)
			{
				// Deal with archives
				int n = 1;
				string dirName = DestDirArgs.Destination;
				while(Directory.Exists(dirName))
				{
					dirName = String.Format("{0}_{1}", DestDirArgs.Destination, n);
					n+=1;
				}
				// The chosen name is used for this call only, so a later call on the same
				// copier numbers from the configured destination again.
				destination = dirName;
				CreateDirectory(destination);
			}
			else if (!Directory.Exists(DestDirArgs.Destination))
				CreateDirectory(DestDirArgs.Destination);

			foreach (string reportFilePath in reportFilePaths)
			{
				string sourceFilePath = Path.Combine(reportDirPath, reportFilePath);
				string destFilePath = Path.Combine(destination, reportFilePath);
				
				// Nested relative paths need their own subfolders created before the copy.
				string parent = Path.GetDirectoryName(destFilePath);
				if (!Directory.Exists(parent))
					CreateDirectory(parent);

				// The specific IO exceptions are caught before their base IOException so that each
				// gets its own message. Any failure stops the remaining files, and files already
				// copied stay.
				try
				{
					// Existing files are overwritten in both modes.
					File.Copy(sourceFilePath, destFilePath, true);
				}
				catch (System.Security.SecurityException e)
				{
					throw new LocalisedException(e, "$Copier_CopySecurityProblem", sourceFilePath, destFilePath);
				}
				catch (ArgumentException e)
				{
					// File.Copy names the bad argument, and the last message parameter is the
					// offending path.
					if (e.ParamName=="sourceFileName") 
						throw new LocalisedException(e, "$Copier_CopyInvalidPath", sourceFilePath, destFilePath, sourceFilePath);
					else
						throw new LocalisedException(e, "$Copier_CopyInvalidPath", sourceFilePath, destFilePath, destFilePath);
				}
				catch (PathTooLongException e)
				{
					// The longer of the two paths is named as the one that is too long.
					throw new LocalisedException(e, "$Copier_CopyPathTooLong", sourceFilePath, destFilePath, sourceFilePath.Length>destFilePath.Length ? sourceFilePath : destFilePath);
				}
				catch (DirectoryNotFoundException e)
				{
					// Blames the destination when the source folder exists, otherwise the source.
					throw new LocalisedException(e, "$Copier_CopyDirNotFound", sourceFilePath, destFilePath, Directory.Exists(Path.GetDirectoryName(sourceFilePath)) ? destFilePath : sourceFilePath);
				}
				catch (FileNotFoundException e)
				{
					throw new LocalisedException(e, "$Copier_CopyFileNotFound", sourceFilePath, destFilePath);
				}
				catch (IOException e)
				{
					throw new LocalisedException(e, "$Copier_CopyIOError", sourceFilePath, destFilePath);
				}
				catch (NotSupportedException e)
				{
					throw new LocalisedException(e, "$Copier_CopyNotSupported", sourceFilePath, destFilePath);
				}
				catch (UnauthorizedAccessException e)
				{
					throw new LocalisedException(e, "$Copier_CopyIOError", sourceFilePath, destFilePath);
				}
			}
		}
		#endregion //
		
		/// <summary>
		/// Create a new directory including the intermediate parent directories if they do not exist already.
		/// </summary>
		/// <param name="directory">Path of the directory to create.</param>
		private void CreateDirectory(string directory)
		{
			try
			{
				Directory.CreateDirectory(directory);
			}
			catch (System.Security.SecurityException e)
			{
				throw new LocalisedException(e, "$Copier_CreateDirSecurityProblem", directory);
			}
			catch (ArgumentException e)
			{
				throw new LocalisedException(e, "$Copier_CreateDirInvalidPath", directory);
			}
			catch (PathTooLongException e)
			{
				throw new LocalisedException(e, "$Copier_CreateDirPathTooLong", directory);
			}
			catch (NotSupportedException e)
			{
				throw new LocalisedException(e, "$Copier_CreateDirInvalidPath", directory);
			}
			catch (IOException e)
			{
				throw new LocalisedException(e, "$Copier_CreateDirIOError", directory);
			}
		}
	}
}
