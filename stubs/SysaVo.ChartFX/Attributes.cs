// Stand-in for the marker attributes of the SysaVo ChartFX charting library: the chart-wide
// settings (GlobalAttributes), per-series and per-point attributes with the multi flags that
// say which attributes differ per series, the gallery type and the Line settings.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using SysaVo.ChartFX.Base;

namespace SysaVo.ChartFX
{
	public enum YAxis { Main = 0, Secondary = 1 }

	public class Line : IPersistable, IRequiresDisplayInfo
	{
		public Color Color { get; set; }
		public int Width { get; set; } = 1;
		public DashStyle DashStyle { get; set; }
		public ElementColor ColorElement { get; set; }
		internal ChartDisplay Display;

		void IRequiresDisplayInfo.SetDisplayInfo(IDisplayInfo info) { Display = (ChartDisplay)info; }

		void IPersistable.Serialize(bool save, IPersistBase ps)
		{
			Color c = Color; ps.Serialize("Color", ref c, Color.Empty); Color = c;
			int w = Width; ps.Serialize("Width", ref w, 1); Width = w;
			DashStyle = (DashStyle)ps.Serialize("Style", DashStyle, DashStyle.Solid);
		}
	}

	/// <summary>The marker settings of one series, or of one point. Each attribute set here is
	/// recorded, and the owner's MultiFlags gets bit (1 &lt;&lt; attribute code), so the chart
	/// knows to read it per series.</summary>
	public class SeriesAttributes : IPersistable
	{
		internal GlobalAttributes Owner;
		private readonly Dictionary<int, object> m_values = new Dictionary<int, object>();
		public int Index = -1;

		public SeriesAttributes() { }
		internal SeriesAttributes(GlobalAttributes owner, int index) { Owner = owner; Index = index; }

		internal const int AttrColor = 4, AttrLineWidth = 6, AttrMarkerShape = 2, AttrMarkerSize = 3, AttrMarkerStep = 17,
			AttrYAxis = 19, AttrGallery = 20, AttrVisible = 22, AttrLineStyle = 7;

		public void SetAttribute(AttributeCode code, object value)
		{
			m_values[(int)code] = value;
			if( Owner != null )
				Owner.MultiFlags |= (MultiFlag)( 1 << (int)code );
		}

		internal void Attach(GlobalAttributes owner, int index)
		{
			Owner = owner;
			Index = index;
			foreach( int code in m_values.Keys )
				owner.MultiFlags |= (MultiFlag)( 1 << code );
		}

		private T Get<T>(int code, T global)
		{
			object value;
			return m_values.TryGetValue(code, out value) ? (T)value : global;
		}

		public bool HasChanges() { return m_values.Count != 0; }

		internal bool HasAttribute(AttributeCode code) { return (int)code == 0 ? m_values.Count != 0 : m_values.ContainsKey((int)code); }

		/// <summary>Unset colors come from the palette, by series index.</summary>
		public Color Color
		{
			get { return Get(AttrColor, Owner != null ? Owner.Chart.PaletteStore.GetPaletteColor(Math.Max(0, Index)) : Color.Empty); }
			set { SetAttribute((AttributeCode)AttrColor, value); }
		}
		public int LineWidth
		{
			get { return Get(AttrLineWidth, Owner != null ? Owner.m_Border.Width : 1); }
			set { SetAttribute((AttributeCode)AttrLineWidth, value); }
		}
		public DashStyle LineStyle
		{
			get { return Get(AttrLineStyle, Owner != null ? Owner.m_Border.DashStyle : DashStyle.Solid); }
			set { SetAttribute((AttributeCode)AttrLineStyle, value); }
		}
		public MarkerShape MarkerShape
		{
			get { return Get(AttrMarkerShape, Owner != null ? Owner.m_nMarkerShape : MarkerShape.Rect); }
			set { SetAttribute((AttributeCode)AttrMarkerShape, value); }
		}
		public short MarkerSize
		{
			get { return Get(AttrMarkerSize, Owner != null ? Owner.m_nMarkerSize : (short)3); }
			set { SetAttribute((AttributeCode)AttrMarkerSize, value); }
		}
		public short MarkerStep
		{
			get { return Get(AttrMarkerStep, Owner != null ? Owner.m_nMarkerStep : (short)1); }
			set { SetAttribute((AttributeCode)AttrMarkerStep, value); }
		}
		public Gallery Gallery
		{
			get { return Get(AttrGallery, Owner != null ? Owner.m_nGallery : Gallery.Lines); }
			set { SetAttribute((AttributeCode)AttrGallery, value); }
		}
		public bool Visible
		{
			get { return Get(AttrVisible, true); }
			set { SetAttribute((AttributeCode)AttrVisible, value); }
		}
		public YAxis YAxis
		{
			get { return Get(AttrYAxis, YAxis.Main); }
			set { SetAttribute((AttributeCode)AttrYAxis, value); }
		}

