// Stand-in for the persistence of the SysaVo ChartFX charting library: the IPersistBase that
// Chart.SerializeState walks, written as an ordered list of named values to a binary stream, an
// XML document, or a SerializationInfo, and read back in the same order.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
using System.Xml;
using SysaVo.ChartFX.Base;

namespace SysaVo.ChartFX.Base
{
	public interface IPersistBase
	{
		PersFlags Flags { get; set; }
		int FileMask { get; set; }
		int FileVersion { get; set; }
		bool Start(ChartDisplay display, string signature, PersFlags flags);
		void End();
		bool CanSerialize(string name);
		void Serialize(string name, ref int value, int def);
		void Serialize(string name, ref double value, double def);
		void Serialize(string name, ref bool value, bool def);
		void Serialize(string name, ref string value, string def);
		void Serialize(string name, ref Color value, Color def);
		void Serialize(string name, ref Image value, ObjFlags flags);
		object Serialize(string name, object value, object def);
		object Serialize(string name, object value, string typeName, ObjFlags flags);
		object SerializeAsFont(string name, Font font, ObjFlags flags);
	}

	public abstract class PersistBase : IPersistBase
	{
		private readonly bool m_saving;
		protected ChartDisplay Display;

		protected PersistBase(bool saving) { m_saving = saving; }

		public PersFlags Flags { get; set; }
		public int FileMask { get; set; }
		public int FileVersion { get; set; }

		/// <summary>Writes one value (null allowed).</summary>
		protected abstract void Put(string name, string value);
		/// <summary>Reads the next value; at the end of the data, null.</summary>
		protected abstract string Get(string name);
		/// <summary>Name of the next value without reading it; null at the end.</summary>
		protected abstract string PeekName();
		protected abstract bool PeekIsNull();
		public virtual void End() { }

		public bool Start(ChartDisplay display, string signature, PersFlags flags)
		{
			Display = display;
			if( m_saving )
			{
				Put("Signature", signature);
				return true;
			}
			return Get("Signature") == signature;
		}

		public bool CanSerialize(string name)
		{
			if( m_saving )
				return true;
			string next = PeekName();
			return next != null && string.Equals(next, name, StringComparison.OrdinalIgnoreCase) && !PeekIsNull();
		}

		private string Exchange(string name, string value)
		{
			if( m_saving ) { Put(name, value); return value; }
			return Get(name);
		}

		public void Serialize(string name, ref int value, int def)
		{
			string s = Exchange(name, value.ToString(CultureInfo.InvariantCulture));
			value = s == null ? def : int.Parse(s, CultureInfo.InvariantCulture);
		}

		public void Serialize(string name, ref double value, double def)
		{
			string s = Exchange(name, value.ToString("R", CultureInfo.InvariantCulture));
			value = s == null ? def : double.Parse(s, CultureInfo.InvariantCulture);
		}

		public void Serialize(string name, ref bool value, bool def)
		{
			string s = Exchange(name, value ? "1" : "0");
			value = s == null ? def : s == "1";
		}

		public void Serialize(string name, ref string value, string def)
		{
			if( m_saving ) Put(name, value);
			else { bool end = PeekName() == null; string s = Get(name); value = end ? def : s; }
		}

		public void Serialize(string name, ref Color value, Color def)
		{
			string s = Exchange(name, ToText(value));
			value = s == null ? def : (Color)FromText(s, typeof(Color));
		}

		public void Serialize(string name, ref Image value, ObjFlags flags)
		{
			string s = Exchange(name, value == null ? null : ToText(value));
			if( !m_saving ) value = s == null ? null : (Image)FromText(s, typeof(Image));
		}

		public object Serialize(string name, object value, object def)
		{
			string s = Exchange(name, ToText(value));
			if( m_saving ) return value;
			return s == null ? def : FromText(s, def != null ? def.GetType() : value.GetType());
		}

