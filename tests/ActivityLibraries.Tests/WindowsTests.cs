/*
 * Runs the Windows file and script activities inside workflows built from XAML markup, then checks
 * both the run's outcome and the file system. Each copy or move test works in its own folder,
 * named by a fresh GUID under the temp path, and deletes it recursively in finally even when an
 * assertion fails. Copy tests read the copy count from Int32Output on the activity, found by name
 * in the completed workflow's definition. The move and script tests expect the run to end
 * terminated and then check which files remain.
 */
using System;
using System.IO;
using System.Linq;
using System.Workflow.Runtime;
using Obrotro.WorkflowStudio.ActivityLibrary.Windows;
using WorkflowRuns;
using Xunit;

namespace ActivityLibraries.Tests
{
    public class WindowsTests
    {
        // CopyFiles copies the files that match its pattern into each destination folder, making the folders it lacks.
        [Fact]
        public void CopyFilesCopiesTheMatchingFilesToEachDestination()
        {
            // A GUID name keeps this run's folders apart from any other run in the shared temp
            // path.
            string root = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(Path.Combine(root, "src"));
            // Each file holds its own name as content; c.log is there so the *.txt pattern has
            // something to leave out.
            foreach (string name in new[] { "a.txt", "b.txt", "c.log" })
            {
                File.WriteAllText(Path.Combine(root, "src", name), name);
            }
            // DestinationDirectories is a collection, so it is filled with property-element
            // syntax, one FolderWithConstructor per folder; "one" and "two" do not exist yet.
            string xoml = WorkflowRunner.Flow("xmlns:w=\"clr-namespace:Obrotro.WorkflowStudio.ActivityLibrary.Windows;Assembly=Obrotro.WorkflowStudio.ActivityLibrary.Windows\""
                + " xmlns:e=\"clr-namespace:Obrotro.WorkflowStudio.CustomActivities.Editors;Assembly=Obrotro.WorkflowStudio.CustomActivities.Editors\"",
                "<w:CopyFiles x:Name=\"copyFiles\" SourceFolder=\"" + root + "/src\" FileName=\"*.txt\"><w:CopyFiles.DestinationDirectories>"
                + "<e:FolderWithConstructor Value=\"" + root + "/one\" /><e:FolderWithConstructor Value=\"" + root + "/two\" /></w:CopyFiles.DestinationDirectories></w:CopyFiles>");
            try
            {
                WorkflowCompletedEventArgs completed = WorkflowRunner.Start(xoml).Completed();
                // Two matching files times two destinations gives 4 copies; c.log adds nothing.
                Assert.Equal(4, ((CopyFiles)completed.WorkflowDefinition.GetActivityByName("copyFiles")).Int32Output);
                // The names are sorted because the order GetFiles returns them in is not fixed;
                // only destination "two" is checked.
                Assert.Equal(new[] { "a.txt", "b.txt" }, Directory.GetFiles(Path.Combine(root, "two")).Select(Path.GetFileName).OrderBy(n => n));
            }
            finally
            {
                // The recursive delete also removes the destination folders the activity created
                // under root.
                Directory.Delete(root, true);
            }
        }

