/*
 * Lays out and paints an activity as a rounded box holding an icon, the activity's name in bold,
 * and one row for each public static DependencyProperty field declared on the activity's type,
 * with an event or property icon on each row. Initialize fills the member list, OnLayoutSize
 * measures and stacks the rows and sets the box size, and CustomPaint draws from the rectangles
 * that layout leaves behind, so layout must run before painting. Each member row has its own left
 * and right connection point. Joining two member points sets an ActivityBind on the target
 * property, and double-clicking a row edits that binding and adds a connector for it. The row
 * under the pointer, tracked on mouse move, is both highlighted and used to choose which
 * connection points are offered.
 */
using System;
using System.Collections.Generic;
using System.Workflow.ComponentModel.Design;
using System.Drawing;
using System.Workflow.ComponentModel;
using System.Windows.Forms;
using System.ComponentModel.Design;
using System.Collections.ObjectModel;
using System.Reflection;
using System.Drawing.Drawing2D;
using System.IO;

namespace Obrotro.WorkflowStudio.CustomActivities.Designers
{
    /// <summary>
    /// The designer framework builds the theme from this attribute; e.DesignerTheme in layout and
    /// paint is that theme.
    /// </summary>
    [ActivityDesignerTheme(typeof(ExtendedActivityDesignerTheme))]
    public class ExtendedActivityDesigner : FreeformActivityDesigner
    {
        #region Constructors
        /// <summary>
        /// Loads the property and event icons from embedded resources of the assembly that holds
        /// the runtime type, so a subclass in another assembly must embed resources under these
        /// names.
        /// </summary>
        public ExtendedActivityDesigner()
        {
            Stream imageStreamEvent = GetType().Assembly.GetManifestResourceStream("Obrotro.WorkflowStudio.CustomActivities.Designers.Resources.VSObject_Event.png");
            this.bmpEvent = (Bitmap)Bitmap.FromStream(imageStreamEvent);

            Stream imageStreamProperty = GetType().Assembly.GetManifestResourceStream("Obrotro.WorkflowStudio.CustomActivities.Designers.Resources.VSObject_Properties.png");
            this.bmpProperty = (Bitmap)Bitmap.FromStream(imageStreamProperty);
        }
        #endregion
        #region Properties
        /// <summary>
        /// Exposes the live list, not a copy; another designer's double-click handler reads it by
        /// index.
        /// </summary>
        public List<ActivityMember> ActivityMembers
        {
            get { return activityMembers; }
        }
        #endregion
        #region Overrides
        /// <summary>
        /// The member list is filled before base.Initialize runs.
        /// </summary>
        protected override void Initialize(Activity activity)
        {
            PopulateActivityMembers();
            base.Initialize(activity);
        }
        protected override void OnThemeChange(ActivityDesignerTheme newTheme)
        {
            base.OnThemeChange(newTheme);
        }


        /// <summary>
        /// CalculateSizes must run first, because TextRectangle reads the header rectangle and
        /// maxWidth that it sets. Example with the 8-pixel corner radius: a 16-pixel-wide image and
        /// maxWidth 120 give width 16 + 120 + 16 = 152, and text spanning 70 pixels gives height 70
        /// + 16 = 86.
        /// </summary>
        protected override Size OnLayoutSize(ActivityDesignerLayoutEventArgs e)
        {
            // Calculate the imageRectangle, activityTextRectangle, memberRectangles and TextRectangle
            CalculateSizes(e);

            // Calculate the desired size here and return it
            Size desiredSize = new Size();
            Rectangle rect = TextRectangle;
            desiredSize.Height = rect.Height + 2 * cornerRadius;
            rect = ImageRectangle;
            desiredSize.Width = rect.Width + TextRectangle.Width + 2 * cornerRadius;

            return desiredSize;
        }

        protected override Rectangle ImageRectangle
        {
            //Assign the area on which the image will be drawn here using the Bounds property
            get
            {
                return CalcImageRectangle();
            }
        }

