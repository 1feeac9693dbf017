using System;
using System.Collections;
using System.Reflection;
using System.Windows.Forms;
using Obrotro.CMI.CmiInterface;

namespace Obrotro.CMI.CmiFramework.Types
{
	/// <summary>
	/// Merges the detail columns of every registered extension's object types (their properties marked
	/// with CmiDetailColumn) into the columns a view shows by default.
	/// </summary>
	public class GlobalColMerger
	{
		private readonly CmiFramework m_framework;

		public GlobalColMerger(CmiFramework framework)
		{
			m_framework = framework;
		}

		/// <summary>
		/// One column per property name, in column number order; a column is shown by default when its
		/// attribute says so, at the width it gives.
		/// </summary>
		public IColumnConfig DefaultColumnConfig
		{
			get
			{
				SortedList byNumber = new SortedList();
				Hashtable seen = new Hashtable();
				foreach (ExtensionInfo info in m_framework.ExtensionList)
				{
					if (info.Extension.CboTypes == null)
					{
						continue;
					}
					foreach (ICboType type in info.Extension.CboTypes)
					{
						if (type.Type == null)
						{
							continue;
						}
						foreach (PropertyInfo property in type.Type.GetProperties())
						{
							CmiDetailColumnAttribute column = (CmiDetailColumnAttribute)Attribute.GetCustomAttribute(property, typeof(CmiDetailColumnAttribute));
							if (column == null || seen.ContainsKey(property.Name))
							{
								continue;
							}
							seen[property.Name] = property;
							byNumber[column.ColumnNumber * 10000 + byNumber.Count] = new ColumnConfigItem(property.Name, column.ColumnWidth, column.DefaultVisible);
						}
					}
				}
				ColumnConfig config = new ColumnConfig();
				foreach (ColumnConfigItem item in byNumber.Values)
				{
					item.ColumnIndex = config.Items.Count;
					config.Items.Add(item);
				}
				return config;
			}
		}
	}

	/// <summary>The columns of a view, copied whole when a view is saved.</summary>
	[Serializable]
	public class ColumnConfig : Obrotro.CMI.CmiLib.Types.ColumnConfigSettings, ICloneable
	{
		public object Clone()
		{
			ColumnConfig copy = new ColumnConfig();
			foreach (IColumnConfigItem item in Items)
			{
				copy.Items.Add((IColumnConfigItem)item.Clone());
			}
			copy.SetSorting(PrimarySortColumn, SecondarySortColumn, SortOrder);
			return copy;
		}
	}

	/// <summary>One column of a view.</summary>
	[Serializable]
	public class ColumnConfigItem : IColumnConfigItem
	{
		private readonly string m_propertyName;
		private readonly bool m_default;
		private int m_columnIndex;
		private int m_width;

		public ColumnConfigItem(string propertyName, int width, bool isDefault)
		{
			m_propertyName = propertyName;
			m_width = width;
			m_default = isDefault;
		}

		public string PropertyName { get { return m_propertyName; } }
		public int ColumnIndex { get { return m_columnIndex; } set { m_columnIndex = value; } }
		public int Width { get { return m_width; } set { m_width = value; } }
		public bool Default { get { return m_default; } }

		public object Clone()
		{
			return MemberwiseClone();
		}
	}
}
