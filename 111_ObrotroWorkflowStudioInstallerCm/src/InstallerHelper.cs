/*
 * Splits a display-form assembly strong name into name, version, culture and public key token. The
 * cmdlets use it both to check user input and to read the versions of entries returned by GAC
 * enumeration.
 */
using System;
using System.Management.Automation;
using System.Text.RegularExpressions;

namespace Obrotro.WorkflowStudio.InstallerCmdlets
{
    public static class InstallerHelper
    {
        public static bool GetAssemblySNParts( string assemblySN,
                                                out string name,
                                                out string version,
                                                out string culture,
                                                out string publicKey )
        {
            bool parsedAsm = false;

            // Each output is null whenever parsing fails, including for null or blank input.
            name = null;
            version = null;
            culture = null;
            publicKey = null;

            if ( ( assemblySN == null ) || ( assemblySN.Trim().Length == 0 ) )
                return ( false );

            Regex regex = new Regex("(?<name>[^,]+),\\s*Version=(?<version>[0-9.]+),\\s*Culture=(?<culture>[^,]+),\\s*PublicKeyToken=(?<key>[\\S]+)", RegexOptions.IgnoreCase);
            Match match = regex.Match(assemblySN);

            if ( match.Success )
            {
                name = match.Groups[EnglishOnly.SN_Group_Name_Name].Value;
                version = match.Groups[EnglishOnly.SN_Group_Name_Version].Value;
                culture = match.Groups[EnglishOnly.SN_Group_Name_Culture].Value;
                publicKey = match.Groups[EnglishOnly.SN_Group_Name_PKT].Value;
                parsedAsm = true;
            }

            return ( parsedAsm );
        }
    }
}
