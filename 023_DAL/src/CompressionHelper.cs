using System;
using System.Linq;
using Xceed.Zip;
using Xceed.FileSystem;
using System.IO;

namespace DAL
{
    public class CompressionHelper
    {
        private string rootFolder = "";
        public string RootFolder
        {
            get
            {
                return rootFolder;
            }
            set
            {
                rootFolder = value;
                // This keeps one trailing separator. For example, "C:\proj" becomes "C:\proj\",
                // and "C:\proj\" is left unchanged.
                if (!rootFolder.EndsWith("\\"))
                {
                    rootFolder += "\\";
                }
            }
        }

        public CompressionHelper()
        {
            // Sets the zip library's license before any archive object is created by this
            // instance.
            Xceed.Zip.Licenser.LicenseKey = "YOUR_XCEED_ZIP_LICENSE_KEY";
        }

         public bool IsValidWorkflowProjectDirectory(string projectDir)
        {
            // Subfolders are searched too. A missing projectDir makes GetFiles throw instead of
            // returning false.
            string[] files = System.IO.Directory.GetFiles(projectDir, "*.wfsp", System.IO.SearchOption.AllDirectories);
            if (files.Count() > 0)
            {
                return true;
            }
            return false;
        }

         /// <summary>
         /// Reads the Name attribute of the first WorkflowProject element in the first .wfsp found.
         /// GetFiles does not guarantee an order when several exist. Returns an empty string when
         /// there is no file, no such element, or no Name attribute.
         /// </summary>
         public string GetWorkflowNameFromProject(string projectDir)
         {
             string[] files = System.IO.Directory.GetFiles(projectDir, "*.wfsp", System.IO.SearchOption.AllDirectories);
             if (files.Count() == 0)
             {
                 return "";
             }

             //retrieve the wfsp - gives the name of the workflow
             System.Xml.XmlDocument xDoc = new System.Xml.XmlDocument();
             // With no resolver, loading does not fetch external DTDs or entities the file refers
             // to.
             xDoc.XmlResolver = null;
             xDoc.Load(files[0]);
             System.Xml.XmlNodeList nameList = xDoc.GetElementsByTagName("WorkflowProject");
             if (nameList != null)
             {
                 // GetElementsByTagName returns an empty list when nothing matches, and Item(0) is
                 // then null.
                 System.Xml.XmlNode node = nameList.Item(0);
                 if (node != null && node.Attributes["Name"] != null)
                 {
                     return node.Attributes["Name"].InnerText;
                 }
             }
             return "";
         }
    
