using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;
using Obrotro.CMI.WIExt.Resources;

namespace Obrotro.CMI.WIExt.Forms.Controls
{
	/// <summary>
	/// A read-only rich text box that shows localized headings, values and items.
	/// </summary>
	public class SummaryBox : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Text is inserted through SelectedText at the caret, so each call continues where the
		/// last one ended. The Selection* settings made just before an insertion apply to that
		/// insertion. Typical order is StartSection, then AddHeadingValue, AddSubHeading or
		/// AddItem, then WriteSection.
		/// </summary>
		private const string NEWLINE = "\r\n";
		private const string TAB = "          ";
		private const int PADDING = 10;
		private const int HEAD_POSITION = 10;
		private const int SUBHEAD_POSITION = 25;
		private const int ITEM_POSITION = 160;
		private const int ITEM_PADDING = 5;
		private const int SCROLL_BAR_WIDTH = 5;
		private System.Windows.Forms.RichTextBox u_box;
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// StartSection clears these pairs and WriteSection writes them. WriteSection does not
		/// clear them, so calling it twice writes them twice.
		/// </summary>
		private ArrayList m_SubHeadPairs = new ArrayList();

		public SummaryBox()
		{
			InitializeComponent();
		}

        /// <summary>
        /// Adds a pair of a localized caption and value 
        /// </summary>
        /// <param name="itemLocKey">localized caption</param>
        /// <param name="itemValue">value</param>
		public void AddEntry(string itemLocKey, string itemValue)
		{
			// StartSection has just cleared the pairs, so WriteSection writes no rows here. It
			// only sets the paragraph format for the text that follows.
			this.StartSection(itemLocKey);
			this.AddHeadingValue(itemValue);
			this.AddBlankLine();
			this.WriteSection();
		}

		public void StartSection(string headKey)
		{
			// The font is set before inserting so that only this heading is bold.
			this.u_box.SelectionFont = new Font(u_box.Font, FontStyle.Bold);
			this.u_box.SelectionIndent = HEAD_POSITION;
			// headKey is resolved through Localizer with the "WIForms_" prefix; the key itself is
			// never shown.
			this.u_box.SelectedText = Localizer.Load("WIForms_", headKey) + NEWLINE;
			this.m_SubHeadPairs.Clear();
		}

		public void AddHeadingValue(string headValue)
		{
			this.u_box.SelectionFont = new Font(u_box.Font, FontStyle.Regular);
			this.u_box.SelectionIndent = SUBHEAD_POSITION;	
			// Wrapping happens before insertion because it measures against the box's current
			// width.
			headValue = this.PerformCustomWordWrap(headValue);			
			this.u_box.SelectedText = headValue + NEWLINE;
		}

		public void AddSubHeading(string subHeadKey, string subHeadingValue)
		{
			// Only the caption is localized in this overload. subHeadingValue is stored as given.
			string strSubHeadKey = Localizer.Load("WIForms_", subHeadKey);
			string subHeadStyle = Localizer.Load("WIForms_", "$SummaryPage_SubheadSeparatorStyle");
			SubHeadPair pair = new SubHeadPair(strSubHeadKey + subHeadStyle, subHeadingValue);
			this.m_SubHeadPairs.Add(pair);
		}

		public void AddSubHeading(string subHeadKey, string itemKey, string itemValue)
		{			
			StringBuilder locSubheadKey = new StringBuilder("");
			// An empty subHeadKey gives an empty caption, which AddItem relies on.
			if (subHeadKey.Length > 0)
			{
				locSubheadKey.Append(Localizer.Load("WIForms_", subHeadKey));
				locSubheadKey.Append(Localizer.Load("WIForms_", "$SummaryPage_SubheadSeparatorStyle"));
			}

			StringBuilder locSubheadValue = new StringBuilder("");
			locSubheadValue.Append(Localizer.Load("WIForms_", itemKey));
			locSubheadValue.Append(" ");
			locSubheadValue.Append(Localizer.Load("WIForms_", "$SummaryPage_ItemSeparatorStyle"));
			locSubheadValue.Append(" ");
			locSubheadValue.Append(itemValue);

			SubHeadPair pair = new SubHeadPair(locSubheadKey.ToString(), locSubheadValue.ToString());
			this.m_SubHeadPairs.Add(pair);
		}

        /// <summary>
        /// Adds a pair of a localized caption and value
        /// </summary>
        /// <param name="itemKey">localized caption</param>
        /// <param name="itemValue">value</param>
		public void AddItem(string itemKey, string itemValue)
		{
			this.AddSubHeading("", itemKey, itemValue);
		}

