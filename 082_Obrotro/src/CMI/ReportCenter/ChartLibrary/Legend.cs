/*
 * Builds a legend-only chart from a list of LegendItem entries and exports it as a bitmap sized to
 * fit the measured text. GetLegend runs the steps in a fixed order: configure the legend, add one
 * series per item, size the legend, export through GetBitmap, then dispose m_GSChart. Because
 * nothing recreates the chart afterwards, each Legend instance renders one legend.
 */
using System.Collections;
using System.Drawing;
using SolvoTro.IxsaVex.Charting;
using SolvoTro.IxsaVex.SeriesData;

namespace Obrotro.CMI.ReportCenter.ChartLibrary
{
    /// <summary>
    /// Renders a stand alone legend bitmap for a list of legend items.
    /// </summary>
    internal class Legend : ChartBase
    {
        public Legend(Graphics graphics)
            : base(graphics)
        {
        }

        public Bitmap GetLegend(ArrayList legendItems, Font textFont)
        {
            // ResizeLegend reads the font, box size and margins set by InitialiseChart, so this
            // order must be kept.
            InitialiseChart(textFont);
            AddSeriseData(legendItems);
            ResizeLegend(legendItems);

            Bitmap bitmap = GetBitmap();
            // GetBitmap returns an independent copy, so the bitmap outlives the disposed chart.
            m_GSChart.Dispose();
            return bitmap;
        }

        private void InitialiseChart(Font textFont)
        {
            m_GSChart.AutoSizeChartObjects = false;
            m_GSChart.Chart.ChartType = ChartType.Legend;
            m_GSChart.Chart.ChartTitle.IsVisible = false;
            m_GSChart.Chart.Grid.IsVisible = false;
            m_GSChart.Chart.EnableWebHotSpots = false;

            m_GSChart.Chart.Legend.AutoTextColor = false;
            m_GSChart.Chart.Legend.Border.BorderType = BorderType.SingleLine;
            m_GSChart.Chart.Legend.BoxAlignment = LegendBoxAlignment.Near;
            m_GSChart.Chart.Legend.BoxMode = LegendBoxMode.PaintRectangle;
            m_GSChart.Chart.Legend.BoxSize = new Size(15, 15);
            m_GSChart.Chart.Legend.DisplayHorizontal = false;
            m_GSChart.Chart.Legend.IsVisible = true;
            m_GSChart.Chart.Legend.MarginBottom = 5;
            m_GSChart.Chart.Legend.MarginRight = 0;
            m_GSChart.Chart.Legend.MarginTop = 5;
            m_GSChart.Chart.Legend.NumberOfColumns = 1;
            // Sizes start at zero here; ResizeLegend sets the real ones after the series exist.
            m_GSChart.Chart.Legend.Size = new Size(0, 0);
            m_GSChart.Chart.Legend.TextFormat.Font = textFont;
            m_GSChart.Chart.Legend.TextFormat.HorizontalAlignment = StringAlignment.Near;
            m_GSChart.Chart.Legend.TextFormat.VerticalAlignment = StringAlignment.Center;

            m_GSChart.Chart.Size = new Size(0, 0);
            m_GSChart.Location = new Point(0, 0);
            m_GSChart.Size = new Size(0, 0);

            m_GSChart.Chart.ReconcileDataAndRecalcForCodeGen();
        }

        private void AddSeriseData(ArrayList legendItems)
        {
            int seriesIndex = 0;
            m_GSChart.Chart.RemoveAllSeries();

            Series series;
            foreach (LegendItem item in legendItems)
            {
                series = new Series();
                series.SeriesName = item.Text;
                // Each item becomes a series named by its text, holding a single Y value of 1.
                series.SetValue(SeriesComponent.Y, 0, 1);
                m_GSChart.Chart.AddSeries(series);

                // seriesIndex matches the series just added; items without a custom colour keep
                // the chart's own fill.
                if (item.UseCustomColor)
                    m_GSChart.Chart.GetSeriesDrawing(seriesIndex).MarkerFill.Color = item.Color;

                seriesIndex++;
            }

            m_GSChart.Chart.RecalcLayout();
        }

        private void ResizeLegend(ArrayList legendItems)
        {
            Chart chart = m_GSChart.Chart;
            chart.Legend.Location = new Point(0, 0);

            // Starts below any real measurement, so the first measured size replaces it.
            SizeF maxTextSize = new SizeF(-1f, -1f);
            SizeF textSize;
            foreach (LegendItem item in legendItems)
            {
                textSize = m_Graphics.MeasureString(item.Text, chart.Legend.TextFormat.Font);
                if (textSize.Width > maxTextSize.Width)
                    maxTextSize.Width = textSize.Width;
                if (textSize.Height > maxTextSize.Height)
                    maxTextSize.Height = textSize.Height;
            }

            // Each row is at least as tall as the colour box.
            if (maxTextSize.Height < chart.Legend.BoxSize.Height)
                maxTextSize.Height = chart.Legend.BoxSize.Height;

            Size legendSize = new Size(0, 0);
            legendSize.Width = chart.Legend.MarginLeft * 2 + chart.Legend.BoxSize.Width + (int)(maxTextSize.Width + 0.5)
                + chart.Legend.MarginRight + chart.Legend.Border.SimpleWidth * 2 + 10;
            // Each item takes MarginTop plus the row height, then the bottom margin, both borders
            // and 10 pixels are added: 3 rows of 16 with 5 pixel margins give 15 + 48 + 5 + 10 =
            // 78, plus the borders.
            legendSize.Height = chart.Legend.MarginTop * legendItems.Count + (int)(maxTextSize.Height + 0.5) * legendItems.Count
                + chart.Legend.MarginBottom + chart.Legend.Border.SimpleWidth * 2 + 10;

            // The chart and the control take the legend's size.
            chart.Legend.Size = legendSize;
            chart.Size = chart.Legend.Size;
            m_GSChart.Size = chart.Size;
        }

        /// <summary>
        /// A single legend entry: text and an optional custom colour.
        /// </summary>
        public class LegendItem
        {
            private string m_Text;
            private Color m_Color;
            private bool m_UseCustomColor;

            public LegendItem(string text, Color color)
            {
                m_Text = text;
                m_Color = color;
                m_UseCustomColor = true;
            }

            /// <summary>
            /// Without a colour, Color keeps its default and UseCustomColor is false, so
            /// AddSeriseData leaves the series fill alone.
            /// </summary>
            public LegendItem(string text)
            {
                m_Text = text;
                m_UseCustomColor = false;
            }

            public string Text
            {
                get { return m_Text; }
            }

            public Color Color
            {
                get { return m_Color; }
            }

            public bool UseCustomColor
            {
                get { return m_UseCustomColor; }
            }
        }
    }
}
