/*
 * An XML-serializable named group of check ids: the name is stored as an attribute and the ids as
 * an array element.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace PreInstaller
{
    public class PreReqSet
    {
        private string name;
        [XmlAttribute]
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        /// <summary>
        /// Starts as an empty list, so a set that has no ids in its XML still has a non-null list
        /// to read.
        /// </summary>
        private List<int> listCheckIds = new List<int>();
        [XmlArray]
        public List<int> ListCheckIds
        {
            get { return listCheckIds; }
            set { listCheckIds = value; }
        }


        /// <summary>
        /// XmlSerializer needs this public parameterless constructor to build the object before it
        /// fills in the properties.
        /// </summary>
        public PreReqSet()
        {
        }
    }
}