        protected override Rectangle TextRectangle
        {
            // Assign the area on which the text will be drawn here using the Bounds property
            get
            {
                return CalcTextRectangle();
            }
        }

        /// <summary>
        /// Base painting is not called; everything visible comes from CustomPaint.
        /// </summary>
        protected override void OnPaint(ActivityDesignerPaintEventArgs e)
        {
            CustomPaint(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            // -1 means the pointer is inside the box but on no member row, such as the header.
            int memberToHighlight = -1;
            for (int i = 0; i < activityMembers.Count; i++)
            {
                // The first member whose TotalRectangle spans the pointer's Y wins; X is not
                // tested, so a row counts across the whole width.
                if (e.Y <= activityMembers[i].TotalRectangle.Bottom)
                {
                    if (e.Y >= activityMembers[i].TotalRectangle.Top)
                    {
                        memberToHighlight = i;
                        break;
                    }
                }
            }
            if (memberToHighlight != activityMemberToHighlight)
            {
                activityMemberToHighlight = memberToHighlight;
            }

            // Optionally, this can only refresh the area where rectangles are changing
            Invalidate();

            base.OnMouseMove(e);
        }

        protected override void OnMouseLeave()
        {
            base.OnMouseLeave();
            // -2 marks the pointer as outside, which lets GetConnectionPoints offer both the
            // header point and all member points.
            activityMemberToHighlight = -2;
            Invalidate();
        }

        /// <summary>
        /// Which side points are offered depends on the pointer's row. Over the header (-1) only
        /// the header point is offered, over a member row (0 or more) only member points, and
        /// outside the box (-2) both. Top and bottom always offer their single point.
        /// </summary>
        public override ReadOnlyCollection<ConnectionPoint> GetConnectionPoints(DesignerEdges edges)
        {
            List<ConnectionPoint> connectionPoints = new List<ConnectionPoint>();

            // Add the left connection point
            if ((edges & DesignerEdges.Left) > 0)
            {
                int i = 0;
                // v lines up with the edge's connection indexes: entry 0 is null for the header,
                // and entry i is member i - 1.
                List<ActivityMember> v = GetConnectionActivityMembers(DesignerEdges.Left);
                foreach (Point p in GetConnections(DesignerEdges.Left))
                {
                    // Index 0 is the header point and gets a plain ConnectionPoint; indexes 1 and
                    // up become MemberConnectionPoints that carry their member.
                    if (i == 0)
                    {
                        if (activityMemberToHighlight < 0)
                        {
                            connectionPoints.Add(new ConnectionPoint(this, DesignerEdges.Left, i));
                        }
                    }
                    else
                    {
                        if ((activityMemberToHighlight >= 0) || (activityMemberToHighlight == -2))
                        {
                            MemberConnectionPoint connectionPoint = new MemberConnectionPoint(this, DesignerEdges.Left, i, v[i]);
                            connectionPoints.Add(connectionPoint);
                        }
                    }
                    i++;
                }
            }

            // Add the right connection point
            if ((edges & DesignerEdges.Right) > 0)
            {
                int i = 0;
                List<ActivityMember> v = GetConnectionActivityMembers(DesignerEdges.Right);

                // The count comes from the left-edge points; both side edges hold one header point
                // plus one per member, so i covers the same range as the right-edge list v.
                foreach (Point p in GetConnections(DesignerEdges.Left))
                {
                    if (i == 0)
                    {
                        if (activityMemberToHighlight < 0)
                        {
                            connectionPoints.Add(new ConnectionPoint(this, DesignerEdges.Right, i));
                        }
                    }
                    else
                    {
                        if ((activityMemberToHighlight >= 0) || (activityMemberToHighlight == -2))
                        {
                            connectionPoints.Add(new MemberConnectionPoint(this, DesignerEdges.Right, i, v[i]));
                        }
                    }
                    i++;
                }
            }

            // Add the Top connection point
            if ((edges & DesignerEdges.Top) > 0)
            {
                for (int i = 0; i < this.GetConnections(DesignerEdges.Top).Count; i++)
                {
                    connectionPoints.Add(new ConnectionPoint(this, DesignerEdges.Top, i));
                }
            }

            // Add the Bottom connection point
            if ((edges & DesignerEdges.Bottom) > 0)
            {
                for (int i = 0; i < this.GetConnections(DesignerEdges.Bottom).Count; i++)
                {
                    connectionPoints.Add(new ConnectionPoint(this, DesignerEdges.Bottom, i));
                }
            }

            return connectionPoints.AsReadOnly();
        }


        /// <summary>
        /// Points for an edge are ordered header first, then members in list order, each at the
        /// vertical middle of its text rectangle; ConnectionPoint indexes refer to this order.
        /// Example: a member text rectangle from Y 40 to 54 gets a point at Y 47 on the box edge.
        /// Top and bottom get one centered point each.
        /// </summary>
        protected override ReadOnlyCollection<System.Drawing.Point> GetConnections(DesignerEdges edges)
        {
            Rectangle r = Bounds;
            List<Point> connections = new List<Point>();

            // Add the left connection point
            if ((edges & DesignerEdges.Left) > 0)
            {
                connections.Add(new Point(r.Left, (activityTextRectangle.Top + activityTextRectangle.Bottom) / 2));
                foreach (ActivityMember activityMember in activityMembers)
                {
                    connections.Add(new Point(r.Left, (activityMember.TextRectangle.Top + activityMember.TextRectangle.Bottom) / 2));
                }
            }

            if ((edges & DesignerEdges.Top) > 0)
            {
                connections.Add(new Point(r.Left + (r.Width / 2), r.Top));
            }

            // Add the Right connection point
            if ((edges & DesignerEdges.Right) > 0)
            {
                connections.Add(new Point(r.Right, (activityTextRectangle.Top + activityTextRectangle.Bottom) / 2));
                foreach (ActivityMember activityMember in activityMembers)
                {
                    connections.Add(new Point(r.Right, (activityMember.TextRectangle.Top + activityMember.TextRectangle.Bottom) / 2));
                }
            }

            // Add the Bottom connection point
            if ((edges & DesignerEdges.Bottom) > 0)
            {
                connections.Add(new Point(r.Left + (r.Width / 2), r.Bottom));
            }

            return connections.AsReadOnly();
        }

        /// <summary>
        /// Only like-for-like pairs connect: member to member (a data binding) or plain to plain,
        /// while mixed pairs are refused. The test uses exact types, not inheritance.
        /// </summary>
        protected override bool CanConnect(ConnectionPoint source, ConnectionPoint target)
        {
            if ((source.GetType() == typeof(MemberConnectionPoint)) &&
                (target.GetType() == typeof(MemberConnectionPoint)))
            {
                return true;
            }
            else if ((source.GetType() == typeof(ConnectionPoint)) &&
                (target.GetType() == typeof(ConnectionPoint)))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Binds the target property to the source. The ActivityBind names the source activity and
        /// uses the source property's name as its path, then SetBinding stores it on the target
        /// activity's property. Plain points go to base handling.
        /// </summary>
        protected override void OnConnected(ConnectionPoint source, ConnectionPoint target)
        {
            if ((source.GetType() == typeof(MemberConnectionPoint)) &&
                (target.GetType() == typeof(MemberConnectionPoint)))
            {
                MemberConnectionPoint ps = (MemberConnectionPoint)source;
                MemberConnectionPoint pt = (MemberConnectionPoint)target;
                ActivityBind bindProperty = new ActivityBind();
                bindProperty.Name = ps.AssociatedDesigner.Activity.Name;
                string path = ((DependencyProperty)ps.ActivityMember.Member).Name;
                // With an empty source property name no binding is set, and base handling is not
                // reached either.
                if (!string.IsNullOrEmpty(path))
                {
                    bindProperty.Path = path;
                    DependencyProperty targetDependencyProp = (DependencyProperty)pt.ActivityMember.Member;
                    target.AssociatedDesigner.Activity.SetBinding(targetDependencyProp, bindProperty);
                }
            }
            else
            {
                base.OnConnected(source, target);
            }
        }

        /// <summary>
        /// Connection indexes count the header as 0, so a member's connection index is its list
        /// index plus one. On the header (-1) or outside the box (-2) nothing happens.
        /// </summary>
        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            int index = activityMemberToHighlight;
            if (index >= 0)
            {
                DependencyProperty dependencyProperty = (DependencyProperty)activityMembers[index].Member;
                // Opens the property's value editor; a result that is not an ActivityBind, such as
                // a cancel or a plain value, ends the handler.
                ActivityBind bindProperty = EditorServiceContext.EditValue(this, Activity, dependencyProperty.Name) as ActivityBind;
                if (bindProperty == null)
                    return;
                Activity boundActivity = Activity.GetActivityByName(bindProperty.Name);
                // The bound activity's designer is cast directly, so it must also be an
                // ExtendedActivityDesigner.
                ExtendedActivityDesigner boundActivityDesigner = (ExtendedActivityDesigner)GetDesigner(boundActivity);
                int boundMemberIndex = boundActivityDesigner.GetActivityMemberIndex(bindProperty.Path);
                // GetActivityMemberIndex returns Count + 1 when the path names no member, which
                // passes this test and ends the handler; a found member gives 1 to Count.
                if (boundMemberIndex > boundActivityDesigner.ActivityMembers.Count)
                    return;
                // Example: a path naming the bound designer's third member gives boundMemberIndex
                // 3 and list entry 2. Both ends use the left edge, and the bound activity is the
                // source, so the connector runs in the binding's direction.
                MemberConnectionPoint source = new MemberConnectionPoint(boundActivityDesigner, DesignerEdges.Left, boundMemberIndex, boundActivityDesigner.ActivityMembers[boundMemberIndex - 1]);
                MemberConnectionPoint target = new MemberConnectionPoint(this, DesignerEdges.Left, index + 1, activityMembers[index]);
                FreeFormSequentialWorkflowActivityDesigner designer = (FreeFormSequentialWorkflowActivityDesigner)ParentDesigner;
                if (designer != null)
                {
                    // The connector is added through the parent designer; without one, no
                    // connector is added.
                    designer.AddConnector(source, target);
                }
            }
        }
        #endregion
        #region Private Functions
        /// <summary>
        /// Appends one member per dependency property and does not clear the list first.
        /// </summary>
        private void PopulateActivityMembers()
        {
            List<DependencyProperty> dependencyPropertyList = GetActivityDependencyProperties();
            foreach (DependencyProperty dp in dependencyPropertyList)
            {
                activityMembers.Add(new ActivityMember(dp));
            }
        }

        private List<DependencyProperty> GetActivityDependencyProperties()
        {
            List<DependencyProperty> dependencyPropertyList = new List<DependencyProperty>();
            // Reads only public static fields declared on the activity's own type; DeclaredOnly
            // excludes fields inherited from base activity types, and the check below skips fields
            // of other types.
            FieldInfo[] fields = Activity.GetType().GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.DeclaredOnly);
            foreach (FieldInfo field in fields)
            {
                if (field.FieldType == typeof(DependencyProperty))
                {
                    DependencyProperty p = (DependencyProperty)field.GetValue(null);
                    dependencyPropertyList.Add(p);
                }
            }
            return dependencyPropertyList;
        }

