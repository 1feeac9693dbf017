// Stand-in for the data side of the SysaVo ChartFX charting library: the series-by-point value
// arrays behind Chart.Value/XValue/IniValue, OpenData/CloseData with appending, the label lists,
// real-time buffering and the text data source that Chart.Import(Text) binds.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using SysaVo.ChartFX.Base;

namespace SysaVo.ChartFX
{
	/// <summary>OpenData/CloseData codes: the low four bits pick the target (1 values, 5 X values,
	/// 6 initial values, 2 constant lines, 4 stripes), Append and Sections modify it.</summary>
	public struct COD
	{
		private readonly int m_value;
		private COD(int value) { m_value = value; }

		public static readonly COD Values = new COD(1);
		public static readonly COD ConstantLines = new COD(2);
		public static readonly COD Stripes = new COD(4);
		public static readonly COD XValues = new COD(5);
		public static readonly COD IniValues = new COD(6);
		public static readonly COD Append = new COD(256);
		public static readonly COD Sections = new COD(512);

		public static COD operator +(COD a, COD b) { return new COD(a.m_value | b.m_value); }
		public static COD operator |(COD a, COD b) { return new COD(a.m_value | b.m_value); }
		public static COD operator &(COD a, COD b) { return new COD(a.m_value & b.m_value); }
		public static explicit operator COD(int value) { return new COD(value); }
		public static explicit operator int(COD cod) { return cod.m_value; }
		public override string ToString() { return m_value.ToString(CultureInfo.InvariantCulture); }
	}

	public class DataInfo
	{
		public bool HasData;
	}

	/// <summary>One value array seen as [series, point]; while an append is open, point 0 is the
	/// first appended point.</summary>
	public class ChartDataObj : IDataArray
	{
		internal readonly ChartData Owner;
		internal double[,] Cells = new double[0, 0];

		internal ChartDataObj(ChartData owner) { Owner = owner; }

		public double this[int series, int point]
		{
			get { return Cells[series, point + Owner.AppendOffset]; }
			set { Cells[series, point + Owner.AppendOffset] = value; Owner.DataState |= (DataFlags)4; }
		}

		internal void Resize(int series, int points, double fill)
		{
			double[,] cells = new double[series, points];
			for( int i = 0; i < series; i++ )
				for( int j = 0; j < points; j++ )
					cells[i, j] = ( i < Cells.GetLength(0) && j < Cells.GetLength(1) ) ? Cells[i, j] : fill;
			Cells = cells;
		}

		/// <summary>Drops the first count points (real-time buffer overflow).</summary>
		internal void Shift(int count)
		{
			int series = Cells.GetLength(0), points = Cells.GetLength(1);
			double[,] cells = new double[series, points - count];
			for( int i = 0; i < series; i++ )
				for( int j = count; j < points; j++ )
					cells[i, j - count] = Cells[i, j];
			Cells = cells;
		}
	}

	public class ChartData : IData, IPersistable
	{
		internal readonly Chart Chart;
		public int NumSeries;
		public int NumPoints;
		public int RequestedSeries;
		public int RequestedPoints;
		public DataFlags DataState;
		public string DesignData;
		public int LoopPos;
		public int LoopFlags;
		public RealTimeSettings RealTime;
		public LabelList SerLeg, SerKey, Legend, KeyLegend;
		public readonly ChartDataObj ValuesObj, XValuesObj, IniValuesObj;
		public readonly DataInfo XValuesInfo = new DataInfo(), IniValuesInfo = new DataInfo();
		internal int AppendOffset;

		public ChartData(Chart chart)
		{
			Chart = chart;
			ValuesObj = new ChartDataObj(this);
			XValuesObj = new ChartDataObj(this);
			IniValuesObj = new ChartDataObj(this);
		}

		int IData.NumSeries { get { return NumSeries; } }
		int IData.NumPoints { get { return NumPoints; } }

		public ChartDataObj Values { get { return ValuesObj; } }
		public ChartDataObj XValues { get { return XValuesObj; } }
		public int MaxPoints { get { return RealTime != null && RealTime.BufferSize > 0 ? RealTime.BufferSize : NumPoints; } }

		public static bool IsHidden(double value)
		{
			return value == Chart.Hidden;
		}

		/// <summary>n1 series and n2 points; -1 keeps the current count. With Append, n2 points are
		/// added after the current ones and indexes start at the first new point.</summary>
		public void OpenData(COD cod, int n1, int n2)
		{
			int target = (int)(cod & (COD)15);
			bool append = ((int)cod & 256) != 0;
			int series = n1 < 0 ? NumSeries : n1;
			int points = n2 < 0 ? NumPoints : n2;

			if( append )
			{
				AppendOffset = NumPoints;
				points = NumPoints + points;
			}
			else
				AppendOffset = 0;

			NumSeries = RequestedSeries = series;
			NumPoints = RequestedPoints = points;
			ValuesObj.Resize(series, points, Chart.Hidden);
			if( target == 5 || XValuesInfo.HasData )
			{
				XValuesObj.Resize(series, points, 0);
				XValuesInfo.HasData = true;
			}
			if( target == 6 || IniValuesInfo.HasData )
			{
				IniValuesObj.Resize(series, points, 0);
				IniValuesInfo.HasData = true;
			}
			DataState |= (DataFlags)1;
		}