        // With subfolders included each nested file is copied once: a file listed twice failed its second copy and stopped the run.
        [Fact]
        public void CopyFilesWithSubfoldersCopiesEachNestedFileOnce()
        {
            string root = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(Path.Combine(root, "src", "sub"));
            File.WriteAllText(Path.Combine(root, "src", "a.txt"), "a");
            File.WriteAllText(Path.Combine(root, "src", "sub", "b.txt"), "b");
            // StopCopyOnException makes any failed copy end the run, so a duplicate copy would
            // show up as a failure here.
            string xoml = WorkflowRunner.Flow("xmlns:w=\"clr-namespace:Obrotro.WorkflowStudio.ActivityLibrary.Windows;Assembly=Obrotro.WorkflowStudio.ActivityLibrary.Windows\""
                + " xmlns:e=\"clr-namespace:Obrotro.WorkflowStudio.CustomActivities.Editors;Assembly=Obrotro.WorkflowStudio.CustomActivities.Editors\"",
                "<w:CopyFiles x:Name=\"copyFiles\" SourceFolder=\"" + root + "/src\" FileName=\"*.txt\" IncludeSubDirectories=\"True\" StopCopyOnException=\"True\"><w:CopyFiles.DestinationDirectories>"
                + "<e:FolderWithConstructor Value=\"" + root + "/one\" /></w:CopyFiles.DestinationDirectories></w:CopyFiles>");
            try
            {
                WorkflowCompletedEventArgs completed = WorkflowRunner.Start(xoml).Completed();
                // One file at the top and one in sub into a single destination: 2 copies, not 3.
                Assert.Equal(2, ((CopyFiles)completed.WorkflowDefinition.GetActivityByName("copyFiles")).Int32Output);
                // The nested file keeps its relative path, so the sub folder is recreated under
                // the destination.
                Assert.True(File.Exists(Path.Combine(root, "one", "sub", "b.txt")));
            }
            finally
            {
                Directory.Delete(root, true);
            }
        }

        // A destination that names the source folder in another spelling is refused, and the source files stay.
        [Fact]
        public void MoveFilesToTheSourceFolderInAnotherSpellingKeepsTheFiles()
        {
            string root = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(Path.Combine(root, "src"));
            File.WriteAllText(Path.Combine(root, "src", "a.txt"), "a");
            // "src/." resolves to src itself, so source and destination are the same folder
            // written two ways.
            string xoml = WorkflowRunner.Flow("xmlns:w=\"clr-namespace:Obrotro.WorkflowStudio.ActivityLibrary.Windows;Assembly=Obrotro.WorkflowStudio.ActivityLibrary.Windows\"",
                "<w:MoveFiles x:Name=\"moveFiles\" SourceDirectory=\"" + root + "/src\" DestinationDirectory=\"" + root + "/src/.\" FileName=\"*.txt\" OverwriteExistingFiles=\"True\" />");
            try
            {
                // Start is not followed by Completed here, because this run is expected to end
                // terminated.
                WorkflowRunner run = WorkflowRunner.Start(xoml);
                // The file is still in src with its original content, so the move neither deleted
                // it nor overwrote it.
                Assert.Equal("a", File.ReadAllText(Path.Combine(root, "src", "a.txt")));
                Assert.IsType<WorkflowTerminatedEventArgs>(run.Result);
            }
            finally
            {
                Directory.Delete(root, true);
            }
        }

        // Inline command code and an embedded script are written to script files in the temp folder, which each run removes
        // again, here where the scripts cannot start.
        [Theory]
        [InlineData("<w:CommandScript x:Name=\"commandScript\" CommandCode=\"echo done\" />", "*.bat")]
        [InlineData("<w:WindowsScript x:Name=\"windowsScript\" EmbeddedScript=\"WScript.Echo 1\" />", "*.vbs")]
        public void ScriptActivitiesWithInlineCodeRemoveTheirScriptFiles(string activity, string scriptFiles)
        {
            // Temp-folder files matching the pattern are recorded first, so files that were
            // already there do not count against this run.
            string[] before = Directory.GetFiles(Path.GetTempPath(), scriptFiles);
            string xoml = WorkflowRunner.Flow("xmlns:w=\"clr-namespace:Obrotro.WorkflowStudio.ActivityLibrary.Windows;Assembly=Obrotro.WorkflowStudio.ActivityLibrary.Windows\"", activity);
            WorkflowRunner run = WorkflowRunner.Start(xoml);
            Assert.IsType<WorkflowTerminatedEventArgs>(run.Result);
            // The set difference leaves only script files that this run created and did not
            // delete.
            Assert.Empty(Directory.GetFiles(Path.GetTempPath(), scriptFiles).Except(before));
        }
    }
}