        /// <summary>
        /// The image keeps its natural size, inset from the top-left corner by the corner radius;
        /// bounds at (100, 50) put it at (108, 58).
        /// </summary>
        private Rectangle CalcImageRectangle()
        {
            Rectangle bounds = Bounds;
            Size imageSize = Image.Size;
            Rectangle result = new Rectangle()
            {
                X = bounds.Left + cornerRadius,
                Y = bounds.Top + cornerRadius,
                Size = imageSize
            };
            return result;
        }

        #region Layout Functions
        /// <summary>
        /// Works in two passes. The first measures the header and each member and finds the widest
        /// content, leaving member rows at Y 0; the second stacks the rows downward. Both passes
        /// read Bounds, so positions follow the designer's current location.
        /// </summary>
        private void CalculateSizes(ActivityDesignerLayoutEventArgs e)
        {
            Rectangle bounds = Bounds;

            // Text starts one pixel right of the image. The header name is measured in the theme
            // font made bold, and that font is disposed right after.
            int xTextOrigin = bounds.Left + cornerRadius + ImageRectangle.Width + 1;
            int yTextOrigin = bounds.Top + cornerRadius;

            Font boldFont = new Font(e.DesignerTheme.Font, FontStyle.Bold);
            SizeF textSize = new SizeF(e.Graphics.MeasureString(Text, boldFont));
            boldFont.Dispose();

            activityTextRectangle = new Rectangle(new Point(xTextOrigin, yTextOrigin), textSize.ToSize());
            // The starting width spans the image, the one-pixel gap and the header text; a wider
            // member row replaces it.
            maxWidth = activityTextRectangle.Right - ImageRectangle.Left;

            foreach (ActivityMember activityMember in activityMembers)
            {
                activityMember.ImageRectangle = new Rectangle(new Point(xTextOrigin, 0), bmpProperty.Size);
                string text = ((DependencyProperty)activityMember.Member).Name;
                textSize = new SizeF(e.Graphics.MeasureString(text, e.DesignerTheme.Font));
                activityMember.TextRectangle = new Rectangle(new Point(activityMember.ImageRectangle.Right + 1, 0), textSize.ToSize());

                int width = activityMember.TotalRectangle.Width;
                if (width > maxWidth)
                {
                    maxWidth = width;
                }

                Type memberType = ((DependencyProperty)activityMember.Member).PropertyType;
                // Only properties typed exactly EventHandler get the event icon. Delegate types
                // are sealed, so no type derives from EventHandler, and types such as
                // EventHandler<T> get the property icon.
                if (memberType.IsSubclassOf(typeof(EventHandler)) || (memberType == typeof(EventHandler)))
                {
                    activityMember.Image = bmpEvent;
                }
                else
                {
                    activityMember.Image = bmpProperty;
                }
            }

            // Rows start one margin below whichever of the image and header text ends lower, and
            // each following row starts one margin below the lower part of the row before it.
            // Example: header text ending at 30 and the image at 32 put the first row at Y 33; if
            // that row ends at 48, the next starts at 49.
            int yOffset = Math.Max(ImageRectangle.Bottom, activityTextRectangle.Bottom) + this.margin;
            foreach (ActivityMember activityMember in activityMembers)
            {
                Rectangle r = activityMember.ImageRectangle;
                r.Y = yOffset;
                activityMember.ImageRectangle = r;
                r = activityMember.TextRectangle;
                r.Y = yOffset;
                activityMember.TextRectangle = r;
                yOffset = Math.Max(activityMember.ImageRectangle.Bottom, activityMember.TextRectangle.Bottom) + this.margin;
            }
        }

