using System;
using System.IO;
using System.Collections;

using Obrotro.CMI.ReportCentre.Interface;

namespace Obrotro.CMI.ReportCentre.Dissemination
{
	/// <summary>
	/// Summary description for Disseminator.
	/// </summary>
	[Serializable]
	public abstract class Disseminator : IDisposable
	{
		private Arguments m_arguments;
		private Method m_method;
		private IReportFormat m_format;
		/// <summary>
		/// Not serialised, so Ambience is null after deserialisation until it is set again.
		/// </summary>
		[NonSerialized]
		private AmbientArgs m_Ambience;

		/// <summary>
		/// List the directory and its subdirectories and links all the files into an ArrayList
		/// before passing the report to <see cref="Disseminate(string, string[])"/>
		/// where the <see cref="Disseminator"/> sub-class should override it and do something useful.
		/// </summary>
		/// <param name="reportPath">full path of the directory.</param>
		public virtual void Disseminate(string reportPath)
		{
			// A file is sent as a one-element list relative to its own folder, and a directory is
			// walked recursively. E.g. C:\out\r.html becomes ("C:\out", {"r.html"}).
			FileAttributes fileType;
			try
			{
				fileType = File.GetAttributes(reportPath);
				if (fileType == (FileAttributes)(-1))
					throw new LocalisedException("$ReportPathNotFound", reportPath);
			}
			catch (ArgumentException e)
			{
				throw new LocalisedException(e, "$ReportPathInvalid", reportPath);
			}
			catch (PathTooLongException e)
			{
				throw new LocalisedException(e, "$ReportPathTooLong", reportPath);
			}
			catch (NotSupportedException e)
			{
				throw new LocalisedException(e, "$ReportPathInvalid", reportPath);
			}
			catch (DirectoryNotFoundException e)
			{
				// Names the parent folder, since that is the part that could not be found.
				throw new LocalisedException(e, "$DirectoryNotFound", Path.GetDirectoryName(reportPath));
			}
			
			// if reportPath is a file then put it into a trivial array
			// it is a file if its attributes do not include Directory
			if ((fileType & FileAttributes.Directory) == 0)
			{
				Disseminate(Path.GetDirectoryName(reportPath), new string[]{Path.GetFileName(reportPath)});
				return;
			}
			
			// Only files are listed, as paths relative to reportPath such as "img\a.png". Empty
			// subfolders are left out, and an empty directory gives an empty array that is still
			// passed on.
			ArrayList fileList = new ArrayList();
			AddFilesToList(fileList, reportPath, "");
			string[] reportFilePaths = new string[fileList.Count];
			fileList.CopyTo(reportFilePaths);
			
			Disseminate(reportPath, reportFilePaths);
		}

		/// <summary>
		/// Same as the <see cref="Disseminate(string)"/> except that executes on another thread. It uses
		/// event handler to post the status.
		/// The <see cref="Disseminator"/> sub-class should override this if it wants to take advantage of
		/// this and avoid base.Disseminate().
		/// This implementation is a do-nothing method.
		/// </summary>
		/// <param name="reportPath">Full path of the report.</param>
		/// <param name="handler">Handler that receives the status updates.</param>	
		public virtual void DisseminateAsync(string reportPath, StatusUpdateHandler handler)
		{}

