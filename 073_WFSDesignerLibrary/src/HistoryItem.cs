/*
 * Holds one history record for XML serialization: the timestamp is written as a DateTime
 * attribute, and the action and its result become child elements named Action and Result.
 */
using System;

namespace WFSDesignerLibrary
{
    public class HistoryItem
    {
        /// <summary>
        /// Written as an attribute on the element, not as a child element.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute("DateTime")]
        public DateTime DateTime
        {
            get { return dateTime; }
            set { dateTime = value; }
        }

        [System.Xml.Serialization.XmlElement("Action")]
        public string Action
        {
            get { return action; }
            set { action = value; }
        }

        [System.Xml.Serialization.XmlElement("Result")]
        public string Result
        {
            get { return result; }
            set { result = value; }
        }

        private DateTime dateTime;

        private string action;

        private string result;
    }
}