        /// <summary>
        /// Runs from just right of the image for maxWidth pixels, and from the header's top to the
        /// last member's text bottom, or to the header's bottom when there are no members. It
        /// depends on CalculateSizes having run.
        /// </summary>
        private Rectangle CalcTextRectangle()
        {
            Rectangle bounds = Bounds;
            Rectangle imageRect = ImageRectangle;
            Size imageSize = Image.Size;

            int bottom = activityMembers.Count > 0
                ? activityMembers[activityMembers.Count - 1].TextRectangle.Bottom
                : activityTextRectangle.Bottom;
            int height = bottom - activityTextRectangle.Top;
            int width = maxWidth;
            Rectangle rect = new Rectangle(
                imageRect.Right + 1,
                ImageRectangle.Top,
                width,
                height);

            return rect;
        }
        #endregion
        #region Paint Functions

        /// <summary>
        /// Traces the bounds clockwise from the top edge, alternating straight sides with quarter
        /// arcs inside squares whose side is twice the corner radius.
        /// </summary>
        private GraphicsPath GetRoundedRectanglePath()
        {
            GraphicsPath graphicsPath = new GraphicsPath();
            Rectangle r = Bounds;
            graphicsPath.StartFigure();
            graphicsPath.AddLine(new Point(r.Left + cornerRadius, r.Top), new Point(r.Right - cornerRadius, r.Top));
            graphicsPath.AddArc(new Rectangle(new Point(r.Right - (cornerRadius * 2), r.Top), new Size(cornerRadius * 2, cornerRadius * 2)), 270, 90);
            graphicsPath.AddLine(new Point(r.Right, r.Top + cornerRadius), new Point(r.Right, r.Bottom - cornerRadius));
            graphicsPath.AddArc(new Rectangle(new Point(r.Right - (cornerRadius * 2), r.Bottom - (cornerRadius * 2)), new Size(cornerRadius * 2, cornerRadius * 2)), 0, 90);
            graphicsPath.AddLine(new Point(r.Right - cornerRadius, r.Bottom), new Point(r.Left + cornerRadius, r.Bottom));
            graphicsPath.AddArc(new Rectangle(new Point(r.Left, r.Bottom - (cornerRadius * 2)), new Size(cornerRadius * 2, cornerRadius * 2)), 90, 90);
            graphicsPath.AddLine(new Point(r.Left, r.Bottom - cornerRadius), new Point(r.Left, r.Top + cornerRadius));
            graphicsPath.AddArc(new Rectangle(new Point(r.Left, r.Top), new Size(cornerRadius * 2, cornerRadius * 2)), 180, 90);
            graphicsPath.CloseFigure();
            return graphicsPath;
        }


