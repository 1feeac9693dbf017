// Stand-in for Xceed.Zip (the zip archive of the Xceed Zip for .NET library): a ZipArchive folder
// over any AbstractFile, handing the zip format on to System.IO.Compression. Each change is written
// back to the archive's file at once, as the callers read that file right after.
using System;
using System.Collections.Generic;
using System.IO;
using Xceed.FileSystem;
using Compression = System.IO.Compression;

namespace Xceed.Zip
{
    /// <summary>
    /// Xceed itself will not work without a valid key, while any value, null included, is accepted
    /// here.
    /// </summary>
    public static class Licenser
    {
        // Kept as given; this stand-in checks no key.
        public static string LicenseKey { get; set; }
    }

    /// <summary>
    /// Xceed's ZipArchive can batch several changes into one write between BeginUpdate and
    /// EndUpdate; this stub has neither and rewrites the whole archive on every change.
    /// </summary>
    public class ZipArchive : AbstractFolder
    {
        private readonly AbstractFile zipFile;

        public ZipArchive(AbstractFile zipFile)
        {
            this.zipFile = zipFile;
        }

        internal override IList<KeyValuePair<string, AbstractFile>> ListFiles(bool recursive)
        {
            List<KeyValuePair<string, AbstractFile>> result = new List<KeyValuePair<string, AbstractFile>>();
            using (Compression.ZipArchive archive = OpenArchive(Compression.ZipArchiveMode.Read, null))
            {
                if (archive == null)
                    return result;
                foreach (Compression.ZipArchiveEntry entry in archive.Entries)
                {
                    string name = entry.FullName.Replace('\\', '/');
                    if (name.EndsWith("/") || (!recursive && name.Contains("/")))
                        continue;
                    result.Add(new KeyValuePair<string, AbstractFile>(name, new ZippedFile(this, entry.FullName)));
                }
            }
            return result;
        }

        internal override void ReceiveFiles(IList<KeyValuePair<string, AbstractFile>> files, bool replaceExistingFiles)
        {
            Update(delegate(Compression.ZipArchive archive)
            {
                foreach (KeyValuePair<string, AbstractFile> item in files)
                {
                    Compression.ZipArchiveEntry existing = archive.GetEntry(item.Key);
                    if (existing != null)
                    {
                        if (!replaceExistingFiles)
                            continue;
                        existing.Delete();
                    }
                    Compression.ZipArchiveEntry entry = archive.CreateEntry(item.Key);
                    entry.ExternalAttributes = (int)item.Value.Attributes & 0xFF;
                    using (Stream source = item.Value.OpenRead())
                    using (Stream target = entry.Open())
                    {
                        source.CopyTo(target);
                    }
                }
            });
        }

        // Null when the archive's file is still empty (nothing written yet).
        internal Compression.ZipArchive OpenArchive(Compression.ZipArchiveMode mode, MemoryStream buffer)
        {
            byte[] content = zipFile.ReadAllBytes();
            if (content.Length == 0 && mode == Compression.ZipArchiveMode.Read)
                return null;
            if (buffer == null)
                buffer = new MemoryStream(content, false);
            else
            {
                buffer.Write(content, 0, content.Length);
                buffer.Position = 0;
            }
            return new Compression.ZipArchive(buffer, mode, true);
        }

        internal void Update(Action<Compression.ZipArchive> change)
        {
            using (MemoryStream buffer = new MemoryStream())
            {
                using (Compression.ZipArchive archive = OpenArchive(Compression.ZipArchiveMode.Update, buffer))
                {
                    change(archive);
                }
                zipFile.WriteAllBytes(buffer.ToArray());
            }
        }
    }

    // A file inside a ZipArchive, read and changed through it.
    internal class ZippedFile : AbstractFile
    {
        private readonly ZipArchive archive;
        private readonly string entryName;

        public ZippedFile(ZipArchive archive, string entryName)
        {
            this.archive = archive;
            this.entryName = entryName;
        }

        public override string Name
        {
            get { return entryName.Substring(entryName.Replace('\\', '/').LastIndexOf('/') + 1); }
        }

        public override FileAttributes Attributes
        {
            get
            {
                using (Compression.ZipArchive zip = archive.OpenArchive(Compression.ZipArchiveMode.Read, null))
                {
                    int attributes = zip.GetEntry(entryName).ExternalAttributes & 0xFF;
                    return attributes == 0 ? FileAttributes.Normal : (FileAttributes)attributes;
                }
            }
            set
            {
                archive.Update(delegate(Compression.ZipArchive zip)
                {
                    zip.GetEntry(entryName).ExternalAttributes = (int)value & 0xFF;
                });
            }
        }

        public override Stream OpenRead()
        {
            using (Compression.ZipArchive zip = archive.OpenArchive(Compression.ZipArchiveMode.Read, null))
            using (Stream source = zip.GetEntry(entryName).Open())
            {
                MemoryStream copy = new MemoryStream();
                source.CopyTo(copy);
                copy.Position = 0;
                return copy;
            }
        }

        internal override void WriteAllBytes(byte[] content)
        {
            archive.Update(delegate(Compression.ZipArchive zip)
            {
                zip.GetEntry(entryName).Delete();
                using (Stream target = zip.CreateEntry(entryName).Open())
                {
                    target.Write(content, 0, content.Length);
                }
            });
        }
    }
}
