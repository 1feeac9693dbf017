/*
 * Renders a specification summary into a RichTextBox as bold section headings followed by
 * tab-separated rows, measuring each cell as it is written so the tab stops can fit the widest
 * entry. Callers start with BeginSummary, put entries and tables between BeginSection and
 * EndSection, and finish with EndSummary. The column widths list only exists after BeginSection,
 * so an entry added before it fails.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;
using System.Resources;

using Obrotro.CMI.ReportCentreExtension.Specification;
using Obrotro.CMI.ReportCentreExtension.UI;

namespace Obrotro.CMI.ReportCentreExtension.CMOTypes.Spec
{
	internal class SummaryFormatter : ISummaryFormatter
	{
		#region Members

		protected RichTextBox m_Control;
		protected bool m_InTable;
		protected System.Drawing.Font m_BoldFont;
		protected System.Drawing.Font m_DefaultFont;
		protected System.Drawing.Graphics m_Graphics;
		protected int m_SectionStart;
		protected System.Collections.ArrayList m_ColumnWidths;

		#endregion


		#region Constructors

		private SummaryFormatter() {}


		public SummaryFormatter(RichTextBox ctl)
		{
			m_Control = ctl;
			m_Control.DetectUrls = false;
			// Both fonts are copied from the control's font once, at construction, so
			// RollOverControl builds a new formatter on each reload to pick up font changes.
			m_DefaultFont = new Font ( m_Control.Font, FontStyle.Regular );
			m_BoldFont = new Font ( m_Control.Font, FontStyle.Bold );
			m_Graphics = m_Control.CreateGraphics();
		}

		#endregion

		#region ISummaryFormatter Members

		public void BeginSummary()
		{
			m_Control.Clear();
			m_InTable = false;
		}


		public void EndSummary()
		{
			m_Control.SelectionStart = 0;
			m_Control.SelectionLength = 0;
		}

		protected void NewLine()
		{
			m_Control.AppendText("\r\n");
		}

		protected void Tab()
		{
			Font oldFont = m_Control.SelectionFont;
			// The tab is appended in the regular font and the previous font is then restored, so a
			// tab inside an underlined header row is not drawn underlined.
			m_Control.SelectionFont = m_DefaultFont;
			m_Control.AppendText("\t");
			m_Control.SelectionFont = oldFont;
		}

		public void BeginSection(string name)
		{
			// Every section starts with two columns of width 40. AddEntry widens them, and adds
			// more columns, as wider or extra cells arrive.
			m_ColumnWidths = new ArrayList(2);
			
			m_ColumnWidths.Add(40); // magic initial width (number)
			m_ColumnWidths.Add(40); // magic initial width (percentage)
			
			m_Control.SelectionFont = m_BoldFont;
			m_Control.AppendText(name);
			NewLine();
			// This is recorded after the heading's newline, so the tab stops set in EndSection
			// cover only the entry lines and not the heading.
			m_SectionStart = m_Control.TextLength;
		}

		public void EndSection()
		{
			NewLine(); // trailing newline

			// Offsets are cumulative: the first stop sits at 40 and each later stop adds the
			// previous column's width plus 10. With widths 120 and 40, the stops are 40 and 170
			// and the hanging indent is 170.
			int[] offsets = new int[m_ColumnWidths.Count];
			offsets[0] = 40;
			for(int i = 1; i < m_ColumnWidths.Count; ++i)
				offsets[i] = offsets[i-1] + (int)m_ColumnWidths[i-1] + 10;
	
			this.m_Control.Select(m_SectionStart, m_Control.TextLength - m_SectionStart);
			this.m_Control.SelectionTabs = offsets;
			this.m_Control.SelectionHangingIndent = offsets[m_ColumnWidths.Count-1];
			m_Control.SelectionStart = m_Control.TextLength;
		}
		/// <summary>
		/// array of strings that should be removed from summary output
		/// e.g. to remove the hotkey character '&'
		/// </summary>
		public string[] ToStrip
		{ // default values
		      get { return new string[] { "&" }; }
		      set { }
		}

		/// <summary>
		/// Strip out instances of ToStrip characters (see property) from a string
		/// </summary>
       
		public string StripCharacters(string value)
		{
		    string[] toStrip = ToStrip;
		    
		    // Strip off the requested characters
		    for(int i = 0; i < toStrip.Length; ++i)
		        value = value.Replace(toStrip[i],"");

		    return value;
		}

		public void StripCharacters(string[] values)
		{
		    string[] toStrip = ToStrip;
		    for(int i = 0; i < values.Length;++i)
		        for(int j = 0; j < toStrip.Length; ++j)
		            values[i] = values[i].Replace(toStrip[j], "");
		}
		public void AddEntry(string value)
		{
			m_Control.SelectionFont = m_DefaultFont;
			
			// Width is measured before stripping, with 5000 as the layout width limit, and only
			// the first column can widen here.
			m_ColumnWidths[0] = Math.Max((int)m_ColumnWidths[0], (int)m_Graphics.MeasureString(value, m_Control.SelectionFont, 5000, StringFormat.GenericTypographic).Width);
			
			value = StripCharacters(value);
			
			Tab();
			m_Control.AppendText(value);
			NewLine();
		}


		public void AddEntry(string key, string value)
		{
			m_Control.SelectionFont = m_DefaultFont;
		    
			m_ColumnWidths[0] = Math.Max((int)m_ColumnWidths[0], (int)m_Graphics.MeasureString(key, m_Control.SelectionFont, 5000, StringFormat.GenericTypographic).Width);
			m_ColumnWidths[1] = Math.Max((int)m_ColumnWidths[1], (int)m_Graphics.MeasureString(value, m_Control.SelectionFont, 5000, StringFormat.GenericTypographic).Width);

			key = StripCharacters(key);

			Tab();
			m_Control.AppendText(key);
			Tab();
			m_Control.AppendText(value);
			NewLine();
		}

		/// <summary>
		/// Writes out an array of strings replacing character represented in ToStrip with nothing
		/// </summary>
		/// <param name="values"></param>
		public void AddEntry(string[] values)
		{
		    StripCharacters(values);
		    AddEntry(m_DefaultFont, values);
		}
		
		protected void AddEntry(Font font, string[] values)
		{	    
			m_Control.SelectionFont = font;
			
			// Each cell is preceded by a tab so it starts at a tab stop. A row longer than any
			// before it adds a new column of width 40.
			for(int i = 0; i < values.GetLength(0); ++i)
			{
				if(m_ColumnWidths.Count <= i)
					m_ColumnWidths.Add(40);

				m_ColumnWidths[i] = Math.Max((int)m_ColumnWidths[i], (int)m_Graphics.MeasureString(values[i], m_Control.SelectionFont, 5000, StringFormat.GenericTypographic).Width);

				// Stripping here covers header rows from BeginTable, which reach this method
				// without going through the public overload.
				values[i] = StripCharacters(values[i]);

				Tab();
				m_Control.AppendText(values[i]);
			}
			
			
			NewLine();
		}



		public void BeginTable(string[] headers)
		{
			AddEntry(new Font(m_Control.SelectionFont, FontStyle.Underline), headers);
			m_InTable = true;
		}

		public void EndTable()
		{
			m_InTable = false;
		}

#endregion


	}

}
