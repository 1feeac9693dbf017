using Obrotro.CMI.PSE.Core.Interfaces;
using System.Text;
using System.Diagnostics;
using System.IO;
using System;
using System.Reflection;
using System.Globalization;
using System.Collections.Generic;

namespace Obrotro.CMI.PSE.Core.ServiceManager
{
    /// <summary>
    /// File-name and path helpers. Only the backslash is treated as a separator; a forward slash is
    /// an invalid character.
    /// </summary>
    public class FileService : ServiceBase
    {
        /// <summary>
        /// A file-dialog filter in "label|pattern" form: the localized text followed by " (*.*)",
        /// then the pattern "*.*".
        /// </summary>
        private string allFilesFilter = Services.ResString.GetGlobal("$AllFiles") + " (*.*)|*.*";
        /// <summary>
        /// Colon and backslash are absent because path names need them; IsValidFileName rejects
        /// those two separately.
        /// </summary>
        private const string invalidPathNameChars = "/*?<>|\"";
        private string[] exeExtensions = { ".exe", ".com", ".bat", ".cmd" };
        
        protected override bool InitializeServiceImp()
        {
            return true;
        }

        protected override void UnloadServiceImp()
        {

        }

        public bool IsValidFileName(string fileName)
        {
            if (fileName == null) { throw new ArgumentNullException("fileName");  }

            if (fileName.IndexOfAny(FileService.invalidPathNameChars.ToCharArray()) >= 0) 
                return false;

            if (fileName.IndexOf(':') != -1) 
                return false;

            if (fileName.IndexOf('\\') != -1) 
                return false;    

            // An empty name passes; only null throws.
            return true;
        }

        public bool IsValidPathName(string pathName)
        {
            if( pathName == null) { throw new ArgumentNullException("pathName"); }

            if( pathName.StartsWith(":")) 
                return false;

            // A colon is allowed only at index 1, after a drive letter: "C:\x" passes, while
            // "ab:c" and "C:\a:b" fail.
            int colonIndex = pathName.LastIndexOf(':');
            if (colonIndex != -1 && colonIndex != 1) 
                return false;

            if( pathName.IndexOfAny(FileService.invalidPathNameChars.ToCharArray()) >= 0) 
                return false;

            return true;
        }

        public string InvalidPathNameChars
        {
            get { return FileService.invalidPathNameChars;  }
        }

        public string FindFile(string file, bool addToPath)
        { 
            // Search order is the name as given (a relative name resolves against the current
            // directory), then the folder of the executing assembly, then the fixed folder under
            // Program Files. Returns null when none exists.
            string path = file;
            int lastSlash;
            Services.Tracer.Main.Info("Look in: " + path);

            // Check to see if the file already exists
            if (File.Exists(path) == false)
            {
                // Retry: Check to see if the executable resides in the same path
                // as oursleves
                path = System.Reflection.Assembly.GetExecutingAssembly().Location;
                lastSlash = path.LastIndexOf('\\');
                if( lastSlash >= 0 ) { path = path.Substring(0, lastSlash + 1) + file; }
                Services.Tracer.Main.Info("Look in: " + path);

                // Check to see if the file already exists
                if( File.Exists(path) == false )
                {
                    // Retry: Check common location for remote admin
                    path = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles) 
                        + @"\Common Files\Obrotro\Presentation Server - Administration Snap-in\" 
                        + file;
                    Services.Tracer.Main.Info("Look in: " + path);

                    // Check to see if the file already exists
                    if( File.Exists(path) == false )
                    {
                        return null;
                    }
                }
            }

            if (addToPath == false)
            {
                return path;
            }

            // Add path to PATH environment variable if not already there.
            string basePath;
            string envVar;
            lastSlash = path.LastIndexOf('\\');
            // A path with no backslash, such as a bare name found in the current directory, leaves
            // PATH unchanged.
            if (lastSlash > 0)
            {
                basePath = path.Substring(0, lastSlash);
                // Only the process-level PATH is read and changed, so the change lasts for this
                // process and the processes it starts.
                envVar = Environment.GetEnvironmentVariable("PATH", EnvironmentVariableTarget.Process);
                string[] envVarSplit = envVar.Split(';');
                foreach (string envPath in envVarSplit)
                {
                    // Compared case-insensitively but otherwise exactly, so an entry with a
                    // trailing backslash does not count as a match.
                    if (String.Compare(basePath, envPath, true, CultureInfo.CurrentCulture) == 0)
                    {
                        // The path we want to add exists in the PATH.  Good work Captain Kickass, return
                        // the final path now.
                        return path;
                    }
                }

                // Add path
                Environment.SetEnvironmentVariable("PATH", basePath + ';' + envVar, EnvironmentVariableTarget.Process);
            }

            return path;
        }

        public string AllFilesFilter
        {
            get { return this.allFilesFilter; }
        }

