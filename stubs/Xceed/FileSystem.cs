// Stand-in for Xceed.FileSystem (the file/folder abstraction of the Xceed Zip for .NET library):
// only the members that DAL's CompressionHelper calls, working on real disk files, memory and streams.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;

namespace Xceed.FileSystem
{
    /// <summary>
    /// Xceed's AbstractFile also has members such as Exists, Create, Delete and CopyTo; this stub
    /// keeps only a name, attributes and reading.
    /// </summary>
    public abstract class AbstractFile
    {
        public abstract string Name { get; }

        public abstract FileAttributes Attributes { get; set; }

        public abstract Stream OpenRead();

        // Replaces the whole content of the file.
        internal abstract void WriteAllBytes(byte[] content);

        internal byte[] ReadAllBytes()
        {
            using (Stream source = OpenRead())
            using (MemoryStream copy = new MemoryStream())
            {
                source.CopyTo(copy);
                return copy.ToArray();
            }
        }
    }

    public abstract class AbstractFolder
    {
        // The files of this folder, with their paths relative to it ('/' separated).
        internal abstract IList<KeyValuePair<string, AbstractFile>> ListFiles(bool recursive);

        // Writes the given files under their relative paths.
        internal abstract void ReceiveFiles(IList<KeyValuePair<string, AbstractFile>> files, bool replaceExistingFiles);

        // Filters are name masks such as "*.dll"; none (or null) takes every file.
        public AbstractFile[] GetFiles(bool recursive, params object[] filters)
        {
            List<AbstractFile> result = new List<AbstractFile>();
            foreach (KeyValuePair<string, AbstractFile> item in ListFiles(recursive))
            {
                if (Matches(item.Value.Name, filters))
                    result.Add(item.Value);
            }
            return result.ToArray();
        }

        public void CopyFilesTo(AbstractFolder destinationFolder, bool recursive, bool replaceExistingFiles)
        {
            destinationFolder.ReceiveFiles(ListFiles(recursive), replaceExistingFiles);
        }

        /// <summary>
        /// Every filter is turned into a name mask through ToString, while Xceed's GetFiles also
        /// takes filter objects, such as attribute or size filters, that test more than the name.
        /// </summary>
        private static bool Matches(string name, object[] filters)
        {
            if (filters == null || filters.Length == 0)
                return true;
            foreach (object filter in filters)
            {
                string mask = "^" + Regex.Escape(filter.ToString()).Replace("\\*", ".*").Replace("\\?", ".") + "$";
                if (Regex.IsMatch(name, mask, RegexOptions.IgnoreCase))
                    return true;
            }
            return false;
        }
    }

    public class DiskFile : AbstractFile
    {
        private readonly string fullName;

        public DiskFile(string fullName)
        {
            this.fullName = fullName;
        }

        public override string Name
        {
            get { return Path.GetFileName(fullName); }
        }

        public override FileAttributes Attributes
        {
            get { return File.GetAttributes(fullName); }
            set { File.SetAttributes(fullName, value); }
        }

        public override Stream OpenRead()
        {
            return File.OpenRead(fullName);
        }

        internal override void WriteAllBytes(byte[] content)
        {
            File.WriteAllBytes(fullName, content);
        }
    }

    public class DiskFolder : AbstractFolder
    {
        private readonly string fullName;

        public DiskFolder(string fullName)
        {
            this.fullName = fullName;
        }

        internal override IList<KeyValuePair<string, AbstractFile>> ListFiles(bool recursive)
        {
            string root = new DirectoryInfo(fullName).FullName.TrimEnd('\\', '/');
            List<KeyValuePair<string, AbstractFile>> result = new List<KeyValuePair<string, AbstractFile>>();
            foreach (string path in Directory.GetFiles(root, "*", recursive ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly))
            {
                string relative = path.Substring(root.Length).TrimStart('\\', '/').Replace('\\', '/');
                result.Add(new KeyValuePair<string, AbstractFile>(relative, new DiskFile(path)));
            }
            return result;
        }

        internal override void ReceiveFiles(IList<KeyValuePair<string, AbstractFile>> files, bool replaceExistingFiles)
        {
            foreach (KeyValuePair<string, AbstractFile> item in files)
            {
                string target = Path.Combine(fullName, item.Key.Replace('/', Path.DirectorySeparatorChar));
                if (File.Exists(target) && !replaceExistingFiles)
                    continue;
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                File.WriteAllBytes(target, item.Value.ReadAllBytes());
                File.SetAttributes(target, item.Value.Attributes);
            }
        }
    }

    public class MemoryFile : AbstractFile
    {
        private byte[] content = new byte[0];
        private FileAttributes attributes = FileAttributes.Normal;

        public override string Name
        {
            get { return ""; }
        }

        public override FileAttributes Attributes
        {
            get { return attributes; }
            set { attributes = value; }
        }

        public override Stream OpenRead()
        {
            return new MemoryStream(content, false);
        }

        internal override void WriteAllBytes(byte[] content)
        {
            this.content = content;
        }
    }

    public class StreamFile : AbstractFile
    {
        private readonly Stream stream;
        private readonly string name;
        private FileAttributes attributes = FileAttributes.Normal;

        public StreamFile(Stream stream, string name)
        {
            this.stream = stream;
            this.name = name;
        }

        public override string Name
        {
            get { return name; }
        }

        public override FileAttributes Attributes
        {
            get { return attributes; }
            set { attributes = value; }
        }

        // Reads the stream from its start; the stream stays open for the next read.
        public override Stream OpenRead()
        {
            stream.Position = 0;
            MemoryStream copy = new MemoryStream();
            stream.CopyTo(copy);
            copy.Position = 0;
            return copy;
        }

        internal override void WriteAllBytes(byte[] content)
        {
            stream.Position = 0;
            stream.Write(content, 0, content.Length);
            stream.SetLength(content.Length);
        }
    }
}