		/// <summary>Ends the open data; a real-time buffer keeps only its last BufferSize points.</summary>
		public void CloseData(COD cod)
		{
			if( (DataState & (DataFlags)1) == 0 )
				return;

			DataState &= ~(DataFlags)1;
			AppendOffset = 0;
			if( RealTime != null && RealTime.BufferSize > 0 && NumPoints > RealTime.BufferSize )
			{
				int drop = NumPoints - RealTime.BufferSize;
				ValuesObj.Shift(drop);
				if( XValuesInfo.HasData ) XValuesObj.Shift(drop);
				if( IniValuesInfo.HasData ) IniValuesObj.Shift(drop);
				NumPoints = RequestedPoints = RealTime.BufferSize;
				LoopPos = ( LoopPos + drop ) % Math.Max(1, NumPoints);
			}
			Chart.TrimSeries(DataState);
			Chart.RecalcScale();
		}

		public void NewSeriesCount(int series, int points, RebuildMode mode)
		{
			NumSeries = RequestedSeries = series;
			NumPoints = RequestedPoints = points;
			ValuesObj.Resize(series, points, Chart.Hidden);
			if( XValuesInfo.HasData ) XValuesObj.Resize(series, points, 0);
			if( IniValuesInfo.HasData ) IniValuesObj.Resize(series, points, 0);
			// Rebuild mode bit 2 fills the new cells with sample values, as the designer shows them.
			if( ((int)mode & 2) != 0 )
				for( int i = 0; i < series; i++ )
					for( int j = 0; j < points; j++ )
						ValuesObj.Cells[i, j] = ( ( i + 1 ) * 7 + j * 13 ) % 20 + 5;
		}

		/// <summary>Stacked totals are computed while painting from the values themselves, so
		/// there is no cache to refresh beyond marking the data as changed.</summary>
		public void RefreshStackedValues()
		{
			DataState |= (DataFlags)16;
		}

		public void ClearData(ClearDataFlag flags)
		{
			if( ((int)flags & 1) != 0 )
			{
				NumSeries = NumPoints = 0;
				ValuesObj.Cells = new double[0, 0];
			}
			if( ((int)flags & 2) != 0 )
			{
				XValuesObj.Cells = new double[0, 0];
				XValuesInfo.HasData = false;
			}
			if( ((int)flags & 4) != 0 )
			{
				IniValuesObj.Cells = new double[0, 0];
				IniValuesInfo.HasData = false;
			}
		}

		public ChartData Clone()
		{
			ChartData copy = (ChartData)MemberwiseClone();
			copy.ValuesObj.Cells = (double[,])ValuesObj.Cells.Clone();
			copy.XValuesObj.Cells = (double[,])XValuesObj.Cells.Clone();
			copy.IniValuesObj.Cells = (double[,])IniValuesObj.Cells.Clone();
			return copy;
		}

		void IPersistable.Serialize(bool save, IPersistBase ps)
		{
			ps.Serialize("NSeries", ref NumSeries, 0);
			ps.Serialize("NValues", ref NumPoints, 0);
			ps.Serialize("HasX", ref XValuesInfo.HasData, false);
			ps.Serialize("HasIni", ref IniValuesInfo.HasData, false);
			if( !save )
				NewSeriesCount(NumSeries, NumPoints, RebuildMode.None);
			SerializeCells(ps, "V", ValuesObj.Cells);
			if( XValuesInfo.HasData ) SerializeCells(ps, "X", XValuesObj.Cells);
			if( IniValuesInfo.HasData ) SerializeCells(ps, "I", IniValuesObj.Cells);
		}

		private void SerializeCells(IPersistBase ps, string name, double[,] cells)
		{
			for( int i = 0; i < NumSeries; i++ )
				for( int j = 0; j < NumPoints; j++ )
				{
					double v = cells[i, j];
					ps.Serialize(name, ref v, 0.0);
					cells[i, j] = v;
				}
		}
	}

	public class LabelList : ILabelList, IPersistable, IRequiresDisplayInfo
	{
		private readonly List<string> m_items = new List<string>();
		internal ChartDisplay Display;

		public LabelList() { }
		public LabelList(ChartDisplay display) { Display = display; }

		public static LabelList CreateEmpty() { return new LabelList(); }

		public int Count { get { return m_items.Count; } }

