/*
 * Exercises the job status types: an Indicator that saves a Status in a job directory and reads it
 * back, and the rule that maps the stage a job was in to the matching failed stage. The first test
 * uses a fresh temporary directory, removed in finally, so no status file exists beforehand.
 */
using System;
using System.IO;
using Obrotro.CMI.ReportCentre.GenerateReport.JobStatus;
using Xunit;

namespace ReportCentre.Tests
{
    public class JobStatusTests
    {
        [Fact]
        public void Indicator_WritesTheStatusFileAndReadsItBack()
        {
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            try
            {
                Indicator indicator = new Indicator(dir);
                // Before anything is written, reading gives a status whose stage is None rather
                // than throwing.
                Assert.Equal(Stage.None, indicator.ReadStatus().Stage);

                Status status = new Status(Stage.Render, "rendering");
                // The warning flag must survive the round trip, which HasWarnings checks.
                status.SetWarning();
                indicator.WriteStatus(status);

                Status read = indicator.ReadStatus();
                Assert.Equal(Stage.Render, read.Stage);
                Assert.Equal(new[] { "rendering" }, read.Messages);
                Assert.True(read.HasWarnings);
                Assert.False(read.IsComplete);
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void FailedAtStage_MapsEachRunningStageToItsFailure()
        {
            Assert.Equal(Stage.READING_FAILED, Status.FailedAtStage(Stage.LoadReport));
            Assert.Equal(Stage.GENERATING_FAILED, Status.FailedAtStage(Stage.Execute));
            Assert.Equal(Stage.RENDERING_FAILED, Status.FailedAtStage(Stage.Render));
            Assert.Equal(Stage.DISSEMINATING_FAILED, Status.FailedAtStage(Stage.Disseminate));
            Assert.Equal(Stage.Failed, Status.FailedAtStage(Stage.Failed));
            // Finished has no failed counterpart, so it is out of range.
            Assert.Throws<ArgumentOutOfRangeException>(() => Status.FailedAtStage(Stage.Finished));

            Status failed = new Status(Stage.Failed, "stopped");
            Assert.True(failed.Failed);
            // Failed and Finished both count as complete, but only Failed reports failure.
            Assert.True(failed.IsComplete);
            Assert.True(new Status(Stage.Finished, "").IsComplete);
            Assert.False(new Status(Stage.Finished, "").Failed);
        }
    }
}