        /// <summary>
        /// Writes the contents of a section that was created by StartSection
        /// </summary>
		public void WriteSection()
		{
			this.u_box.SelectionFont = new Font(this.u_box.Font, FontStyle.Regular);
			this.u_box.SelectionIndent = SUBHEAD_POSITION;	
			// The tab stop is set to the item position. The hanging indent is that stop minus the
			// indent, so wrapped lines line up with the values. With defaults this is 160 - 25 =
			// 135. (Mono's rich text box reads back no tab stops, so the values set are used.)
			int itemPosition = CalculateItemPosition();
			this.u_box.SelectionTabs = new int[] {itemPosition};
			this.u_box.SelectionHangingIndent = itemPosition - SUBHEAD_POSITION;

			// write out the subheadings we have collected so far
			foreach (SubHeadPair p in this.m_SubHeadPairs)
			{
				// The caption and value are separated by TAB, which is ten spaces rather than a
				// tab character.
				string s = p.SubHeadKey + TAB + p.SubHeadValue + NEWLINE;
				this.u_box.SelectedText = s;
			}
		}

		public void AddBlankLine()
		{
			this.u_box.SelectedText = NEWLINE;
		}

		public void ClearBox()
		{
			this.u_box.Clear();
			// After clearing, a newline is written so the first section starts on the second line.
			this.u_box.AppendText(NEWLINE);

			// By default, set detect URLs property to false so we dont get spurious links in the box.
			this.u_box.DetectUrls = false;
		}

		/// <summary>
		/// Captions are measured with the UserControl's Font, not the rich text box's. For example,
		/// a widest caption of 170 px gives 175 with padding, which exceeds 160, so items move to
		/// 25 + 175 = 200. A widest caption of 150 gives 155, so the position stays at 160.
		/// </summary>
		private int CalculateItemPosition()
		{
			int itemPosition = ITEM_POSITION;
			if (this.m_SubHeadPairs.Count > 0)
			{
				// Measure the strings in the box to get the widest one
				float widest = 0;
				using (Graphics g = this.CreateGraphics())
				{
					foreach (SubHeadPair p in this.m_SubHeadPairs)
					{
						SizeF size = g.MeasureString(p.SubHeadKey, this.Font);
						float curWidth = size.Width;
						if (curWidth > widest)
						{
							widest = curWidth;
						}
					}
				}

				// If the widest caption goes past the default item position, move the items right
				int width = (int)widest + ITEM_PADDING;
				if (width > ITEM_POSITION)
				{
					itemPosition = SUBHEAD_POSITION + width;
				}              
			}

			return itemPosition;
		}

		/// <summary>
		/// Estimates each break from the average character width, so it may break inside a word.
		/// For example, 80 characters measuring 400 px in a 300 px box give 5 px per character and
		/// 20 characters of overflow, so the break falls at 80 - 20 - 5 = 55. Each continuation
		/// line is prefixed with TAB, and the loop repeats until the remainder fits.
		/// </summary>
		private string PerformCustomWordWrap(string str)
		{
			string result = "";
			string endString = str;

			using (Graphics g = this.CreateGraphics())
			{
				SizeF size = g.MeasureString(endString, this.u_box.Font);

				while (size.Width > this.u_box.Width)
				{
					// How many pixels per character
					float pixelsPerChar = (size.Width / endString.Length);

					// How many pixels too wide
					float overflow = (size.Width - this.u_box.Width);

					// Find the location of where to start word wrap
					int overflowIndex = (endString.Length - (int)(overflow / pixelsPerChar))
						- SCROLL_BAR_WIDTH;
					if (overflowIndex <= TAB.Length)
					{
						break;
					}

					// Chop string into 2 parts
					result += endString.Substring(0, overflowIndex);

					// Add a carriage return
					result += NEWLINE;

					// Remove the first half of the string from the 
					// next string to be displayed
					endString = endString.Remove(0, overflowIndex);

					// Add a leading tab
					endString = endString.Insert(0, TAB);
                
					// Get the size of the new remaining string
					size = g.MeasureString(endString, this.u_box.Font);
				}
				result += endString;
			}
			return result;
		}



		#region autoGen

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SummaryBox));
			this.u_box = new System.Windows.Forms.RichTextBox();
			this.SuspendLayout();
			// 
			// u_box
			// 
			this.u_box.BackColor = System.Drawing.SystemColors.Window;
			resources.ApplyResources(this.u_box, "u_box");
			this.u_box.Name = "u_box";
			this.u_box.ReadOnly = true;
			// 
			// SummaryBox
			// 
			this.Controls.Add(this.u_box);
			this.Name = "SummaryBox";
			resources.ApplyResources(this, "$this");
			this.ResumeLayout(false);

		}
		#endregion

		#endregion

		internal struct SubHeadPair
		{
			private string m_subHeadKey;
			private string m_subHeadValue;

			internal SubHeadPair(string subHeadKey, string subHeadValue)
			{
				this.m_subHeadKey = subHeadKey;
				this.m_subHeadValue = subHeadValue;
			}

			internal string SubHeadKey
			{
				get
				{
					return this.m_subHeadKey;
				}
			}
	
			internal string SubHeadValue
			{
				get
				{
					return this.m_subHeadValue;
				}
			}
		}
	}
}