		/// <summary>Reading past the end gives null; writing past the end extends the list.</summary>
		public string this[int index]
		{
			get { return index >= 0 && index < m_items.Count ? m_items[index] : null; }
			set
			{
				while( m_items.Count <= index )
					m_items.Add(null);
				m_items[index] = value;
				if( Display != null )
					Display.SetProp((SetPropFlag)4128);
			}
		}

		public void Clear() { m_items.Clear(); }

		/// <summary>Size of the widest and tallest label; multiline tells whether a label breaks lines.</summary>
		public Size GetTextExtent(IGraphicsEx gx, Font font, bool vertical, out bool multiline)
		{
			Size size = Size.Empty;
			multiline = false;
			foreach( string s in m_items )
			{
				if( string.IsNullOrEmpty(s) )
					continue;
				multiline |= s.IndexOf('\n') >= 0;
				Size sz = gx.MeasureString(s, font).ToSize();
				size.Width = Math.Max(size.Width, vertical ? sz.Height : sz.Width);
				size.Height = Math.Max(size.Height, vertical ? sz.Width : sz.Height);
			}
			return size;
		}

		void IRequiresDisplayInfo.SetDisplayInfo(IDisplayInfo info) { Display = (ChartDisplay)info; }

		void IPersistable.Serialize(bool save, IPersistBase ps)
		{
			int n = m_items.Count;
			ps.Serialize("Count", ref n, 0);
			for( int i = 0; i < n; i++ )
			{
				string s = save ? m_items[i] : null;
				ps.Serialize("Item", ref s, (string)null);
				if( !save )
					this[i] = s;
			}
		}
	}

	/// <summary>Real-time charts keep at most BufferSize points; appending more drops the oldest.</summary>
	public class RealTimeSettings
	{
		private readonly ChartData m_data;
		public RealTimeSettings(ChartData data) { m_data = data; }
		public RealTimeStyle Style { get; set; }
		public int BufferSize { get; set; }
	}

	public class DataTypeCollection : CollectionBase
	{
		public DataType this[int index]
		{
			get { return index < List.Count ? (DataType)List[index] : DataType.Value; }
			set { while( List.Count <= index ) List.Add(DataType.Value); List[index] = value; }
		}
	}

	public enum DataType { Value = 0, XValue = 1, Label = 2, NotUsed = 3 }

	public class DataSourceSettings
	{
		private readonly Chart m_chart;
		private object m_source;
		public readonly DataTypeCollection DataType = new DataTypeCollection();

		public DataSourceSettings(Chart chart) { m_chart = chart; }

		public DataStyle DataStyle { get; set; }

		/// <summary>Binding a TextProvider loads its table into the chart at once.</summary>
		public object DataSource
		{
			get { return m_source; }
			set
			{
				m_source = value;
				TextProvider text = value as TextProvider;
				if( text != null )
					text.Fill(m_chart, DataType);
			}
		}
	}

	/// <summary>Tab-separated text: an optional header row of series names, then one row per point,
	/// optionally led by the point's label.</summary>
	public class TextProvider
	{
		private readonly List<string[]> m_rows = new List<string[]>();

		public TextProvider(TextReader reader)
		{
			string line;
			while( ( line = reader.ReadLine() ) != null )
				if( line.Length != 0 )
					m_rows.Add(line.Split('\t'));
		}

		internal void Fill(Chart chart, DataTypeCollection types)
		{
			if( m_rows.Count == 0 )
				return;
			double d;
			string[] first = m_rows[0];
			// A first row whose value cells are not numbers holds the series names.
			bool header = false;
			for( int c = 1; c < first.Length; c++ )
				header |= first[c].Length != 0 && !double.TryParse(first[c], NumberStyles.Float, chart.Culture, out d);
			int start = header ? 1 : 0;
			bool labels = m_rows.Count > start && !double.TryParse(m_rows[start][0], NumberStyles.Float, chart.Culture, out d);
			int firstCol = labels ? 1 : 0;
			int series = 0;
			for( int r = start; r < m_rows.Count; r++ )
				series = Math.Max(series, m_rows[r].Length - firstCol);
			int points = m_rows.Count - start;

			chart.OpenData(COD.Values, series, points);
			for( int r = 0; r < points; r++ )
			{
				string[] row = m_rows[r + start];
				if( labels )
					chart.Legend[r] = row[0];
				for( int s = 0; s < series; s++ )
				{
					int c = s + firstCol;
					chart.Value[s, r] = c < row.Length && double.TryParse(row[c], NumberStyles.Float, chart.Culture, out d) ? d : Chart.Hidden;
				}
			}
			chart.CloseData(COD.Values);
			if( header )
				for( int s = 0; s < series && s + firstCol < first.Length; s++ )
					chart.SerLeg[s] = first[s + firstCol];
		}
	}
}
