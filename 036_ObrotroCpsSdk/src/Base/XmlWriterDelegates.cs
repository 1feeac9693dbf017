/*
 * Delegate signatures for writing an object, whole or one property group, to XML.
 */
using System.Xml;

namespace Obrotro.CpsSdk.Base {
    internal delegate void XmlWriterDelegate( object o, XmlWriter writer );

    internal delegate void XmlGroupWriterDelegate( object o, int groupId, XmlWriter writer );
}
