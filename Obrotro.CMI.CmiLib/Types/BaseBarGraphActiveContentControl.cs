using System;
using System.Drawing;
using Obrotro.CMI.CmiInterface;

namespace Obrotro.CMI.CmiLib.Types
{
    /// <summary>
    /// Active content that shows one bar, or a left and a right bar, in the cell its host gives it.
    /// Heights run from 0 to MaxBarHeight; derived controls set them from their data and supply the tool tip.
    /// </summary>
    public class BaseBarGraphActiveContentControl : IActiveContentControl
    {
        public enum BarGraphTypes
        {
            Single,
            RightAndLeft
        }

        private const int c_maxBarHeight = 20;

        private BarGraphTypes m_barGraphType = BarGraphTypes.Single;
        private Color m_lhsBarColor = Color.Green;
        private Color m_rhsBarColor = Color.Blue;
        private int m_lhsBarHeight;
        private int m_rhsBarHeight;
        private IActiveContentHost m_activeContentHost;

        public BaseBarGraphActiveContentControl()
        {
        }

        /// <summary>Takes new settings; true when the control changed.</summary>
        public virtual bool UpdateControl(object settings)
        {
            return false;
        }

        /// <summary>Lets go of the extension's data; true when the control was bound.</summary>
        public virtual bool UnbindControl(ICmiExtension iCmiExtension)
        {
            bool bound = m_activeContentHost != null;
            m_activeContentHost = null;
            return bound;
        }

        public virtual string ToolTipText
        {
            get { return string.Empty; }
        }

        /// <summary>
        /// Draws the bars from the bottom of the bounds, scaled so that MaxBarHeight fills them;
        /// a left and right graph splits the width in two.
        /// </summary>
        public virtual void Paint(Rectangle bounds, Graphics g)
        {
            if (m_barGraphType == BarGraphTypes.RightAndLeft)
            {
                int half = bounds.Width / 2;
                PaintBar(g, new Rectangle(bounds.X, bounds.Y, half, bounds.Height), m_lhsBarColor, m_lhsBarHeight);
                PaintBar(g, new Rectangle(bounds.X + half, bounds.Y, bounds.Width - half, bounds.Height), m_rhsBarColor, m_rhsBarHeight);
            }
            else
            {
                PaintBar(g, bounds, m_lhsBarColor, m_lhsBarHeight);
            }
        }

        private void PaintBar(Graphics g, Rectangle area, Color color, int barHeight)
        {
            int height = (int)Math.Round(area.Height * (Math.Max(0, Math.Min(barHeight, MaxBarHeight)) / (double)MaxBarHeight));
            if (height <= 0 || area.Width <= 0)
            {
                return;
            }
            using (SolidBrush brush = new SolidBrush(color))
            {
                g.FillRectangle(brush, area.X, area.Bottom - height, area.Width, height);
            }
        }

        public BarGraphTypes BarGraphType
        {
            get { return m_barGraphType; }
            set { m_barGraphType = value; }
        }

        public Color LhsBarColor
        {
            get { return m_lhsBarColor; }
            set { m_lhsBarColor = value; }
        }

        public Color RhsBarColor
        {
            get { return m_rhsBarColor; }
            set { m_rhsBarColor = value; }
        }

        public int LhsBarHeight
        {
            get { return m_lhsBarHeight; }
            set { m_lhsBarHeight = value; }
        }

        public int RhsBarHeight
        {
            get { return m_rhsBarHeight; }
            set { m_rhsBarHeight = value; }
        }

        public int MaxBarHeight
        {
            get { return c_maxBarHeight; }
        }

        public IActiveContentHost ActiveContentHost
        {
            get { return m_activeContentHost; }
            set { m_activeContentHost = value; }
        }
    }
}