		/// <summary>
		/// Listing of the directories and all files to an ArrayList.
		/// </summary>
		/// <param name="fileNames">Array List of all the file names.</param>
		/// <param name="root">Root directory.</param>
		/// <param name="directoryPath">Path of the directory.</param>
		private void AddFilesToList(ArrayList fileNames, string root, string directoryPath)
		{
			DirectoryInfo directoryInfo;
			// directoryPath is relative to root and starts empty, so the first call lists root
			// itself. Only the relative form goes into the list.
			string fullPath = Path.Combine(root, directoryPath);
			try
			{
				directoryInfo = new DirectoryInfo(fullPath);
			}
			catch (DirectoryNotFoundException de)
			{
				throw new LocalisedException(de, "$DirectoryNotFound", fullPath);
			}
			catch (System.Security.SecurityException se)
			{
				throw new LocalisedException(se, "$DirectoryNotAccessible", fullPath);
			}
			catch (PathTooLongException pe)
			{
				throw new LocalisedException(pe, "$ReportPathTooLong", fullPath);
			}

			FileSystemInfo[] filesAndDirs = directoryInfo.GetFileSystemInfos();
			foreach (FileSystemInfo fileOrDir in filesAndDirs)
			{
				if ((fileOrDir.Attributes & FileAttributes.Directory) == 0)
				{
					fileNames.Add(Path.Combine(directoryPath, fileOrDir.Name));
				}
				else
				{
					// Each subfolder recurses with the relative path extended by its name, so
					// recursion depth follows the folder nesting.
					AddFilesToList(fileNames, root, Path.Combine(directoryPath, fileOrDir.Name));
				}
			}
		}

		#region Disseminate Specification

		/// <summary>
		/// Disseminates the given files of a report.
		/// </summary>
		/// <param name="reportDirPath">Directory of the report.</param>
		/// <param name="reportFilePaths">Paths of the report's files relative to its directory.</param>
		public abstract void Disseminate(string reportDirPath, string[] reportFilePaths);

		#endregion //

		#region Handlers and Status
		/// <summary>
		/// Class used to report status of the dissemination process.
		/// </summary>
		[Serializable]
		public class Status
		{
			private bool m_complete;
			private bool m_ok;
			private string m_description;
			/// <summary>
			/// Constructor.
			/// </summary>
			/// <param name="complete">Indicates whether the dissemination process is complete.</param>
			/// <param name="ok">Indicates whether any error occurred while the dissemination process is being carried out.</param>
			/// <param name="description">Description of the current state of the dissemination process.</param>
			public Status(bool complete, bool ok, string description)
			{
				// complete and ok are independent, so a finished run may still report failure.
				m_complete = complete;
				m_ok = ok;
				m_description = description;
			}

			/// <summary>
			/// Indicates whether the dissemination process is complete.
			/// </summary>
			public bool IsComplete
			{
				get { return m_complete; }
			}

			/// <summary>
			/// Indicates whether any error has occurred while the dissemination process is being carried out.
			/// </summary>
			public bool IsOK
			{
				get { return m_ok; }
			}

			/// <summary>
			/// Description of the current state of the dissemination process.
			/// </summary>
			public string Description
			{
				get { return m_description; }
			}
		}

		/// <summary>
		/// Event handler that receives status from the an asynchronous dissemination process.
		/// </summary>
		public delegate void StatusUpdateHandler(Status status);
		#endregion //

		#region Properties
		/// <summary>
		/// The arguments for this disseminator.
		/// </summary>
		public virtual Arguments Arguments
		{
			set { m_arguments = value; }
			get { return m_arguments; }
		}


		/// <summary>
		/// The disseminator's dissemination method.
		/// </summary>
		public virtual Method Method
		{
			set { m_method = value; }
			get { return m_method; }
		}


		/// <summary>
		/// The <see cref="IReportFormat"/> of the report which is being disseminated.
		/// </summary>
		public virtual IReportFormat Format
		{
			set { m_format = value; }
			get { return m_format; }
		}
		#endregion //

		/// <summary>
		/// Ambience.
		/// </summary>
		public virtual AmbientArgs Ambience
		{
			get { return m_Ambience; }
			set { m_Ambience = value; }
		}

		#region Constructors
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="args">The dissemination arguments used.</param>
		/// <param name="method">The dissemination method being used.</param>
		/// <param name="format">The <see cref="IReportFormat"/> of the report which is being disseminated</param>
		public Disseminator(Arguments args, Method method, IReportFormat format)
		{
			// Fields are set directly rather than through the virtual properties, so overridden
			// setters such as Copier's type check do not run here.
			m_arguments = args;
			m_method = method;
			m_format = format;
		}
		#endregion //

		#region IDisposable implementation
		/// <summary>
		/// <see cref="Disseminator"/> diposal.
		/// </summary>
		public void Dispose()
		{
		}
		#endregion //
	}
}
