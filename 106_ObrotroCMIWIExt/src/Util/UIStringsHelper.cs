using System.Text;
using System.Collections.Generic;
using System.Windows.Forms;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.WIExt.Resources;
using System.Collections;
using System.Collections.Specialized;
using System;

namespace Obrotro.CMI.WIExt.Util
{
	public class UIStringsHelper
	{
		private UIStringsHelper() {}

		public static string CreateCommaSeparatedString(StringCollection items)
		{
			return CreateSeparatedString(items, ",");		
		}

        /// <summary>
        /// Each separator is followed by a space: {"a","b","c"} with "," gives "a, b, c". Null or
        /// empty input gives "".
        /// </summary>
        public static string CreateSeparatedString(StringCollection items, string separator)
        {
            StringBuilder sb = new StringBuilder();

            if (items != null)
            {
                if (items.Count > 0)
                {
                    sb.Append(items[0]);

                    for (int i = 1; i < items.Count; ++i)
                    {
                        sb.Append(separator);
                        sb.Append(" ");
                        sb.Append(items[i]);
                    }
                }
            }
            return sb.ToString();
        }

        public static string CreateSeparatedString(ListView allItems, string separator)
        {
			StringCollection list = ToStringCollection(allItems);
			return CreateSeparatedString(list, separator);
        }

        /// <summary>
        /// formatString receives the suffix as {0} and baseName as {1}. The first try uses an empty
        /// suffix, then sep + "(2)", "(3)" and so on. With "{1}{0}", "Site" and ' ', a taken "Site"
        /// yields "Site (2)". Only the keys of existingNames are checked.
        /// </summary>
        public static string CreateUniqueName(string formatString, IDictionary existingNames, string baseName, char preceedingSepChar)
		{
			String name = String.Format(formatString, "", baseName);
			int namePosition = 2;

			while (existingNames.Contains(name))
			{
				StringBuilder sb = new StringBuilder();
				sb.Append(preceedingSepChar);
				sb.Append('(');
				sb.Append(namePosition);
				sb.Append(')');
				name = String.Format( formatString, sb.ToString(), baseName);
				namePosition++;
			}


			return name;
		}

        /// <summary>
        /// The base is the text before the first dot and numbering starts at 1: "web.config" tries
        /// "web_1.xml", then "web_2.xml".
        /// </summary>
        public static string CreateUniquePNAClientName(IDictionary existingNames, string originalName)
        {
            String name = originalName;
            char[] SEPARATOR = { '.' };
            string[] parts  = name.Split( SEPARATOR );
            string baseName = "config";
            if ( parts.Length > 0 )
            {
                baseName = parts[0];
            }
            string formatString = "{0}_{1}.xml";
            string testName = String.Format( formatString, baseName, 1);
            int namePosition = 2;

            while (existingNames.Contains(testName))
            {
                testName = String.Format( formatString, baseName, namePosition);
                namePosition++;
            }

            return testName;        
        }
        /// <summary>
        /// Existing names are compared without extensions, so "report.txt" also blocks
        /// "report.xml". For fileName "report.xml", format "{1}{0}" and ' ', the result is "report
        /// (2).xml". Only the last dot splits off an extension.
        /// </summary>
        public static string CreateUniqueFileName(string formatString, IDictionary existingNames, string fileName, char preceedingSepChar)
        {
            Hashtable adjustedNames = new Hashtable();
            foreach ( String name in existingNames.Keys )
            {
                int extensionStart =  name.LastIndexOf(".");
                if ( extensionStart > -1)
                {
                    adjustedNames[name.Substring(0,extensionStart)] =  name.Substring(0,extensionStart);
                }else
                    adjustedNames[name] = name;
            }

            string extension = "";
            string baseName = fileName;
            int extensionStart2 = fileName.LastIndexOf(".");
            if ( extensionStart2 > -1 )
            {
                extension = fileName.Substring (extensionStart2);
                baseName = fileName.Substring (0, extensionStart2);        
            }

            string uniqueBaseName = CreateUniqueName( formatString, adjustedNames, baseName, preceedingSepChar );
            return uniqueBaseName + extension;
        }

        /// <summary>
        /// Builds e.g. "Properties - Site1, Site2" from the CMO names in collection order.
        /// </summary>
        public static string CreateWindowTitle(string baseTitle, CmiInterface.CollectionOfICmo cmos)
        {
    		StringCollection cmoNames =  new StringCollection();
    		foreach (ICmo cmo in cmos)
			{
				cmoNames.Add(cmo.Name);
			}
            string concatenatedCmoNames = CreateCommaSeparatedString(cmoNames);
			return CreateWindowTitle(baseTitle, concatenatedCmoNames);
        }

