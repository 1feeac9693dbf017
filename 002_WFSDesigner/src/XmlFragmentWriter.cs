/*
 * An XmlTextWriter that writes an XML fragment. It leaves out the XML declaration and any
 * xmlns:xsd and xmlns:xsi declarations. The _skip flag links three overrides: it is set when one
 * of those attributes starts, it suppresses the attribute's value, and it is cleared at the
 * attribute's end.
 */
using System.IO;
using System.Xml;
using System.Text;

namespace WFSDesigner
{
    public class XmlFragmentWriter : XmlTextWriter
    {
        private bool _skip;

        public XmlFragmentWriter(TextWriter w)
            :
            base(w) { }

        public XmlFragmentWriter(Stream w, System.Text.Encoding encoding)
            :
            base(w, encoding) { }

        /// <summary>
        /// FileMode.Create replaces any existing file, and FileShare.None keeps others from opening
        /// it while it is being written.
        /// </summary>
        public XmlFragmentWriter(string filename, System.Text.Encoding encoding)
            :
            base(new FileStream(filename, FileMode.Create, FileAccess.Write, FileShare.None), encoding) { }

        public override void WriteStartAttribute(string prefix, string localName, string ns)
        {
            if (prefix == "xmlns")
            {
                if (localName == "xsd" || localName == "xsi")
                {
                    _skip = true;
                    return;
                }
            }
            // <t:Worklfow xmlns:xsi="abc" .../> => <t:Worklfow .../>
            base.WriteStartAttribute(prefix, localName, ns);
        }

        public override void WriteString(string text)
        {
            // Only the value of a skipped namespace attribute is dropped; text everywhere else is
            // written as normal.
            if (_skip)
            {
                return;
            }
            base.WriteString(text);
        }

        public override void WriteEndAttribute()
        {
            if (_skip)
            {
                // The flag is cleared here so that the next attribute and any text after it are
                // written again.
                _skip = false;
                return;
            }
            base.WriteEndAttribute();
        }

        public override void WriteStartDocument()
        {
            // Do not start document - avoid writting <XML>
        }
    }
}
