using System;
using System.IO;
using System.Collections;
using Obrotro.CMI.ReportCentre.Dissemination.Localisation;

namespace Obrotro.CMI.ReportCentre.Dissemination.CopyingToDirectory
{
	/// <summary>
	/// Extends <see cref="Arguments"/> class with a destination directory, folder path, subfolder
	/// and an archival flag.
	/// </summary>
	[Serializable]
	public class DestinationDirArguments : Arguments
	{
		private static char[] c_InvalidSubFolderCharacters;
		private static string c_InvalidSubFolderCharactersString;

		/// <summary>
		/// Default constructor.
		/// </summary>
		public DestinationDirArguments() : base()
		{
			m_destination = "";
			m_subFolder = "";
			m_folderPath = "";
			m_archive = false;
		}

		/// <summary>
		/// Reconstructor for use while deserialising.
		/// </summary>
		/// <param name="otherArguments">Original set of arguments</param>
		public DestinationDirArguments(Hashtable otherArguments) : this()
		{
		}

		/// <summary>
		/// Construct arguments for copying
		/// </summary>
		/// <param name="folderPath">Directory path of the destination.</param>
		/// <param name="subFolder">Sub-folder to put this report into. <B>e.g.</B> Reports</param>
		/// <param name="archive">Indicates whether to archive existing reports.</param>
		public DestinationDirArguments(string folderPath, string subFolder, bool archive)
		{
			// Whitespace and trailing separators are stripped from the folder, and separators at
			// both ends from the subfolder. E.g. " C:\out\ " and "\Reports\" give "C:\out",
			// "Reports" and the destination "C:\out\Reports". Null inputs throw
			// NullReferenceException.
			m_folderPath = folderPath.Trim();
			m_folderPath = m_folderPath.TrimEnd(new char[]{Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar});
			m_subFolder = subFolder.Trim();
			m_subFolder = m_subFolder.Trim(new char[]{Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar});
			m_archive = archive;
			m_destination = GetDestination(m_folderPath, m_subFolder);
			// Read for its side effects: validation normalises folder, subfolder and destination
			// and records the error message. The result is discarded.
			bool valid = AreValid;
		}

		/// <summary>
		/// Validate the subdirectory.
		/// </summary>
		/// <returns>true if the sub-folder is valid.</returns>
		protected bool ValidateSubDirectory()
		{
			// first check for invalid characters
			if (m_subFolder.IndexOfAny(InvalidSubFolderCharacters)>=0)
			{
				m_errorMessage = _loc("$SubFolderInvalidCharacter", InvalidSubFolderCharactersString);
				return false;
			}
			
			// then make sure that subfolder is indeed a single directory
			if (m_subFolder.IndexOf(Path.DirectorySeparatorChar)>=0 || m_subFolder.IndexOf(Path.AltDirectorySeparatorChar)>=0)
			{
				// Separators at both ends were trimmed in the constructor, so any separator left
				// here lies inside the name.
				m_errorMessage = _loc("$SubFolderSingleDir");
				return false;
			}
			return true;
		}
		
		/// <summary>
		/// Validate UNC paths directory information.
		/// </summary>
		/// <returns>true if the UNC destination is valid.</returns>
		protected bool ValidateUNC()
		{
			string fullPath=String.Empty;
			
			try
			{
				// if a relative path is specified here it will throw an exception as UNCs can't be relative
				fullPath=Path.GetFullPath (m_destination);
				if(fullPath.Length==0 || Path.GetFullPath (m_folderPath).Length==0) 
				{
					m_errorMessage = _loc("$InvalidPath", m_destination);
					return false;
				}
			}
			catch(ArgumentException)
			{
				m_errorMessage = _loc("$NotAbsolutePath", m_destination);
				return false;
			}

			string fileNamePart=Path.GetFileName(fullPath);
			
			if(fileNamePart.Length==0)
			{
					string dirNamePart=Path.GetDirectoryName(fullPath);
					m_subFolder=Path.GetFileName(dirNamePart);
					m_folderPath=Path.GetDirectoryName(dirNamePart);
			}
			else
			{
				m_subFolder =fileNamePart;
				m_folderPath=Path.GetDirectoryName(fullPath);
			}
			
			// Rebuilt so that Destination matches the new FolderPath and SubFolder.
			m_destination = GetDestination(m_folderPath, m_subFolder);
			return true;
		}

		/// <summary>
		/// Validate Directory information.
		/// </summary>
		/// <returns>true if the destination directory is valid.</returns>
		protected bool ValidateDirectory()
		{
			if (!Path.IsPathRooted(m_folderPath))
			{
				m_errorMessage = _loc("$NotAbsolutePath");
				return false;
			}

			bool isUNC=false;
	
			try{ 
				// Relative text makes Uri throw. A drive path gives IsUnc false, and
				// \\server\share gives true.
				Uri an_uri=new Uri(m_destination);
				isUNC=an_uri.IsUnc;
			}
			catch(System.Exception)
			{
				// not a fatal exception because the destination might just not be a UNC
			}
			
			if(isUNC)
				return ValidateUNC();
			
			string pathRoot = Path.GetPathRoot(m_folderPath);
			if(pathRoot.Length<1)
			{
				m_errorMessage = _loc("$InvalidPath", m_destination);
				return false;
			}

			string fullPath = Path.GetFullPath(m_destination);
			if(fullPath.Length==0)
			{
				m_errorMessage = _loc("$InvalidPath", m_destination);
				return false;
			}
			
			string fileNamePart=Path.GetFileName(fullPath);
			
			// A trailing separator leaves no file name part, so the last folder of the parent is
			// used instead. E.g. "C:\out\Reports" splits into "C:\out" and "Reports".
			if(fileNamePart.Length==0)
			{
				string dirNamePart=Path.GetDirectoryName(fullPath);
				m_subFolder=Path.GetFileName(dirNamePart);
				m_folderPath=Path.GetDirectoryName(dirNamePart);
			}
			else
			{
				m_subFolder =fileNamePart;
				m_folderPath=Path.GetDirectoryName(fullPath);
			}
			
			m_destination = GetDestination(m_folderPath, m_subFolder);
			return true;
		}