        public string GetExecutable(string commandLine)
        {
            if( commandLine == null) { throw new ArgumentNullException("commandLine"); }
            // Quoted form returns the text between the first two quotes: "C:\Program Files\a.exe"
            // -x gives C:\Program Files\a.exe. Empty quotes or a missing closing quote fall
            // through to the whitespace split, which keeps the leading quote.
            if (commandLine.StartsWith("\""))
            {
                int lastQuote = commandLine.IndexOf("\"", 1);
                if (lastQuote > 1 && lastQuote < commandLine.Length)
                {
                    return commandLine.Substring(1, lastQuote - 1);
                }
            }

            // Starting at our first character, figure out if we reached whitespace
            // and use the chars up to there, if any.
            for (int index = 0; index < commandLine.Length; index++)
            {
                if (char.IsWhiteSpace(commandLine, index))
                {
                    return commandLine.Substring(0, index);
                }
            }

            // We have only one character to deal with, return it.
            return commandLine;
        }

        public string GetExeFromCmdLine(string cmdLine)
        {
            // Grab executable and clean it up..
            if (string.IsNullOrEmpty(cmdLine)) { throw new ArgumentNullException("cmdLine"); }
            // Checked first because a trailing backslash would give an empty short name, which
            // HasExeExtension rejects with an exception.
            if (cmdLine.EndsWith(@"\", StringComparison.CurrentCulture))
            {
                return string.Empty;
            }
            // "C:\Tools\run" /q yields run and then run.exe; notepad.EXE file.txt yields
            // notepad.EXE unchanged.
            string exeName = GetShortFileName(GetExecutable(cmdLine));
            if (!HasExeExtension(exeName))
            {
                exeName += ".exe";
            }

            return exeName;
        }

        // HasExeExtension returns true if fileName has one of the standard
        // executable extensions. Otherwise it returns false.
        public bool HasExeExtension(string fileName)
        {
            if (string.IsNullOrEmpty(fileName)) { throw new ArgumentNullException("fileName"); }
            foreach (string exeExtension in exeExtensions)
            {
                // Matching ignores case, so ".EXE" counts.
                if (fileName.EndsWith(exeExtension, StringComparison.CurrentCultureIgnoreCase))
                {
                    return true;
                }
            }
            return false;
        }

        /*!
         *\brief return a quoted version of a path
         *
         * This function takes remvoes any quotes that exist in the string already and wraps the entire
         * string in quotes if its required.
         *  
         * \param path string containing path to return 
         * \return quoted version of requested path
         */
        public string QuotedPath(string path)
        {
            if (path == null) { throw new ArgumentNullException("path"); }

            // Get rid of all quotes
            path = path.Replace("\"", string.Empty);
            
            // Determine number of spaces
            if (path.Contains(" "))
            {
                // Only a space triggers quoting, not a tab. a "b" c becomes "a b c".
                return "\"" + path + "\"";
            }

            return path;
        }

        public string GetShortFileName(string fullName)
        {
            if (string.IsNullOrEmpty(fullName)) { throw new ArgumentNullException("fullName"); }
            // With no backslash the whole string is returned; a trailing backslash gives an empty
            // string.
            return fullName.Substring(fullName.LastIndexOf('\\') + 1);
        }

        // When strict is false, relative paths are allowed. When strict is true, a filename is required
        public string CombinePaths(string imaPath, string path1, string path2, bool strict)
        {
            if (path1 == null) { throw new ArgumentNullException("path1"); }
            if (string.IsNullOrEmpty(path2)) { throw new ArgumentNullException("path2"); }
            string basePath;

            // Check that path1 isn't just a policy
            if (string.IsNullOrEmpty (imaPath) == false && path1.StartsWith(imaPath))
            {
                // It is given as a policy; carve off everything up to and including the slash
                // at the end of the server name
                int slashPos = path1.IndexOf('\\', imaPath.Length);
                // With imaPath "P\" and path1 "P\srv\dir", basePath is "P\srv\" and path1 is
                // "dir"; that prefix is put back in front of every result.
                if (slashPos == -1)
                {
                    throw new ArgumentException("Invalid path: Looks like IMA path but does not contain server name");
                }
                basePath = path1.Substring(0, slashPos+1);
                path1 = path1.Substring(slashPos+1);
            }
            else
            {
                basePath = string.Empty;
            }

            path2 = MinimizePath(path2);
            // Checked after minimizing, so any path2 starting with a backslash, single or double,
            // is refused as UNC.
            if (path2.StartsWith(@"\\"))
            {
                throw new ArgumentException("Invalid path: UNC paths not supported", "path2");
            }

            // A drive-qualified path2 is absolute and replaces path1 entirely.
            if (path2.Contains(":"))
            {
                return basePath + path2;
            }

            if (string.IsNullOrEmpty(path1) == false)
            {
                path1 = MinimizePath(path1) + '\\';
                if (path1.StartsWith(@"\\"))
                {
                    throw new ArgumentException("Invalid path: UNC paths not supported", "path1");
                }
            }
            // The final MinimizePath removes any doubled separator from the join and resolves
            // "..": "C:\a" with "..\b.txt" gives "C:\b.txt".
            string fullPath = MinimizePath(path1 + path2);
            // With strict set, the result must carry a drive letter or be a bare file name: "x\y"
            // throws, "y.txt" passes.
            if (strict && fullPath.Contains(":") == false && fullPath.Contains(@"\"))
            {
                throw new ArgumentException("Invalid path: must be either absolute-path or just a filename");
            }

            return basePath + fullPath;
        }

        /// <summary>
        /// Strips quotes, drops empty inner components, "." and resolvable "..", and keeps a
        /// trailing backslash: "a\.\b\..\c\" gives "a\c\".
        /// </summary>
        public string MinimizePath(string path)
        {
            if (path == null) { throw new ArgumentNullException("path"); }

            // Trim off quotation marks, we really don't want any of them.
            path = path.Replace("\"", string.Empty);

            // See if this is an absolute path
            bool isAbsolute;
            if (path.IndexOf(':') == -1)
            {
                // Can't have a .. at the beginning of a relative path
                isAbsolute = false;
            }
            else
            {
                // An absolute path must start like "C:\": colon at index 1, no other colon, a
                // letter before it and a backslash after it; "C:" and "C:foo" throw.
                isAbsolute = true;
                if (path.IndexOf(':') != 1)
                {
                    throw new ArgumentException("Invalid path: colon in wrong place", "path");
                }
                if (path.IndexOf(':', 2) != -1)
                {
                    throw new ArgumentException("Invalid path: too many colons", "path");
                }
                if (!Char.IsLetter(path[0]))
                {
                    throw new ArgumentException("Invalid path: not a valid drive letter", "path");
                }
                if (path.Length < 3 || path[2] != '\\')
                {
                    throw new ArgumentException("Invalid path: can't have a relative path that starts with a drive letter", "path");
                }
            }

            List<string> pathComponents = new List<string>(path.Split('\\'));
            int curComponent = 0;
            while (curComponent < pathComponents.Count)
            {
                pathComponents[curComponent] = pathComponents[curComponent].Replace("\"", string.Empty);
                // The first and last components may be empty: a leading empty one marks a path
                // starting with a backslash, and a trailing one keeps a trailing backslash.
                if (curComponent > 0 && pathComponents[curComponent].Length == 0 && curComponent != pathComponents.Count - 1)
                {
                    // Removing and stepping back makes the increment below revisit the same index,
                    // which now holds the next component.
                    pathComponents.RemoveAt(curComponent--);
                }
                else if (pathComponents[curComponent] == ".")
                {
                    pathComponents.RemoveAt(curComponent--);
                }
                else if (pathComponents[curComponent] == "..")
                {
                    // Directly after the drive, ".." has nowhere to go and is dropped: "C:\..\x"
                    // gives "C:\x".
                    if (isAbsolute && curComponent == 1)
                    {
                        pathComponents.RemoveAt(curComponent--);
                    }
                    else if (curComponent > 0 && pathComponents[curComponent - 1] != "..")
                    {
                        // Removes the previous component and the "..", then steps back so the loop
                        // resumes at the component that followed. A leading "..", or one after
                        // another "..", is kept, so relative paths may climb above their start.
                        pathComponents.RemoveAt(--curComponent);
                        pathComponents.RemoveAt(curComponent--);
                    }
                }
                curComponent++;
            }

            // An absolute path that climbs back to its drive keeps the root backslash.
            if (isAbsolute && pathComponents.Count == 1)
            {
                pathComponents.Add(string.Empty);
            }

            // "a\.." resolves to nothing and throws here; "..\.." ends in ".." and throws below.
            if (pathComponents.Count == 0)
            {
                throw new ArgumentException("Invalid path: resolves to nothing", "path");
            }
            if (pathComponents[pathComponents.Count - 1] == "..")
            {
                throw new ArgumentException("Invalid path: does not have an absolute target", "path");
            }
            // A leading backslash, single or double, is read as a UNC start. It needs at least two
            // more components and comes back with two leading backslashes, so "\srv\share" and
            // "\\srv\share" both give "\\srv\share". Empty input is exempt and returns a single
            // backslash.
            if (pathComponents[0].Length == 0 && pathComponents.Count < 3 && path.Length > 0)
            {
                throw new ArgumentException("Invalid path: malformed UNC path", "path");
            }

            StringBuilder returnPathBuilder;
            if (pathComponents[0].Length == 0)
            {
                returnPathBuilder = new StringBuilder("\\" );
            }
            else
            {
                 returnPathBuilder = new StringBuilder(pathComponents[0]);
            }
            
            for (int curComp = 1; curComp < pathComponents.Count; curComp++)
            {
                returnPathBuilder.Append('\\');
                returnPathBuilder.Append(pathComponents[curComp]);
            }

            return returnPathBuilder.ToString();
        }
    }
}