		public object SerializeAsFont(string name, Font font, ObjFlags flags)
		{
			string s = Exchange(name, font == null ? null : ToText(font));
			if( m_saving ) return font;
			return s == null ? null : FromText(s, typeof(Font));
		}

		/// <summary>Objects that persist themselves; others are stored as absent.</summary>
		public object Serialize(string name, object value, string typeName, ObjFlags flags)
		{
			if( m_saving )
			{
				IPersistable p = value as IPersistable;
				Put(name, p == null ? null : value.GetType().FullName);
				if( p != null )
				{
					p.Serialize(true, this);
					Put(name + ".End", "");
				}
				return value;
			}

			string type = Get(name);
			if( type == null )
				return null;
			if( value == null || value.GetType().FullName != type )
				value = Create(FindType(type));
			ChartHelpers.SetDisplay(value, Display);
			((IPersistable)value).Serialize(false, this);
			Get(name + ".End");
			return value;
		}

		/// <summary>Parameterless, or taking the chart or its settings.</summary>
		private object Create(Type type)
		{
			foreach( ConstructorInfo ctor in type.GetConstructors(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance) )
			{
				ParameterInfo[] ps = ctor.GetParameters();
				if( ps.Length == 0 )
					return ctor.Invoke(null);
				if( ps.Length == 1 && ps[0].ParameterType == typeof(Chart) )
					return ctor.Invoke(new object[] { Display.Owner });
				if( ps.Length == 1 && ps[0].ParameterType == typeof(GlobalAttributes) )
					return ctor.Invoke(new object[] { Display.Owner.GlobalSettings });
			}
			throw new SerializationException("Cannot create " + type.FullName);
		}

		internal static Type FindType(string name)
		{
			return typeof(Chart).Assembly.GetType(name) ?? Type.GetType(name, true);
		}

		internal static string ToText(object value)
		{
			if( value == null ) return null;
			if( value is Enum ) return Convert.ToInt64(value).ToString(CultureInfo.InvariantCulture);
			if( value is Color ) { Color c = (Color)value; return c.IsEmpty ? "" : c.ToArgb().ToString(CultureInfo.InvariantCulture); }
			if( value is Image )
				using( MemoryStream ms = new MemoryStream() ) { ((Image)value).Save(ms, System.Drawing.Imaging.ImageFormat.Png); return Convert.ToBase64String(ms.ToArray()); }
			return TypeDescriptor.GetConverter(value.GetType()).ConvertToInvariantString(value);
		}

		internal static object FromText(string text, Type type)
		{
			if( type.IsEnum ) return Enum.ToObject(type, long.Parse(text, CultureInfo.InvariantCulture));
			if( type == typeof(Color) ) return text.Length == 0 ? Color.Empty : Color.FromArgb(int.Parse(text, CultureInfo.InvariantCulture));
			if( typeof(Image).IsAssignableFrom(type) ) return Image.FromStream(new MemoryStream(Convert.FromBase64String(text)));
			return TypeDescriptor.GetConverter(type).ConvertFromInvariantString(text);
		}
	}

	/// <summary>Binary: each value is its name, a presence byte and the text.</summary>
	public class BinaryFileWriter : PersistBase
	{
		private readonly BinaryWriter m_writer;
		public BinaryFileWriter(Stream stream) : base(true) { m_writer = new BinaryWriter(stream); }
		protected override void Put(string name, string value)
		{
			m_writer.Write(name);
			m_writer.Write(value != null);
			if( value != null ) m_writer.Write(value);
		}
		protected override string Get(string name) { throw new InvalidOperationException(); }
		protected override string PeekName() { return null; }
		protected override bool PeekIsNull() { return true; }
		public override void End() { m_writer.Flush(); }
	}

