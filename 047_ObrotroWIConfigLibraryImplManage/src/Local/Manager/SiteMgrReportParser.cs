/*
 * Rewrites a site manager's text report line by line, turning lines with a known id into a short
 * id-based string and passing everything else through. Parse builds a fresh parser for each report
 * because ParseLine, NextSection and NextArg share the sections, args and string builder fields
 * while scanning. Each non-blank line is split into sections at ':' and into arguments at ',',
 * with '\' escaping the next character. LocalizeSiteMgrReport then maps a known id to its output
 * or falls back to the report text.
 */
using System;
using System.Collections;
using System.Text;
using System.IO;

namespace Obrotro.WI.ConfigLibraryImpl.Management.Local.Manager
{
    class SiteMgrReportParser
    {
        public static String Parse(String ReportInString)
        {
            return new SiteMgrReportParser().ParseReport(ReportInString);
        }

        private StringBuilder thisStringB = new StringBuilder();
        private ArrayList sections;

        private ArrayList args;
	
        private SiteMgrReportParser()
        {

        }
		
        /// <summary>
        /// Trims each line and drops blank ones, so the output has one line per non-blank input
        /// line, each ended with the writer's newline.
        /// </summary>
        private String ParseReport(String ReportInString)
        {
            StringReader reportReader = new StringReader(ReportInString);
            StringWriter reportOutWriter = new StringWriter();
            String line;

            while((line = reportReader.ReadLine()) != null)
            {
                line = line.Trim();
                if (line.Length > 0)
                {
                    reportOutWriter.WriteLine(ParseLine(line));
                }
            }
			
            return reportOutWriter.ToString();
        }
		
        /// <summary>
        /// Example: "SiteWithinSiteError:1\:Default,x:Nested" scans to sections
        /// {"SiteWithinSiteError", ["1:Default", "x"], "Nested"}, with the escaped colon kept
        /// inside the first argument. Three sections with a list in the middle reach
        /// LocalizeSiteMgrReport, which returns "SiteWithinSiteError:Default". A line that does not
        /// match one of the accepted shapes comes back as the trimmed line, escapes included.
        /// </summary>
        private String ParseLine(String ReportLine)
        {
            char[] chars = ReportLine.ToCharArray();
            sections = new ArrayList();
			
            bool isEscaping = false;

            int charPos;
            for (charPos = 0; charPos < chars.Length; charPos++)
            {
                if (isEscaping)
                {
                    thisStringB.Append(chars[charPos]);
                    isEscaping = false;
                    continue;
                }
				
                switch (chars[charPos])
                {
                    case ':':
                        NextSection();
                        break;
                    case ',':
                        NextArg();
                        break;
                    case '\\':
                        // A trailing backslash sets isEscaping with nothing left to take, so it is
                        // simply dropped.
                        isEscaping = true;
                        break;
                    default:
                        thisStringB.Append(chars[charPos]);
                        break;
                }
            }

            // Flushes the last section, which also resets the builder and args so the next line
            // starts clean.
            NextSection();
            IEnumerator reportEnumerator = sections.GetEnumerator();
			
            // Empty text between two colons adds no section, so "a::b" counts as two sections; two
            // sections with a list as the second fall through to the unchanged line.
            if (sections.Count >= 2)
            {
                reportEnumerator.MoveNext();
                Object id = reportEnumerator.Current;
                reportEnumerator.MoveNext();
                Object param1 = reportEnumerator.Current;

                // must be a allowable token / report string pair without arguments
                if (sections.Count == 2 &&
                    id is String && param1 is String)
                {
                    return LocalizeSiteMgrReport((String)id, null, (String)param1);
                }
                    // or a token / arguments / report string triple
                else if (sections.Count == 3)
                {
                    reportEnumerator.MoveNext();
                    Object param2 = reportEnumerator.Current;
                   
                    if (id is String && param1 is ArrayList && param2 is String)
                    {
                        ArrayList arguments = (ArrayList)param1;
                        return LocalizeSiteMgrReport((String)id, arguments.ToArray(),
                                (String)param2);
                    }
                    else if (id is String && param1 is String && param2 is String)
                    {
                        // A middle section without commas arrives as a plain string, so it is
                        // wrapped as the single argument.
                        return LocalizeSiteMgrReport((String)id,
                                new object[] {param1}, (String)param2);
                    }
                }
            }
            return ReportLine;
        }		
        /// <summary>
        /// If arguments were collected, the pending text becomes the last argument and the whole
        /// list is one section; otherwise non-empty text becomes a string section.
        /// </summary>
        private void NextSection()
        {
            if (args != null)
            {
                NextArg();
                sections.Add(args);
                args = null;
            }
            else
            {
                String tempStr = thisStringB.ToString();
                if (tempStr.Length > 0)
                {
                    sections.Add(tempStr);
                }
                thisStringB = new StringBuilder();
            }
        }

        /// <summary>
        /// Moves non-empty pending text into the argument list, creating it on first use; empty
        /// text between commas is dropped, so "a,,b" yields two arguments.
        /// </summary>
        private void NextArg()
        {
            String tempStr = thisStringB.ToString();
            if (tempStr.Length > 0)
            {
                if (args == null)
                    args = new ArrayList();
                args.Add(tempStr);
                thisStringB = new StringBuilder();
            }
        }
		
        /// <summary>
        /// Only three ids are recognised: the first two return the id alone, and
        /// SiteWithinSiteError returns the id plus the text after the first colon of its first
        /// argument. Any other id, or a null id, returns the report text.
        /// </summary>
        private static String LocalizeSiteMgrReport(String ReportId, Object[] ReportArgs, String ReportString)
        {
            String locString = null;
			
            if (ReportId != null)
            {
                if (ReportId.Equals("AutoRegistrationFailedWarning"))
                {
                    // Simple string, no args, just look up the resource name
                    locString = ReportId;
                }
                else if (ReportId.Equals("SiteAlreadyExists"))
                {
                    locString = ReportId;
                }
                else if (ReportId.Equals("SiteWithinSiteError"))
                {
                    String argString =
                        (ReportArgs != null &&  ReportArgs.Length > 0) ?
                        (String)ReportArgs[0] : String.Empty;

                    // Without a colon the whole argument is kept; with no arguments the result
                    // ends in a bare colon, as in "SiteWithinSiteError:".
                    int positionOfColon = argString.IndexOf(':');
                    if (positionOfColon != -1)
                    {
                        argString = argString.Substring(positionOfColon + 1);
                    }

                    locString = ReportId + ":" + argString;
                }
            }
			
            if (locString == null)
            {
                locString = ReportString;
            }

            return locString;
        }
    }
}
