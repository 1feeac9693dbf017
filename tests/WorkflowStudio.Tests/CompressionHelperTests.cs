/*
 * Checks how CompressionHelper turns a project folder into zip bytes and back. The constructor
 * builds a small project under a unique temp root: a .wfsp project file, a .xoml workflow, and a
 * bin subfolder holding a four-byte dll. Dispose deletes it all. Tests compress this folder with
 * or without subfolders, then extract the whole archive to disk, pull single entries out by
 * extension, or check a zip file saved on disk.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using DAL;
using Xunit;

namespace WorkflowStudio.Tests
{
    public class CompressionHelperTests : IDisposable
    {
        private readonly string root = Path.Combine(Path.GetTempPath(), "wfs-dal-" + Guid.NewGuid().ToString("N"));

        public CompressionHelperTests()
        {
            Directory.CreateDirectory(Path.Combine(root, "project", "bin"));
            File.WriteAllText(Path.Combine(root, "project", "Sales.wfsp"), "<WorkflowProject Name=\"Sales\" />");
            File.WriteAllText(Path.Combine(root, "project", "Sales.xoml"), "<SequentialWorkflowActivity />");
            // The bytes are arbitrary; the tests only compare them byte for byte after the round
            // trip.
            File.WriteAllBytes(Path.Combine(root, "project", "bin", "Sales.dll"), new byte[] { 77, 90, 1, 2 });
        }

        public void Dispose()
        {
            Directory.Delete(root, true);
        }

        [Fact]
        public void ProjectFolderSurvivesCompressAndExtract()
        {
            CompressionHelper helper = new CompressionHelper();
            // True includes subfolders, so bin/Sales.dll is in the archive.
            byte[] zip = helper.CompressDirectoryToStream(Path.Combine(root, "project"), true);

            string target = Path.Combine(root, "restored");
            helper.ExtractFromStream(zip, target);

            Assert.Equal("<WorkflowProject Name=\"Sales\" />", File.ReadAllText(Path.Combine(target, "Sales.wfsp")));
            Assert.Equal(new byte[] { 77, 90, 1, 2 }, File.ReadAllBytes(Path.Combine(target, "bin", "Sales.dll")));
            // The name comes from the project file's Name attribute, "Sales".
            Assert.Equal("Sales", helper.GetWorkflowNameFromProject(target));
            Assert.True(helper.ProjectDirectoryContainsCompiledAssembly(target));
        }

        [Fact]
        public void ExtractsEachPartByExtensionFromTheArchive()
        {
            CompressionHelper helper = new CompressionHelper();
            byte[] zip = helper.CompressDirectoryToStream(Path.Combine(root, "project"), true);

            // Each extract call returns the raw bytes of the entry with that extension, decoded
            // here as UTF-8.
            Assert.Equal("<SequentialWorkflowActivity />", System.Text.Encoding.UTF8.GetString(helper.ExtractWorkflowXOMLCompressedStream(zip)));
            Assert.Equal("<WorkflowProject Name=\"Sales\" />", System.Text.Encoding.UTF8.GetString(helper.ExtractWorkflowProjectFromCompressedStream(zip)));
            // The dll sits in a subfolder of the archive.
            Assert.Equal(new byte[] { 77, 90, 1, 2 }, helper.ExtractAssemblyFromCompressedStream(zip));
        }

        [Fact]
        public void NonRecursiveCompressLeavesSubfoldersOut()
        {
            CompressionHelper helper = new CompressionHelper();
            byte[] zip = helper.CompressDirectoryToStream(Path.Combine(root, "project"), false);

            // Without recursion the bin folder is left out, so no dll is found and the result is
            // null, while the top-level project file is still there.
            Assert.Null(helper.ExtractAssemblyFromCompressedStream(zip));
            Assert.NotNull(helper.ExtractWorkflowProjectFromCompressedStream(zip));
        }

        [Fact]
        public void ChecksAZipFileOnDiskForProjectAndAssembly()
        {
            CompressionHelper helper = new CompressionHelper();
            string withAssembly = Path.Combine(root, "full.zip");
            File.WriteAllBytes(withAssembly, helper.CompressDirectoryToStream(Path.Combine(root, "project"), true));
            string xomlOnly = Path.Combine(root, "xoml.zip");
            // This archive holds only a .xoml, with no project file and no dll, so both checks
            // below must fail for it.
            using (ZipArchive archive = ZipFile.Open(xomlOnly, ZipArchiveMode.Create))
            {
                using (StreamWriter writer = new StreamWriter(archive.CreateEntry("Sales.xoml").Open()))
                {
                    writer.Write("<SequentialWorkflowActivity />");
                }
            }

            Assert.True(helper.IsValidCompressedWorkflowProject(withAssembly));
            Assert.True(helper.HasCompiledAssembly(withAssembly));
            Assert.False(helper.IsValidCompressedWorkflowProject(xomlOnly));
            Assert.False(helper.HasCompiledAssembly(xomlOnly));
        }

        [Fact]
        public void MissingFolderCompressesToNull()
        {
            CompressionHelper helper = new CompressionHelper();

            // A folder that does not exist gives null rather than an exception.
            Assert.Null(helper.CompressDirectoryToStream(Path.Combine(root, "missing"), true));
        }
    }
}