	public class BinaryFileReader : PersistBase
	{
		private readonly List<KeyValuePair<string, string>> m_items = new List<KeyValuePair<string, string>>();
		private int m_pos;
		public BinaryFileReader(Stream stream) : base(false)
		{
			BinaryReader reader = new BinaryReader(stream);
			while( stream.Position < stream.Length )
			{
				string name = reader.ReadString();
				m_items.Add(new KeyValuePair<string, string>(name, reader.ReadBoolean() ? reader.ReadString() : null));
			}
		}
		internal BinaryFileReader(List<KeyValuePair<string, string>> items) : base(false) { m_items = items; }
		protected override void Put(string name, string value) { throw new InvalidOperationException(); }
		protected override string Get(string name) { return m_pos < m_items.Count ? m_items[m_pos++].Value : null; }
		protected override string PeekName() { return m_pos < m_items.Count ? m_items[m_pos].Key : null; }
		protected override bool PeekIsNull() { return m_pos >= m_items.Count || m_items[m_pos].Value == null; }
	}

	/// <summary>XML: &lt;CFX6&gt; holding one &lt;v n="name"&gt;text&lt;/v&gt; per value.</summary>
	public class XmlFileWriter : PersistBase
	{
		private readonly XmlWriter m_writer;
		public XmlFileWriter(Stream stream, CultureInfo culture) : base(true)
		{
			Flags = PersFlags.Xml;
			XmlWriterSettings settings = new XmlWriterSettings();
			settings.Indent = true;
			m_writer = XmlWriter.Create(stream, settings);
			m_writer.WriteStartElement("CFX6");
		}
		protected override void Put(string name, string value)
		{
			m_writer.WriteStartElement("v");
			m_writer.WriteAttributeString("n", name);
			if( value == null ) m_writer.WriteAttributeString("null", "1");
			else m_writer.WriteString(value);
			m_writer.WriteEndElement();
		}
		protected override string Get(string name) { throw new InvalidOperationException(); }
		protected override string PeekName() { return null; }
		protected override bool PeekIsNull() { return true; }
		public override void End() { m_writer.WriteEndElement(); m_writer.Flush(); }
	}

	public class XmlFileReader : BinaryFileReader
	{
		public XmlFileReader(Stream stream, Chart chart, CultureInfo culture) : base(Load(stream)) { Flags = PersFlags.Xml; }
		private static List<KeyValuePair<string, string>> Load(Stream stream)
		{
			List<KeyValuePair<string, string>> items = new List<KeyValuePair<string, string>>();
			XmlDocument doc = new XmlDocument();
			doc.Load(stream);
			foreach( XmlElement e in doc.DocumentElement.SelectNodes("v") )
				items.Add(new KeyValuePair<string, string>(e.GetAttribute("n"), e.GetAttribute("null") == "1" ? null : e.InnerText));
			return items;
		}
	}

	/// <summary>ISerializable: the values numbered in order in the SerializationInfo.</summary>
	public class SerializationWriter : PersistBase
	{
		private readonly SerializationInfo m_info;
		private int m_count;
		public SerializationWriter(SerializationInfo info, StreamingContext context) : base(true) { m_info = info; }
		protected override void Put(string name, string value) { m_info.AddValue(m_count++ + ":" + name, value); }
		protected override string Get(string name) { throw new InvalidOperationException(); }
		protected override string PeekName() { return null; }
		protected override bool PeekIsNull() { return true; }
		public override void End() { m_info.AddValue("Count", m_count); }
	}

	public class SerializationReader : BinaryFileReader
	{
		public SerializationReader(SerializationInfo info, StreamingContext context) : base(Load(info)) { }
		private static List<KeyValuePair<string, string>> Load(SerializationInfo info)
		{
			List<KeyValuePair<string, string>> items = new List<KeyValuePair<string, string>>();
			foreach( SerializationEntry e in info )
			{
				int colon = e.Name.IndexOf(':');
				if( colon > 0 )
					items.Add(new KeyValuePair<string, string>(e.Name.Substring(colon + 1), (string)e.Value));
			}
			return items;
		}
	}
}
