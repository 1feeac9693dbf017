/*
 * Tests the report-centre and web-interface extensions in a console that the StartedConsole
 * fixture starts once for the class. A local report type that produces no output lets a
 * specification be saved without any of the suite's report types. The Run Now test finds that
 * saved specification among the specifications view's objects and activates its Run Now task
 * against the report-centre extension. While the task holds the thread, a WinForms timer answers
 * the console's message boxes. The jobs folder is listed before the run, so the new job directory
 * is found by difference and removed afterwards.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Obrotro.CMI.CmiFramework;
using Obrotro.CMI.CmiFramework.Types;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.ReportCentre.Interface;
using Obrotro.CMI.ReportCentre.Interface.ReportLog;
using Obrotro.CMI.ReportCentreExtension;
using Obrotro.WinFormsControls.Forms;
using Xunit;

namespace ConsoleFramework.Tests
{
    /// <summary>A report type of the test's own: this project holds none of the suite's report types.</summary>
    [Serializable]
    public class ServerCountReport : IReportType, IReportFormat
    {
        /// <summary>
        /// The event is never raised; it is declared only because the interface requires it.
        /// </summary>
        public event LogMessage LogMessage;
        public string DirectoryName { get { return "Text"; } }
        /// <summary>
        /// The report acts as its own single format, so Formats, DefaultFormat and the
        /// format-taking Render all lead back to this instance.
        /// </summary>
        public IReportFormat[] Formats { get { return new IReportFormat[] { this }; } }
        public IReportFormat DefaultFormat { get { return this; } }
        public Image Preview { get { return null; } }
        public ValidationError Validate() { return null; }
        public void Generate(Stream output) { }
        /// <summary>
        /// Rendering writes nothing and just hands back the output path it was given.
        /// </summary>
        public string Render(Stream dataSet, string outputPath) { return outputPath; }
        public string Render(Stream dataSet, string outputPath, IReportFormat format) { return outputPath; }
    }

    public class ExtensionJobTests : IClassFixture<StartedConsole>
    {
        private readonly StartedConsole m_console;

        public ExtensionJobTests(StartedConsole console)
        {
            m_console = console;
        }

        private static CollectionOfICmo CmosOfView(CollectionOfICmiTask tasks, string viewTask)
        {
            // Single throws if the view task is missing or appears twice, so a change in the set
            // of views fails the test here rather than later.
            ICmiTask view = tasks.Cast<ICmiTask>().Single(t => t.GetType().Name == viewTask);
            // Cmos is read by reflection on the runtime type, so any view task with a public Cmos
            // property works; if it has none, GetProperty returns null and the call throws.
            return (CollectionOfICmo)view.GetType().GetProperty("Cmos").GetValue(view, null);
        }

        [Fact]
        public void WebInterface_TheConfigurationServiceOfAHostAnswers()
        {
            // The web-interface extension's discovery reads the farm's sites from each named host's service.
            Assert.Empty(Obrotro.WI.ConfigLibraryImpl.Management.WIManagement.GetInstance().PopulateFrom(new[] { "localhost" }));
        }

        [Fact]
        public void ReportCentre_RunNowOnASavedSpecification_StartsItAsAJob()
        {
            ViewTreeNode reports = m_console.Snapin.RootNode.Children.Cast<ViewTreeNode>().Single(n => n.LocalisedName == "Report Center");
            // The Report Center node's result control must be created successfully before the
            // node's tasks are queried.
            Assert.NotNull(m_console.Snapin.CreateResultControl(reports));
            // What the specification wizard's Finish saves.
            ReportSpecification spec = new ReportSpecification();
            // A fresh GUID in "N" form (32 hex digits, no hyphens) keeps the name unique, so the
            // Single lookups below match only this run's specification and job.
            spec.Name = "Job " + Guid.NewGuid().ToString("N");
            spec.ReportType = new ServerCountReport();
            Assert.True(spec.SaveToFile());
            // Tasks is queried after SaveToFile, so the specifications view lists the file just
            // written.
            ICmo specCmo = CmosOfView(m_console.Snapin.Tasks(reports), "SpecificationsViewTask").Cast<ICmo>().Single(c => c.Name == spec.Name);
            ICmiTask runNow = specCmo.Tasks.Cast<ICmiTask>().OfType<Obrotro.CMI.ReportCentreExtension.CMOTypes.Spec.RunNowTask>().Single();
            // The extension that the specifications view hands its tasks.
            ICmiExtension reportCentre = m_console.Snapin.Framework.ExtensionList.Cast<ExtensionInfo>().Select(i => i.Extension).Single(e => e.GetType().Name == "RCExtension");
            CollectionOfICmo selected = new CollectionOfICmo();
            selected.Add(specCmo);
            // Answers the console's prompts: Yes to "run now", then closes any other message.
            Timer answer = new Timer();
            answer.Interval = 200;
            answer.Tick += delegate
            {
                foreach (CtxMessageBox box in Application.OpenForms.OfType<CtxMessageBox>().ToList())
                {
                    // yesButton is a private field read by reflection; when it is hidden the box
                    // offers no Yes, so the box is closed instead.
                    Button yes = (Button)typeof(CtxMessageBox).GetField("yesButton", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box);
                    if (yes.Visible) yes.PerformClick(); else box.Close();
                }
            };
            string jobs = Obrotro.CMI.ReportCentre.Configuration.Settings.Instance.StorageRoot.JobsRoot;
            // An absent jobs root counts as empty, so the later Except yields only the directories
            // this run created.
            string[] before = Directory.Exists(jobs) ? Directory.GetDirectories(jobs) : new string[0];
            answer.Start();
            try
            {
                runNow.Activate(m_console.Snapin.Framework, reportCentre, selected);
            }
            finally
            {
                // The finally stops the timer even if Activate throws, and deletes the
                // specification file either way; the job keeps its own copy, which is checked
                // below.
                answer.Dispose();
                spec.DeleteFile();
            }

            // Run Now saved the specification as a new job and started it: the jobs view lists it.
            string job = Assert.Single(Directory.GetDirectories(jobs).Except(before));
            // The job directory holds its own Specification.bin, which is loaded to confirm it
            // carries this run's name.
            Assert.Equal(spec.Name, ReportSpecification.Load(Path.Combine(job, "Specification.bin")).Name);
            Assert.Single(CmosOfView(m_console.Snapin.Tasks(reports), "JobsViewTask").Cast<ICmo>(), c => c.Name == spec.Name);
            // The recursive delete removes the job and its contents, so repeated runs do not pile
            // up jobs.
            Directory.Delete(job, true);
        }
    }
}