        /// <summary>
        /// Draw order matters: background and border, then the image, then the row highlight, then
        /// all text, so the text lands on top of the highlight fill.
        /// </summary>
        private void CustomPaint(ActivityDesignerPaintEventArgs e)
        {
            Rectangle bounds = Bounds;

            GraphicsPath path = GetRoundedRectanglePath();
            e.Graphics.FillPath(e.DesignerTheme.GetBackgroundBrush(bounds), path);
            e.Graphics.DrawPath(e.DesignerTheme.BorderPen, path);

            Image image = Image;
            Rectangle imageRect = ImageRectangle;

            if ((image != null) && (!imageRect.IsEmpty))
            {
                ActivityDesignerPaint.DrawImage(e.Graphics, image, imageRect, DesignerContentAlignment.Fill);
            }

            if (activityMemberToHighlight >= 0)
            {
                // Highlight the text
                Rectangle highlightRect = activityMembers[activityMemberToHighlight].TextRectangle;
                // The highlight keeps the member text's Y and height but spans the box width
                // inside the corner radius. Lines from each side of the box to it meet the row's
                // edge connection points, which sit at the same middle Y.
                highlightRect.X = bounds.Left + cornerRadius;
                highlightRect.Width = bounds.Width - 2 * cornerRadius;
                e.Graphics.DrawRectangle(SystemPens.Highlight, highlightRect);
                e.Graphics.FillRectangle(SystemBrushes.Highlight, highlightRect);

                int yPos = (highlightRect.Bottom + highlightRect.Top) / 2;
                e.Graphics.DrawLine(SystemPens.Highlight, new Point(bounds.Left, yPos), new Point(highlightRect.Left, yPos));
                e.Graphics.DrawLine(SystemPens.Highlight, new Point(bounds.Right, yPos), new Point(highlightRect.Right, yPos));
            }

            // Draw the name
            Font boldFont = new Font(e.DesignerTheme.Font, FontStyle.Bold);
            e.Graphics.DrawString(Text, boldFont, e.DesignerTheme.ForegroundBrush, activityTextRectangle.Location);
            boldFont.Dispose();

            int i = 0;
            foreach (ActivityMember member in activityMembers)
            {
                e.Graphics.DrawImage(member.Image, member.ImageRectangle);
                if (i == activityMemberToHighlight)
                {
                    // The highlighted row's text uses HighlightText so it can be read against the
                    // highlight fill.
                    e.Graphics.DrawString(member.Text, e.DesignerTheme.Font, SystemBrushes.HighlightText, member.TextRectangle.Location);
                }
                else
                {
                    e.Graphics.DrawString(member.Text, e.DesignerTheme.Font, e.DesignerTheme.ForegroundBrush, member.TextRectangle.Location);
                }
                i++;
            }
        }
        #endregion

