using System;
using System.Collections.Generic;
using System.Management.Automation;
using System.Globalization;
using System.Text.RegularExpressions;

using Obrotro.WorkflowStudio.Helpers.GAC;

namespace Obrotro.WorkflowStudio.InstallerCmdlets
{
    /// <summary>
    /// Writes the versions of publisher policy assemblies in the GAC for one library. The versions
    /// are taken from names containing "Policy.&lt;major&gt;.&lt;minor&gt;." followed by the
    /// library name.
    /// </summary>
    [Cmdlet( VerbsCommon.Get, "PublisherPolicyVersion" )]
    public class GetPublisherPolicyVersionCommand : Cmdlet, IDisposable
    {
        #region Properties
        /// <remarks>
        /// library or assembly name
        /// </remarks>
        [Parameter( Position = 0, ValueFromPipeline = true, ValueFromPipelineByPropertyName = true )]
        public string Name
        {
            get { return ( this.name ); }
            set { this.name = value; }
        }
        string name;

        [Parameter,
        Alias( "sn" )]
        public string StrongName
        {
            get { return ( this.strongName ); }
            set { this.strongName = value; }
        }
        string strongName;
        #endregion

        #region Cmdlet method overrides
        protected override void BeginProcessing()
        {
            base.BeginProcessing();
        }

        protected override void EndProcessing()
        {
            base.EndProcessing();
        }

        protected override void ProcessRecord()
        {
            // pulling out & validating attributes in the input string
            if ( ( StrongName == null ) || ( StrongName.Trim().Length == 0 ) )
            {
                if ( ( Name == null ) || ( Name.Trim().Length == 0 ) )
                {
                    // if the name & version aren't specified fail
                    this.WriteError( new ErrorRecord( new ArgumentException(), Properties.Resources.ERR_PARAM_NOLIBNAME_GETPUBPOLVERSION, ErrorCategory.InvalidArgument,
                        null ) );
                    return;
                }
            }

            // validate the strong name if there is one        
            if ( ( Name == null ) || ( Name.Trim().Length == 0 ) )
            {
                // A given Name takes precedence, and the strong name only supplies a missing one.
                // If the strong name does not parse, an error is written and nothing is enumerated.
                if ( ( StrongName != null ) && ( StrongName.Trim().Length > 0 ) )
                {
                    string name, version, culture, pkt;
                    if ( InstallerHelper.GetAssemblySNParts( StrongName, out name, out version, out culture, out pkt ) )
                    {
                        Name = name;
                    }
                    else
                    {
                        this.WriteError( new ErrorRecord( new ArgumentException(), Properties.Resources.ERR_PARAM_NOLIBNAME_GETPUBPOLVERSION, ErrorCategory.InvalidArgument,
                            StrongName ) );
                        return;
                    }
                }
            }

            List<string> policyVersions = new List<string>();

            AssemblyCacheEnum asmEnum = new AssemblyCacheEnum( null );
            string fusionName = asmEnum.GetNextAssembly();

            while ( fusionName != null )
            {
                // Name is inserted escaped and must end the assembly name. For
                // "Policy.1.0.Lib, ..." with Name "Lib", the version group captures "1.0.",
                // because [0-9.]+ also takes the period before the name.
                string namePattern = ( ( Name == null ) || ( Name.Trim().Length == 0 ) ) ? "[^,]*" : Regex.Escape( Name );
                string regExFormat = string.Format( CultureInfo.InvariantCulture, "Policy\\.(?<version>[0-9.]+){0}(,|$)", namePattern );

                Regex nameRegEx = new Regex( regExFormat, RegexOptions.IgnoreCase );
                Match nameMatch = nameRegEx.Match( fusionName );

                if ( nameMatch.Success )
                {
                    // The group is looked up by EnglishOnly.SN_Group_Name_Version, which must
                    // equal the "version" group name in the pattern.
                    string strVersion = nameMatch.Groups[EnglishOnly.SN_Group_Name_Version].Value;

                    // remove the last period from the string since it's not a part of the version
                    strVersion = strVersion.Remove( strVersion.Length - 1 );

                    policyVersions.Add( strVersion );
                }

                fusionName = asmEnum.GetNextAssembly();
            }

            // Each version is written as its own pipeline object. When nothing matches, nothing is
            // written.
            this.WriteObject( policyVersions, true );
        }
        #endregion
        #region IDisposable Members

        public void Dispose()
        {
            GC.SuppressFinalize( this );
        }
        #endregion
    }
}
