/*
 * Writes one boolean that tells whether a matching assembly is in the GAC, using
 * AssemblyCacheEnum. A PolicyAssembly switch looks up the publisher policy for a major.minor
 * version. A non-blank StrongName is used directly as the lookup filter. Otherwise every entry for
 * Name is enumerated and its version is compared by prefix. Either StrongName or Name must be
 * given, and Name needs a Version. A failed check writes an error and produces no boolean.
 */
using System;
using System.Management.Automation;
using System.Globalization;

using Obrotro.WorkflowStudio.Helpers.GAC;

namespace Obrotro.WorkflowStudio.InstallerCmdlets
{
    /// <remarks>
    /// Checks if the given assembly exists in the GAC
    /// </remarks>
    [Cmdlet( VerbsDiagnostic.Test, "AssemblyExists" )]
    public class TestAssemblyExistsCommand : Cmdlet, IDisposable
    {
        #region Properties
        /// <summary>
        /// Position 0 and pipeline binding make the strong name the default piped input.
        /// </summary>
        [Parameter( Position = 0, ValueFromPipeline = true, ValueFromPipelineByPropertyName = true ),
        Alias( "sn" )]
        public string StrongName
        {
            get { return ( this.strongName ); }
            set { this.strongName = value; }
        }
        private string strongName;

        [Parameter]
        public string Name
        {
            get { return ( this.name ); }
            set { this.name = value; }
        }
        private string name;

        [Parameter,
        Alias( "ver" )]
        public string Version
        {
            get { return ( this.version ); }
            set { this.version = value; }
        }
        string version;

        [Parameter,
        Alias( "policy" )]
        public SwitchParameter PolicyAssembly
        {
            get { return ( this.policyAssembly ); }
            set { this.policyAssembly = value; }
        }
        private bool policyAssembly;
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
            bool libExists = false;

            // pulling out & validating attributes in the input string
            if ( ( StrongName == null ) || ( StrongName.Trim().Length == 0 ) )
            {
                if ( ( Name == null ) || ( Name.Trim().Length == 0 ) )
                {
                    // if the name & version aren't specified fail
                    this.WriteError( new ErrorRecord( new ArgumentException(), Properties.Resources.ERR_PARAM_NOLIBNAME_CHECKASMEXISTS, ErrorCategory.InvalidArgument,
                        null ) );
                    return;
                }
            }

            // a version is required when a name is given instead of a strong name
            if ( ( Version == null ) || ( Version.Trim() == string.Empty ) )
            {
                // A Version is demanded whenever Name is non-blank, even if a StrongName is also
                // given. With only a StrongName, the Version may stay blank.
                if ( ( Name != null ) && ( Name.Trim() != string.Empty ) )
                {
                    this.WriteError( new ErrorRecord( new ArgumentException(), Properties.Resources.ERR_PARAM_NOVERSION_CHECKASMEXISTS, ErrorCategory.InvalidArgument,
                        null ) );
                    return;
                }
            }

            if ( this.PolicyAssembly )
            {
                string sName, sVersion, sCulture, sPkt;
                // A strong name that parses overwrites Name and Version. If it does not parse or
                // is absent, the values the caller supplied remain.
                if ( InstallerHelper.GetAssemblySNParts( StrongName, out sName, out sVersion, out sCulture, out sPkt ) )
                {
                    Name = sName;
                    Version = sVersion;
                }

                // This check is reached when an unparseable strong name is given with no Version.
                if ( ( Version == null ) || ( Version.Trim() == string.Empty ) )
                {
                    this.WriteError( new ErrorRecord( new ArgumentException(), Properties.Resources.ERR_PARAM_NOVERSION_CHECKASMEXISTS, ErrorCategory.InvalidArgument,
                        null ) );
                    return;
                }

                string[] versionParts = Version.Split( '.' );
                if ( versionParts.Length >= 2 )
                {
                    Version = versionParts[0] + EnglishOnly.PERIOD_CHAR + versionParts[1];
                }

                // Publisher_Policy_Format receives the version as argument {0} and the name as
                // {1}.
                string policyFormat = string.Format( CultureInfo.InvariantCulture, EnglishOnly.Publisher_Policy_Format, Version, Name );

                AssemblyCacheEnum asmEnum = new AssemblyCacheEnum( policyFormat );
                string fusionAssembly = asmEnum.GetNextAssembly();
                // Only the first enumerated entry is read, and any non-empty result counts as
                // found.
                if ( ( fusionAssembly != null ) && ( fusionAssembly.Length > 0 ) )
                {
                    libExists = true;
                }
            }
            else if ( ( StrongName != null ) && ( StrongName.Trim().Length > 0 ) )
            {
                // The whole strong name is the filter, so any returned entry means an exact match
                // exists.
                AssemblyCacheEnum asmEnum = new AssemblyCacheEnum( StrongName );
                string fusionAssembly = asmEnum.GetNextAssembly();
                if ( ( fusionAssembly != null ) && ( fusionAssembly.Length > 0 ) )
                {
                    libExists = true;
                }
            }
            else
            {
                // Entries that do not parse as full strong names are skipped rather than counted.
                AssemblyCacheEnum asmEnum = new AssemblyCacheEnum( Name );
                string fusionAssembly = asmEnum.GetNextAssembly();
                while ( fusionAssembly != null )
                {
                    string sName, sVersion, sCulture, sPkt;
                    if ( InstallerHelper.GetAssemblySNParts(fusionAssembly, out sName, out sVersion, out sCulture, out sPkt) )
                    {
                        if ( sVersion.StartsWith( Version, System.StringComparison.Ordinal ) )
                        {
                            libExists = true;
                            break;
                        }
                    }
                    fusionAssembly = asmEnum.GetNextAssembly();
                }
            }

            // Exactly one value is written per record: false when nothing matched, and true
            // otherwise.
            this.WriteObject( libExists );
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
