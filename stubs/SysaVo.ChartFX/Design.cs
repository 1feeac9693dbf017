// Stand-in for the design-time attributes of the SysaVo ChartFX charting library: the property
// description, flag-editor group and undocumented-collection markers that 025's Chart and
// LegendBoxBase put on their properties.
using System;
using System.ComponentModel;

namespace SysaVo.ChartFX.Design
{
	/// <summary>The description key names a string of the library's resources.</summary>
	[AttributeUsage(AttributeTargets.All)]
	public sealed class SfxDescriptionAttribute : DescriptionAttribute
	{
		public SfxDescriptionAttribute(string key) : base(key) { }
	}

	[AttributeUsage(AttributeTargets.Property)]
	public sealed class FlagEditorGroupAttribute : Attribute
	{
		public FlagEditorGroupAttribute(int group) { Group = group; }
		public int Group { get; private set; }
	}

	[AttributeUsage(AttributeTargets.Property | AttributeTargets.Class)]
	public sealed class NoDocCollectionAttribute : Attribute
	{
	}
}

namespace SysaVo.ChartFX.Borders
{
	/// <summary>The plain background adornment the designer shows; it fills with the back color.</summary>
	public class DefaultBackground : SysaVo.ChartFX.Base.AdornmentBase
	{
		public override void Paint(System.Drawing.Graphics g, System.Drawing.Rectangle rect, System.Drawing.Color back)
		{
			using( System.Drawing.Brush brush = new System.Drawing.SolidBrush( back.IsEmpty ? System.Drawing.SystemColors.Control : back ) )
				g.FillRectangle( brush, rect );
		}
	}
}

namespace SysaVo.ChartFX.UI
{
	/// <summary>Named only in ILayoutProvider's signature.</summary>
	public class ChartItem { }
	public class ItemQuery { }
	public class ItemOptions { }
}
