using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Drawing;
using System.Reflection;
using System.Workflow.ComponentModel.Design;
using System.Windows;
using System.Windows.Forms;

namespace Obrotro.WorkflowStudio.WFSJobInspection
{
    /// <summary>
    /// User control to Display the Inspection flow
    /// </summary>
    public partial class JobInspectionDesignerViewControl : UserControl, IServiceProvider
    {
        JobInspectionWorkflowCore workflowCore;

        WorkflowView workflowView;       
        
        /// <summary>
        /// Leaves workflowCore and workflowView null, so GetService returns null for this instance.
        /// </summary>
        public JobInspectionDesignerViewControl()
        {
            InitializeComponent();
        }

        public JobInspectionDesignerViewControl(JobInspectionWorkflowCore workflowCore)
        {
            InitializeComponent();
            this.workflowCore = workflowCore;            
            this.workflowView = this.workflowCore.WorkflowView;
            // WorkflowTheme.CurrentTheme is static, so this replaces the theme for every workflow
            // designer in the process. It is set before the view is placed in the panel.
            WorkflowTheme theme = WorkflowTheme.CreateStandardTheme(ThemeType.Default);
            theme.AmbientTheme.CommentIndicatorColor = System.Drawing.Color.Gray;
            WorkflowTheme.CurrentTheme = theme;
            LoadWorkflow();
        }

        
        public JobInspectionWorkflowCore WorkflowCore
        {
            get { return workflowCore; }
        }

        public WorkflowView WorkflowView
        {
            get { return workflowView; }
        }
        

        #region Protected Methods

        protected override void Dispose(bool disposing)
        {
            UnloadWorkflow();
            
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }        

        #endregion

        #region Private Methods

        private void LoadWorkflow()
        {
            SuspendLayout();

            // The panel's own scrollbars are switched off because WorkflowView, a
            // ScrollableControl, scrolls itself.
            panelWorkflowView.VerticalScroll.Enabled = false;
            panelWorkflowView.VerticalScroll.Visible = false;
            panelWorkflowView.HorizontalScroll.Enabled = false;
            panelWorkflowView.HorizontalScroll.Visible = false;

            // Workflow View is derived from ScrollableControl which makes it to be added to a panel.
            // Ideal approach is to instantiate a WorkflowView inside the panel, but this one helps you to load an
            // already already instantiated WorkflowView.

            panelWorkflowView.Controls.Add(workflowView);
            workflowView.Dock = DockStyle.Fill;

            // make the workflowview a tab ordering target using the next available value
            workflowView.TabIndex = 1;
            workflowView.TabStop = true;

            // designer doesn't need tab stops on the scrollbars
            workflowView.HScrollBar.TabStop = false;
            workflowView.VScrollBar.TabStop = false;
            workflowView.Focus();

            // BUG6121: HACK: set TabStrip.MinimumRequiredHeight
            SetToolStipToMinimumRequiredHeight();
            ResumeLayout(true);

        }

        private void UnloadWorkflow()
        {
            if (workflowView != null)
            {
                // remove the WorkflowView instance from the panel
                Controls.Remove(workflowView);
                // Clearing the field makes a second Dispose a no-op and makes GetService return
                // null afterwards.
                workflowView.Dispose();
                workflowView = null;
            }
        }

        /// <summary>
        /// The tool container, the tab strip and its MinimumRequiredSize are not public, so they
        /// are reached by reflection by name. If any of them is missing, the height is left
        /// unchanged.
        /// </summary>
        private void SetToolStipToMinimumRequiredHeight()
        {
            // NOTE: WF IDH is creating the tabControltool with fixed height of 32. Because of this, in 150% scaled surface, the text is seen through'out the tabs. 
            // To fix the issue on high DPI, WF IDH needs to enhance the "TabStrip" class to override the height based on the font size.

            FieldInfo tabControlToolField = WorkflowCore.WorkflowView.GetType().GetField("toolContainer", BindingFlags.Instance | BindingFlags.NonPublic);
            if (tabControlToolField != null)
            {
                Control entireToolStrip = (Control)tabControlToolField.GetValue(WorkflowCore.WorkflowView);
                if (entireToolStrip != null)
                {
                    Control tabStrip = null;
                    foreach(Control ctrl in entireToolStrip.Controls)
                    {
                        string sCtrName = ctrl.GetType().FullName;
                        // Compared by full type name because the type cannot be referenced
                        // directly.
                        if(sCtrName == "System.Workflow.ComponentModel.Design.TabStrip")
                        {
                            tabStrip = ctrl;
                            break;
                        }
                    }

                    if (tabStrip != null)
                    {
                        PropertyInfo MinimumRequiredSizeProperty = tabStrip.GetType().GetProperty("MinimumRequiredSize");
                        if (MinimumRequiredSizeProperty != null)
                        {
                            int minTabStripHeight = (int)MinimumRequiredSizeProperty.GetValue(tabStrip, null);
                            // Only the height changes; the width stays as laid out.
                            tabStrip.Height = minTabStripHeight;
                        }
                    }
                }
            }
        }

        object IServiceProvider.GetService(Type serviceType)
        {           
                
            // Services come from the hosted WorkflowView, so none are available before a core is
            // supplied or after unloading.
            if(workflowView != null)
            {
                return ((System.IServiceProvider)workflowView).GetService(serviceType);
            }
                        

            return null;
        }

        #endregion
    }


}
