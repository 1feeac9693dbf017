/*
 * Tests report dissemination against a temporary report made for each test: index.html and
 * img/chart.png under report. CopyToDirectory copies either the whole report folder or a single
 * file to a destination under m_root. With archiving on and the destination already present, it
 * writes to a numbered sibling folder instead, and it does not change the arguments' Destination.
 * Further tests cover serialising disseminators while keeping the shared method instances, e-mail
 * address validation, and the settings control each method supplies.
 */
using System;
using System.Collections;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using Obrotro.CMI.ReportCentre.Dissemination;
using Obrotro.CMI.ReportCentre.Dissemination.CopyingToDirectory;
using Obrotro.CMI.ReportCentre.Dissemination.MailingTo;
using System.Windows.Forms;
using Xunit;

namespace ReportCentre.Tests
{
    public class DisseminationTests : IDisposable
    {
        private readonly string m_root = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));

        public DisseminationTests()
        {
            // CreateDirectory also makes the report folder, so both levels exist before the files
            // are written.
            Directory.CreateDirectory(Path.Combine(m_root, "report", "img"));
            File.WriteAllText(Path.Combine(m_root, "report", "index.html"), "report");
            File.WriteAllText(Path.Combine(m_root, "report", "img", "chart.png"), "chart");
        }

        public void Dispose()
        {
            Directory.Delete(m_root, true);
        }

        [Fact]
        public void CopyToDirectory_CopiesTheWholeReport_AndArchivesBesideAnExistingCopy()
        {
            // The destination is m_root\out, with archiving on; the Archive check further down
            // shows that the third argument sets it.
            DestinationDirArguments args = new DestinationDirArguments(m_root, "out", true);
            Assert.True(args.AreValid, args.ErrorMessage);
            Disseminator copier = CopyToDirectory.Instance.CreateDisseminator(args, null);

            // Disseminating a folder copies the whole tree, img included.
            copier.Disseminate(Path.Combine(m_root, "report"));
            Assert.Equal("chart", File.ReadAllText(Path.Combine(m_root, "out", "img", "chart.png")));

            copier.Arguments = new DestinationDirArguments(m_root, "out", true);
            // "out" already exists and archiving is on, so the copy goes to "out_1"; a single file
            // source copies only that file.
            copier.Disseminate(Path.Combine(m_root, "report", "index.html"));
            Assert.Equal("report", File.ReadAllText(Path.Combine(m_root, "out_1", "index.html")));
            Assert.False(File.Exists(Path.Combine(m_root, "out_1", "img", "chart.png")));
        }

        [Fact]
        public void CopyToDirectory_ArchivingAgainWithTheSameArguments_NumbersFromTheConfiguredFolder()
        {
            DestinationDirArguments args = new DestinationDirArguments(m_root, "out", true);
            Disseminator copier = CopyToDirectory.Instance.CreateDisseminator(args, null);

            copier.Disseminate(Path.Combine(m_root, "report", "index.html"));
            // The second run finds "out" in place and writes to "out_1".
            copier.Disseminate(Path.Combine(m_root, "report", "index.html"));
            Assert.True(File.Exists(Path.Combine(m_root, "out_1", "index.html")));
            // The arguments still name "out", so later numbering starts again from the configured
            // folder.
            Assert.Equal(Path.Combine(m_root, "out"), args.Destination);
        }

        [Fact]
        public void Disseminators_SurviveSerialisation_WithTheSharedMethod()
        {
            CollectionOfDisseminator list = new CollectionOfDisseminator();
            list.Add(CopyToDirectory.Instance.CreateDisseminator(new DestinationDirArguments(m_root, "out", false), null));
            Hashtable mail = new Hashtable();
            mail["toAddresses"] = "ops@example.com";
            // The mail disseminator gets null as its first argument, and its address settings come
            // from the Hashtable.
            list.Add(MailTo.Instance.CreateDisseminator(null, mail));

            BinaryFormatter formatter = new BinaryFormatter();
            MemoryStream stream = new MemoryStream();
            formatter.Serialize(stream, list);
            stream.Position = 0;
            CollectionOfDisseminator read = (CollectionOfDisseminator)formatter.Deserialize(stream);

            // Same rather than Equal: deserialisation gives back the shared method instance, not a
            // copy.
            Assert.Same(CopyToDirectory.Instance, read[0].Method);
            // The arguments travel with each disseminator, so the destination and address come
            // back as they were saved.
            Assert.Equal(Path.Combine(m_root, "out"), ((DestinationDirArguments)read[0].Arguments).Destination);
            Assert.Same(MailTo.Instance, read[1].Method);
            Assert.Equal("ops@example.com", ((AddressArguments)read[1].Arguments).ToAddresses);
        }

        [Fact]
        public void AddressArguments_AcceptDisplayNames_AndRejectAnEmptyEntryWithItsMessage()
        {
            Hashtable good = new Hashtable();
            // A display name with an angle-bracketed address and a ";"-separated second address
            // are both accepted.
            good["toAddresses"] = "Ops Team <ops@example.com>; admin@example.com";
            good["fromAddress"] = "reports@example.com";
            Assert.True(new AddressArguments(good).AreValid);

            Hashtable bad = new Hashtable();
            // The trailing ";" leaves an empty entry, which makes the arguments invalid and
            // produces the message checked below.
            bad["toAddresses"] = "ops@example.com;";
            bad["fromAddress"] = "reports@example.com";
            AddressArguments args = new AddressArguments(bad);
            Assert.False(args.AreValid);
            Assert.Contains("not a valid e-mail address", args.ErrorMessage);
        }

        [Fact]
        public void EveryAvailableMethod_GivesASettingsControl_ThatEditsItsArguments()
        {
            // Disposing the panel also disposes the controls created inside it.
            using (Panel parent = new Panel())
            {
                foreach (Method method in AvailableMethods.List)
                {
                    // Each control is added to the parent it was given and must implement
                    // IArgumentsControl.
                    Control control = method.CreateControl(parent);
                    Assert.Same(parent, control.Parent);
                    Assert.IsAssignableFrom<IArgumentsControl>(control);
                }

                IArgumentsControl copy = (IArgumentsControl)CopyToDirectory.Instance.CreateControl(parent);
                copy.Arguments = new DestinationDirArguments(m_root, "out", true);
                // Arguments set on the control read back with the same destination and archive
                // flag.
                DestinationDirArguments edited = (DestinationDirArguments)copy.Arguments;
                Assert.Equal(Path.Combine(m_root, "out"), edited.Destination);
                Assert.True(edited.Archive);
            }
        }
    }
}
