using System;
using System.IO;
using System.Text.RegularExpressions;
using System.Collections;
using System.Globalization;

using Microsoft.Win32;

namespace Obrotro.CMI.PSE.Core.ServiceManager.Database
{

	/// <summary>
	/// Defines a structure used to hold information extracted from TNSNames.ora by calling the ParseTNSEntry method.
	/// </summary>
	internal class TNSEntry : IComparable
	{
		private string m_hostName;
		private string m_serviceName;
		private int m_port;

		/// <summary>
		/// Gets and sets the host name extracted from a TNSNames.ora entry.
		/// </summary>
		public string HostName
		{
			get { return m_hostName; }
			set { m_hostName = value; }
		}

		/// <summary>
		/// Gets and sets the service name extracted from a TNSNames.ora entry.
		/// </summary>
		public string ServiceName
		{
			get { return m_serviceName; }
			set { m_serviceName = value; }
		}

		/// <summary>
		/// Gets and sets the port extracted from a TNSNames.ora entry.
		/// </summary>
		public int Port      
		{
			get { return m_port; }
			set { m_port = value; }
		}

		/// <summary>
		/// Printable representation of the object.
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{ 
			return "ServerName: " + m_serviceName  + " , Host: " + m_hostName + ":" + m_port;
		}

		/// <summary>
		/// Implements the rich comparison idiom. IComparable implementation.
		/// </summary>
		/// <param name="rhs"></param>
		/// <returns></returns>
		public int CompareTo( TNSEntry rhs )
		{
			if (rhs == null)
				return 1;
			// Comparison ignores case by upper-casing both names in the current culture, so "orcl"
			// and "ORCL" compare equal. A null rhs sorts this entry after it.
			return this.m_serviceName.ToUpper( CultureInfo.CurrentCulture ).CompareTo( rhs.m_serviceName.ToUpper( CultureInfo.CurrentCulture ) );
		}

		/// <summary>
		/// IComparable implementation.
		/// </summary>
		/// <param name="obj"></param>
		/// <returns></returns>
		int IComparable.CompareTo( object obj )
		{
			// A non-TNSEntry argument throws InvalidCastException here. A null argument passes
			// through to CompareTo.
			return CompareTo( (TNSEntry) obj );
		}

		/// <summary>
		/// Inherited from System.Object.
		/// </summary>
		/// <param name="obj"></param>
		/// <returns></returns>
		public override bool Equals(object obj)
		{
			// Equality is by service name only, ignoring case; host and port do not take part.
			return ( this.CompareTo( (TNSEntry) obj ) == 0 );
		}

		/// <summary>
		/// Inherited from System.Object.
		/// </summary>
		/// <returns></returns>
		public override int GetHashCode()
		{
			return base.GetHashCode ();
		}


		/// <summary>
		/// Operator overload.
		/// Returns true if the argument are equal.
		/// </summary>
		/// <param name="lhs"></param>
		/// <param name="rhs"></param>
		/// <returns></returns>
		public static bool operator == ( TNSEntry lhs, TNSEntry rhs )
		{
			// Checking reference equality first makes two nulls compare equal without calling
			// Equals on a null.
			if ( Object.ReferenceEquals( lhs, rhs ) )
				return true;

			// Casting to object keeps these null checks from calling back into this operator.
			if ( (object) lhs == null || (object) rhs == null)
				return false;

			return lhs.Equals( rhs );
		}

		/// <summary>
		/// Operator overload.
		/// Returns true if the argument are not equal.
		/// </summary>
		/// <param name="lhs"></param>
		/// <param name="rhs"></param>
		/// <returns></returns>
		public static bool operator != ( TNSEntry lhs, TNSEntry rhs )
		{
			return ( !(lhs == rhs) );
		}

		/// <summary>
		/// Operator overload.
		/// </summary>
		/// <param name="lhs"></param>
		/// <param name="rhs"></param>
		/// <returns></returns>
		public static bool operator > (  TNSEntry lhs, TNSEntry rhs )
		{
			// A null left side is never greater, matching CompareTo, which ranks null below any
			// entry.
			if (lhs == null) 
				return false;
			return ( lhs.CompareTo( rhs ) > 0 );
		}

