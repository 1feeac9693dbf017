// Stand-in for the interop library of Windows' ActiveX Data Objects (ADODB), whose connection the report centre's
// database page (062) fills from a connection string to show its provider and properties. A Windows COM component
// that Mono cannot create: the connection string is parsed here, each of its keywords one property, named with
// capitals as ADO names them ("Password", "Data Source").
using System.Collections;
using System.Data.Common;
using System.Globalization;

namespace ADODB
{
    public interface _Connection
    {
        string ConnectionString { get; set; }
        string Provider { get; }
        Properties Properties { get; }
    }

    public interface Connection : _Connection
    {
    }

    public class ConnectionClass : Connection
    {
        private readonly DbConnectionStringBuilder m_builder = new DbConnectionStringBuilder();

        public string ConnectionString
        {
            get { return m_builder.ConnectionString; }
            set { m_builder.ConnectionString = value; }
        }

        /// <summary>The OLE DB provider that the string names; ADO's default, the ODBC provider, when it names none.</summary>
        public string Provider
        {
            get { object provider; return m_builder.TryGetValue("Provider", out provider) ? (string)provider : "MSDASQL"; }
        }

        public Properties Properties
        {
            get
            {
                Properties properties = new Properties();
                foreach (string key in m_builder.Keys)
                {
                    properties.Add(new Property(CultureInfo.InvariantCulture.TextInfo.ToTitleCase(key), m_builder[key]));
                }
                return properties;
            }
        }
    }

    public class Properties : IEnumerable
    {
        private readonly ArrayList m_properties = new ArrayList();

        internal void Add(Property property) { m_properties.Add(property); }

        public IEnumerator GetEnumerator() { return m_properties.GetEnumerator(); }
    }

    public class Property
    {
        private readonly string m_name;
        private readonly object m_value;

        internal Property(string name, object value)
        {
            m_name = name;
            m_value = value;
        }

        public string Name { get { return m_name; } }

        public object Value { get { return m_value; } }
    }
}
