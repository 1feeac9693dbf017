/*
 * Connectors that draw with their own colour, line width and dash style. Both paint overrides
 * temporarily change the pen held by the shared theme, let the base class draw with it, and then
 * put back the saved values. WorkflowConnector only forwards its constructors and keeps this
 * behaviour.
 */
#region Using Directives

using System.Drawing;
using System.Drawing.Design;
using System.Workflow.Activities;
using System.Windows.Forms.Design;
using System.Workflow.ComponentModel.Design;
using System.Workflow.ComponentModel.Serialization;
using System.Workflow.ComponentModel;

#endregion

namespace Obrotro.WorkflowStudio.CustomActivities.Designers
{
    public class CustomConnector : Connector
    {
        /// <summary>
        /// Colour, width and dash style are set only in the constructors and are used every time
        /// the connector is painted.
        /// </summary>
        private Color color;
        private float width;
        private System.Drawing.Drawing2D.DashStyle dashStyle;

        public CustomConnector(ConnectionPoint source, ConnectionPoint target, Color color, float width, System.Drawing.Drawing2D.DashStyle dashStyle)
            : base(source, target)
        {
            this.color = color;
            this.width = width;
            this.dashStyle = dashStyle;
        }

        /// <summary>
        /// Same as the full constructor, with a solid dash style.
        /// </summary>
        public CustomConnector(ConnectionPoint source, ConnectionPoint target, Color color, float width)
            : base(source, target)
        {
            this.color = color;
            this.width = width;
            this.dashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
        }

        public CustomConnector(ConnectionPoint source, ConnectionPoint target)
            : base(source, target)
        {
            this.color = Color.Black;
            this.width = 1f;
            this.dashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
        }

        protected override void OnPaint(ActivityDesignerPaintEventArgs e)
        {

            // The foreground pen belongs to the theme and is shared with other designers, so each
            // value is saved before being changed. Without the restore below, later drawing would
            // keep this connector's look.
            Color backupColor = e.DesignerTheme.ForegroundPen.Color;
            e.DesignerTheme.ForegroundPen.Color = color;
            float backupWidth = e.DesignerTheme.ForegroundPen.Width;
            e.DesignerTheme.ForegroundPen.Width = width;
            System.Drawing.Drawing2D.DashStyle backupDashStyle = e.DesignerTheme.ForegroundPen.DashStyle;
            e.DesignerTheme.ForegroundPen.DashStyle = dashStyle;

            // The base class draws the connector with the pen as changed above.
            base.OnPaint(e);

            e.DesignerTheme.ForegroundPen.Color = backupColor;
            e.DesignerTheme.ForegroundPen.Width = backupWidth;
            e.DesignerTheme.ForegroundPen.DashStyle = backupDashStyle;
        }

        protected override void OnPaintEdited(ActivityDesignerPaintEventArgs e, Point[] segments, Point[] segmentEditPoints)
        {
            float selectionWidth = e.AmbientTheme.SelectionForegroundPen.Width;
            // While the connector is being edited, the selection pen takes the connector's width.
            // Its colour and dash style are left unchanged, and the width is restored after base
            // drawing.
            e.AmbientTheme.SelectionForegroundPen.Width = width;

            base.OnPaintEdited(e, segments, segmentEditPoints);
            e.AmbientTheme.SelectionForegroundPen.Width = selectionWidth;
        }

		/// <summary>
		/// A protected overload, not an override: it uses the given colour in place of the stored
		/// one but keeps the stored width and dash style, and it restores the pen the same way.
		/// </summary>
		protected void OnPaint(ActivityDesignerPaintEventArgs e, Color color)
        {
            Color backupColor = e.DesignerTheme.ForegroundPen.Color;
            e.DesignerTheme.ForegroundPen.Color = color;
            float backupWidth = e.DesignerTheme.ForegroundPen.Width;
            e.DesignerTheme.ForegroundPen.Width = width;
            System.Drawing.Drawing2D.DashStyle backupDashStyle = e.DesignerTheme.ForegroundPen.DashStyle;
            e.DesignerTheme.ForegroundPen.DashStyle = dashStyle;

            base.OnPaint(e);

            e.DesignerTheme.ForegroundPen.Color = backupColor;
            e.DesignerTheme.ForegroundPen.Width = backupWidth;
            e.DesignerTheme.ForegroundPen.DashStyle = backupDashStyle;
        }
    }

    /// <summary>
    /// Adds no drawing of its own; it exposes only the colour-and-width and the default
    /// constructors.
    /// </summary>
    public class WorkflowConnector : CustomConnector
    {
        public WorkflowConnector(ConnectionPoint source, ConnectionPoint target, Color color, float width)
            : base(source, target, color, width)
        {
        }

        public WorkflowConnector(ConnectionPoint source, ConnectionPoint target)
            : base(source, target)
        {
        }
    }
}
