using System;
using System.ComponentModel;
using System.Globalization;
using System.Drawing.Drawing2D;
using System.Web;
using System.Windows.Forms;
using System.Xml;


namespace SolvoTro.IxsaVex.Charting
{
	/// <summary>
	/// Contains properties for the QuickLayout functionality. [IxsaVex]
	/// </summary>
	public class QuickLayoutData
	{
		/// <summary>
		/// These two fields are neither read nor written by ReadProperties or WriteProperties.
		/// </summary>
		internal string name;
		internal string propertyPageName;

		/// <summary>
		/// All twelve values start at zero, matching their DefaultValue attributes, so unset values
		/// are not persisted by the designer.
		/// </summary>
		internal float propTitleX = 0.0f;
		internal float propTitleY = 0.0f;
		internal float propTitleWidth = 0.0f;
		internal float propTitleHeight = 0.0f;
		internal float propLegendX = 0.0f;
		internal float propLegendY = 0.0f;
		internal float propLegendWidth = 0.0f;
		internal float propLegendHeight = 0.0f;
		internal float propGridX = 0.0f;
		internal float propGridY = 0.0f;
		internal float propGridWidth = 0.0f;
		internal float propGridHeight = 0.0f;

		/// <summary>
		///  Retrieves or sets the relative x location of the chart title.
		/// </summary>
		[Browsable(true), DefaultValue(0.0f), Description("Relative x location of the chart title.")]
		[Category("Chart Title")]
		public float TitleX {
			get { return propTitleX;}
			set { propTitleX=value;}
		}
		/// <summary>
		///  Retrieves or sets the relative y location of the chart title.
		/// </summary>
		[Browsable(true), DefaultValue(0.0f), Description("Relative y location of the chart title.")]
		[Category("Chart Title")]
		public float TitleY {
			get { return propTitleY;}
			set { propTitleY=value;}
		}
		/// <summary>
		///  Retrieves or sets the relative width of the chart title.
		/// </summary>
		[Browsable(true), DefaultValue(0.0f), Description("Relative width of the chart title.")]
		[Category("Chart Title")]
		public float TitleWidth {
			get { return propTitleWidth;}
			set { propTitleWidth=value;}
		}
		/// <summary>
		///  Retrieves or sets the relative height of the chart title.
		/// </summary>
		[Browsable(true), DefaultValue(0.0f), Description("Relative height of the chart title.")]
		[Category("Chart Title")]
		public float TitleHeight {
			get { return propTitleHeight;}
			set { propTitleHeight=value;}
		}
		/// <summary>
		///  Retrieves or sets the relative x location of the chart Legend.
		/// </summary>
		[Browsable(true), DefaultValue(0.0f), Description("Relative x location of the chart Legend.")]
		[Category("Legend")]
		public float LegendX {
			get { return propLegendX;}
			set { propLegendX=value;}
		}
		/// <summary>
		///  Retrieves or sets the relative y location of the chart Legend.
		/// </summary>
		[Browsable(true), DefaultValue(0.0f), Description("Relative y location of the chart Legend.")]
		[Category("Legend")]
		public float LegendY {
			get { return propLegendY;}
			set { propLegendY=value;}
		}
		/// <summary>
		///  Retrieves or sets the relative width of the chart Legend.
		/// </summary>
		[Browsable(true), DefaultValue(0.0f), Description("Relative width of the chart Legend.")]
		[Category("Legend")]
		public float LegendWidth {
			get { return propLegendWidth;}
			set { propLegendWidth=value;}
		}
		/// <summary>
		///  Retrieves or sets the relative height of the chart Legend.
		/// </summary>
		[Browsable(true), DefaultValue(0.0f), Description("Relative height of the chart Legend.")]
		[Category("Legend")]
		public float LegendHeight {
			get { return propLegendHeight;}
			set { propLegendHeight=value;}
		}
		/// <summary>
		///  Retrieves or sets the relative x location of the chart Grid.
		/// </summary>
		[Browsable(true), DefaultValue(0.0f), Description("Relative x location of the chart Grid.")]
		[Category("Grid")]
		public float GridX {
			get { return propGridX;}
			set { propGridX=value;}
		}
		/// <summary>
		///  Retrieves or sets the relative y location of the chart Grid.
		/// </summary>
		[Browsable(true), DefaultValue(0.0f), Description("Relative y location of the chart Grid.")]
		[Category("Grid")]
		public float GridY {
			get { return propGridY;}
			set { propGridY=value;}
		}
		/// <summary>
		///  Retrieves or sets the relative width of the chart Grid.
		/// </summary>
		[Browsable(true), DefaultValue(0.0f), Description("Relative width of the chart Grid.")]
		[Category("Grid")]
		public float GridWidth {
			get { return propGridWidth;}
			set { propGridWidth=value;}
		}
		/// <summary>
		///  Retrieves or sets the relative height of the chart Grid.
		/// </summary>
		[Browsable(true), DefaultValue(0.0f), Description("Relative height of the chart Grid.")]
		[Category("Grid")]
		public float GridHeight {
			get { return propGridHeight;}
			set { propGridHeight=value;}
		}

