/*
 * Describes one workflow parameter for XmlSerializer as attributes: its name, its type name as
 * text, whether it is a password, and a default value.
 */
using System;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Workflow.Activities;
using System.Windows;
using System.Drawing.Design;


namespace WFSDesignerLibrary
{
    public class WorkflowParameter
    {
        /// <summary>
        /// Name and type name start as empty strings, so they serialize as empty attributes rather
        /// than being omitted.
        /// </summary>
        private string name = "";
        private string paramTypeName = "";
        private bool isPassword;
        /// <summary>
        /// Null until set, and XmlSerializer omits a null attribute, so an unset default value does
        /// not appear in the XML.
        /// </summary>
        private string defaultValue;


        [XmlAttribute("Name")]
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        [XmlAttribute("Type")]
        public string ParamTypeName
        {
            get { return paramTypeName; }
            set { paramTypeName = value; }
        }

        [XmlAttribute("IsPassword")]
        public bool IsPassword
        {
            get { return this.isPassword; }
            set { this.isPassword = value; }
        }

        [XmlAttribute("DefaultValue")]
        public string DefaultValue
        {
            get { return this.defaultValue; }
            set { this.defaultValue = value; }
        }
        
    }
}