		void IPersistable.Serialize(bool save, IPersistBase ps)
		{
			int n = m_values.Count;
			ps.Serialize("Count", ref n, 0);
			int[] codes = new int[n];
			m_values.Keys.CopyTo(codes, 0);
			for( int i = 0; i < n; i++ )
			{
				int code = save ? codes[i] : 0;
				ps.Serialize("Code", ref code, 0);
				object value = save ? m_values[code] : null;
				string text = save ? PersistBase.ToText(value) : null;
				string type = save ? value.GetType().AssemblyQualifiedName : null;
				ps.Serialize("Type", ref type, (string)null);
				ps.Serialize("Value", ref text, (string)null);
				if( !save )
					m_values[code] = PersistBase.FromText(text, PersistBase.FindType(type));
			}
		}
	}

	/// <summary>Per-point attributes; a point takes them over its series' ones.</summary>
	public class PointAttributes : SeriesAttributes
	{
		public PointAttributes() { }
		public PointAttributes(Chart chart) { Owner = chart.GlobalSettings; }
	}

	public class SeriesAttributesCollection : IEnumerable, IDisposable, IPersistable
	{
		private readonly GlobalAttributes m_owner;
		private readonly List<SeriesAttributes> m_items = new List<SeriesAttributes>();

		public SeriesAttributesCollection(GlobalAttributes owner) { m_owner = owner; }

		public int Count { get { return m_items.Count; } }

		/// <summary>Asking for a series beyond the end adds entries up to it.</summary>
		public SeriesAttributes this[int index] { get { return GetItem(index); } }

		public SeriesAttributes GetItem(int index)
		{
			while( m_items.Count <= index )
				m_items.Add(new SeriesAttributes(m_owner, m_items.Count));
			return m_items[index];
		}

		public void AddRange(SeriesAttributes[] items)
		{
			foreach( SeriesAttributes item in items )
			{
				item.Attach(m_owner, m_items.Count);
				m_items.Add(item);
			}
		}

		public bool CheckAttr(AttributeCode code)
		{
			foreach( SeriesAttributes item in m_items )
				if( item.HasAttribute(code) )
					return true;
			return false;
		}

		/// <summary>Keeps entries 0..last.</summary>
		public void Trim(int last)
		{
			if( m_items.Count > last + 1 )
				m_items.RemoveRange(last + 1, m_items.Count - last - 1);
		}

		public void Clear() { m_items.Clear(); }
		public IEnumerator GetEnumerator() { return m_items.GetEnumerator(); }
		void IDisposable.Dispose() { }

		void IPersistable.Serialize(bool save, IPersistBase ps)
		{
			int n = m_items.Count;
			ps.Serialize("Count", ref n, 0);
			for( int i = 0; i < n; i++ )
				((IPersistable)GetItem(i)).Serialize(save, ps);
			if( !save )
				foreach( SeriesAttributes item in m_items )
					item.Attach(m_owner, item.Index);
		}
	}

	public class PointAttributesCollection : IDisposable, IPersistable
	{
		private readonly GlobalAttributes m_owner;
		private readonly Dictionary<long, PointAttributes> m_items = new Dictionary<long, PointAttributes>();

		public PointAttributesCollection(GlobalAttributes owner) { m_owner = owner; }

		private static long Key(int series, int point) { return ( (long)series << 32 ) | (uint)point; }

		/// <summary>Null where the point has no attributes of its own.</summary>
		public PointAttributes this[int series, int point]
		{
			get { PointAttributes p; return m_items.TryGetValue(Key(series, point), out p) ? p : null; }
			set
			{
				if( value == null ) m_items.Remove(Key(series, point));
				else { m_items[Key(series, point)] = value; value.Owner = m_owner; }
				m_owner.Chart.OnSetProp((SetPropFlag)32);
			}
		}

		public bool CheckAttr(AttributeCode code)
		{
			foreach( PointAttributes item in m_items.Values )
				if( item.HasAttribute(code) )
					return true;
			return false;
		}

		public void Clear() { m_items.Clear(); }
		void IDisposable.Dispose() { }

		void IPersistable.Serialize(bool save, IPersistBase ps)
		{
			int n = m_items.Count;
			ps.Serialize("Count", ref n, 0);
			long[] keys = new long[n];
			m_items.Keys.CopyTo(keys, 0);
			for( int i = 0; i < n; i++ )
			{
				long key = save ? keys[i] : 0;
				int series = (int)( key >> 32 ), point = (int)key;
				ps.Serialize("Series", ref series, 0);
				ps.Serialize("Point", ref point, 0);
				PointAttributes item = save ? m_items[key] : new PointAttributes();
				((IPersistable)item).Serialize(save, ps);
				if( !save ) { item.Owner = m_owner; m_items[Key(series, point)] = item; }
			}
		}
	}

