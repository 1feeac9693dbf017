/*
 * Extends the ChartFX chart with mouse-driven zooming. In DragZoomIn mode a left click zooms in by
 * two around the point, a left drag zooms to the dragged box, and a right click steps back; in
 * ClickZoomOut mode each left click steps back. Every zoom goes through SetScrollView, which
 * clamps the requested ViewRectangle into the full data rectangle, writes the axis limits, pushes
 * the view onto a history stack and raises GraphDispalyAreaChanged. ZoomOut pops that stack, and
 * CancelZoom returns to the full view. SetMinMaxValues must run once the axes hold the data range,
 * before any zoom, because it creates both rectangles that the zoom code reads.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using System.Globalization;

using SysaVo.ChartFX;
using Obrotro.CMI.DWExtension.Localisation;

namespace Obrotro.CMI.DWExtension.Controls
{
    [DesignTimeVisible(false)]
    internal class Chart : SysaVo.ChartFX.Chart
    {
        /// <summary>
        /// Selects which mouse handlers ChartZoomMode attaches; NoZoom attaches none.
        /// </summary>
        public enum ZoomMode { DragZoomIn, ClickZoomOut, NoZoom };

        /// <summary>
        /// True from a zoom button press inside the plot area until its release, or until a mouse
        /// move finds no button held.
        /// </summary>
        private bool m_performingZoomDrag = false;
        /// <summary>
        /// Marks that the current press is a right-button zoom-out in DragZoomIn mode, so move and
        /// up handlers treat it apart from a left drag.
        /// </summary>
        private bool m_zoomOutPress = false;
        private Point m_dragOrigin = System.Drawing.Point.Empty;
        /// <summary>
        /// Screen rectangle of the rubber band currently drawn, or Empty when none is on screen;
        /// the reversible frame is erased by drawing it again.
        /// </summary>
        private Rectangle m_lastDrawnDragRectangle = Rectangle.Empty;
        /// <summary>
        /// Static, so the two cursor resources are loaded once and shared by every Chart instance.
        /// </summary>
        private static Cursor m_zoomInCursor = null;
        private static Cursor m_zoomOutCursor = null;
        /// <summary>
        /// Smallest Y span SetScrollView accepts; SetMinMaxValues resets it to a thousandth of
        /// AxisY.Max, so a Max of 500 gives 0.5.
        /// </summary>
        private double m_axisYZoomLimit = 0.00001;
        private const double m_axisXZoomLimit = 0.0001;
        private ZoomMode m_chartZoomMode = ZoomMode.NoZoom;

        /// <summary>
        /// History of views set by zoom-ins; the top is usually the view now shown, which is why
        /// ZoomOut may pop twice.
        /// </summary>
        private Stack m_viewPaneStack = new Stack(10);
        /// <summary>
        /// The maximum rectangle bounds every zoom and the visible rectangle mirrors the current
        /// axis limits; both stay null until SetMinMaxValues runs.
        /// </summary>
        private ViewRectangle m_maximumViewRectangle, m_visibleViewRectangle;
        /// <summary>
        /// Plot area in client pixels, rebuilt by UpdateChartArea after each paint and used for
        /// every inside-or-outside test.
        /// </summary>
        private Rectangle m_chartArea;
        /// <summary>
        /// Cursor most recently applied through SetCursor.
        /// </summary>
        private Cursor m_currentChartCursor = null;
        /// <summary>
        /// Cursor wanted while the mouse is over the plot area; null turns off the cursor switching
        /// in ChartMouseMoveCursorHandler.
        /// </summary>
        private Cursor m_insideChartCursor = null;
        /// <summary>
        /// Cursor captured once before the first SetCursor call that stores; it is restored
        /// whenever the mouse leaves the plot area.
        /// </summary>
        private Cursor m_Cursor = null;
        /// <summary>
        /// Moves of at most this many pixels on both axes count as a click rather than a drag.
        /// </summary>
        private const int MinDragDelta = 1;
        public event EventHandler GraphDispalyAreaChanged;

        /// <summary>
        /// Percentage of the X data range that CancelZoom adds past the last X value.
        /// </summary>
        public const double c_MarginPercentage = 10;

        /// <summary>
        /// Each click zoom-in divides the visible X and Y spans by these factors.
        /// </summary>
        private const double ZoomFactorX = 2;
        private const double ZoomFactorY = 2;

        public Chart()
        {
            InitializeComponent();
            // Attached for the life of the control, independent of the zoom mode, to swap cursors
            // as the mouse crosses the plot area edge.
            this.MouseMove += new MouseEventHandlerX(ChartMouseMoveCursorHandler);

            // The Type and name constructor loads the cursor from a resource in this type's
            // assembly.
            if (m_zoomInCursor == null)
                m_zoomInCursor = new Cursor(this.GetType(), "ZoomIn2.cur");

            if (m_zoomOutCursor == null)
                m_zoomOutCursor = new Cursor(this.GetType(), "ZoomOut2.cur");
        }

        /// <summary>
        /// Sets axis text colours and a default of two series with five values, inside a layout
        /// suspension.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();

            this.AxisX.TextColor = SystemColors.ControlText;
            this.AxisY.TextColor = SystemColors.ControlText;
            this.AxisY2.TextColor = SystemColors.ControlText;

            this.Name = "Chart";
            this.NSeries = 2;
            this.NValues = 5;

            this.ResumeLayout(false);
        }

        public Cursor ZoomInCursor { get { return m_zoomInCursor; } }
        public Cursor ZoomOutCursor { get { return m_zoomOutCursor; } }

        [DefaultValue(ZoomMode.NoZoom)]
        public ZoomMode ChartZoomMode
        {
            get
            {
                return m_chartZoomMode;
            }
            set
            {
                // Returning early on an unchanged value keeps repeated assignments from adding the
                // same handlers again.
                if (m_chartZoomMode == value)
                    return;

                switch (m_chartZoomMode)
                {
                    case ZoomMode.DragZoomIn:
                        // Delegates compare equal by target and method, so a new delegate instance
                        // removes the one attached earlier.
                        this.MouseDown -= new MouseEventHandlerX(ZoomInMouseDownHandler);
                        this.MouseUp -= new MouseEventHandlerX(ZoomInMouseUpHandler);
                        this.MouseMove -= new MouseEventHandlerX(ZoomInMouseMoveHandler);
                        SetChartAreaCursor(null);
                        break;
                    case ZoomMode.ClickZoomOut:
                        this.MouseUp -= new MouseEventHandlerX(ZoomOutMouseUpHandler);
                        this.MouseMove -= new MouseEventHandlerX(ZoomOutMouseMoveHandler);
                        SetChartAreaCursor(null);
                        break;
                }

                switch (value)
                {
                    case ZoomMode.DragZoomIn:
                        this.MouseDown += new MouseEventHandlerX(ZoomInMouseDownHandler);
                        this.MouseUp += new MouseEventHandlerX(ZoomInMouseUpHandler);
                        this.MouseMove += new MouseEventHandlerX(ZoomInMouseMoveHandler);
                        // The cursor is applied at once only if the mouse is already inside the
                        // plot area; otherwise the next move inside applies it.
                        SetChartAreaCursor(ZoomInCursor);
                        break;
                    case ZoomMode.ClickZoomOut:
                        this.MouseUp += new MouseEventHandlerX(ZoomOutMouseUpHandler);
                        this.MouseMove += new MouseEventHandlerX(ZoomOutMouseMoveHandler);
                        SetChartAreaCursor(ZoomOutCursor);
                        break;
                }

                m_chartZoomMode = value;
            }
        }

        /// <summary>
        /// True only while the visible rectangle exactly equals the full rectangle in all four
        /// bounds; both must already exist.
        /// </summary>
        public bool IsFullSize()
        {
            return m_maximumViewRectangle.CompareTo(m_visibleViewRectangle) == 0;
        }

        /// <summary>
        /// Reads the global button state at call time rather than the button carried by an event.
        /// </summary>
        public bool LeftMouseButtonPressed()
        {
            return (Control.MouseButtons & MouseButtons.Left) != 0;
        }

        public bool RightMouseButtonPressed()
        {
            return (Control.MouseButtons & MouseButtons.Right) != 0;
        }

        private void ZoomOutMouseUpHandler(object sender, MouseEventArgsX e)
        {
            // Leaves the event unhandled so other handlers and the base control still see it.
            e.Handled = false;

            if (PointInsideChartArea(new Point(e.X, e.Y)) && e.Button == MouseButtons.Left)
            {
                // Each left release inside the plot area steps back one view.
                ZoomOut();
                SetChartAreaCursor(ZoomOutCursor, false);
            }
        }

        /// <summary>
        /// While the left button is held, shows the No cursor outside the plot area and brings back
        /// the zoom-out cursor on re-entry.
        /// </summary>
        private void ZoomOutMouseMoveHandler(object sender, MouseEventArgsX e)
        {
            if (LeftMouseButtonPressed() == true)
            {
                if (PointInsideChartArea(new Point(e.X, e.Y)) == false)
                {
                    SetCursor(Cursors.No);                
                }
                else
                {
                    if (m_currentChartCursor == Cursors.No)
                    {
                        RestoreCurrentCursor();

                        if (m_insideChartCursor != ZoomOutCursor)
                            SetChartAreaCursor(ZoomOutCursor);
                    }
                }
            }
        }

        /// <summary>
        /// A right press starts a zoom-out gesture and a left press starts a zoom-in click or drag;
        /// presses outside the plot area are ignored.
        /// </summary>
        private void ZoomInMouseDownHandler(object sender, MouseEventArgsX e)
        {
            e.Handled = false;

            if (!PointInsideChartArea(new Point(e.X, e.Y)))
                return;

            // The check on m_performingZoomDrag keeps a right press from taking over a left drag
            // already under way.
            if (e.Button == MouseButtons.Right && this.m_performingZoomDrag == false)
            {
                SetChartAreaCursor(ZoomOutCursor);
                m_dragOrigin = new Point(e.X, e.Y);
                m_performingZoomDrag = true;
                m_zoomOutPress = true;
            }
            else if (e.Button == MouseButtons.Left)
            {
                // Erases any band still on screen before a new drag origin is recorded.
                ClearDragRectangle();
                SetChartAreaCursor(ZoomInCursor);
                m_dragOrigin = new Point(e.X, e.Y);
                m_performingZoomDrag = true;
            }
        }

        /// <summary>
        /// Gives the origin only during a left-button zoom-in drag; otherwise returns Point.Empty,
        /// which callers cannot tell apart from a real origin at 0,0.
        /// </summary>
        public Point GetDragOrigin()
        {
            if (m_performingZoomDrag && LeftMouseButtonPressed() && !m_zoomOutPress)
                return m_dragOrigin;
            else
                return System.Drawing.Point.Empty;
        }

        /// <summary>
        /// Handles three cases during a left drag: held outside the client area, held inside, or
        /// released unseen. A right-button zoom-out only updates the cursor.
        /// </summary>
        private void ZoomInMouseMoveHandler(object sender, MouseEventArgsX e)
        {
            e.Handled = false;

            Point currentMousePosition = new Point(e.X, e.Y);

            if (m_performingZoomDrag && !m_zoomOutPress)
            {
                if (LeftMouseButtonPressed())
                {
                    // Leaving the client area mid-drag erases the band and shows No, but keeps the
                    // drag state so returning resumes it.
                    if (ClientRectangle.Contains(currentMousePosition) == false)
                    {
                        SetCursor(Cursors.No);
                        ClearDragRectangle();
                        return;
                    }
                }

                if (LeftMouseButtonPressed())
                {
                    if (m_currentChartCursor == Cursors.No)
                    {
                        RestoreCurrentCursor();
                    }

                    Point delta = DragDelta(m_dragOrigin, currentMousePosition);
                    // Both axes must move more than MinDragDelta, so a purely horizontal or
                    // vertical drag draws no band.
                    if ((Math.Abs(delta.X) > MinDragDelta) &&
                        (Math.Abs(delta.Y) > MinDragDelta))
                    {
                        if (m_insideChartCursor != Cursors.Cross)
                            SetChartAreaCursor(Cursors.Cross);

                        Rectangle dragRectangle = GetDragRectangle(m_dragOrigin, currentMousePosition);
                        // The band is drawn in screen coordinates because DrawReversibleFrame
                        // works on the screen.
                        this.DrawDragRectangle(this.RectangleToScreen(dragRectangle));
                    }
                    else
                    {
                        // Ignore displacements of only a few pixels
                    }
                }
                else if (Control.MouseButtons == MouseButtons.None)
                {
                    // With no button down the release was missed, so the drag state is reset here
                    // to keep a stale origin from reaching the next gesture.
                    ClearDragRectangle();
                    m_zoomOutPress = false;
                    m_performingZoomDrag = false;
                    m_dragOrigin = System.Drawing.Point.Empty;

                    if (m_insideChartCursor != Cursors.Cross)
                        SetChartAreaCursor(Cursors.Cross);
                }
            }
            else if (m_zoomOutPress)
            {
                // A right button held outside the plot area shows No; back inside, the zoom-out
                // cursor returns.
                if (RightMouseButtonPressed() && !PointInsideChartArea(currentMousePosition))
                {
                    SetCursor(Cursors.No);
                    ClearDragRectangle();
                }
                else
                {
                    if (RightMouseButtonPressed())
                    {
                        if (m_currentChartCursor == Cursors.No)
                        {
                            RestoreCurrentCursor();
                        }

                        if (m_insideChartCursor != ZoomOutCursor)
                            SetChartAreaCursor(ZoomOutCursor);
                    }
                }
            }
        }

        /// <summary>
        /// Ends both gestures. A right release finishes a zoom-out. A left release, or any release
        /// once the left button is no longer down, finishes a zoom-in as a click or a drag.
        /// </summary>
        private void ZoomInMouseUpHandler(object sender, MouseEventArgsX e)
        {
            Point currentMousePosition = new Point(e.X, e.Y);
            e.Handled = false;

            // Sampled at event time; once no left button is down, a drag in progress is closed
            // even if this event reports another button.
            bool left = ((Control.MouseButtons & MouseButtons.Left) != 0);

            if (e.Button == MouseButtons.Right && this.m_zoomOutPress)
            {
                if (PointInsideChartArea(currentMousePosition))
                {
                    // The zoom-out fires only when the right button is released inside the plot
                    // area; in every case the gesture state is cleared.
                    this.ZoomOut();
                    SetChartAreaCursor(ZoomInCursor);
                }

                m_zoomOutPress = false;
                m_performingZoomDrag = false;
                m_dragOrigin = System.Drawing.Point.Empty;
                return;
            }

            // Closing on !left covers a drag whose left release came with another button in
            // e.Button.
            if (m_performingZoomDrag && (e.Button == MouseButtons.Left || !left))
            {
                // A release outside the client area cancels the zoom but still runs the cleanup
                // below.
                if (ClientRectangle.Contains(currentMousePosition) == true)
                {
                    Point delta = DragDelta(m_dragOrigin, currentMousePosition);
                    // Click example: origin 100,80 and release 101,79 give a delta of 1,-1, both
                    // at most 1, so ZoomIn runs centred on the release point.
                    if ((Math.Abs(delta.X) <= MinDragDelta) &&
                        (Math.Abs(delta.Y) <= MinDragDelta)) // Just a click
                    {
                        ZoomIn(currentMousePosition);
                    }
                    else // We've performed a drag operation - let's zoom in
                    {
                        Rectangle zoomRectangle = GetDragRectangle(m_dragOrigin, currentMousePosition);
                        // Each edge of the pixel band becomes an axis value and is clamped to the
                        // current axis limits, so a drag can only narrow the view.
                        double minXValue = AxisX.PixelToValue(zoomRectangle.Left);
                        minXValue = Math.Max(minXValue, AxisX.Min);
                        double maxXValue = AxisX.PixelToValue(zoomRectangle.Right);
                        maxXValue = Math.Min(maxXValue, AxisX.Max);
                        // The bottom pixel edge gives the Y minimum and the top edge gives the
                        // maximum, because pixel Y grows downward.
                        double minYValue = AxisY.PixelToValue(zoomRectangle.Bottom);
                        minYValue = Math.Max(minYValue, AxisY.Min);
                        double maxYValue = AxisY.PixelToValue(zoomRectangle.Top);
                        maxYValue = Math.Min(maxYValue, AxisY.Max);

                        SetScrollView(new ViewRectangle(minXValue, maxXValue, minYValue, maxYValue), true);
                    }
                }

                SetChartAreaCursor(ZoomInCursor);
                ClearDragRectangle();
                m_performingZoomDrag = false;
                m_dragOrigin = System.Drawing.Point.Empty;
            }
        }

        /// <summary>
        /// Takes the current axis limits as the full data rectangle and the visible view, empties
        /// the zoom history and refreshes the X title. Call it after loading new data and before
        /// any zoom.
        /// </summary>
        public void SetMinMaxValues()
        {
            // Ties the Y zoom limit to the axis maximum; a Max of 0 or less gives a limit that no
            // positive span can fail.
            m_axisYZoomLimit = this.AxisY.Max / 1000.0;
            m_maximumViewRectangle = new ViewRectangle(this.AxisX.Min, this.AxisX.Max, this.AxisY.Min, this.AxisY.Max);
            m_visibleViewRectangle = (ViewRectangle) m_maximumViewRectangle.Clone();

            m_viewPaneStack.Clear();
            UpdateAxisXLabel();
        }

        /// <summary>
        /// Grows the full rectangle to include the current axis limits without ever shrinking it,
        /// then copies those limits into the visible rectangle; both rectangles must already exist.
        /// </summary>
        public void UpdateMinMaxValues()
        {
            m_maximumViewRectangle.MaxX = Math.Max(m_maximumViewRectangle.MaxX, AxisX.Max);
            m_maximumViewRectangle.MinX = Math.Min(m_maximumViewRectangle.MinX, AxisX.Min);
            m_maximumViewRectangle.MaxY = Math.Max(m_maximumViewRectangle.MaxY, AxisY.Max);
            m_maximumViewRectangle.MinY = Math.Min(m_maximumViewRectangle.MinY, AxisY.Min);

            m_visibleViewRectangle.MinX = AxisX.Min;
            m_visibleViewRectangle.MaxX = AxisX.Max;
            m_visibleViewRectangle.MinY = AxisY.Min;
            m_visibleViewRectangle.MaxY = AxisY.Max;

            UpdateAxisXLabel();
        }

        /// <summary>
        /// Restores the full view and clears the history. The full view's X maximum is first reset
        /// from series 0's data: first X 0 and last X 200 give a range of 200 and a MaxX of 220.
        /// </summary>
        public void CancelZoom()
        {
            double lastXValue = this.XValue[0, this.NValues - 1];
            double valueRange = lastXValue - this.XValue[0, 0];
            m_maximumViewRectangle.MaxX = lastXValue + ((valueRange / 100) * c_MarginPercentage);

            // Passing false leaves the full view out of the history.
            SetScrollView(m_maximumViewRectangle, false);
            m_viewPaneStack.Clear();
        }

        /// <summary>
        /// Applies a requested view. It is first clipped to the full rectangle; an axis whose span
        /// is not above its zoom limit keeps the current limits. Axes are written only when they
        /// differ.
        /// </summary>
        public void SetScrollView(ViewRectangle view, bool addToStack)
        {
            // Clipping changes the caller's object, so the view passed in is modified.
            view.AdjustToFitInsideViewRectangle(m_maximumViewRectangle);
            bool visibleViewChanged = false;

            // Example: a requested X span of 0.00005 is below 0.0001, so the X range reverts to
            // the visible one while Y may still change.
            if (view.ValidVisibleXViewRange(m_axisXZoomLimit) == false)
            {
                view.MinX = m_visibleViewRectangle.MinX;
                view.MaxX = m_visibleViewRectangle.MaxX;
            }
            if (view.XViewRangeEqualsViewRectangle(m_visibleViewRectangle) == false)
            {
                AxisX.Min = view.MinX;
                AxisX.Max = view.MaxX;
                visibleViewChanged = true;
            }
            if (view.ValidVisibleYViewRange(m_axisYZoomLimit) == false)
            {
                view.MinY = m_visibleViewRectangle.MinY;
                view.MaxY = m_visibleViewRectangle.MaxY;
            }
            if (view.YViewRangeEqualsViewRectangle(m_visibleViewRectangle) == false)
            {
                AxisY.Min = view.MinY;
                AxisY.Max = view.MaxY;
                visibleViewChanged = true;
            }

            // Views that changed nothing are neither stored nor pushed, so the history holds no
            // duplicates from repeated clicks.
            if (visibleViewChanged)
            {
                m_visibleViewRectangle = view;

                if (addToStack)
                    m_viewPaneStack.Push(view);
            }

            UpdateAxisXLabel();

            // Listeners are notified even when neither axis changed.
            OnGraphDispalyAreaChanged();
        }

        /// <summary>
        /// Builds the X axis title from the visible span, read as OLE Automation dates in days.
        /// Over an hour the title gets hours and rounded minutes; over a minute it gets minutes and
        /// seconds; otherwise seconds.
        /// </summary>
        public void UpdateAxisXLabel()
        {
            // Subtracting the two converted dates gives the span as a TimeSpan, so one day of axis
            // range is twenty-four hours.
            TimeSpan duration = System.DateTime.FromOADate(this.AxisX.Max) - System.DateTime.FromOADate(this.AxisX.Min);
            
            int truncatedHours = (int)Math.Floor(duration.TotalHours);

            // Seconds round up when the milliseconds exceed 500: 40.6 seconds becomes 41.
            int truncatedSeconds = duration.Seconds + (duration.Milliseconds > 500 ? 1 : 0);

            if (truncatedHours > 0)
            {
                string axisTitleText = LocalisedString.Load("$XAxisTitleHours");
                // Example: 1 h 2 min 40.6 s gives 1 hour, 41 seconds and therefore 3 minutes.
                int roundedMinutes = duration.Minutes + (truncatedSeconds > 30 ? 1 : 0);
                // The localised resource is used as a composite format string that receives the
                // hour and minute values.
                this.AxisX.Title.Text = string.Format(CultureInfo.CurrentUICulture, axisTitleText, truncatedHours, roundedMinutes);
            }
            else if (duration.Minutes > 0)
            {
                string title = LocalisedString.Load("$XAxisTitleMinutes");
                this.AxisX.Title.Text = string.Format(CultureInfo.CurrentUICulture, title, duration.Minutes, truncatedSeconds);
            }
            else
            {
                string title = LocalisedString.Load("$XAxisTitleSeconds");
                this.AxisX.Title.Text = string.Format(CultureInfo.CurrentUICulture, title, truncatedSeconds);
            }
        }

        /// <summary>
        /// Drawing the same reversible frame a second time erases it, so the last rectangle is
        /// redrawn and then forgotten.
        /// </summary>
        private void ClearDragRectangle()
        {
            if (m_lastDrawnDragRectangle != Rectangle.Empty)
            {
                ControlPaint.DrawReversibleFrame(m_lastDrawnDragRectangle, this.BackColor, FrameStyle.Dashed);
                m_lastDrawnDragRectangle = Rectangle.Empty;
            }
        }

        /// <summary>
        /// Erases the previous band and draws the new one only when the rectangle changed, which
        /// avoids flicker on moves that do not change the rectangle.
        /// </summary>
        private void DrawDragRectangle(Rectangle newRect)
        {
            if (!newRect.Equals(m_lastDrawnDragRectangle))
            {
                if (m_lastDrawnDragRectangle != Rectangle.Empty)
                    ControlPaint.DrawReversibleFrame(m_lastDrawnDragRectangle, this.BackColor, FrameStyle.Dashed);

                ControlPaint.DrawReversibleFrame(newRect, this.BackColor, FrameStyle.Dashed);
                m_lastDrawnDragRectangle = newRect;
            }
        }

        /// <summary>
        /// Returns the signed pixel movement from origin to the current point.
        /// </summary>
        private Point DragDelta(Point origin, Point current_position)
        {
            return new Point(current_position.X - origin.X,
                current_position.Y - origin.Y);
        }

        /// <summary>
        /// Normalises the two corners and clips the box to the plot area. Example: origin 50,40,
        /// current 30,100, area at 40,20 sized 200 by 150 gives left 30 clipped to 40, width 10,
        /// height 60, and the result 42,42,10,60.
        /// </summary>
        private Rectangle GetDragRectangle(Point origin, Point current_position)
        {
            int left = Math.Min(origin.X, current_position.X);
            int top = Math.Min(origin.Y, current_position.Y);
            int right = Math.Max(origin.X, current_position.X);
            int bottom = Math.Max(origin.Y, current_position.Y);

            int width = right - left;
            int height = bottom - top;

            // Clipping on the left or top shrinks the size by the amount cut, so the far edge
            // stays put.
            if (left < m_chartArea.Left)
            {
                width -= (m_chartArea.Left - left);
                left = m_chartArea.Left;
            }
            if (top < m_chartArea.Top)
            {
                height -= (m_chartArea.Top - top);
                top = m_chartArea.Top;
            }
            if ((left + width) > m_chartArea.Right)
            {
                width = (m_chartArea.Right - left);
            }
            if ((top + height) > m_chartArea.Bottom)
            {
                height = (m_chartArea.Bottom - top);
            }

            // The corner is moved 2 pixels right and down while the size is kept, so right and
            // bottom shift by 2 as well.
            return new Rectangle(left + 2, top + 2, width, height);
        }

        /// <summary>
        /// Zooms the chart field in by the factors ZoomFactorX, ZoomFactorY,
        /// centred on the provided point or as close as physical limitations permit.
        /// </summary>
        /// <param name="origin">Centre point for the operation; in client co-ordinates</param>
        private void ZoomIn(Point origin)
        {
            // Centres the new view on the clicked data value; spans are halved by the zoom
            // factors, so the click lands mid-view unless an edge is reached.
            double centerXValue = AxisX.PixelToValue(origin.X);
            double centerYValue = AxisY.PixelToValue(origin.Y);

            double minimumXValue = m_visibleViewRectangle.MinX;
            double maximumXValue = m_visibleViewRectangle.MaxX;
            double minimumYValue = m_visibleViewRectangle.MinY;
            double maximumYValue = m_visibleViewRectangle.MaxY;

            double xOffset = 0, yOffset = 0, xOffset2 = 0, yOffset2 = 0;

            // Spans come from the visible rectangle, so repeated clicks keep halving the view
            // until SetScrollView refuses spans below the zoom limits.
            double xDist = (maximumXValue - minimumXValue) / ZoomFactorX;
            double yDist = (maximumYValue - minimumYValue) / ZoomFactorY;

            // In X, we need to scroll either left or right to keep the zoom factor
            // if it would go off screen.
            double minX = (centerXValue - (xDist / 2));
            double maxX = (centerXValue + (xDist / 2));

            // Example: visible and full X range 0 to 100, click at 90: the half-span of 25 gives
            // 65 to 115, the overshoot of 15 moves the minimum to 50, and the maximum is clamped
            // to 100.
            if (minX < m_maximumViewRectangle.MinX)
                xOffset = m_maximumViewRectangle.MinX - minX;
            if (maxX > m_maximumViewRectangle.MaxX)
                xOffset2 = maxX - m_maximumViewRectangle.MaxX;

            // An overshoot on one side moves the opposite edge outward by the same amount, so the
            // span is kept while the view slides inside the bounds.
            minX = minX - xOffset2;
            maxX = maxX + xOffset;

            // The final clamp keeps both edges inside the full rectangle even when the span is
            // wider than the room available.
            minX = Math.Max(m_maximumViewRectangle.MinX, minX);
            maxX = Math.Min(m_maximumViewRectangle.MaxX, maxX);


            // In Y, we need to scroll either up or down to keep the zoom factor
            // if it would go off screen.
            double minY = (centerYValue - (yDist / 2));
            double maxY = (centerYValue + (yDist / 2));

            if (minY < m_maximumViewRectangle.MinY)
                yOffset = m_maximumViewRectangle.MinY - minY;
            if (maxY > m_maximumViewRectangle.MaxY)
                yOffset2 = maxY - m_maximumViewRectangle.MaxY;

            minY = minY - yOffset2;
            maxY = maxY + yOffset;

            minY = Math.Max(m_maximumViewRectangle.MinY, minY);
            maxY = Math.Min(m_maximumViewRectangle.MaxY, maxY);


            SetScrollView(new ViewRectangle(minX, maxX, minY, maxY), true);
        }

        /// <summary>
        /// Steps back one view. When the popped view equals the one on screen, the entry beneath it
        /// is shown instead. With nothing left, the full view comes back.
        /// </summary>
        private void ZoomOut()
        {
            if (m_viewPaneStack.Count >= 1)
            {
                ViewRectangle view = (ViewRectangle)m_viewPaneStack.Pop();
                // CompareTo gives 0 only when all four bounds match exactly.
                if (view.CompareTo(m_visibleViewRectangle) == 0)
                {
                    if (m_viewPaneStack.Count == 0)
                    {
                        CancelZoom();
                    }
                    else 
                    {
                        // The earlier view is popped, not peeked, and shown without being pushed
                        // back.
                        SetScrollView((ViewRectangle)m_viewPaneStack.Pop(), false);
                    }
                }
                else
                {
                    SetScrollView(view, false);
                }
            }
            else
            {
                CancelZoom();
            }
        }

        private void OnGraphDispalyAreaChanged()
        {
            if (GraphDispalyAreaChanged != null)
                GraphDispalyAreaChanged.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Recomputes the plot area after each paint, since axis limits and layout may have
        /// changed, then reapplies the inside cursor without the equality check.
        /// </summary>
        protected override void OnPostPaint(WHEventArgs e)
        {
            UpdateChartArea();
            SetChartAreaCursor(m_insideChartCursor, true);
        }

        /// <summary>
        /// Turns the visible data rectangle into client pixels. Min and Abs make the result
        /// independent of which pixel end is larger. The extra pixel and the +2 size widen the hit
        /// area around the plot edges.
        /// </summary>
        public void UpdateChartArea()
        {
            // Nothing is computed before SetMinMaxValues has created the visible rectangle.
            if (m_visibleViewRectangle == null)
                return;

            int left = AxisX.ValueToPixel(m_visibleViewRectangle.MinX);
            int bottom = AxisY.ValueToPixel(m_visibleViewRectangle.MinY);
            int right = AxisX.ValueToPixel(m_visibleViewRectangle.MaxX);
            int top = AxisY.ValueToPixel(m_visibleViewRectangle.MaxY);

            m_chartArea = new Rectangle(Math.Min(left,right), Math.Min(bottom,top) - 1, Math.Abs(right - left) + 2, Math.Abs(top - bottom) + 2);
        }

        public bool PointInsideChartArea(Point p)
        {
            return m_chartArea.Contains(p);
        }

        public void SetCursor(Cursor cursor)
        {
            SetCursor(cursor, true);
        }

        /// <summary>
        /// storeCurrent false applies a cursor without capturing the one in use.
        /// </summary>
        public void SetCursor(Cursor cursor, bool storeCurrent)
        {
            // Recorded before StoreCurrentCursor runs, which still reads the control's old Cursor
            // because RecursivelySetCursor has not yet changed it.
            m_currentChartCursor = cursor;

            // Some hack for the moment to stop the gauge spinner from being stored.
            if (storeCurrent)
                StoreCurrentCursor();

            RecursivelySetCursor(this, cursor);
        }

        /// <summary>
        /// Child controls get the cursor too, so it shows over every hosted part of the chart.
        /// </summary>
        private void RecursivelySetCursor(Control ctrl, Cursor cursor)
        {
            ctrl.Cursor = cursor;

            foreach (Control control in ctrl.Controls)
                RecursivelySetCursor(control, cursor);
        }

        private void StoreCurrentCursor()
        {
            // Captures only once, while nothing is stored, and never captures the wait cursor.
            if ((m_Cursor == null) && (Cursor != Cursors.WaitCursor))
                m_Cursor = Cursor;
        }

        /// <summary>
        /// Applies the stored cursor without storing, so the stored value stays as it is.
        /// </summary>
        public void RestoreCurrentCursor()
        {
            if (m_Cursor != null)
            {
               SetCursor(m_Cursor, false);
            }
        }

        /// <summary>
        /// Records the cursor for the plot area and applies it at once if the mouse is there now. A
        /// null cursor only clears the record.
        /// </summary>
        public void SetChartAreaCursor(Cursor cursor, bool ignoreCursorCheck)
        {
            m_insideChartCursor = cursor;

            if (cursor == null)
                return;

            Point mousePos = PointToClient(Control.MousePosition);
            if (PointInsideChartArea(mousePos))
            {
                // Without ignoreCursorCheck the cursor is reapplied only when it differs from the
                // one last set.
                if (ignoreCursorCheck || (m_currentChartCursor != m_insideChartCursor))
                    SetCursor(m_insideChartCursor);
            }
        }

        public void SetChartAreaCursor(Cursor cursor)
        {
            SetChartAreaCursor(cursor, false);
        }

        /// <summary>
        /// Over the plot area applies the inside cursor if it is not the current one; elsewhere
        /// restores the stored cursor. It does nothing when no inside cursor is set.
        /// </summary>
        private void ChartMouseMoveCursorHandler(object sender, MouseEventArgsX e)
        {
            e.Handled = false;

            if (m_insideChartCursor == null)
                return;

            if (PointInsideChartArea(new Point(e.X, e.Y)))
            {
                if (m_currentChartCursor != m_insideChartCursor)
                    SetCursor(m_insideChartCursor);
            }
            else
                RestoreCurrentCursor();
        }
    }

    /// <summary>
    /// Mutable pair of X and Y ranges in axis units, used both as the full data bounds and as each
    /// zoomed view.
    /// </summary>
    internal class ViewRectangle : ICloneable, IComparable
    {
        private double m_minX;
        private double m_maxX;
        private double m_minY;
        private double m_maxY;

        public ViewRectangle(double minX, double maxX, double minY, double maxY)
        {
            m_minX = minX;
            m_maxX = maxX;
            m_minY = minY;
            m_maxY = maxY;
        }

        public double MinX
        {
            get { return m_minX; }
            set { m_minX = value; }
        }

        public double MaxX
        {
            get { return m_maxX; }
            set { m_maxX = value; }
        }

        public double MinY
        {
            get { return m_minY; }
            set { m_minY = value; }
        }

        public double MaxY
        {
            get { return m_maxY; }
            set { m_maxY = value; }
        }

        /// <summary>
        /// Adjusts the margins of this rectangle to fit inside the given rectangle.
        /// </summary>
        /// <param name="container"></param>
        public void AdjustToFitInsideViewRectangle(ViewRectangle container)
        {
            m_minX = Math.Max(m_minX, container.MinX);
            m_minY = Math.Max(m_minY, container.MinY);
            m_maxX = Math.Min(m_maxX, container.MaxX);
            m_maxY = Math.Min(m_maxY, container.MaxY);
        }

        public bool XViewRangeEqualsViewRectangle(ViewRectangle other)
        {
            // Exact double comparison, so values differing in the last bit count as a change.
            return (m_minX == other.MinX && m_maxX == other.MaxX);
        }

        public bool YViewRangeEqualsViewRectangle(ViewRectangle other)
        {
            return (m_minY == other.MinY && m_maxY == other.MaxY);
        }

        public bool ValidVisibleXViewRange(double minXRange)
        {
            // Strictly greater, so a span equal to the limit is rejected.
            return ((m_maxX - m_minX) > minXRange);
        }

        public bool ValidVisibleYViewRange(double minYRange)
        {
            return ((m_maxY - m_minY) > minYRange);
        }

        public override string ToString()
        {
            return string.Format("(minX, maxX, minY, maxY) {0}, {1}, {2}, {3}", m_minX.ToString("#.#"), m_maxX.ToString("#.#"), m_minY.ToString("#.#"), m_maxY.ToString("#.#"));
        }

        #region ICloneable Members

        public object Clone()
        {
            return new ViewRectangle(m_minX, m_maxX, m_minY, m_maxY);
        }

        #endregion

        #region IComparable Members

        /// <summary>
        /// Returns 0 for four exactly equal bounds and -1 otherwise, never 1, so it serves as an
        /// equality test, not an ordering. An argument of another type fails the cast.
        /// </summary>
        public int CompareTo(object obj)
        {
            ViewRectangle rect = (ViewRectangle)obj;

            if (rect.MinX == MinX &&
                rect.MaxX == MaxX &&
                rect.MinY == MinY &&
                rect.MaxY == MaxY)
                return 0;

            return -1;
        }

        #endregion
    }
}
