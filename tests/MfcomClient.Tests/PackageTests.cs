/*
 * Tests how NetRadePackage reads a package profile, which is an XML file listing applications with
 * an icon path and file type associations, and how FtaData is built from a farm file type. Each
 * test instance gets its own temporary folder: the constructor creates it and Dispose deletes it
 * with everything in it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using MetaFrameCOM;
using NetRadePkg;
using Xunit;

namespace MfcomClient.Tests
{
    public class PackageTests : IDisposable
    {
        /// <summary>
        /// The "N" format gives 32 hex digits without hyphens, so each instance gets a separate
        /// folder.
        /// </summary>
        private readonly string dir = Path.Combine(Path.GetTempPath(), "radepkg" + Guid.NewGuid().ToString("N"));

        public PackageTests() { Directory.CreateDirectory(dir); }
        public void Dispose() { Directory.Delete(dir, true); }

        // a 1x1 32-bit icon file
        private static byte[] IconFile()
        {
            var bmp = new List<byte>();
            foreach (int v in new[] { 40, 1, 2 }) bmp.AddRange(BitConverter.GetBytes(v));
            bmp.AddRange(BitConverter.GetBytes((short)1)); bmp.AddRange(BitConverter.GetBytes((short)32));
            for (int i = 0; i < 6; i++) bmp.AddRange(BitConverter.GetBytes(0));
            bmp.AddRange(new byte[] { 0, 0, 255, 255, 0, 0, 0, 0 });
            var ico = new List<byte> { 0, 0, 1, 0, 1, 0, 1, 1, 0, 0, 1, 0, 32, 0 };
            ico.AddRange(BitConverter.GetBytes(bmp.Count)); ico.AddRange(BitConverter.GetBytes(22));
            ico.AddRange(bmp);
            return ico.ToArray();
        }

        private string Package()
        {
            // The profile's Icon attribute names a.ico, so the icon is written into the same
            // folder as the profile.
            File.WriteAllBytes(Path.Combine(dir, "a.ico"), IconFile());
            string path = Path.Combine(dir, "p.profile");
            // Editor has two file types: Text, with two extensions, a MIME type and an executable,
            // and Ini, with only an extension. Viewer has no icon and no file types, which gives
            // the empty collections checked below.
            File.WriteAllText(path, "<Package><Application Name='Editor' Icon='a.ico'>" +
                "<FileType Name='Text' Description='Text file'><Extension>.txt</Extension><Extension>.log</Extension><MimeType>text/plain</MimeType><Executable>edit.exe</Executable></FileType>" +
                "<FileType Name='Ini'><Extension>.ini</Extension></FileType></Application>" +
                "<Application Name='Viewer' /></Package>");
            return path;
        }

        [Fact]
        public void ReadsApplicationsIconsAndFileTypesOfAPackage()
        {
            using (NetRadePackage package = NetRadePackage.CreateInstance(Package()))
            {
                var apps = package.PkgApps.ToList();
                Assert.Equal(new[] { "Editor", "Viewer" }, apps.Select(a => a.Name));
                var ftas = apps[0].FTAs.ToList();
                Assert.Equal(new[] { "Text", "Ini" }, ftas.Select(f => f.Name));
                Assert.Equal(new[] { ".txt", ".log" }, ftas[0].Extensions);
                byte[] icon = apps[0].Icons.Single();
                // These are checked against the first and third bytes that IconFile wrote.
                Assert.Equal(0, icon[0]);
                Assert.Equal(1, icon[2]);
                Assert.Empty(apps[1].Icons);
                Assert.Empty(apps[1].FTAs);
            }
        }

        [Fact]
        public void AFileThatIsNoPackageGivesNoInstance()
        {
            string path = Path.Combine(dir, "x.profile");
            File.WriteAllText(path, "<Other/>");
            // A file whose root element is not Package gives null rather than an exception.
            Assert.Null(NetRadePackage.CreateInstance(path));
        }

        [Fact]
        public void EachReadOfPkgAppsStartsAFreshPassButOneEnumerationSharesItsPosition()
        {
            using (NetRadePackage package = NetRadePackage.CreateInstance(Package()))
            {
                // Each read of PkgApps starts a new pass, so both counts are 2.
                Assert.Equal(2, package.PkgApps.Count());
                Assert.Equal(2, package.PkgApps.Count());
                IEnumerable<NetRadePkgApp> once = package.PkgApps;
                // First stops after Editor, and the shared position stays there.
                Assert.Equal("Editor", once.First().Name);
                // the enumerable is its own enumerator, so a second loop goes on from where the first stopped
                Assert.Equal("Viewer", once.First().Name);
            }
        }

        [Fact]
        public void FileTypeFromTheFarmCopiesItsArraysAndRejectsAMissingOne()
        {
            IMetaFrameFileType3 fta = new MetaFrameFileTypeClass { Name2 = "Text", Description2 = "d", Extensions2 = new object[] { ".txt" }, MimeTypes2 = new object[0], Executables2 = new object[] { "a.exe" } };
            var data = new FtaData(fta);
            // The object arrays from the farm come back as string arrays.
            Assert.Equal(new[] { ".txt" }, data.Extensions);
            Assert.Equal(new[] { "a.exe" }, data.Executables);
            fta.MimeTypes2 = null;
            // A null MimeTypes2 makes the constructor throw, while the empty array used above was
            // accepted.
            Assert.Throws<NullReferenceException>(() => new FtaData(fta));
        }
    }
}