	/// <summary>The built-in galleries: how many series each one draws from.</summary>
	public class GalleryType : IGalleryType
	{
		public int GetNumSeries(int gallery)
		{
			switch( (Gallery)gallery )
			{
				case Gallery.HighLowClose: return 3;
				case Gallery.OpenHighLowClose: case Gallery.Candlestick: return 4;
				case Gallery.Bubble: return 2;
				default: return 1;
			}
		}

		/// <summary>Reset (attribute 2) brings the chart-wide marker settings back to their defaults.</summary>
		public object GetAttr(int index, GalleryAttribute attribute, int value, PaintMarkBase paint)
		{
			if( attribute == GalleryAttribute.NumSeries )
				return GetNumSeries(index);
			if( attribute == GalleryAttribute.Reset && paint == null && Owner != null )
			{
				Owner.m_nMarkerShape = (MarkerShape)12;
				Owner.m_nMarkerSize = 3;
				Owner.m_nMarkerStep = 1;
			}
			return null;
		}

		internal GlobalAttributes Owner;
	}

	public class GlobalAttributes : IDisposable, IPersistable
	{
		internal readonly Chart Chart;
		public SmoothFlags m_nSmoothFlags;
		public bool m_bPostback;
		public MultiFlag MultiFlags;
		public ChartType m_dwTypeMask = (ChartType)( 4096 );
		public Gallery m_nGallery = (Gallery)2;
		public int m_nGalleryIndex;
		public IGalleryType m_pGalleryType;
		public object m_axis;
		public Line m_Border = new Line();
		public Color m_clrLabel;
		public Font m_fontLabel;
		public BorderEffect m_nBorderEffect = (BorderEffect)3;
		public short m_nCylSides;
		public short m_nLabelAngle;
		public MarkerShape m_nMarkerShape = (MarkerShape)12;
		public short m_nMarkerSize = 3;
		public short m_nMarkerStep = 1;
		public Scheme m_nScheme;
		public Stacked m_nStacked;
		public short m_nVolume = 75;
		public DT m_wLabelAlign = (DT)66;
		public readonly SeriesAttributes DefaultSeries;

		public GlobalAttributes(Chart chart)
		{
			Chart = chart;
			m_axis = chart.AxisYItem;
			GalleryType type = new GalleryType();
			type.Owner = this;
			m_pGalleryType = type;
			DefaultSeries = new SeriesAttributes(this, -1);
		}

		public bool IsType(ChartType flag) { return ((int)m_dwTypeMask & (int)flag) != 0; }

		public void SetTypeFlag(ChartType flag, bool on)
		{
			m_dwTypeMask = on ? m_dwTypeMask | flag : m_dwTypeMask & ~flag;
		}

		/// <summary>Series -1 sets the chart's gallery. Returns true when nothing changed.</summary>
		public bool SetGallery(int series, Gallery gallery, IGalleryType type, bool notify, bool keep)
		{
			if( series == -1 )
			{
				if( m_nGallery == gallery && type == null )
					return true;
				m_nGallery = gallery;
				if( type != null )
					m_pGalleryType = type;
			}
			Chart.OnSetProp((SetPropFlag)1557503);
			return false;
		}

		public void SetGalleryEx(Gallery gallery, int index, IGalleryType type, IGalleryTypeEx typeEx)
		{
			m_nGallery = gallery;
			m_nGalleryIndex = index;
			m_pGalleryType = type;
		}

		void IDisposable.Dispose()
		{
			ChartHelpers.ReleaseFont(ref m_fontLabel, false);
		}

		void IPersistable.Serialize(bool save, IPersistBase ps)
		{
			m_nSmoothFlags = (SmoothFlags)ps.Serialize("SmoothFlags", m_nSmoothFlags, (SmoothFlags)7);
			MultiFlags = (MultiFlag)ps.Serialize("MultiFlags", MultiFlags, (MultiFlag)0);
			m_dwTypeMask = (ChartType)ps.Serialize("TypeMask", m_dwTypeMask, (ChartType)4096);
			m_nGallery = (Gallery)ps.Serialize("Gallery", m_nGallery, (Gallery)2);
			m_nMarkerShape = (MarkerShape)ps.Serialize("MarkerShape", m_nMarkerShape, (MarkerShape)12);
			int size = m_nMarkerSize; ps.Serialize("MarkerSize", ref size, 3); m_nMarkerSize = (short)size;
			int step = m_nMarkerStep; ps.Serialize("MarkerStep", ref step, 1); m_nMarkerStep = (short)step;
			int volume = m_nVolume; ps.Serialize("Volume", ref volume, 75); m_nVolume = (short)volume;
			m_nStacked = (Stacked)ps.Serialize("Stacked", m_nStacked, Stacked.No);
			((IPersistable)m_Border).Serialize(save, ps);
		}
	}
}
