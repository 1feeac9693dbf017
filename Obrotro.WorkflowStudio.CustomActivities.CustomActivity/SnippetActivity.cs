using System;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Drawing.Design;
using System.IO;
using System.Runtime.Serialization;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Design;
using System.Workflow.ComponentModel.Serialization;
using System.Xml;

namespace Obrotro.WorkflowStudio.CustomActivities
{
    public static partial class CustomActivity
    {
        /// <summary>
        /// The toolbox class behind every snippet: dropping it creates the snippet's own activities,
        /// through SnippetToolboxItem, rather than an activity of this type.
        /// </summary>
        [ToolboxItem(typeof(SnippetToolboxItem))]
        public class SnippetActivity : Activity
        {
        }

        /// <summary>
        /// Creates the activities held in a snippet's markup (SnippetXoml: the Xoml element, whose
        /// children are the activities). It travels to the designer on the clipboard, so it carries
        /// the markup and the name through serialization.
        /// </summary>
        [Serializable]
        public class SnippetToolboxItem : ActivityToolboxItem
        {
            private string snippetXoml;
            private string snippetDisplayName;

            public SnippetToolboxItem(Type type)
                : base(type)
            {
            }

            private SnippetToolboxItem(SerializationInfo info, StreamingContext context)
            {
                Deserialize(info, context);
            }

            public string SnippetXoml
            {
                get { return snippetXoml; }
                set { snippetXoml = value; }
            }

            public string SnippetDisplayName
            {
                get { return snippetDisplayName; }
                set
                {
                    snippetDisplayName = value;
                    DisplayName = value;
                }
            }

            protected override void Serialize(SerializationInfo info, StreamingContext context)
            {
                base.Serialize(info, context);
                info.AddValue("SnippetXoml", snippetXoml);
                info.AddValue("SnippetDisplayName", snippetDisplayName);
            }

            protected override void Deserialize(SerializationInfo info, StreamingContext context)
            {
                base.Deserialize(info, context);
                snippetXoml = info.GetString("SnippetXoml");
                snippetDisplayName = info.GetString("SnippetDisplayName");
            }

            /// <summary>
            /// Each child element of the Xoml element is read back as an activity, with the host's
            /// services so that custom activity types resolve.
            /// </summary>
            protected override IComponent[] CreateComponentsCore(IDesignerHost host)
            {
                ArrayList activities = new ArrayList();
                if (string.IsNullOrEmpty(snippetXoml))
                {
                    return new IComponent[0];
                }
                XmlDocument document = new XmlDocument();
                document.XmlResolver = null;
                document.LoadXml(snippetXoml);
                WorkflowMarkupSerializer serializer = new WorkflowMarkupSerializer();
                DesignerSerializationManager manager = new DesignerSerializationManager(host);
                using (manager.CreateSession())
                {
                    foreach (XmlNode node in document.DocumentElement.ChildNodes)
                    {
                        if (node.NodeType != XmlNodeType.Element)
                        {
                            continue;
                        }
                        using (XmlReader reader = XmlReader.Create(new StringReader(node.OuterXml)))
                        {
                            Activity activity = serializer.Deserialize(new WorkflowMarkupSerializationManager(manager), reader) as Activity;
                            if (activity != null)
                            {
                                activities.Add(activity);
                            }
                        }
                    }
                }
                return (IComponent[])activities.ToArray(typeof(IComponent));
            }
        }
    }
}