        /// <summary>
        /// Builds a member list parallel to GetConnections for the same edges, with null wherever a
        /// point has no member (header, top, bottom), so index i here matches connection index i.
        /// </summary>
        private List<ActivityMember> GetConnectionActivityMembers(DesignerEdges edges)
        {
            Rectangle r = Bounds;
            List<ActivityMember> connections = new List<ActivityMember>();

            // Add the left connection point
            if ((edges & DesignerEdges.Left) > 0)
            {
                connections.Add(null);
                foreach (ActivityMember activityMember in activityMembers)
                {
                    connections.Add(activityMember);
                }
            }

            if ((edges & DesignerEdges.Top) > 0)
            {
                connections.Add(null);
            }

            // Add the Right connection point
            if ((edges & DesignerEdges.Right) > 0)
            {
                connections.Add(null);

                foreach (ActivityMember activityMember in activityMembers)
                {
                    connections.Add(activityMember);
                }
            }

            // Add the Bottom connection point
            if ((edges & DesignerEdges.Bottom) > 0)
            {
                connections.Add(null);
            }

            return connections;
        }

        /// <summary>
        /// Returns null when the activity, its site, the designer host or a matching
        /// ActivityDesigner is missing.
        /// </summary>
        private ActivityDesigner GetDesigner(Activity activity)
        {
            ActivityDesigner result = null;
            if ((activity != null) && (activity.Site != null))
            {
                IDesignerHost host = activity.Site.GetService(typeof(IDesignerHost)) as IDesignerHost;
                if (host != null)
                {
                    result = host.GetDesigner(activity) as ActivityDesigner;
                }
            }
            return result;
        }

