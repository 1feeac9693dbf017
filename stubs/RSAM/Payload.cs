// Stand-in for RSAM, the COM library of the agents' payload envelope (variables plus attached files,
// sent by the monitoring agents and read by the loader and the web site). This replacement keeps
// the envelope in memory and stores it as a zip archive: "vars.txt" (name TAB value per line, with
// \t, \n, \r and \\ escaped) and each attached file under "files/". Opened files are unpacked into
// a folder below TempPath, which ObjectPath points into.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace RSAM
{
    public enum RSAMPayloadFileType
    {
        RSAM_FILETYPE_ATTACH = 0,
        RSAM_FILETYPE_CAB = 1
    }

    public class Var
    {
        private readonly string _name;

        internal Var(string name)
        {
            _name = name;
        }

        public string Name { get { return _name; } }

        public object Value { get; set; }
    }

    /// <summary>
    /// The envelope's variables. Reading an unknown name adds it (with an empty value), so a value
    /// can be set through the indexer.
    /// </summary>
    public class VarsCollection : IEnumerable
    {
        private readonly List<Var> _vars = new List<Var>();
        private readonly FilesCollection _files;

        internal VarsCollection(FilesCollection files)
        {
            _files = files;
        }

        public Var this[string name]
        {
            get
            {
                Var v = Find(name);
                if (v == null)
                {
                    v = new Var(name);
                    v.Value = string.Empty;
                    _vars.Add(v);
                }
                return v;
            }
        }

        public int Count { get { return _vars.Count; } }

        /// <summary>
        /// True for a variable of that name, or for an attached file of that name (the loader asks
        /// this before GetFile).
        /// </summary>
        public bool HasVar(string name)
        {
            return Find(name) != null || _files[name] != null;
        }

        public IEnumerator GetEnumerator()
        {
            return _vars.GetEnumerator();
        }

        internal Var Find(string name)
        {
            return _vars.Find(v => string.Equals(v.Name, name, StringComparison.OrdinalIgnoreCase));
        }

        internal void Clear()
        {
            _vars.Clear();
        }
    }

    public class File
    {
        internal File(string name, string objectPath, RSAMPayloadFileType type)
        {
            Name = name;
            ObjectPath = objectPath;
            FileType = type;
        }

        public string Name { get; private set; }

        /// <summary>Where the file's content is on disk.</summary>
        public string ObjectPath { get; private set; }

        public RSAMPayloadFileType FileType { get; private set; }
    }

    public class FilesCollection : IEnumerable
    {
        private readonly List<File> _files = new List<File>();

        /// <summary>The attached file of that name, or null.</summary>
        public File this[string name]
        {
            get { return _files.Find(f => string.Equals(f.Name, name, StringComparison.OrdinalIgnoreCase)); }
        }

        public int Count { get { return _files.Count; } }

        public void Add(string name, string path, RSAMPayloadFileType type, int flags)
        {
            if (!System.IO.File.Exists(path))
                throw new FileNotFoundException("Payload file to attach not found.", path);
            Remove(name);
            _files.Add(new File(name, path, type));
        }

        public void Remove(string name)
        {
            _files.RemoveAll(f => string.Equals(f.Name, name, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Writes all attached files into one archive at path and returns path.
        /// </summary>
        public string BreakOffCab(string path)
        {
            using (FileStream fs = new FileStream(path, FileMode.Create))
            using (ZipArchive zip = new ZipArchive(fs, ZipArchiveMode.Create))
            {
                foreach (File f in _files)
                    zip.CreateEntryFromFile(f.ObjectPath, f.Name);
            }
            return path;
        }

        public IEnumerator GetEnumerator()
        {
            return _files.GetEnumerator();
        }

        internal void Clear()
        {
            _files.Clear();
        }
    }

    public interface IPayload
    {
        string TempPath { get; set; }
        VarsCollection Vars { get; }
        FilesCollection Files { get; }
        File GetFile(string name);
        bool HasFile(string name);
        void OpenFrom(string path);
        void OpenFromBuffer(byte[] buffer);
        void Save();
        void SaveAs(string path);
        void Close();
    }

    public interface Payload : IPayload
    {
    }

    public class PayloadClass : Payload
    {
        private const string VarsEntry = "vars.txt";
        private const string FilesPrefix = "files/";

        private readonly FilesCollection _files = new FilesCollection();
        private readonly VarsCollection _vars;
        private string _path;
        private string _unpackDir;

        public PayloadClass()
        {
            _vars = new VarsCollection(_files);
        }

        public string TempPath { get; set; }

        public VarsCollection Vars { get { return _vars; } }

        public FilesCollection Files { get { return _files; } }

        /// <summary>The attached file of that name; throws when there is none.</summary>
        public File GetFile(string name)
        {
            File f = _files[name];
            if (f == null)
                throw new FileNotFoundException("The payload has no file of this name.", name);
            return f;
        }

        public bool HasFile(string name)
        {
            return _files[name] != null;
        }

        public void OpenFrom(string path)
        {
            using (FileStream fs = System.IO.File.OpenRead(path))
                Read(fs);
            _path = path;
        }

        public void OpenFromBuffer(byte[] buffer)
        {
            using (MemoryStream ms = new MemoryStream(buffer))
                Read(ms);
            _path = null;
        }

        /// <summary>Writes the envelope back where it was opened from.</summary>
        public void Save()
        {
            if (_path == null)
                throw new InvalidOperationException("The payload was not opened from a file; use SaveAs.");
            SaveAs(_path);
        }

        public void SaveAs(string path)
        {
            string tmp = path + ".tmp";
            using (FileStream fs = new FileStream(tmp, FileMode.Create))
            using (ZipArchive zip = new ZipArchive(fs, ZipArchiveMode.Create))
            {
                ZipArchiveEntry varsEntry = zip.CreateEntry(VarsEntry);
                using (StreamWriter w = new StreamWriter(varsEntry.Open(), new UTF8Encoding(false)))
                {
                    foreach (Var v in _vars)
                        w.Write(Escape(v.Name) + "\t" + Escape(Convert.ToString(v.Value)) + "\n");
                }
                foreach (File f in _files)
                    zip.CreateEntryFromFile(f.ObjectPath, FilesPrefix + f.Name);
            }
            if (System.IO.File.Exists(path))
                System.IO.File.Delete(path);
            System.IO.File.Move(tmp, path);
            _path = path;
        }

        /// <summary>Forgets the envelope and removes its unpacked files.</summary>
        public void Close()
        {
            _vars.Clear();
            _files.Clear();
            _path = null;
            if (_unpackDir != null && Directory.Exists(_unpackDir))
                Directory.Delete(_unpackDir, true);
            _unpackDir = null;
        }

        private void Read(Stream stream)
        {
            Close();
            string baseDir = string.IsNullOrEmpty(TempPath) ? Path.GetTempPath() : TempPath;
            _unpackDir = Path.Combine(baseDir, "rsam_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(_unpackDir);
            using (ZipArchive zip = new ZipArchive(stream, ZipArchiveMode.Read))
            {
                foreach (ZipArchiveEntry entry in zip.Entries)
                {
                    if (entry.FullName == VarsEntry)
                    {
                        using (StreamReader r = new StreamReader(entry.Open(), Encoding.UTF8))
                        {
                            string line;
                            while ((line = r.ReadLine()) != null)
                            {
                                int tab = line.IndexOf('\t');
                                if (tab < 0)
                                    continue;
                                _vars[Unescape(line.Substring(0, tab))].Value = Unescape(line.Substring(tab + 1));
                            }
                        }
                    }
                    else if (entry.FullName.StartsWith(FilesPrefix, StringComparison.Ordinal) && entry.Name.Length > 0)
                    {
                        string name = entry.FullName.Substring(FilesPrefix.Length);
                        string target = Path.Combine(_unpackDir, Guid.NewGuid().ToString("N") + "_" + Path.GetFileName(name));
                        entry.ExtractToFile(target);
                        _files.Add(name, target, RSAMPayloadFileType.RSAM_FILETYPE_ATTACH, 0);
                    }
                }
            }
        }

        private static string Escape(string s)
        {
            return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
        }

        private static string Unescape(string s)
        {
            StringBuilder sb = new StringBuilder(s.Length);
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] == '\\' && i + 1 < s.Length)
                {
                    char c = s[++i];
                    sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
                }
                else
                    sb.Append(s[i]);
            }
            return sb.ToString();
        }
    }
}