		/// <summary>
		/// Operator overload.
		/// </summary>
		/// <param name="lhs"></param>
		/// <param name="rhs"></param>
		/// <returns></returns>
		public static bool operator < (  TNSEntry lhs, TNSEntry rhs )
		{
			// Null is less than any non-null entry and not less than another null.
			if (lhs == null) 
				return rhs != null;
			return ( lhs.CompareTo( rhs ) < 0 );
		}
	}

	/// <summary>
	/// Utility class to retrieve service names from a local Oracle installation.
	/// </summary>
    internal static class OracleServiceNames
    {
        /// <summary>
        /// Gets service names from local Oracle installation.
        /// </summary>
        /// <returns></returns>
        internal static string[] GetServiceNames()
        {
            // The list is empty when no Oracle home is found or tnsnames.ora cannot be read.
            ArrayList entries = GetOracleConnectionInfo();
            // Sorts by the IComparable order, which is service name ignoring case. Duplicate names
            // stay in the list.
            entries.Sort();
            string[] names = new string[entries.Count];

            int index = 0;
            foreach ( TNSEntry entry in entries )
            {
                names[index++] = entry.ServiceName;
            }

            return names;
        }

        /// <summary>
        /// Parses a TNSNames entry into its constituent fields.
        /// </summary>
        /// <param name="tnsStr"></param>
        /// <returns></returns>
        static TNSEntry ParseTNSEntry(string tnsStr)
        {
            TNSEntry entry = new TNSEntry();

            try
            {
                // Each value runs up to the first whitespace or ')': "(SERVICE_NAME = orcl)" gives
                // "orcl". Keys match only in upper case, and only the first occurrence of each key
                // in the text is used.
                Regex serviceNameRegEx = new Regex(@"SERVICE_NAME\s*=\s*([^\s)]+)");
                Regex hostRegEx = new Regex(@"HOST\s*=\s*([^\s)]+)");
                Regex portRegEx = new Regex(@"PORT\s*=\s*([^\s)]+)");

                Match m = serviceNameRegEx.Match(tnsStr);

                if ( m.Success )
                {
                    entry.ServiceName = m.Groups[1].Value;
                }
                else
                {
                    // Text lacking any of SERVICE_NAME, HOST or PORT yields null, and the caller
                    // skips it.
                    return null;
                }

                m = hostRegEx.Match(tnsStr);
                if ( m.Success )
                {
                    entry.HostName = m.Groups[1].Value;
                }
                else
                {
                    return null;
                }

                m = portRegEx.Match(tnsStr);
                if ( m.Success )
                {
                    // A non-numeric port throws FormatException. The handler below still returns
                    // the entry with its name and host set and Port left at 0.
                    entry.Port = Int32.Parse(m.Groups[1].Value, CultureInfo.CurrentCulture);
                }
                else
                {
                    return null;
                }
            }
            catch ( FormatException eFormat )
            {
                Obrotro.CMI.PSE.Core.ServiceManager.Services.Exception.DumpException(eFormat);
            }

            return entry;
        }

