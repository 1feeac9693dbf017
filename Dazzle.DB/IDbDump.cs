using System.Xml;

namespace Dazzle.DB
{
    /// <summary>
    /// An object that writes its state into a diagnostic XML dump: DbDumpChild adds its own element
    /// under parent, DbDumpSelf writes its values into an element already made for it.
    /// </summary>
    public interface IDbDump
    {
        void DbDumpChild(XmlElement parent, string options);
        void DbDumpSelf(XmlElement e, string options);
    }
}
