/*
 * Draws a dashed connector that stands for a data binding between two activity properties, and
 * records the names of the source and target dependency properties when it is built. How it paints
 * depends on the parent free-form sequential workflow designer. That designer's
 * ShowDataBindingConnectors flag decides whether the normal line and selection adornments appear.
 * Its two highlight flags decide whether a connector touching a selected activity is drawn again
 * in an input, output or both-ends color. The attribute names the layout serializer used alongside
 * workflow markup serialization.
 */
using System;
using System.Workflow.ComponentModel.Design;
using System.Drawing;
using System.ComponentModel.Design;
using System.Drawing.Drawing2D;
using System.Workflow.ComponentModel;
using System.ComponentModel.Design.Serialization;

namespace Obrotro.WorkflowStudio.CustomActivities.Designers
{
    [DesignerSerializer(typeof(DataBindingConnectorLayoutSerializer), typeof(System.Workflow.ComponentModel.Serialization.WorkflowMarkupSerializer))]
    public class DataBindingConnector : CustomConnector
    {
        #region Constructors
        /// <summary>
        /// Both ends must be MemberConnectionPoint instances whose member is a DependencyProperty;
        /// any other point makes the casts below throw InvalidCastException. This overload passes
        /// the given color and width to the base with a dashed line style.
        /// </summary>
        public DataBindingConnector(ConnectionPoint source, ConnectionPoint target, Color color, float width)
            : base(source, target, color, width, DashStyle.Dash)
        {
            this.sourceMemberName = ((DependencyProperty)((MemberConnectionPoint)source).ActivityMember.Member).Name;
            this.targetMemberName = ((DependencyProperty)((MemberConnectionPoint)target).ActivityMember.Member).Name;
            // Fixed highlight colors: DodgerBlue when the selected activity is the target (input),
            // Lime when it is the source (output), Orchid when it is both ends.
            this.inputColor = System.Drawing.Color.DodgerBlue;
            this.outputColor = System.Drawing.Color.Lime;
            this.inputAndOutputColor = System.Drawing.Color.Orchid;
        }

        /// <summary>
        /// Same member-point requirement as above; color, width and style are left to the
        /// two-argument base constructor.
        /// </summary>
        public DataBindingConnector(ConnectionPoint source, ConnectionPoint target)
            : base(source, target)
        {
            this.sourceMemberName = ((DependencyProperty)((MemberConnectionPoint)source).ActivityMember.Member).Name;
            this.targetMemberName = ((DependencyProperty)((MemberConnectionPoint)target).ActivityMember.Member).Name;
            this.inputColor = System.Drawing.Color.DodgerBlue;
            this.outputColor = System.Drawing.Color.Lime;
            this.inputAndOutputColor = System.Drawing.Color.Orchid;
        }
        #endregion
        #region Properties
        public string SourceMemberName
        {
            get { return this.sourceMemberName; }
            set { this.sourceMemberName = value; }
        }

        public string TargetMemberName
        {
            get { return this.targetMemberName; }
            set { this.targetMemberName = value; }
        }
        #endregion
        #region Overrides
        protected override void OnPaint(ActivityDesignerPaintEventArgs e)
        {
            // A direct cast: a parent of any other designer type throws, while a null parent skips
            // all painting.
            FreeFormSequentialWorkflowActivityDesigner designer = (FreeFormSequentialWorkflowActivityDesigner)ParentDesigner;
            if (designer != null)
            {
                // Only the normal line depends on this flag; the highlight pass below runs even
                // when it is off.
                if (designer.ShowDataBindingConnectors)
                {
                    base.OnPaint(e);
                }

                // Find selected components and paint their connectors appropriately 
                // (highlighted or the default)
                ISelectionService selectionService = (ISelectionService)GetService(typeof(ISelectionService));
                if (selectionService != null)
                {
                    foreach (Object o in selectionService.GetSelectedComponents())
                    {
                        // Only activities count; other selected components are skipped. With
                        // several selected activities, each matching one paints again, so the last
                        // match in selection order is what shows.
                        if (o.GetType().IsSubclassOf(typeof(System.Workflow.ComponentModel.Activity)))
                        {
                            System.Workflow.ComponentModel.Activity activity = (System.Workflow.ComponentModel.Activity)o;
                            // Example: for a connector from B's property to A's property,
                            // selecting A paints DodgerBlue (A is the target) and selecting B
                            // paints Lime. A connector from A back to A paints Orchid if either
                            // highlight flag is set.
                            if ((this.Target.AssociatedDesigner.Activity == activity) 
                                && (this.Source.AssociatedDesigner.Activity == activity))
                            {
                                if (designer.HighlightSelectedInputDataBindingConnectors
                                    || designer.HighlightSelectedOutputDataBindingConnectors)
                                {
                                    OnPaint(e, inputAndOutputColor);
                                }
                            }
                            else if (this.Target.AssociatedDesigner.Activity == activity)
                            {
                                if (designer.HighlightSelectedInputDataBindingConnectors)
                                {
                                    OnPaint(e, inputColor);
                                }
                            }
                            else if (this.Source.AssociatedDesigner.Activity == activity)
                            {
                                if (designer.HighlightSelectedOutputDataBindingConnectors)
                                {
                                    OnPaint(e, outputColor);
                                }
                            }
                        }
                    }
                }
            }
        }

        protected override void OnPaintSelected(ActivityDesignerPaintEventArgs e, bool primarySelection, Point[] segmentEditPoints)
        {
            FreeFormSequentialWorkflowActivityDesigner designer = (FreeFormSequentialWorkflowActivityDesigner)ParentDesigner;
            // Selection adornments follow the same visibility flag as the line; without a parent
            // designer none are drawn.
            if ((designer != null) && (designer.ShowDataBindingConnectors))
            {
                base.OnPaintSelected(e, primarySelection, segmentEditPoints);
            }
        }
        #endregion

        #region Fields
        private string sourceMemberName;
        private string targetMemberName;
        private Color inputColor;
        private Color outputColor;
        private Color inputAndOutputColor;
        #endregion
    }
}
