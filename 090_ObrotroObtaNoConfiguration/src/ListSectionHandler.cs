using System;
using System.Collections;
using System.Configuration;
using System.Xml;

namespace Obrotro.ObtaNo.Configuration
{
	/// <summary>
	/// ListSectionHandler handles configuration sections that declare themselves to be of type List.
	/// Children of List nodes are formalized as ArrayList instances and are read by this class using
	/// the XmlNodeReader class.
	/// </summary>
	public class ListSectionHandler : IConfigurationSectionHandler 
	{

		/// <summary>
		/// Initializes an instance of this class.
		/// </summary>
		public ListSectionHandler()
		{
		}

		/// <summary>
		/// Implements the IConfigurationSectionHandler interface's Create method in order to reserialize the XML
		/// in a list instance.
		/// </summary>
		/// <param name="parent">Parent list. If sibling lists were previously defined.</param>
		/// <param name="configContext">Configuration context for this section.</param>
		/// <param name="section">Xml containing this list data.</param>
		/// <returns></returns>
		public Object Create(Object parent, Object configContext, XmlNode section)
		{
			ArrayList list;
			if (parent == null) 
			{
				list = new ArrayList();
			} 
			else 
			{
				// Cloning leaves the inherited list unchanged; this section's entries are appended
				// after the parent's.
				list = (ArrayList) ((ArrayList) parent).Clone();
			}

			XmlNodeReader reader = new XmlNodeReader(section);
		
			while(reader.Read()) 
			{
				//First case: there is an attribute named 'value', as in <add value="string" />
				//Second case: there is a value within the node, as in <add>string<add/>
				if (reader.NodeType == XmlNodeType.Comment || reader.NodeType == XmlNodeType.Whitespace
					|| reader.NodeType == XmlNodeType.SignificantWhitespace)
				{
					continue;
				}
				string val = reader.GetAttribute("value");
				if( val == null) 
				{
                    // the default value is 'null', if there is intentially NO value.
				    val = reader.Value;
				}

				// Nodes with no value, such as elements without a value attribute, are skipped.
				if (val != null && val.Length > 0) 
				{
					list.Add(val);
				}
			}

			return list;
		}
	}
}