        /// <summary>
        /// Reflects over the activity type on every call and returns the first property with this
        /// name, or null.
        /// </summary>
        public DependencyProperty GetActivityDependencyProperty(string name)
        {
            DependencyProperty result = null;

            List<DependencyProperty> dependencyPropertyList = GetActivityDependencyProperties();

            foreach (DependencyProperty dp in dependencyPropertyList)
            {
                if (dp.Name == name)
                {
                    result = dp;
                    break;
                }
            }

            return result;
        }

        /// <summary>
        /// Returns a one-based connection index. With members [A, B, C], "B" gives 2, and a name
        /// that is not found gives Count + 1, here 4.
        /// </summary>
        public int GetActivityMemberIndex(string memberName)
        {
            int result = 1;
            foreach (ActivityMember a in ActivityMembers)
            {
                DependencyProperty p = (DependencyProperty)a.Member;
                if (p.Name == memberName)
                {
                    break;
                }
                result++;
            }

            return result;
        }

        #endregion

        #region Fields
        /// <summary>
        /// Filled by Initialize; its order sets both the row order and the connection indexes.
        /// </summary>
        private List<ActivityMember> activityMembers = new List<ActivityMember>();
        private Rectangle activityTextRectangle;	// Static activity text rectangle
        private Bitmap bmpProperty;				    // Property image
        private Bitmap bmpEvent;					// Event image
        private int margin = 1;						// Margin value between the Text Rectangles
        private int maxWidth;						// Widest content width
        /// <summary>
        /// -2 means the pointer is outside the box, -1 means inside but on no member row, and 0 and
        /// up is the index of the row under the pointer.
        /// </summary>
        private int activityMemberToHighlight = -2;	// Member to highlight in the mouse move function
        /// <summary>
        /// Used as layout padding, as the image inset and as the radius of the rounded outline.
        /// </summary>
        private int cornerRadius = 8;
        #endregion
    }
}
