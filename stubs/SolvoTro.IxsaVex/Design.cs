// Stand-in for the design-time and property-sheet pieces of the SolvoTro.IxsaVex charting library:
// the type converters and collection editors named in 085's attributes, the web control's code
// serializer, and the property pages and dialog the chart opens (each shows its chart object in a
// PropertyGrid).
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Windows.Forms;

namespace SolvoTro.IxsaVex.Charting
{
	public class ChartConverter : ExpandableObjectConverter { }
	public class GridConverter : ExpandableObjectConverter { }
	public class BorderConverter : ExpandableObjectConverter { }
	public class SeriesDrawingConverter : ExpandableObjectConverter { }
	public class WebChartSerializer : CodeDomSerializer { }

	public class SeriesDrawingListEditor : CollectionEditor
	{
		public SeriesDrawingListEditor() : base(typeof(SeriesDrawingCollection)) { }
		protected override Type CreateCollectionItemType() { return typeof(SeriesDrawing); }
	}
	public class AnnotationListEditor : CollectionEditor
	{
		public AnnotationListEditor() : base(typeof(AnnotationCollection)) { }
		protected override Type CreateCollectionItemType() { return typeof(Annotation); }
	}

	/// <summary>A property-sheet page that shows one part of the chart in a PropertyGrid.</summary>
	public abstract class ChartObjectPage : TabPage, IPropertyPage
	{
		protected Chart chart;
		private PropertyGrid propertyGrid = new PropertyGrid();

		protected ChartObjectPage(string title)
		{
			Text = title;
			propertyGrid.Dock = DockStyle.Fill;
			Controls.Add(propertyGrid);
		}
		protected abstract object PageObject { get; }

		internal void InitPage(Chart c, IxsaVexPropertySheet sheet)
		{
			chart = c;
			propertyGrid.SelectedObject = PageObject;
		}
		public void UpdatePage() { propertyGrid.SelectedObject = PageObject; }
	}

	public class SeriesPage : ChartObjectPage
	{
		public SeriesPage() : base("Series") { }
		protected override object PageObject { get { return chart.GetSeriesDrawing(0); } }
	}
	public class AxisPage : ChartObjectPage
	{
		public AxisPage() : base("Axis") { }
		protected override object PageObject { get { return chart.Grid; } }
	}
	public class LegendPage : ChartObjectPage
	{
		public LegendPage() : base("Legend") { }
		protected override object PageObject { get { return chart.Legend; } }
	}
	public class AnnotationPage : ChartObjectPage
	{
		public AnnotationPage() : base("Annotation") { }
		protected override object PageObject { get { return chart.GetAnnotation(0); } }
	}
	public class AboutPage : ChartObjectPage
	{
		public AboutPage() : base("About") { }
		protected override object PageObject { get { return chart; } }
	}

	/// <summary>The chart's property window: the whole chart in a PropertyGrid.</summary>
	public class ChartProperties : Form
	{
		public ChartProperties(UserControl owner)
		{
			Text = "Chart Properties";
			PropertyGrid grid = new PropertyGrid();
			grid.Dock = DockStyle.Fill;
			IxsaVexWinChart winChart = owner as IxsaVexWinChart;
			grid.SelectedObject = winChart != null ? (object)winChart.Chart : owner;
			Controls.Add(grid);
		}
	}
}
