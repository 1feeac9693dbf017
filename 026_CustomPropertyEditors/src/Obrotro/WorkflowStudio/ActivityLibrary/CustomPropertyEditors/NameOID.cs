/*
 * Holds one display name and OID pair for the editor lists, with comparers that order pairs by
 * Name or by OID using string comparison.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Obrotro.WorkflowStudio.ActivityLibrary.CustomPropertyEditors.Utilities;
using Obrotro.WorkflowStudio.ActivityLibrary.CustomPropertyEditors.Properties;
using Obrotro.WorkflowStudio.Common;

namespace Obrotro.WorkflowStudio.ActivityLibrary.CustomPropertyEditors
{
    public class NameOID : IComparable<NameOID>
    {
        public string Name { get; set; }
        public string OID { get; set; }

        /// <summary>
        /// The default ordering compares Name only, like NameComparison, so two pairs with equal
        /// names compare as equal whatever their OIDs.
        /// </summary>
        public int CompareTo(NameOID n1)
        {
            return Name.CompareTo(n1.Name);
        }

        public static Comparison<NameOID> NameComparison = delegate(NameOID n1, NameOID n2)
        {
            return n1.Name.CompareTo(n2.Name);
        };
        public static Comparison<NameOID> OIDComparison = delegate(NameOID n1, NameOID n2)
        {
            return n1.OID.CompareTo(n2.OID);
        }; 

    }
}