        /// <summary>
        /// Opens tnsnames.ora and returns an ArrayList that contains TNSEntry objects.
        /// </summary>
        /// <returns></returns>
        static ArrayList GetOracleConnectionInfo()
        {
            ArrayList tnsEntries = new ArrayList();

            // Read registry to locate Oracle installation directory.
            string oraHomeDir = null;

            try
            {
                // Check if there is an Oracle_Home.
                RegistryKey orclKey = Registry.LocalMachine.OpenSubKey("Software\\Oracle");
                if (orclKey != null)
                {
                    object orclKeyVal = orclKey.GetValue("Oracle_Home");
                    if (orclKeyVal != null)
                        oraHomeDir = orclKeyVal.ToString();
                }
            }
            catch ( System.Security.SecurityException se )
            {
                Obrotro.CMI.PSE.Core.ServiceManager.Services.Exception.DumpException(se);
            }

            if (oraHomeDir == null)
            {
                try
                {
                    // Check if there are named Oracle Homes.
                    RegistryKey orclKey = Registry.LocalMachine.OpenSubKey("Software\\Oracle");
                    if (orclKey != null)
                    {
                        string[] subKeys = orclKey.GetSubKeyNames();
                        foreach (string subKey in subKeys)
                        {
                            // Only subkeys whose names begin with "KEY_" are considered. The first
                            // one found ends the search.
                            Regex keyRegex = new Regex(@"^KEY_");
                            if (keyRegex.Match(subKey).Success)
                            {
                                try
                                {
                                    RegistryKey homeKey = Registry.LocalMachine.OpenSubKey("Software\\Oracle\\" + subKey);
                                    if (homeKey != null)
                                    {
                                        object homeKeyVal = homeKey.GetValue("Oracle_Home");
                                        if (homeKeyVal != null)
                                            oraHomeDir = homeKeyVal.ToString();
                                    }
                                    // The loop stops after the first KEY_ subkey whether or not it
                                    // held an Oracle_Home value.
                                    break;
                                }
                                catch ( System.Security.SecurityException se )
                                {
                                    Obrotro.CMI.PSE.Core.ServiceManager.Services.Exception.DumpException(se);
                                }
                            }
                        }
                    }
                }
                catch ( System.Security.SecurityException se )
                {
                    Obrotro.CMI.PSE.Core.ServiceManager.Services.Exception.DumpException(se);
                }
            }

            // Without a home directory no file is read, and the empty list is returned.
            if ( oraHomeDir == null )
                return tnsEntries;

            // Try and read tnsnames.ora.

            try
            {
                string tnsNamesOraPath = oraHomeDir + @"\network\admin\tnsnames.ora";

                // FileNotFoundException and DirectoryNotFoundException derive from IOException, so
                // a missing file ends up in the handler below. Entries parsed before a read error
                // are kept.
                using ( StreamReader sr = File.OpenText( tnsNamesOraPath ) )
                {
                    string inputLine = string.Empty;
                    // Kinda stupid, but we would like to know whether we have a complete bracket, cause we might have sub brackets and
                    // we don't know whether the file `looks' good. So apparantly there is no real good way to parse Oracle files.
                    System.Text.StringBuilder potTNSString = new System.Text.StringBuilder();

                    int leftBracket = 0, rightBracket = 0;

                    while ( ( inputLine = sr.ReadLine() ) != null )
                    {
                        // test if we find a comment
                        // skip everything after one (# all the way to \n
                        if ( inputLine.StartsWith( "#" ) == false )
                        {
                            // The leading space keeps the last token of one line from joining the
                            // first token of the next. Lines without brackets, such as "ORCL =",
                            // are buffered into the following entry.
                            potTNSString.Append( " " + inputLine );

                            // Count the brackets
                            for ( int curChar = 0; curChar < inputLine.Length ; curChar++ )
                            {
                                if ( inputLine[ curChar ] == '(' ) leftBracket ++;
                                if ( inputLine[ curChar ] == ')' ) rightBracket++;
                            }

                            // a tns entry has an equal amount of (, ) and a count > 0 brackets
                            if ( leftBracket > 0 && leftBracket == rightBracket )
                            {
                                // An entry closes on the line where the counts first balance. For
                                // example, five '(' spread over three lines, followed by five ')',
                                // end the entry on the line holding the last ')'. Text still
                                // unbalanced at end of file is never parsed.
                                TNSEntry entry = ParseTNSEntry( potTNSString.ToString() );
                                if ( entry != null )
                                {
                                    // We got a good one, insert it`
                                    tnsEntries.Add( entry );
                                }

                                // Reset all our counters, brackets, and the string
                                potTNSString.Length = 0;

                                // Counters reset whether or not parsing succeeded, so one bad
                                // entry does not carry over into the next.
                                leftBracket = 0;
                                rightBracket = 0;	
                            }
                        }							
                    }

                }
            }
            catch ( System.IO.IOException e )
            {
                Obrotro.CMI.PSE.Core.ServiceManager.Services.Exception.DumpException(e);
            }

            return tnsEntries;
        }
    }
}