		/// <summary>
		/// Read all the properties from an XmlNode.
		/// </summary>
		/// <param name="node">The XmlNode to get the properties from.</param>
		public void ReadProperties(XmlNode node)
		{
			// A null node is ignored and every value stays as it was.
			if (node != null) {
				try {
					// Each element is optional. A missing one leaves its value unchanged, so a
					// partial node updates only what it contains.
					if (XmlHelper.DoesElementExist(node, "gridWidth"))
						GridWidth = XmlHelper.ReadElementSingle(node, "gridWidth");
					if (XmlHelper.DoesElementExist(node, "gridHeight"))
						GridHeight = XmlHelper.ReadElementSingle(node, "gridHeight");
					if (XmlHelper.DoesElementExist(node, "gridX"))
						GridX = XmlHelper.ReadElementSingle(node, "gridX");
					if (XmlHelper.DoesElementExist(node, "gridY"))
						GridY = XmlHelper.ReadElementSingle(node, "gridY");

					if (XmlHelper.DoesElementExist(node, "legendWidth"))
						LegendWidth = XmlHelper.ReadElementSingle(node, "legendWidth");
					if (XmlHelper.DoesElementExist(node, "legendHeight"))
						LegendHeight = XmlHelper.ReadElementSingle(node, "legendHeight");
					if (XmlHelper.DoesElementExist(node, "legendX"))
						LegendX = XmlHelper.ReadElementSingle(node, "legendX");
					if (XmlHelper.DoesElementExist(node, "legendY"))
						LegendY = XmlHelper.ReadElementSingle(node, "legendY");
					if (XmlHelper.DoesElementExist(node, "titleWidth"))
						TitleWidth = XmlHelper.ReadElementSingle(node, "titleWidth");
					if (XmlHelper.DoesElementExist(node, "titleHeight"))
						TitleHeight = XmlHelper.ReadElementSingle(node, "titleHeight");
					if (XmlHelper.DoesElementExist(node, "titleX"))
						TitleX = XmlHelper.ReadElementSingle(node, "titleX");
					// An exception while reading stops the sequence. Values read before it keep
					// their new contents and later ones keep their old ones.
					if (XmlHelper.DoesElementExist(node, "titleY"))
						TitleY = XmlHelper.ReadElementSingle(node, "titleY");
				} catch(Exception) {
				}
			}  // End if node != null
		}  // End ReadProperties

		/// <summary>
		/// Write out all the properties to an Xml node.
		/// </summary>
		/// <param name="doc">The XML document.</param>
		/// <param name="nodeName">The name of the Xml subnode to use.</param>
		/// <returns>The Xml node that was created while writing the properties.</returns>
		public XmlElement WriteProperties(XmlDocument doc, string nodeName)
		{
			// CreateElement does not attach the element, so the caller must append the returned
			// node to the document tree.
			XmlElement node = doc.CreateElement(nodeName);

			try {
				// Written with the invariant culture, as ReadElementSingle reads them, so 0.5 is
				// "0.5" whatever the machine's decimal separator. The element names written here
				// are the ones ReadProperties looks for.
				XmlHelper.WriteElementString(doc, node, "gridWidth", GridWidth.ToString(CultureInfo.InvariantCulture));
				XmlHelper.WriteElementString(doc, node, "gridHeight", GridHeight.ToString(CultureInfo.InvariantCulture));
				XmlHelper.WriteElementString(doc, node, "gridX", GridX.ToString(CultureInfo.InvariantCulture));
				XmlHelper.WriteElementString(doc, node, "gridY", GridY.ToString(CultureInfo.InvariantCulture));

				XmlHelper.WriteElementString(doc, node, "legendWidth", LegendWidth.ToString(CultureInfo.InvariantCulture));
				XmlHelper.WriteElementString(doc, node, "legendHeight", LegendHeight.ToString(CultureInfo.InvariantCulture));
				XmlHelper.WriteElementString(doc, node, "legendX", LegendX.ToString(CultureInfo.InvariantCulture));
				XmlHelper.WriteElementString(doc, node, "legendY", LegendY.ToString(CultureInfo.InvariantCulture));

				XmlHelper.WriteElementString(doc, node, "titleWidth", TitleWidth.ToString(CultureInfo.InvariantCulture));
				XmlHelper.WriteElementString(doc, node, "titleHeight", TitleHeight.ToString(CultureInfo.InvariantCulture));
				XmlHelper.WriteElementString(doc, node, "titleX", TitleX.ToString(CultureInfo.InvariantCulture));
				XmlHelper.WriteElementString(doc, node, "titleY", TitleY.ToString(CultureInfo.InvariantCulture));
			} catch (Exception) {
			}

			// If writing fails partway, the node is still returned with the elements written so
			// far.
			return node;
		}
	}
}
