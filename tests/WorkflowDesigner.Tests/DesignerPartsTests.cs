/*
 * Covers two designer pieces. The first test serializes a Snippet through XmlFragmentWriter and
 * checks that the text lacks the XML declaration and the xsi and xsd namespace declarations. It
 * then embeds the text under a root element and deserializes it back. The second test fills
 * JobInspectionGlobals.JobIdToTempPathDict, a static map shared with the rest of the process. It
 * checks that CleanUpTempDirectories deletes the existing directory, does not throw on one that
 * was never created, and empties the map.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using Obrotro.WorkflowStudio.CustomActivities;
using Obrotro.WorkflowStudio.WFSJobInspection;
using WFSDesigner;
using Xunit;

namespace WorkflowDesigner.Tests
{
    // The designer (002) exports snippets through XmlFragmentWriter; the job inspection window (078)
    // keeps the directories it exported jobs' projects to until the management window closes.
    public class DesignerPartsTests
    {
        [Fact]
        public void ExportedSnippetHasNoDeclarationNorSchemaNamespacesAndReadsBack()
        {
            XmlDocument markup = new XmlDocument();
            markup.LoadXml("<Xoml><CodeActivity x:Name=\"a\" xmlns:x=\"http://schemas.microsoft.com/winfx/2006/xaml\" /></Xoml>");
            // Xoml is an XmlElement, so the markup document's root element is carried as a node
            // and comes back as one.
            CustomActivity.Snippet snippet = new CustomActivity.Snippet { Id = "7", Name = "Copy files", Description = "two steps", Xoml = markup.DocumentElement };

            StringWriter text = new StringWriter();
            // A plain XmlTextWriter would receive a declaration and the xsi and xsd declarations
            // from XmlSerializer; the asserts below require XmlFragmentWriter to leave them out.
            new XmlSerializer(typeof(CustomActivity.Snippet)).Serialize(new XmlFragmentWriter(text), snippet);

            Assert.DoesNotContain("<?xml", text.ToString());
            Assert.DoesNotContain("xmlns:xsi", text.ToString());
            Assert.DoesNotContain("xmlns:xsd", text.ToString());

            // Export puts the fragment under the root of the exported file, as import reads it.
            XmlDocument file = new XmlDocument();
            file.LoadXml("<Snippets/>");
            XmlDocumentFragment fragment = file.CreateDocumentFragment();
            // InnerXml parses the text as content, where an XML declaration would not be allowed,
            // so this step also depends on the declaration being absent.
            fragment.InnerXml = text.ToString();
            file.DocumentElement.AppendChild(fragment);
            CustomActivity.Snippet read = (CustomActivity.Snippet)new XmlSerializer(typeof(CustomActivity.Snippet)).Deserialize(new XmlNodeReader(file.DocumentElement.FirstChild));
            Assert.Equal("Copy files", read.Name);
            Assert.Equal("7", read.Id);
            Assert.Equal("CodeActivity", read.Xoml.FirstChild.LocalName);
        }

        [Fact]
        public void CleanUpDeletesTheJobsExportDirectoriesAndForgetsThem()
        {
            string exported = Path.Combine(Path.GetTempPath(), "inspection-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(exported, "Flow"));
            File.WriteAllText(Path.Combine(exported, "Flow", "Flow.xoml"), "<x/>");
            // This path is never created, so cleanup must get past a directory that does not exist
            // and still forget its entry.
            string gone = Path.Combine(Path.GetTempPath(), "inspection-" + Guid.NewGuid().ToString("N"));
            JobInspectionGlobals.JobIdToTempPathDict[Guid.NewGuid()] = exported;
            JobInspectionGlobals.JobIdToTempPathDict[Guid.NewGuid()] = gone;

            JobInspectionGlobals.CleanUpTempDirectories();

            Assert.False(Directory.Exists(exported));
            Assert.Empty(JobInspectionGlobals.JobIdToTempPathDict);
        }
    }
}