        /// <summary>
        /// Takes a physical directory string and compresses all its contents into memory as a Zip file
        /// </summary>
        /// <param name="targetDir">the physical directory we'll copy</param>
        /// <returns>a zipped byte[] with the contents of the root directory</returns>
        public byte[] CompressDirectoryToStream(string targetDir, bool recurse)
        {
            //if the source directory doesn't exist, return null:
            if (!Directory.Exists(targetDir))
            {
                // A missing folder is signalled with null, not an exception.
                return null;
            }

            //make sure to add the backslash
            if (!targetDir.EndsWith("\\"))
            {
                targetDir += "\\";
            }

            //set the target directory
            DiskFolder sourceFolder = new DiskFolder(targetDir);

            //create a target zip archive in RAM
            MemoryFile ramFile = new MemoryFile();
            ZipArchive zipArchive = new ZipArchive(ramFile);

            //copy the files over
            sourceFolder.CopyFilesTo(zipArchive, recurse, true);

            //turn off the readonly properties:
            AbstractFile[] files = zipArchive.GetFiles(true, null);
            foreach (AbstractFile file in files)
            {
                if ((file.Attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                {
                    file.Attributes = FileAttributes.Normal;
                }
            }
            
            //retrieve the byte[] and return it
            using (MemoryStream sourceStream = new MemoryStream())
            {
                //get a stream to read the files from
                using (Stream stream = ramFile.OpenRead())
                {
                    //using a small buffer
                    byte[] buffer = new byte[1024];
                    int bytesRead;

                    //read the bytes and write them to the target stream
                    while ((bytesRead = stream.Read(buffer, 0, buffer.Length)) > 0)
                    {
                        sourceStream.Write(buffer, 0, bytesRead);
                    }
                }

                //convert the source stream to a byte array
                byte[] memoryStreamContent = sourceStream.ToArray();

                return memoryStreamContent;
            }

        }

        /// <summary>
        /// Utility method to read in a file and extract all the contents to a target folder
        /// </summary>
        /// <param name="compressedFile"></param>
        /// <param name="targetFolder"></param>
        public void ExtractZipToDirectory(string compressedFile, string targetFolder)
        {
            //read in the file that the user has chosen
            ZipArchive sourceZip = new ZipArchive(new DiskFile(compressedFile));

            //create the output directory
            DiskFolder targetDirectory = new DiskFolder(targetFolder);

            //overwrite all the files
            sourceZip.CopyFilesTo(targetDirectory, true, true);
        }

        /// <summary>
        /// Takes a byte[] that was read in and hopefully contains a compressed workflow project
        /// and decompresses its contents and stores it on disk.
        /// </summary>
        /// <param name="content"></param>
        /// <param name="targetFolder"></param>
        public void ExtractFromStream(byte[] content, string targetFolder)
        {
            //no bytes were passed in..no-op
            if (content == null)
            {
                return;
            }

            //put the byte[] in a memory stream
            MemoryStream ms = new MemoryStream(content);

            //set up the compressed components
            StreamFile ramFile = new StreamFile(ms, "RAMFile");
            ZipArchive zipFile = new ZipArchive(ramFile);
            DiskFolder targetDirectory = new DiskFolder(targetFolder);

            //overwrite all the files to unzip to disk
            zipFile.CopyFilesTo(targetDirectory, true, true);
        }

        /// <summary>
        /// Matching is case-insensitive and includes the dot. For example, "Flow.WFSP" matches
        /// ".wfsp". Returns the first match in array order, or null.
        /// </summary>
        private AbstractFile GetFileByExtension(AbstractFile[] files, string fileExtension)
        {
            foreach (AbstractFile file in files)
            {
                if (String.Compare(System.IO.Path.GetExtension(file.Name), fileExtension, true) == 0)
                {
                    return file;
                }
            }
            return null;
        }

        /// <summary>
        /// A null file gives null, so callers can pass GetFileByExtension's result straight in.
        /// </summary>
        public byte[] ExtractFileContent(AbstractFile file)
        {
            if (file == null)
            {
                return null;
            }

            using (MemoryStream sourceStream = new MemoryStream())
            {
                using (Stream stream = file.OpenRead())
                {
                    byte[] buffer = new byte[1024];
                    int bytesRead;

                    while ((bytesRead = stream.Read(buffer, 0, buffer.Length)) > 0)
                    {
                        sourceStream.Write(buffer, 0, bytesRead);
                    }
                }

                return sourceStream.ToArray();
            }
        }

        public bool IsValidCompressedWorkflowProject(string compressedFile)
        {
            //read in the file that the user has chosen
            ZipArchive sourceZip = new ZipArchive(new DiskFile(compressedFile));
            // GetFiles(true) looks inside subfolders of the archive as well.
            AbstractFile projectFile = GetFileByExtension(sourceZip.GetFiles(true), ".wfsp");
            if (projectFile != null)
            {
                return true;
            }

            return false;
        }

        public bool HasCompiledAssembly(string compressedFile)
        {
            //read in the file that the user has chosen
            ZipArchive sourceZip = new ZipArchive(new DiskFile(compressedFile));
            AbstractFile projectAssembly = GetFileByExtension(sourceZip.GetFiles(true), ".dll");
            if (projectAssembly != null)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns the path of the first compiled dll in a workflow project directory
        /// </summary>
        /// <param name="projectDir"></param>
        /// <returns>the dll path, or an empty string if there is none</returns>
        public string GetProjectAssemblyName(string projectDir)
        {
            // Returns a full path from GetFiles. When several .dll files exist, which one comes
            // first is not defined.
            string[] files = System.IO.Directory.GetFiles(projectDir, "*.dll", System.IO.SearchOption.AllDirectories);
            if (files.Count() > 0)
            {
                return files[0];
            }
            return "";
        }

        public bool ProjectDirectoryContainsCompiledAssembly(string projectDir)
        {
            string assemblyName = GetProjectAssemblyName(projectDir);
            // This relies on GetProjectAssemblyName returning an empty string, not null, when
            // there is no dll.
            if (assemblyName.Length>0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns the bytes of the first .xoml entry, or null if there is none. Unlike
        /// ExtractFromStream, a null input is not handled: the MemoryStream constructor throws
        /// ArgumentNullException.
        /// </summary>
        public byte[] ExtractWorkflowXOMLCompressedStream(byte[] compressedContent)
        {
            //put the byte[] in a memory stream
            MemoryStream ms = new MemoryStream(compressedContent);

            //set up the compressed components
            StreamFile ramFile = new StreamFile(ms, "RAMFile");
            ZipArchive zipFile = new ZipArchive(ramFile);
            AbstractFile projectFile = GetFileByExtension(zipFile.GetFiles(true), ".xoml");
            if (projectFile != null)
            {
                byte[] xomlFile = this.ExtractFileContent(projectFile);
                return xomlFile;
            }

            return null;
        }

        /// <summary>
        /// Returns the first .wfsp entry's bytes, or null. A null input throws, as in the method
        /// above.
        /// </summary>
        public byte[] ExtractWorkflowProjectFromCompressedStream(byte[] compressedContent)
        {
        //put the byte[] in a memory stream
            MemoryStream ms = new MemoryStream(compressedContent);

            //set up the compressed components
            StreamFile ramFile = new StreamFile(ms, "RAMFile");
            ZipArchive zipFile = new ZipArchive(ramFile);
            AbstractFile projectFile = GetFileByExtension(zipFile.GetFiles(true), ".wfsp");
            if (projectFile != null)
            {
                byte[] wfsp = this.ExtractFileContent(projectFile);
                return wfsp;
            }

            return null;
        }

        /// <summary>
        /// Returns only the first .dll entry even when the archive holds several.
        /// </summary>
        public byte[] ExtractAssemblyFromCompressedStream(byte[] compressedContent)
        {
            //put the byte[] in a memory stream
            MemoryStream ms = new MemoryStream(compressedContent);

            //set up the compressed components
            StreamFile ramFile = new StreamFile(ms, "RAMFile");
            ZipArchive zipFile = new ZipArchive(ramFile);
            AbstractFile projectFile = GetFileByExtension(zipFile.GetFiles(true), ".dll");
            if (projectFile != null)
            {
                byte[] csproj = this.ExtractFileContent(projectFile);
                return csproj;
            }

            return null;
        }
    }

    public class CompressionContent
    {
        public byte[] Content { get; set; }
    }
}
