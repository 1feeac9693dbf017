/*
 * Provides a free-form canvas designer for sequential workflows with plain workflow connectors and
 * data binding connectors, the latter joining two MemberConnectionPoints to link a member of one
 * activity to a member of another. ActivityMember carries such a member and its layout rectangles.
 * DataBindingConnectorLayoutSerializer rebuilds binding connectors from saved layout by resolving
 * activity and member names. The designer paints a gradient canvas with a title bar, rejects
 * workflow connectors that would close a loop, reorders designers whenever a connector is added,
 * and removes the bound property when a binding connector is removed.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Workflow.ComponentModel.Design;
using System.Workflow.Activities.Rules;
using System.Workflow.ComponentModel;
using System.ComponentModel.Design;
using Obrotro.WorkflowStudio.CustomActivities.Designers.Properties;

namespace Obrotro.WorkflowStudio.CustomActivities.Designers
{
    /// <summary>
    /// Pairs one activity member with the rectangles and bitmap used to draw it. Text only
    /// understands DependencyProperty members.
    /// </summary>
    public class ActivityMember
    {
        private object member;
        private Rectangle textRectangle;
        private Rectangle imageRectangle;
        private Bitmap image;

        public ActivityMember(object member)
        {
            this.member = member;
        }

        public object Member
        {
            get { return member; }
            set { member = value; }
        }

        public Rectangle TextRectangle
        {
            get { return textRectangle; }
            set { textRectangle = value; }
        }

        public string Text
        {
            get
            {
                // The type must match exactly: only a DependencyProperty yields its Name, and
                // anything else gives an empty string. A null member throws on GetType.
                if (member.GetType() == typeof(DependencyProperty))
                {
                    return ((DependencyProperty)member).Name;
                }
                
                return "";
            }
        }

        public Rectangle ImageRectangle
        {
            get { return imageRectangle; }
            set { imageRectangle = value; }
        }

        public Bitmap Image
        {
            get { return image; }
            set { image = value; }
        }

        /// <summary>
        /// Starts at the image's top-left corner and reaches to the text's right edge, with the
        /// taller of the two heights. For example, image (0,0,16,16) and text (20,0,80,12) give
        /// (0,0,100,16). The width turns negative if the text ends left of the image's left edge.
        /// </summary>
        public Rectangle TotalRectangle
        {
            get
            {
                return new Rectangle(imageRectangle.Location, 
                    new Size(textRectangle.Right - imageRectangle.Left, Math.Max(textRectangle.Height, imageRectangle.Height)));
            }
        }
    }

    /// <summary>
    /// Recreates data binding connectors from serialized layout by turning the stored activity
    /// names, edges, indexes and member names back into MemberConnectionPoints.
    /// </summary>
    public class DataBindingConnectorLayoutSerializer : ConnectorLayoutSerializer
    {
        public DataBindingConnectorLayoutSerializer()
            : base()
        {

        }

        /// <summary>
        /// Returns null rather than a connector unless a FreeformActivityDesigner is in the
        /// serialization context, an IReferenceService is available, and both endpoints resolve.
        /// </summary>
        protected override object CreateInstance(System.Workflow.ComponentModel.Serialization.WorkflowMarkupSerializationManager serializationManager, Type type)
        {
            if (serializationManager == null)
            {
                throw new ArgumentNullException("The 'serializationManager' parameter is null.");
            }

            if (type == null)
            {
                throw new ArgumentNullException("The 'type' parameter is null.");
            }

            DataBindingConnector connector = null;

            IReferenceService refService = serializationManager.GetService(typeof(IReferenceService)) as IReferenceService;
            FreeformActivityDesigner aSeqDesigner = serializationManager.Context[typeof(FreeformActivityDesigner)] as FreeformActivityDesigner;

            if (aSeqDesigner != null && refService != null)
            {
                MemberConnectionPoint source = null;
                MemberConnectionPoint target = null;
                            
                try
                {
                    // Each side needs all four keys: activity, connection index, connection edge
                    // and member name. A side missing any of them stays null, and then no
                    // connector is made.
                    Dictionary<string, string> constructionArgs = this.GetConnectorConstructionArguments(serializationManager, type);

                    if (constructionArgs.ContainsKey("SourceActivity") && constructionArgs.ContainsKey("SourceConnectionIndex")
                        && constructionArgs.ContainsKey("SourceConnectionEdge") && constructionArgs.ContainsKey("SourceMemberName"))
                    {
                        ActivityDesigner sourceDesigner = this.GetDesigner(refService.GetReference(constructionArgs["SourceActivity"]) as Activity);
                        // A bad edge name or index throws here. The empty catch below swallows it,
                        // so this side and any side not yet built stay null.
                        DesignerEdges sourceConnectionEdge = (DesignerEdges)Enum.Parse(typeof(DesignerEdges), constructionArgs["SourceConnectionEdge"]);
                        int sourceConnectionIndex = Convert.ToInt32(constructionArgs["SourceConnectionIndex"], System.Globalization.CultureInfo.InvariantCulture);
                        string sourceActivityMemberName = constructionArgs["SourceMemberName"];

                        // The side is rejected if the designer is not found, the edge is None, the
                        // index is negative, or the member name is empty.
                        if (sourceDesigner != null && sourceConnectionEdge != DesignerEdges.None && sourceConnectionIndex >= 0 && !string.IsNullOrEmpty(sourceActivityMemberName))
                        {
                            // This constructor casts the designer to ExtendedActivityDesigner. For
                            // any other designer the cast throws, and the catch swallows it like a
                            // parse error.
                            source = new MemberConnectionPoint(sourceDesigner, sourceConnectionEdge, sourceConnectionIndex, sourceActivityMemberName);
                        }
                    }

                    if (constructionArgs.ContainsKey("TargetActivity") && constructionArgs.ContainsKey("TargetConnectionIndex")
                        && constructionArgs.ContainsKey("TargetConnectionEdge") && constructionArgs.ContainsKey("TargetMemberName"))
                    {
                        ActivityDesigner targetDesigner = this.GetDesigner(refService.GetReference(constructionArgs["TargetActivity"]) as Activity);
                        DesignerEdges targetConnectionEdge = (DesignerEdges)Enum.Parse(typeof(DesignerEdges), constructionArgs["TargetConnectionEdge"]);
                        int targetConnectionIndex = Convert.ToInt32(constructionArgs["TargetConnectionIndex"], System.Globalization.CultureInfo.InvariantCulture);
                        string targetActivityMemberName = constructionArgs["TargetMemberName"];

                        if (targetDesigner != null && targetConnectionEdge != DesignerEdges.None && targetConnectionIndex >= 0 && !string.IsNullOrEmpty(targetActivityMemberName))
                        {
                            target = new MemberConnectionPoint(targetDesigner, targetConnectionEdge, targetConnectionIndex, targetActivityMemberName);
                        }
                    }
                }
                catch
                {
                }

                if (source != null && target != null)
                {
                    // The cast relies on the canvas designer creating a DataBindingConnector for
                    // two MemberConnectionPoints, as
                    // FreeFormSequentialWorkflowActivityDesigner.CreateConnector does.
                    connector = (DataBindingConnector)aSeqDesigner.AddConnector(source, target);
                }
            }

            return connector;
        }

        /// <summary>
        /// Gives null when the activity is null, has no Site, or its site supplies no
        /// IDesignerHost. Otherwise it asks the host for the activity's designer.
        /// </summary>
        private ActivityDesigner GetDesigner(Activity activity)
        {
            ActivityDesigner designer = null;

            if (activity != null && activity.Site != null)
            {
                IDesignerHost designerHost = activity.Site.GetService(typeof(IDesignerHost)) as IDesignerHost;
                if (designerHost != null)
                {
                    designer = designerHost.GetDesigner(activity) as ActivityDesigner;
                }
            }

            return designer;
        }
    }

    public class FreeFormSequentialWorkflowActivityDesigner : FreeformActivityDesigner
    {
        // Representation properties
        private Color baseColor;
        private Color lightingColor;
        private Color titleLightingColor;
        private Color titleBaseColor;
        /// <summary>
        /// The same width is used for both connector kinds created in CreateConnector.
        /// </summary>
        private float connectorLineWidth = 2.0f;
        private bool showDataBindingConnectors = true;
        private bool highlightSelectedInputDataBindingConnectors = true;
        private bool highlightSelectedOutputDataBindingConnectors = true;

        /// <summary>
        /// Default look: a white-to-gainsboro canvas under an opaque black title bar that shades to
        /// dark grey (50,50,50).
        /// </summary>
        public FreeFormSequentialWorkflowActivityDesigner()
            : base()
        {
            this.BaseColor = Color.White;
            this.LightingColor = Color.Gainsboro;
            this.TitleBaseColor = Color.FromArgb(255, 0, 0, 0);
            this.TitleLightingColor = Color.FromArgb(255, 50, 50, 50);
        }

        #region Public properties

        public Color BaseColor
        {
            get { return baseColor; }
            set { baseColor = value; }
        }

        public Color LightingColor
        {
            get { return lightingColor; }
            set { lightingColor = value; }
        }

        public Color TitleLightingColor
        {
            get { return titleLightingColor; }
            set { titleLightingColor = value; }
        }

        public Color TitleBaseColor
        {
            get { return titleBaseColor; }
            set { titleBaseColor = value; }
        }

        public bool ShowDataBindingConnectors
        {
            get { return showDataBindingConnectors; }
            set { showDataBindingConnectors = value; }
        }

        public bool HighlightSelectedInputDataBindingConnectors
        {
            get { return highlightSelectedInputDataBindingConnectors; }
            set { highlightSelectedInputDataBindingConnectors = value; }
        }

        public bool HighlightSelectedOutputDataBindingConnectors
        {
            get { return highlightSelectedOutputDataBindingConnectors; }
            set { highlightSelectedOutputDataBindingConnectors = value; }
        }

        /// <summary>
        /// Returning false turns off visual resizing of the canvas, so its size comes from
        /// OnLayoutSize.
        /// </summary>
        protected override bool EnableVisualResizing
        {
            get
            {
                return false;
            }
        }

        #endregion

        /// <summary>
        /// Sizes the canvas to the enclosing rectangle of its content, grown so it at least fills
        /// the view port less a margin equal to Location on each side. For example, with a view
        /// port 800 wide, Location.X of 20 and content 300 wide, the width is 800 - 2*20 = 760.
        /// </summary>
        protected override Size OnLayoutSize(ActivityDesignerLayoutEventArgs e)
        {
            // The size returned by the base call is not used; only the enclosing rectangle below
            // decides the result.
            base.OnLayoutSize(e);

           Rectangle enclosingRectangle = this.GetEnclosingRectangle();
            if (enclosingRectangle.Width < this.ParentView.ViewPortSize.Width - 2 * this.Location.X)
            {
                enclosingRectangle.Width = this.ParentView.ViewPortSize.Width - 2 * this.Location.X;
            }

            if (enclosingRectangle.Height < this.ParentView.ViewPortSize.Height - 2 * this.Location.Y)
            {
                enclosingRectangle.Height = this.ParentView.ViewPortSize.Height - 2 * this.Location.Y;
            }

            return enclosingRectangle.Size;
        }

        /// <summary>
        /// The paint order matters: canvas gradient and grey border first, then the title gradient,
        /// the white title text, and a translucent sheen laid over both. Contained designers come
        /// last so they sit on top. The base OnPaint is not called.
        /// </summary>
        protected override void OnPaint(ActivityDesignerPaintEventArgs e)
        {
            // While hidden, nothing is drawn, not even the contained designers.
            if (!this.IsVisible)
                return;

            Rectangle bounds = new Rectangle(this.Location, this.Size);

            // Font for activity title
            Font font = new Font(e.DesignerTheme.Font.Name, e.DesignerTheme.Font.Size + 4, e.DesignerTheme.Font.Style, e.DesignerTheme.Font.Unit);

            // Determine the devired title size
            Size titleSize = e.Graphics.MeasureString(this.Text, font).ToSize();

            // This rect is the title bar rectangle
            Rectangle titleRect = new Rectangle(bounds.X, bounds.Y, bounds.Width, titleSize.Height);

            // Brushes for the titlebar
            Brush titleBrush = new LinearGradientBrush(new Point(bounds.Left, bounds.Top), new Point(bounds.Left, bounds.Top + titleSize.Height), this.TitleBaseColor, this.TitleLightingColor);
            // Alpha falls from 120 to 16 down the title bar, so the white sheen is strongest at
            // the top edge.
            Brush titleLightingBrush = new LinearGradientBrush(new Point(bounds.Left, bounds.Top), new Point(bounds.Left, bounds.Top + titleSize.Height), Color.FromArgb(120, 255, 255, 255), Color.FromArgb(16, 255, 255, 255));

            // Brush ffor the remaining area
            Brush baseBrush = new LinearGradientBrush(new Point(bounds.Left, bounds.Top), new Point(bounds.Left, bounds.Bottom), this.BaseColor, this.LightingColor);

            e.Graphics.FillRectangle(baseBrush, bounds);
            e.Graphics.DrawRectangle(System.Drawing.Pens.Gray, bounds);
            
            e.Graphics.SmoothingMode = SmoothingMode.HighQuality;
            e.Graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
            e.Graphics.FillRectangle(titleBrush, titleRect);
            e.Graphics.DrawString(this.Text, font, Brushes.White, titleRect);
            // This is filled after the text, so the sheen also covers the title text.
            e.Graphics.FillRectangle(titleLightingBrush, titleRect);
            font.Dispose();
            titleBrush.Dispose();
            titleLightingBrush.Dispose();
            baseBrush.Dispose();

            // The brushes and font are already disposed here; contained designers paint with their
            // own themes.
            this.PaintContainedDesigners(e);
        }

        /// <summary>
        /// The minimum is a fixed 200x200, whatever the theme or content.
        /// </summary>
        public override Size MinimumSize
        {
            get
            {
                return new Size(200, 200);
            }
        }    

        protected override bool CanConnect(ConnectionPoint source, ConnectionPoint target)
        {
            return base.CanConnect(source, target);
        }

        protected override bool CanConnectContainedDesigners(ConnectionPoint source, ConnectionPoint target)
        {
            // A pair of MemberConnectionPoints, matched by exact type, is a data binding and skips
            // the loop check. Bindings may form loops.
            if (source.GetType() == typeof(MemberConnectionPoint) && target.GetType() == typeof(MemberConnectionPoint))
            {
                return base.CanConnectContainedDesigners(source, target);
            }

            // Only connectors between plain connection points are refused when they would close a
            // loop.
            if (IsCircularPath(source, target))
            {
                return false;
            }
            return base.CanConnectContainedDesigners(source, target);
        }

        /// <summary>
        /// Walks back from the source along incoming workflow connectors; data binding connectors
        /// are skipped, as they may form loops of their own. Reaching the target means the new
        /// connector would close a loop. Connecting an activity to itself also counts as a loop.
        /// </summary>
        private bool IsCircularPath(ConnectionPoint source, ConnectionPoint target)
        {
            if (source.AssociatedDesigner.Activity == target.AssociatedDesigner.Activity)
            {
                return true;
            }

            // The walk follows the first incoming workflow connector found at each step, so it
            // traces a single chain backwards. For example, with A→B and B→C in place, a new C→A
            // walks C to B to A, reaches the target, and returns true.
            Activity current = source.AssociatedDesigner.Activity;
            bool traversed;
            do
            {
                traversed = false;
                foreach (Connector connector in this.Connectors)
                {
                    if (connector is DataBindingConnector)
                    {
                        continue;
                    }
                    Activity connectorTargetActivity = connector.Target.AssociatedDesigner.Activity;
                    if (connectorTargetActivity == current)
                    {
                        current = connector.Source.AssociatedDesigner.Activity;
                        if (current == target.AssociatedDesigner.Activity)
                        {
                            return true;
                        }
                        traversed = true;
                        break;
                    }
                }

            } while (traversed);

            return false;
        }


        protected override void OnConnected(ConnectionPoint source, ConnectionPoint target)
        {
            base.OnConnected(source, target);
        }

        protected override Connector CreateConnector(ConnectionPoint source, ConnectionPoint target)
        {
            // Only two MemberConnectionPoints, matched by exact type, give a light-steel-blue
            // DataBindingConnector. Every other pair gets a black WorkflowConnector.
            if (source.GetType() == typeof(MemberConnectionPoint) && target.GetType() == typeof(MemberConnectionPoint))
            {
                return new DataBindingConnector(source, target, Color.LightSteelBlue, connectorLineWidth);
            }

            return new WorkflowConnector(source, target, Color.Black, this.connectorLineWidth);
        }

        /// <summary>
        /// Runs for every connector added, data binding ones included, and reorders
        /// ContainedDesigners to follow the new link. Each MoveDesigners(designer, true) call
        /// shifts that designer one place toward the front.
        /// </summary>
        protected override void OnConnectorAdded(ConnectorEventArgs e)
        {
            base.OnConnectorAdded(e);

            // Positions are found by reference in ContainedDesigners. A designer that is not found
            // leaves its index at -1.
            int targetIndex = -1;
            for (int connectorIndex = 0; connectorIndex < this.ContainedDesigners.Count; connectorIndex++)
            {
                ActivityDesigner connectorDesigner = this.ContainedDesigners[connectorIndex];
                if (connectorDesigner == e.Connector.Target.AssociatedDesigner)
                {
                    targetIndex = connectorIndex;
                    break;
                }
            }

            int sourceIndex = -1;
            for (int connectorIndex = 0; connectorIndex < this.ContainedDesigners.Count; connectorIndex++)
            {
                ActivityDesigner connectorDesigner = this.ContainedDesigners[connectorIndex];
                if (connectorDesigner == e.Connector.Source.AssociatedDesigner)
                {
                    sourceIndex = connectorIndex;
                    break;
                }
            }

            // Swap the activities
            if (targetIndex > sourceIndex)
            {
                // When the target lies after the source, the target and every designer after it
                // are pulled, in order, to just behind the source. For example, [A,B,C,D,E] with
                // A→C becomes [A,C,D,E,B].
                for (int count = targetIndex; count < this.ContainedDesigners.Count; count++)
                {
                    int destination = sourceIndex + 1 + (count - targetIndex);
                    for (int index = count; index > destination; index--)
                    {
                        CompositeActivityDesigner.MoveDesigners(this.ContainedDesigners[index], true);
                    }
                }
            }
            else
            {
                // Otherwise the source steps back one place at a time until it takes the target's
                // old position. For example, [A,B,C,D] with C→A becomes [C,A,B,D].
                for (int count = sourceIndex; count > targetIndex; count--)
                {
                    CompositeActivityDesigner.MoveDesigners(this.ContainedDesigners[count], true);
                }
            }
        }

        protected override void OnConnectorRemoved(ConnectorEventArgs e)
        {
            // Only a connector between two MemberConnectionPoints removes anything more than
            // itself: the bound property goes from the target activity before the base class drops
            // the connector.
            if (e.Connector.Source.GetType() == typeof(MemberConnectionPoint) && e.Connector.Target.GetType() == typeof(MemberConnectionPoint))
            {
                this.RemoveBinding((MemberConnectionPoint)e.Connector.Source, (MemberConnectionPoint)e.Connector.Target);
            }

            base.OnConnectorRemoved(e);
        }

        protected override void OnConnectorChanged(ConnectorEventArgs e)
        {
            base.OnConnectorChanged(e);
        }

        protected override void OnMouseEnter(MouseEventArgs e)
        {
            // Hovering onto the canvas shows the workflow activity's name and description as an
            // info tip.
            this.ShowInfoTip(this.Activity.Name, this.Activity.Description);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            // Only the first data binding connector under the pointer sets the tip. Workflow
            // connectors are ignored, and if nothing is hit the current tip is left as it is.
            foreach (Connector connector in this.Connectors)
            {
                if (connector.HitTest(e.Location))
                {
                    if (connector.GetType() == typeof(DataBindingConnector))
                    {
                        DataBindingConnector dbConnector = (DataBindingConnector)connector;

                        MemberConnectionPoint targetConnectionPoint = (MemberConnectionPoint)dbConnector.Target;
                        MemberConnectionPoint sourceConnectionPoint = (MemberConnectionPoint)dbConnector.Source;

                        // The order here decides which value each {n} in the
                        // ActivityBindDescription format receives: source activity, source member,
                        // target activity, target member.
                        object[] args = new object[4] {
                                sourceConnectionPoint.AssociatedDesigner.Activity.Name,
                                dbConnector.SourceMemberName,
                                targetConnectionPoint.AssociatedDesigner.Activity.Name,
                                dbConnector.TargetMemberName
                        };

                        string sBindDescription = string.Format(Obrotro.WorkflowStudio.CustomActivities.Designers.Properties.Resources.ActivityBindDescription, args);

                        this.ShowInfoTip(Obrotro.WorkflowStudio.CustomActivities.Designers.Properties.Resources.ActivityBindInfoTipTitle, sBindDescription);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// This empty override keeps the base hover handling from running.
        /// </summary>
        protected override void OnMouseHover(MouseEventArgs e)
        {
        }

        /// <summary>
        /// The canvas offers no connection points on any edge, so connectors cannot attach to the
        /// canvas itself.
        /// </summary>
        public override System.Collections.ObjectModel.ReadOnlyCollection<ConnectionPoint> GetConnectionPoints(DesignerEdges edges)
        {
            List<ConnectionPoint> list = new List<ConnectionPoint>();
            return list.AsReadOnly();
        }

        /// <summary>
        /// Builds the bounding box of all visible contained designers and, when no InvokingDesigner
        /// is set, of every connector, then pads it by AutoSizeMargin. For example, designers at
        /// (10,20,100,50) and (200,40,80,60) give (10,20,270,80) before padding.
        /// </summary>
        private Rectangle GetEnclosingRectangle()
        {
            // The extreme int values start out as sentinels that the first bound replaces. If
            // nothing was measured they remain, and the checks below leave the result as
            // Rectangle.Empty.
            Point point = new Point(0x7fffffff, 0x7fffffff);
            Point point2 = new Point(-2147483648, -2147483648);
            //enumerate the bounds of all the designers on this canvas
            foreach (ActivityDesigner designer in this.ContainedDesigners)
            {
                if (designer.IsVisible)
                {
                    point.X = (designer.Bounds.Left < point.X) ? designer.Bounds.Left : point.X;
                    point.Y = (designer.Bounds.Top < point.Y) ? designer.Bounds.Top : point.Y;
                    point2.X = (point2.X < designer.Bounds.Right) ? designer.Bounds.Right : point2.X;
                    point2.Y = (point2.Y < designer.Bounds.Bottom) ? designer.Bounds.Bottom : point2.Y;
                }
            }

            //enumerate the bounds of all the connectors too
            if (this.InvokingDesigner == null)
            {
                // Connector bounds are included without any visibility test.
                foreach (Connector connector in this.Connectors)
                {
                    point.X = (connector.Bounds.Left < point.X) ? connector.Bounds.Left : point.X;
                    point.Y = (connector.Bounds.Top < point.Y) ? connector.Bounds.Top : point.Y;
                    point2.X = (point2.X < connector.Bounds.Right) ? connector.Bounds.Right : point2.X;
                    point2.Y = (point2.Y < connector.Bounds.Bottom) ? connector.Bounds.Bottom : point2.Y;
                }
            }

            Rectangle empty = Rectangle.Empty;
            if ((point.X != 0x7fffffff) && (point2.X != -2147483648))
            {
                empty.X = point.X;
                empty.Width = point2.X - point.X;
            }
            if ((point.Y != 0x7fffffff) && (point2.Y != -2147483648))
            {
                empty.Y = point.Y;
                empty.Height = point2.Y - point.Y;
            }
            // Only a non-empty result is inflated, so an empty canvas stays Rectangle.Empty.
            if (!empty.IsEmpty)
            {
                empty.Inflate(AutoSizeMargin);
            }

            return empty;
        }

        private void RemoveBinding(MemberConnectionPoint source, MemberConnectionPoint target)
        {
            // This requires the target's ActivityMember to be set and to hold a
            // DependencyProperty. The cast and the member access throw otherwise.
            DependencyProperty aDP = (DependencyProperty)target.ActivityMember.Member;
            target.AssociatedDesigner.Activity.RemoveProperty(aDP);
        }
    }

}
