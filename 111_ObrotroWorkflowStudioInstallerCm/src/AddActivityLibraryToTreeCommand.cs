/*
 * Validates the cmdlet's parameters for each pipeline record and passes them to
 * WFSDesignerLib.AddActivitiesToUserConfig, which adds the library's activities to the toolbox
 * tree. The library can be given as a file path, a strong name or both, but at least one must be
 * non-blank. A path that is given must name an existing file. A failed check writes a
 * non-terminating error and skips that record only, so later piped values are still processed.
 */
using System;
using System.IO;
using System.Management.Automation;
using System.Globalization;

using WFSDesignerLibrary;

namespace Obrotro.WorkflowStudio.InstallerCmdlets
{
    /// <remarks>
    /// Adds activities of the given library to the toolbox tree.
    /// </remarks>
    [Cmdlet( VerbsCommon.Add, "ActivityLibraryToTree" )]
    public class AddActivityLibraryToTreeCommand : Cmdlet, IDisposable
    {
        #region Properties
        /// <summary>
        /// Position 0 and pipeline binding send a piped string, or an object's ActivityLibrary
        /// property, here. The value may be blank if StrongName is given.
        /// </summary>
        [Alias( "lib" )]
        [Parameter( Position = 0, ValueFromPipeline = true, ValueFromPipelineByPropertyName = true )]
        public string ActivityLibrary
        {
            get { return ( this.activityLibrary ); }
            set { this.activityLibrary = value; }
        }
        private string activityLibrary;

        [Parameter,
        Alias( "sn", "snn" )]
        public string StrongName
        {
            get { return this.strongName; }
            set { this.strongName = value; }
        }
        private string strongName;

        [Parameter,
        Alias( "exclude" )]
        public string ExcludedClass
        {
            get { return ( this.excludedClass ); }
            set { this.excludedClass = value; }
        }
        private string excludedClass;

        [Parameter,
        Alias( "hide" )]
        public string HiddenClass
        {
            get { return ( this.hiddenClass ); }
            set { this.hiddenClass = value; }
        }
        private string hiddenClass;

        [Parameter,
        Alias( "all" )]
        public SwitchParameter AllUsers
        {
            get { return ( this.allUsers ); }
            set { this.allUsers = value; }
        }
        private bool allUsers;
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

        /// <remarks>
        /// Adds activities of the given library to the user-accessible toolbox tree,
        /// for the current user or for all users.
        /// </remarks>
        protected override void ProcessRecord()
        {
            // Whitespace-only values count as missing. Rejecting the case where both are blank
            // means the designer call never receives neither identifier.
            if ( ( ( ActivityLibrary == null ) || ( ActivityLibrary.Trim().Length == 0 ) )
                && ( ( StrongName == null ) || ( StrongName.Trim().Length == 0 ) ) )
            {
                this.WriteError( new ErrorRecord( new ArgumentException(), Properties.Resources.ERR_PARAM_NOLIBPATH_ADDLIBTOTREE, ErrorCategory.InvalidArgument,
                    null ) );
                return;
            }

            // Only a non-blank path is checked on disk, so a strong name alone skips this test.
            // The path is passed on untrimmed.
            if ( ( ActivityLibrary != null )
             && ( ActivityLibrary.Trim().Length > 0 )
             && !File.Exists( ActivityLibrary ) )
            {
                this.WriteError( new ErrorRecord( new ArgumentException(), string.Format( CultureInfo.CurrentUICulture, Properties.Resources.ERR_PATH_DOESNOTEXIST_FORMAT, ActivityLibrary ), ErrorCategory.InvalidArgument,
                    null ) );
                return;
            }

            WFSDesignerLib designerLib = new WFSDesignerLib();

            if ( designerLib == null )
                return;

            // All five values go through unchanged. ExcludedClass and HiddenClass are null when
            // not supplied, and the AllUsers switch is passed as given.
            designerLib.AddActivitiesToUserConfig( this.ActivityLibrary, this.StrongName, this.excludedClass, this.hiddenClass, this.AllUsers );
        }
        #endregion
        #region IDisposable Members

        /// <remarks>
        /// Clean up resources used by this cmdlet.
        /// </remarks>
        public void Dispose()
        {
            // The cmdlet's fields are only strings and a bool, so there is nothing to release
            // beyond suppressing finalization.
            GC.SuppressFinalize( this );
        }
        #endregion
    }
}
