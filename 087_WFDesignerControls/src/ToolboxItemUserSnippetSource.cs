/*
 * Builds toolbox items from a user snippet XML file, creating that file with an empty Snippets
 * root if it does not exist yet. Each Snippet element is deserialized and wrapped in a
 * SnippetSelfHostToolboxItem placed under the MySnippets category.
 */
using System;
using System.Collections.Generic;
using Obrotro.WorkflowStudio.Common;
using System.Xml.Serialization;
using System.Xml;
using System.Reflection;
using static Obrotro.WorkflowStudio.CustomActivities.CustomActivity;
using Obrotro.WorkflowStudio.WFSResources.Properties;
using System.IO;
using Obrotro.WorkflowStudio.Helpers;
namespace WFDesignerControls
{
    public class ToolboxItemUserSnippetSource : IToolboxItemSource
    {
        private IServiceProvider serviceProvider;
        private IUserInterfaceService userInterfaceService;

        public ToolboxItemUserSnippetSource(IServiceProvider serviceProvider, IUserInterfaceService userInterfaceService)
        {
            this.serviceProvider = serviceProvider;
            this.userInterfaceService = userInterfaceService;
        }

        public List<SelfHostToolboxItem> GetToolboxItems()
        {
            List<SelfHostToolboxItem> toolboxItems = new List<SelfHostToolboxItem>();

            string userSnippetPath = userInterfaceService.GetUserSnippetPath();

            if (!File.Exists(userSnippetPath))
            {
                // The using block closes the writer, so the new file is complete on disk before it
                // is loaded below.
                using (XmlWriter writer = XmlWriter.Create(userSnippetPath))
                {
                    XmlDocument document = new XmlDocument();
                    XmlHelper.AddDeclaration(document, "1.0", "utf-8", null);
                    XmlNode root = XmlHelper.CreateUnappendedNode(document, "Snippets");
                    XmlHelper.AppendNode(document, null, root);
                    document.Save(writer);
                }
            }

            XmlDocument doc = new XmlDocument();
            // With no resolver, the loader does not fetch external resources such as DTDs
            // referenced by the file.
            doc.XmlResolver = null;
            doc.Load(userSnippetPath);
            Assembly snippetAssembly = Assembly.GetAssembly(typeof(Snippet));
            XmlSerializer serializer = new XmlSerializer(typeof(Snippet));
            // The leading // matches Snippet elements at any depth, not only direct children of
            // the root.
            XmlNodeList nodes = doc.SelectNodes("//Snippet");

            foreach (XmlNode node in nodes)
            {
                // No exception handling surrounds this call, so an element the serializer rejects
                // stops the whole scan instead of being skipped.
                Snippet snippet = serializer.Deserialize(new XmlNodeReader(node)) as Snippet;

                if (snippet != null)
                {
                    SelfHostToolboxItem item = null;

                    // The item names the SnippetActivity type but takes its assembly name from the
                    // assembly that contains Snippet.
                    item = new SnippetSelfHostToolboxItem(snippet, typeof(SnippetActivity).FullName, snippetAssembly.FullName, this.serviceProvider);

                    string categoryPath = Resources.MySnippets;
                    item.TreePath = categoryPath;

                    // Items whose component class could not be resolved are dropped rather than
                    // shown.
                    if (item.ComponentClass != null)
                    {
                        toolboxItems.Add(item);
                    }
                }
            }

            return toolboxItems;
        }
    }
}