		#region Arguments Overrides

		/// <summary>
		/// The getter changes state: it sets ErrorMessage and may rewrite FolderPath, SubFolder and
		/// Destination. Checks run in the order empty folder, empty subfolder, characters, path.
		/// </summary>
		public override bool AreValid
		{
			get
			{
				if (m_folderPath==null || m_folderPath.Equals(""))
				{
					m_errorMessage = _loc("$EmptyPath");
					return false;
				}

				if (m_subFolder==null || m_subFolder.Equals(""))
				{
					m_errorMessage = _loc("$EmptySubFolder");
					return false;
				}

				try
				{	if (!ValidateSubDirectory()) return false;
					return ValidateDirectory();
				}
				catch (DirectoryNotFoundException)
				{
					m_errorMessage = _loc("$DirectoryNotFound", m_destination);
				}
				catch (System.Security.SecurityException)
				{
					m_errorMessage = _loc("$DirectoryNotAccessible", m_destination);
				}
				catch (ArgumentException)
				{
					m_errorMessage = _loc("$InvalidPath", m_destination);
				}
				catch (PathTooLongException)
				{
					m_errorMessage = _loc("$PathTooLong", m_destination);
				}
				catch (System.Exception)
				{
					// Caught last so the specific messages win; any other failure reads as an
					// invalid path.
					m_errorMessage = _loc("$InvalidPath", m_destination);
				}
				return false;
			}
		}

		/// <summary>
		/// Error message as a result of invalid arguments.
		/// </summary>
		public override string ErrorMessage
		{
			get { return m_errorMessage; }
		}
		#endregion //

		#region Members
		private string m_destination;
		private string m_subFolder;
		private string m_folderPath;
		private string m_errorMessage;
		private bool m_archive;

		/// <summary>
		/// Destination directory of the report.
		/// </summary>
		public string Destination
		{
			get { return m_destination; }
		    // Set directly without normalisation.
		    set {m_destination=value;}
		}

		/// <summary>
		/// Sub-folder to put this report into. <B>e.g.</B> Reports.
		/// </summary>
		public string SubFolder
		{
			get { return m_subFolder; }
		}

		/// <summary>
		/// Directory path of the destination.
		/// </summary>
		public string FolderPath
		{
			get { return m_folderPath; }
		}

		/// <summary>
		/// Indicates whether to archive existing reports.
		/// </summary>
		public bool Archive
		{
			get { return m_archive; }
		    set {m_archive=value;}
		}
		#endregion //

		/// <summary>
		/// Displays a description of the arguments, depending on whether existing reports are archived or overwritten.
		/// </summary>
		/// <returns>The localised description including <code>Destination</code>.</returns>
		public override string ToString() 
		{ 
			if (m_archive)
				return _loc("$Archive", m_destination);
			else 
				return _loc("$Overwrite", m_destination);
		}

		private string _loc(string id, params object[] parameters) 
		{
			// The prefix keeps these ids apart from the Exception_ and MethodName_ ones.
			return LocalisedString.Load("DestDirArgs_", id, parameters); 
		}

		/// <summary>
		/// A collection of invalid directory characters.
		/// </summary>
		private static char[] InvalidSubFolderCharacters
		{
			get
			{
				if (c_InvalidSubFolderCharacters==null)
				{
					// Added to Path.InvalidPathChars so that a subfolder name cannot hold
					// wildcards or a drive colon.
					char[] invalidGuationsAndDotDots = {'*', '?', ':'};
					ArrayList invalidSubFolderChars = new ArrayList(invalidGuationsAndDotDots);
					invalidSubFolderChars.AddRange(Path.InvalidPathChars);
					c_InvalidSubFolderCharacters = (char[])invalidSubFolderChars.ToArray(typeof(char));
				}
				return c_InvalidSubFolderCharacters;
			}
		}

		/// <summary>
		/// Invalid directory parts concatenated into a string separated by a single space.
		/// </summary>
		private static string InvalidSubFolderCharactersString
		{
			get
			{
				if (c_InvalidSubFolderCharactersString==null)
				{
					System.Text.StringBuilder builder = new System.Text.StringBuilder();
					foreach (char c in InvalidSubFolderCharacters)
					{
						// Control characters are left out of the message because they cannot be
						// shown. Each shown character is preceded by a space, so the text starts
						// with one.
						if (!Char.IsControl(c))
						{
							builder.Append(' ').Append(c);
						}
					}
					c_InvalidSubFolderCharactersString = builder.ToString();
				}
				return c_InvalidSubFolderCharactersString;
			}
		}

		/// <summary>
		/// Glues the folder path and subfolder to make a path.
		/// </summary>
		/// <param name="folderPath">Folder path</param>
		/// <param name="subFolder">Subfolder.</param>
		/// <returns>The concatenated folder path and subfolder.</returns>
		protected static string GetDestination(string folderPath, string subFolder)
		{
			// If GetFullPath throws, the joined text is returned as it is and validation reports
			// it; otherwise ".." segments are resolved.
			string destination = folderPath + Path.DirectorySeparatorChar + subFolder;
			try
			{
				destination = Path.GetFullPath(destination);
			}
			catch (System.Exception)
			{
				// do nothing
			}
			return destination;
		}
	}

}
