/*
 * Tests XmlHelper's XPath-based reads and writes on small documents loaded from strings. The cases
 * cover setting and reading attributes, the errors raised when a query or attribute finds nothing,
 * and copying nodes between documents. Each test loads its own documents through Load, so no state
 * is shared.
 */
using System;
using System.Xml;
using Obrotro.WorkflowStudio.Helpers;
using Xunit;

namespace WorkflowStudio.Helpers.Tests
{
    public class XmlHelperTests
    {
        private static XmlDocument Load(string xml)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(xml);
            return doc;
        }

        [Fact]
        public void SetNodeAttribute_UpdatesOrAddsTheAttributeOnEveryMatchedNode()
        {
            XmlDocument doc = Load("<runtimes><runtime name='a' state='old'/><runtime name='b'/></runtimes>");

            // With a null source node, the query runs from the document. Every matched runtime
            // gets the value: it is updated on a and added on b.
            XmlHelper.SetNodeAttribute(doc, null, "/runtimes/runtime", "state", "started");

            Assert.Equal("started", XmlHelper.GetNodeAttribute(doc, "/runtimes/runtime[@name='a']", "state"));
            Assert.Equal("started", XmlHelper.GetNodeAttribute(doc, "/runtimes/runtime[@name='b']", "state"));
        }

        [Fact]
        public void GetNodeAttribute_WithoutAName_NeedsExactlyOneAttribute()
        {
            XmlDocument doc = Load("<root><one id='7'/><two id='8' kind='x'/></root>");

            // With a null name, the node's single attribute is returned.
            Assert.Equal("7", XmlHelper.GetNodeAttribute(doc, "/root/one", null));

            ArgumentException ex = Assert.Throws<ArgumentException>(() => XmlHelper.GetNodeAttribute(doc, "/root/two", null));
            // The node two has both id and kind, so an unnamed lookup is ambiguous, and the error
            // names attrName.
            Assert.Equal("attrName", ex.ParamName);

            ex = Assert.Throws<ArgumentException>(() => XmlHelper.GetNodeAttribute(doc, "/root/two", "missing"));
            // A named attribute that is missing is reported with its name in the message.
            Assert.Contains("missing", ex.Message);
        }

        [Fact]
        public void QueriesThatFindNoNode_NameTheQueryInTheError()
        {
            XmlDocument doc = Load("<root/>");

            // The query runs relative to the given node. Since child/none matches nothing, the
            // error names the query parameter and holds the query text.
            ArgumentException ex = Assert.Throws<ArgumentException>(() => XmlHelper.CreateNode(doc, doc.DocumentElement, "child/none", "added"));
            Assert.Equal("query", ex.ParamName);
            Assert.Contains("child/none", ex.Message);

            ArgumentNullException nullEx = Assert.Throws<ArgumentNullException>(() => XmlHelper.SetNodeAttribute(doc, null, null, "a", "b"));
            // A null query with a null source node is reported against srcNode.
            Assert.Equal("srcNode", nullEx.ParamName);
        }

        [Fact]
        public void CopyNodes_WithoutASourceQuery_CopiesTheRootUnderTheTargetNode()
        {
            XmlDocument src = Load("<workflow id='w1'><step/></workflow>");
            XmlDocument tgt = Load("<project><workflows/></project>");

            // A null source query copies the whole root element of src, children included, under
            // the target node.
            XmlHelper.CopyNodes(src, null, tgt, "/project/workflows");

            XmlNode copied;
            // The node from the out parameter is not used; only the existence of the copied path
            // is checked.
            Assert.True(XmlHelper.DoesNodeExist(tgt, "/project/workflows/workflow[@id='w1']/step", out copied));
        }
    }
}
