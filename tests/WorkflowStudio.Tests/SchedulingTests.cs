/*
 * Points windir at a temp folder so Win10Task.GetScheduleBytes reads job files from a Tasks folder
 * the test controls, and always restores the previous value afterwards.
 */
using System;
using System.IO;
using Obrotro.WorkflowStudio.Helpers.SchedHelper;
using Xunit;

namespace WorkflowStudio.Tests
{
    public class SchedulingTests
    {
        // Reads the job file kept in the Windows task folder (%windir%\Tasks); paths use
        // backslashes, so this runs with MONO_IOMAP=all as the test command sets.
        [Fact]
        public void ScheduleBytesAreReadFromTheJobsFileInTheTaskFolder()
        {
            string windir = Path.Combine(Path.GetTempPath(), "wfs-win-" + Guid.NewGuid().ToString("N"));
            string previous = Environment.GetEnvironmentVariable("windir");
            Guid jobId = Guid.NewGuid();
            Directory.CreateDirectory(Path.Combine(windir, "Tasks"));
            try
            {
                Environment.SetEnvironmentVariable("windir", windir);
                // Before the job file exists, the read fails with FileNotFoundException.
                Assert.Throws<FileNotFoundException>(() => Win10Task.GetScheduleBytes(jobId));

                // Job files are named "WFSJob_" plus the GUID in its default hyphenated form, with
                // a .job extension.
                string jobFile = Path.Combine(windir, "Tasks", "WFSJob_" + jobId.ToString() + ".job");
                File.WriteAllBytes(jobFile, new byte[] { 1, 2, 3 });

                Assert.Equal(new byte[] { 1, 2, 3 }, Win10Task.GetScheduleBytes(jobId));
            }
            finally
            {
                // If windir was not set before, the saved value is null, and setting null removes
                // the variable again.
                Environment.SetEnvironmentVariable("windir", previous);
                Directory.Delete(windir, true);
            }
        }
    }
}