        /// <summary>
        /// A null or empty objectName leaves the bare base title.
        /// </summary>
        public static string CreateWindowTitle(string baseTitle, string objectName)
        {
            // generate title
            StringBuilder title = new StringBuilder(baseTitle);
            if (null != objectName && objectName.Length >0)
            {
                title.Append(" - ");
                title.Append(objectName);
            }
            
            return title.ToString();
        }

		/// <summary>
		/// Splits an input string into an address and port component.
		/// 
		/// The input format is expected/exemplified e.g. as:
		/// 
		///    Address : Port -> Some.Address.Or.Hostname
		///                      Some.Address.Or.Hostname:port
		///                      Some.Address.Or.Hostname:
		/// 
		/// In the case where there is no port number indicated, the returned integer formal parameter
        /// will be set to -1.
		/// 
		/// As for the 'port', it must be one of;
		///    - Between the lower and upper bounds on port numbers
		/// </summary>
		/// <param name="addrPort">Input string to interpret, of form address[:port]</param>
		/// <param name="port">Outward parameter wherein to receive port number as integer.</param>
		/// <returns>The address interpretted from the inpurt string, or null on error.</returns> 
		public static string SplitAddressPort(string addrPort, out int port)
		{
			// Stays -1 unless a port part is present, in which case Validator.IsValidPortNumber
			// sets it.
			port = -1;  // Signifies invalid

            string validAddress = null;

		    // Input string may be 
		    //      Address : Port -> Some.Address.Or.Hostname
		    //                        Some.Address.Or.Hostname:port
            char[] COLON = { ':' };
            char[] FSLASH = { '/' } ;
            // Trailing slashes are removed first, so "host:80/" splits into "host" and "80". More
            // than one colon gives null.
            addrPort = addrPort.TrimEnd(FSLASH);
            string[] args = addrPort.Split(COLON);

            if (args.Length == 2  ||  args.Length == 1)
            {

                // Extract Address for output
                validAddress = args[0];

                // Parse the port, if it exists
                if (args.Length == 2)
                {
                    string portCandidate = args[1];
                    Validator.IsValidPortNumber(portCandidate, out port);
                }
            }

            return validAddress;
		}

		/// <summary>
		/// Converts a ListView collection of items to a StringCollection.
		/// </summary>
		/// <param name="allItems"></param>
		/// <returns></returns>
		public static StringCollection ToStringCollection(ListView allItems)
		{
			StringCollection items = new StringCollection();
			
			// Only each item's Text is taken, in list order.
			foreach(ListViewItem item in allItems.Items)
			{
				items.Add(item.Text);
			}

			return items;
		}

		/// <summary>
		/// Converts a ListView item collection to a List<string> collection.
		/// </summary>
		/// <param name="allItems"></param>
		/// <returns></returns>
		public static IList<string> ToStringList(ListView allItems)
		{
			IList<string> items = new List<string>();
			
			foreach(ListViewItem item in allItems.Items)
			{
				items.Add(item.Text);
			}

			return items;
		}

		/// <summary>
		/// Determines whether or not a string is null, empty or full of whitespace.
		/// </summary>
		/// <param name="s"></param>
		/// <returns></returns>
		public static bool IsTrimmedEmpty(string s)
		{
			// Null and whitespace-only strings both count as empty.
			bool empty = true;

			if (s != null)
			{
				empty = s.Trim().Length == 0;
			}

			return empty;
		}

		/// <summary>
		/// Returns a ON or OFF string as localised according to the state given.
		/// </summary>
		/// <param name="state"></param>
		/// <returns></returns>
		public static string ToLocalizedOnOffString(bool state)
		{
			string key = state ? Constants.SummaryOn : Constants.SummaryOff;
			return Localizer.Load(Localizer.WIFORMS, key);
		}
		
		/// <summary>
		/// Strips mnemonic markers: first a parenthesized "(&amp;X)" group, then each '&amp;' not
		/// followed by another. "Save (&amp;S)" becomes "Save ", "&amp;Open" becomes "Open", and
		/// "a&amp;&amp;b" becomes "a&amp;b".
		/// </summary>
		public static string TrimAccessibleName(string s)
		{
			string searchPattern = string.Empty;
			if (s.Contains("(&") == true)
			{
				// Specifying the full "(&_)"
				searchPattern = @"\(&.\s*?\)";
				s = System.Text.RegularExpressions.Regex.Replace(s, searchPattern, string.Empty);
			}
			// Specify only the "&" characters
			searchPattern = @"&(?!&)";
			return System.Text.RegularExpressions.Regex.Replace(s, searchPattern, string.Empty);
		}	
	}
}
