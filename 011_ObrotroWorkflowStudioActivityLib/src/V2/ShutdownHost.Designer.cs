#pragma warning disable 1591

namespace Obrotro.WorkflowStudio.ActivityLibrary.XenServer.V2 {
    partial class ShutdownHost {

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        private void InitializeComponent() {
            this.Name = "shutdownHost";
        }

        #endregion
    }
}

#pragma warning restore 1591
