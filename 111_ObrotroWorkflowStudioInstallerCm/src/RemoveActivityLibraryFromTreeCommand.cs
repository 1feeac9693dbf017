using System;
using System.Collections.Generic;
using System.IO;
using System.Management.Automation;
using System.Globalization;

using WFSDesignerLibrary;

namespace Obrotro.WorkflowStudio.InstallerCmdlets
{
    /// <remarks>
    /// Removes activities of the given library from the toolbox tree.
    /// </remarks>
    [Cmdlet( VerbsCommon.Remove, "ActivityLibraryFromTree" )]
    public class RemoveActivityLibraryFromTreeCommand : Cmdlet, IDisposable
    {
        #region Properties
        /// <remarks>
        /// File location of the library to be removed
        /// </remarks>
        [Parameter( Position = 0, ValueFromPipeline = true, ValueFromPipelineByPropertyName = true ),
        Alias( "lib" ),
        ValidateNotNullOrEmpty]
        public string ActivityLibrary
        {
            get { return ( this.activityLibrary ); }
            set { this.activityLibrary = value; }
        }
        private string activityLibrary;

        /// <remarks>
        /// Strong name of the library to be removed
        /// </remarks>
        [Parameter,
        Alias( "sn", "snn" )]
        public string StrongName
        {
            get { return this.strongName; }
            set { this.strongName = value; }
        }
        private string strongName;

        /// <remarks>
        /// name of the library
        /// </remarks>
        [Parameter]
        public string Name
        {
            get { return this.name; }
            set { this.name = value; }
        }
        private string name;

        /// <summary>
        ///  version of the library
        /// </summary>
        [Alias( "ver" )]
        [Parameter]
        public string Version
        {
            get { return this.version; }
            set { this.version = value; }
        }
        string version;

        /// <remarks>
        /// Determines whether a library entry should be removed or hidden
        /// </remarks>
        [Parameter,
        Alias( "hide" )]
        public SwitchParameter HideOnly
        {
            get { return ( this.hideOnly ); }
            set { this.hideOnly = value; }
        }
        private bool hideOnly;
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
        /// Removes or hides activities of the given library in the user-accessible toolbox tree.
        /// The library may be given by its file path, its strong name, or its name and version.
        /// </remarks>
        protected override void ProcessRecord()
        {
            // At least one of path, strong name or name must be non-blank after trimming, because
            // Version alone does not identify a library. The error is non-terminating, so the
            // return only skips this pipeline record. An explicitly empty path is already rejected
            // by ValidateNotNullOrEmpty before this runs.
            if ( ( ( ActivityLibrary == null ) || ( ActivityLibrary.Trim().Length == 0 ) )
                && ( ( StrongName == null ) || ( StrongName.Trim().Length == 0 ) )
                && ( ( Name == null ) || ( Name.Trim().Length == 0 ) ) )
            {
                this.WriteError( new ErrorRecord( new ArgumentException(), Properties.Resources.ERR_PARAM_NOLIB_RMOVELIBFROMTREE, ErrorCategory.InvalidArgument,
                    null ) );
                return;
            }

            // The file check applies only when a path is given. A whitespace-only path counts as
            // absent, leaving the strong name or name to identify the library.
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

            // Values are passed untrimmed and may be null. A -HideOnly switch that was not given
            // is passed as false.
            designerLib.RemoveActivitiesFromUserConfig( this.ActivityLibrary, this.StrongName, this.Name, this.Version, this.HideOnly );
        }
        #endregion
        #region IDisposable Members

        public void Dispose()
        {
            // This cmdlet holds nothing to release; the call only keeps a finalizer from running.
            GC.SuppressFinalize( this );
        }
        #endregion
    }
}
