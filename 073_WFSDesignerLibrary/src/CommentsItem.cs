/*
 * Holds one comment entry for XML serialization: the timestamp is written as a DateTime attribute,
 * and the author and comment text become child elements named Author and Comment.
 */
using System;

namespace WFSDesignerLibrary
{
    public class CommentsItem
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

        [System.Xml.Serialization.XmlElement("Author")]
        public string Author
        {
            get { return author; }
            set { author = value; }
        }

        [System.Xml.Serialization.XmlElement("Comment")]
        public string Comment
        {
            get { return comment; }
            set { comment = value; }
        }

        private DateTime dateTime;

        private string author;

        private string comment;
    }
}
