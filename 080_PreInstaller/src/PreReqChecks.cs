/*
 * XML-serializable container for two lists: the prerequisite checks, held in a dependency property
 * so they can be bound, and the prerequisite sets, held in an ordinary field.
 */
using Microsoft.Win32;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Xml.Serialization;
using System.Security.Permissions;

namespace PreInstaller
{
    [XmlRoot]
    public class PreReqChecks : DependencyObject
    {
        public PreReqChecks() 
        {    
            // The dependency property is registered without a default value, so it would start as
            // null without this assignment.
            this.ListPreReqChecks = new List<PreReqCheck>();
        }

        public static readonly DependencyProperty ListPreReqChecksProperty =
            DependencyProperty.Register("ListPreReqChecks",
            typeof(List<PreReqCheck>),
            typeof(PreReqChecks));

        [XmlArray]
        public List<PreReqCheck> ListPreReqChecks
        {
            get { return GetValue(ListPreReqChecksProperty) as List<PreReqCheck>; }
            set { SetValue(ListPreReqChecksProperty, value); }
        }

        /// <summary>
        /// The field initializer keeps ListPreReqSets non-null until a caller assigns null.
        /// </summary>
        private List<PreReqSet> listPreReqSets = new List<PreReqSet>();

        [XmlArray]
        public List<PreReqSet> ListPreReqSets
        {
            get { return this.listPreReqSets; }
            set { this.listPreReqSets = value; }
        }	 
    }
}
