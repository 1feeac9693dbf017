/*
 * Shows a list of knowledge articles as a vertical stack of child article controls in a scrollable
 * panel. It keeps the articles in a sorted collection and maps each one to its child control
 * through a hashtable. Adding or removing an article wires or unwires the child's events, re-sorts
 * the list, renumbers the children and lays them out again. Edit, delete and move requests from a
 * child are raised again as this control's own events. Mouse-wheel input from nested rich text
 * boxes is forwarded here, and page keys in the focused box move its caret by one visible page.
 */
namespace Obrotro.CMI.KnowledgeBaseExtension.UI.Controls
{
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;
	using System.Collections;
	using Obrotro.CMI.KnowledgeBaseExtension.KBArticles;

	public class KnowledgeArticleCollectionControl : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Backing delegates for the four public events below. They are raised only through the
		/// matching OnArticle* methods, which skip them when no handler is attached.
		/// </summary>
		private KnowledgeArticleEventHandler m_articleEdit;
		private KnowledgeArticleEventHandler m_articleDelete;
		private KnowledgeArticleEventHandler m_articleMoveUp;
		private KnowledgeArticleEventHandler m_articleMoveDown;		
		
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Sort keeps this list in order after every add or remove. Its order sets each child's
		/// z-order, tab index, top/bottom flags and vertical position.
		/// </summary>
		private CollectionOfKnowledgeArticle m_knowledgeArticles = new CollectionOfKnowledgeArticle();
		/// <summary>
		/// Maps each article to the KnowledgeArticleControl that shows it. The key is the article
		/// object itself, so every lookup needs the same instance that was added.
		/// </summary>
		private Hashtable m_knowledgeArticleControlLookup = new Hashtable();
		/// <summary>
		/// Holds AutoScrollPosition as WinForms reports it, with negative offsets.
		/// RestoreScrollPosition negates both values because the setter expects positive ones.
		/// </summary>
		private Point m_lastScrollPosition = Point.Empty;
		/// <summary>
		/// The rich text box that last got focus. Key handling and caret scrolling act on it only
		/// while it still has focus.
		/// </summary>
		private ExtendedRichTextBox m_selectedRTFBox = null;
		/// <summary>
		/// Set by the owner. When true, a box that gets focus without a mouse button held has its
		/// caret reset to the start.
		/// </summary>
		private bool m_parentDialogActive = false;
		public event KnowledgeArticleEventHandler ArticleEdit
		{
			add {m_articleEdit += value;}
			remove {m_articleEdit -= value;}
		}

		public event KnowledgeArticleEventHandler ArticleDelete
		{
			add {m_articleDelete += value;}
			remove {m_articleDelete -= value;}
		}

		public event KnowledgeArticleEventHandler ArticleMoveUp
		{
			add {m_articleMoveUp += value;}
			remove {m_articleMoveUp -= value;}
		}

		public event KnowledgeArticleEventHandler ArticleMoveDown
		{
			add {m_articleMoveDown += value;}
			remove {m_articleMoveDown -= value;}
		}

		/// <summary>
		/// The setter pushes the style to each current child control. AddArticle gives each new
		/// child the current style.
		/// </summary>
		public bool Selectable
		{
			get
			{
				return GetStyle(ControlStyles.Selectable);
			}
			set
			{
				SetStyle(ControlStyles.Selectable, value);
				foreach (Control control in this.Controls)
				{
					if (control is KnowledgeArticleControl)
					{
						((KnowledgeArticleControl)control).Selectable = value;
					}
				}
			}
		}

		public KnowledgeArticleCollectionControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(KnowledgeArticleCollectionControl));
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackColor = System.Drawing.SystemColors.Window;
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.Name = "KnowledgeArticleCollectionControl";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
		}
		#endregion

		/// <summary>
		/// Returns a copy of the list, so callers can loop over it while articles are added or
		/// removed.
		/// </summary>
		public KnowledgeArticle[] Articles
		{
			get
			{
				KnowledgeArticle[] knowledgeArticle = new KnowledgeArticle[m_knowledgeArticles.Count];
				m_knowledgeArticles.CopyTo(knowledgeArticle, 0);
				return knowledgeArticle;
			}
		}

		/// <summary>
		/// The lookup entry must exist before Sort runs, because updateOrder fetches the child
		/// control for every listed article. Controls.Add also triggers OnControlAdded, which hooks
		/// mouse-wheel forwarding on the child's rich text boxes.
		/// </summary>
		public void AddArticle(KnowledgeArticle knowledgeArticle, bool displayInMMCResultPane)
		{	
			KnowledgeArticleControl knowledgeArticleControl = new KnowledgeArticleControl();
			knowledgeArticleControl.Article = knowledgeArticle;
			knowledgeArticleControl.RtfBox.DisplayInMmcResultPane = displayInMMCResultPane;
			m_knowledgeArticles.Add(knowledgeArticle);
			m_knowledgeArticleControlLookup[knowledgeArticle] = knowledgeArticleControl;
			knowledgeArticleControl.ArticleEdit += new KnowledgeArticleEventHandler(OnArticleEditHandler);
			knowledgeArticleControl.ArticleDelete += new KnowledgeArticleEventHandler(OnArticleDeleteHandler);
			knowledgeArticleControl.ArticleMoveUp += new KnowledgeArticleEventHandler(OnArticleMoveUpHandler);
			knowledgeArticleControl.ArticleMoveDown += new KnowledgeArticleEventHandler(OnArticleMoveDownHandler);
			knowledgeArticleControl.RtfBox.SelectionChanged += new EventHandler(RTFBoxSelectionChanged);
			knowledgeArticleControl.RtfBox.GotFocus += new EventHandler(RtfBoxGotFocus);
			// Lets the rich text box send page keys back into this control's ProcessCmdKey through
			// DoProcessCmdKey.
			knowledgeArticleControl.RtfBox.PageUpDownHandler = new ExtendedRichTextBox.PageUpDownDelegate(this.DoProcessCmdKey);
			knowledgeArticleControl.Selectable = GetStyle(ControlStyles.Selectable);
			this.Controls.Add(knowledgeArticleControl);
			Sort();
		}

		/// <summary>
		/// The article must have been added, because every later line uses the control found here.
		/// Each handler is removed with a new delegate of the same target and method, which matches
		/// the one AddArticle attached. Controls.Remove runs OnControlRemoved, which unhooks
		/// descendant events before the child is disposed.
		/// </summary>
		public void RemoveArticle(KnowledgeArticle knowledgeArticle)
		{
			KnowledgeArticleControl knowledgeArticleControl = m_knowledgeArticleControlLookup[knowledgeArticle] as KnowledgeArticleControl;
			m_knowledgeArticles.Remove(knowledgeArticle);
			knowledgeArticleControl.ArticleEdit -= new KnowledgeArticleEventHandler(OnArticleEditHandler);
			knowledgeArticleControl.ArticleDelete -= new KnowledgeArticleEventHandler(OnArticleDeleteHandler);
			knowledgeArticleControl.ArticleMoveUp -= new KnowledgeArticleEventHandler(OnArticleMoveUpHandler);
			knowledgeArticleControl.ArticleMoveDown -= new KnowledgeArticleEventHandler(OnArticleMoveDownHandler);
			knowledgeArticleControl.RtfBox.SelectionChanged -= new EventHandler(RTFBoxSelectionChanged);
			knowledgeArticleControl.RtfBox.GotFocus -= new EventHandler(RtfBoxGotFocus);
			knowledgeArticleControl.RtfBox.PageUpDownHandler = null;
			this.Controls.Remove(knowledgeArticleControl);
			m_knowledgeArticleControlLookup.Remove(knowledgeArticle);
			knowledgeArticleControl.Dispose();
			Sort();
		}

		/// <summary>
		/// Walks a snapshot from the end. Each RemoveArticle call re-sorts the live list, so
		/// looping over the list itself would skip articles.
		/// </summary>
		public void ClearArticles()
		{
			KnowledgeArticle[] articles = this.Articles;
			for (int i = articles.Length-1; i >= 0; i--)
			{
				RemoveArticle(articles[i]);
			}
		}

		/// <summary>
		/// Tells each child whether it is first and last. For three articles, index 0 gets
		/// first=true, index 2 gets last=true, and index 1 gets neither.
		/// </summary>
		public void VisibleControls(bool visible)
		{
			KnowledgeArticle[] articles = this.Articles;
			for (int i = articles.Length-1; i >= 0; i--)
			{
				KnowledgeArticleControl kac = m_knowledgeArticleControlLookup[articles[i]] as KnowledgeArticleControl;
				kac.VisibleControls(visible, (i == 0), (i == articles.Length-1));
			}
		}

		/// <summary>
		/// Articles with no child control are ignored. The layout runs again because the refreshed
		/// content may change the child's PreferredHeight.
		/// </summary>
		public void RefreshArticle(KnowledgeArticle knowledgeArticle)
		{
			KnowledgeArticleControl knowledgeArticleControl = m_knowledgeArticleControlLookup[knowledgeArticle] as KnowledgeArticleControl;
			if (knowledgeArticleControl != null)
			{
				knowledgeArticleControl.RefreshContents();
				layoutControls();
			}
		}

		/// <summary>
		/// Returns null for the first article and for one not in the list. For [A, B, C],
		/// PreviousArticle(B) is A and PreviousArticle(A) is null.
		/// </summary>
		public KnowledgeArticle PreviousArticle(KnowledgeArticle knowledgeArticle)
		{
			int index = m_knowledgeArticles.IndexOf(knowledgeArticle);
			if (index == -1 || index == 0)
			{
				return null;
			}
			return m_knowledgeArticles[index-1];
		}

		/// <summary>
		/// Returns null for the last article and for one not in the list. For [A, B, C],
		/// NextArticle(B) is C and NextArticle(C) is null.
		/// </summary>
		public KnowledgeArticle NextArticle(KnowledgeArticle knowledgeArticle)
		{
			int index = m_knowledgeArticles.IndexOf(knowledgeArticle);
			if (index == -1 || index == m_knowledgeArticles.Count-1)
			{
				return null;
			}
			return m_knowledgeArticles[index+1];
		}

		/// <summary>
		/// updateOrder must run before layoutControls, because the layout stacks children in
		/// Controls order, which is the child index set there.
		/// </summary>
		public void Sort()
		{
			m_knowledgeArticles.Sort(new KnowledgeArticleOrderComparer());
			updateOrder();
			layoutControls();
		}

		private void updateOrder()
		{
			for (int i = 0; i < m_knowledgeArticles.Count; i++)
			{
				KnowledgeArticleControl knowledgeArticleControl = m_knowledgeArticleControlLookup[m_knowledgeArticles[i]] as KnowledgeArticleControl;
				knowledgeArticleControl.IsTop = (i == 0);
				// Makes the order in Controls match the sorted list, so layoutControls places the
				// children in article order.
				this.Controls.SetChildIndex(knowledgeArticleControl, i);
				knowledgeArticleControl.TabIndex = i;
				knowledgeArticleControl.IsBottom = (i == m_knowledgeArticles.Count-1);
			}
		}

		/// <summary>
		/// These four handlers raise the child's request again with this control as the sender.
		/// </summary>
		private void OnArticleEditHandler(object sender, KnowledgeArticleEventArgs e)
		{
			OnArticleEdit(e);
		}

		private void OnArticleDeleteHandler(object sender, KnowledgeArticleEventArgs e)
		{
			OnArticleDelete(e);
		}
		
		private void OnArticleMoveUpHandler(object sender, KnowledgeArticleEventArgs e)
		{
			OnArticleMoveUp(e);
		}

		private void OnArticleMoveDownHandler(object sender, KnowledgeArticleEventArgs e)
		{
			OnArticleMoveDown(e);
		}

		/// <summary>
		/// Forwarded wheel input scrolls this panel instead of only the rich text box under the
		/// cursor.
		/// </summary>
		private void OnDescendantMouseWheelHandler(object sender, MouseEventArgs e)
		{
			this.OnMouseWheel(e);
		}

		protected virtual void OnArticleEdit(KnowledgeArticleEventArgs e)
		{
			if (m_articleEdit != null)
			{
				m_articleEdit(this, e);
			}
		}

		protected virtual void OnArticleDelete(KnowledgeArticleEventArgs e)
		{
			if (m_articleDelete != null)
			{
				m_articleDelete(this, e);
			}
		}

		protected virtual void OnArticleMoveUp(KnowledgeArticleEventArgs e)
		{
			if (m_articleMoveUp != null)
			{
				m_articleMoveUp(this, e);
			}
		}

		protected virtual void OnArticleMoveDown(KnowledgeArticleEventArgs e)
		{
			if (m_articleMoveDown != null)
			{
				m_articleMoveDown(this, e);
			}
		}

		protected override void OnLayout(LayoutEventArgs levent)
		{
			layoutControls();
			base.OnLayout(levent);
		}

		/// <summary>
		/// Stacks the children with no gaps, starting at DisplayRectangle.Top, which is negative
		/// once the panel has scrolled. For a client width of 500 and an AutoScrollMinSize width of
		/// 0, each child is 496 wide.
		/// </summary>
		private void layoutControls()
		{
			int top = this.DisplayRectangle.Top;
			int left = this.DisplayRectangle.Left;
			
			foreach (Control control in this.Controls)
			{
				KnowledgeArticleControl knowledgeArticleControl = control as KnowledgeArticleControl;
				if (knowledgeArticleControl != null)
				{
					knowledgeArticleControl.Top = top;
					knowledgeArticleControl.Left = left;
					knowledgeArticleControl.Width = Math.Max(this.AutoScrollMinSize.Width, this.ClientRectangle.Width) - 4;
					knowledgeArticleControl.Height = knowledgeArticleControl.PreferredHeight;
					// The next child starts where this one ends, so each child takes its
					// PreferredHeight and no more.
					top = knowledgeArticleControl.Bottom;
				}
			}
		}

		/// <summary>
		/// Wheel input from elsewhere scrolls this panel only when the cursor is over it on screen.
		/// </summary>
		public void HandleOutsideWheelEvent(MouseEventArgs e)
		{
			if (this.RectangleToScreen(this.ClientRectangle).Contains(Control.MousePosition))
			{
				this.OnMouseWheel(e);
			}
		}

		protected override void OnControlAdded(ControlEventArgs e)
		{
			HookDescendantControlEvents(e.Control);
			base.OnControlAdded(e);
		}

		protected override void OnControlRemoved(ControlEventArgs e)
		{
			UnhookDescendantControlEvents(e.Control);
			base.OnControlRemoved(e);
		}

		private void OnDescendantControlAddedHandler(object sender, ControlEventArgs e)
		{
			HookDescendantControlEvents(e.Control);
		}

		private void OnDescendantControlRemovedHandler(object sender, ControlEventArgs e)
		{
			UnhookDescendantControlEvents(e.Control);
		}

		/// <summary>
		/// Recursive. Subscribing to ControlAdded and ControlRemoved at every level means controls
		/// added to a child later are also hooked or unhooked.
		/// </summary>
		private void HookDescendantControlEvents(Control control)
		{
			if (control is RichTextBox)
			{
				control.MouseWheel += new MouseEventHandler(OnDescendantMouseWheelHandler);
			}
			control.ControlAdded += new ControlEventHandler(OnDescendantControlAddedHandler);
			control.ControlRemoved += new ControlEventHandler(OnDescendantControlRemovedHandler);
			foreach (Control child in control.Controls)
			{
				HookDescendantControlEvents(child);
			}
		}

		/// <summary>
		/// Unhooks children before the control itself, the reverse of HookDescendantControlEvents.
		/// </summary>
		private void UnhookDescendantControlEvents(Control control)
		{
			foreach (Control child in control.Controls)
			{
				UnhookDescendantControlEvents(child);
			}
			if (control is RichTextBox)
			{
				control.MouseWheel -= new MouseEventHandler(OnDescendantMouseWheelHandler);
			}
			control.ControlAdded -= new ControlEventHandler(OnDescendantControlAddedHandler);
			control.ControlRemoved -= new ControlEventHandler(OnDescendantControlRemovedHandler);
		}

		/// <summary>
		/// Acts only while the last focused box still has focus, and passes this panel to the box's
		/// ScrollToCaret.
		/// </summary>
		private void RTFBoxSelectionChanged(object sender, EventArgs e)
		{
			if (null == m_selectedRTFBox || !m_selectedRTFBox.Focused)
			{
				return;
			}
			m_selectedRTFBox.ScrollToCaret(this);
		}
		/// <summary>
		/// Exposes the protected ProcessCmdKey to the rich text box through its PageUpDownHandler.
		/// </summary>
		internal bool DoProcessCmdKey(ref Message msg, Keys keyData)
		{
			return this.ProcessCmdKey(ref msg, keyData);
		}
		/// <summary>
		/// Page Down looks one client height below the selection end. With the end at y=40 and a
		/// height of 300, it takes the character at y=340. Page Up looks the same distance above
		/// and clamps to 0. Both collapse the selection and consume the key. Shift+Page keys are
		/// swallowed, and Ctrl+Shift+Home/End move the caret before the base handler runs.
		/// </summary>
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			if (null == m_selectedRTFBox || !m_selectedRTFBox.Focused)
			{
				return base.ProcessCmdKey(ref msg, keyData);
			}
			int selectionStart = m_selectedRTFBox.SelectionStart;
			int selectionLength = m_selectedRTFBox.SelectionLength;
			Point selStartPoint = m_selectedRTFBox.GetPositionFromCharIndex(selectionStart);
			Point selEndPoint = m_selectedRTFBox.GetPositionFromCharIndex(selectionStart + selectionLength);
			int newSelectionStart = -1;
			if (keyData == Keys.Next)
			{
				selEndPoint.Y += this.ClientRectangle.Height;
				newSelectionStart = m_selectedRTFBox.GetCharIndexFromPosition(selEndPoint);
				if (newSelectionStart != -1)
				{
					UpdateSelection(newSelectionStart, 0);
				}
				else
				{
					// If no character is found below, the caret moves to the last character.
					int max = m_selectedRTFBox.TextLength-1;
					UpdateSelection(max, 0);
				}
				return true;
			}
			else if (keyData == Keys.Prior)
			{
				selEndPoint.Y -= this.ClientRectangle.Height;
				newSelectionStart = Math.Max(m_selectedRTFBox.GetCharIndexFromPosition(selEndPoint), 0);
				UpdateSelection(newSelectionStart, 0);
				return true;
			}
			else if (keyData == (Keys.End | Keys.Shift | Keys.Control))
			{
				m_selectedRTFBox.CaretIndex = m_selectedRTFBox.TextLength;
			}
			else if (keyData == (Keys.Home | Keys.Shift | Keys.Control))
			{
				m_selectedRTFBox.CaretIndex = 0;
			}
			else if (((keyData == (Keys.Next | Keys.Shift)) || (keyData == (Keys.Prior | Keys.Shift))))
			{
				return true;
			}
			return base.ProcessCmdKey(ref msg, keyData);
		}

		/// <summary>
		/// Sets the caret position with an empty selection in the tracked box, or does nothing when
		/// no box has had focus.
		/// </summary>
		private void UpdateSelection(int selStart, int selLength)
		{
			if (null == m_selectedRTFBox)
			{
				return;
			}
			m_selectedRTFBox.SelectionStart = selStart;
			m_selectedRTFBox.SelectionLength = selLength;
		}

		/// <summary>
		/// Does nothing until a rich text box has had focus.
		/// </summary>
		internal void RestoreScrollPosition()
		{
			if (m_selectedRTFBox != null)
				this.AutoScrollPosition = new Point(m_lastScrollPosition.X * -1, m_lastScrollPosition.Y * -1);
		}
		internal void StoreScrollPosition()
		{
			m_lastScrollPosition = new Point(this.AutoScrollPosition.X, this.AutoScrollPosition.Y);
		}
		/// <summary>
		/// Returns null when the tracked box has lost focus, matching the checks in ProcessCmdKey.
		/// </summary>
		internal ExtendedRichTextBox SelectedRichTextBox
		{
			get
			{
				if (null != m_selectedRTFBox  && m_selectedRTFBox.Focused)
				{
					return m_selectedRTFBox;
				}
				return null;
			}
		}

		internal bool ParentDialogActive
		{
			get { return m_parentDialogActive; }
			set { m_parentDialogActive = value; }
		}

		/// <summary>
		/// Focus arriving without a mouse button, for example by keyboard while the parent dialog
		/// is active, resets the caret to the start. A click keeps the caret where it was placed.
		/// </summary>
		private void RtfBoxGotFocus(object sender, EventArgs e)
		{
			m_selectedRTFBox = (ExtendedRichTextBox)sender;
			if ((Control.MouseButtons == MouseButtons.None) && m_parentDialogActive)
			{
				m_selectedRTFBox.SelectionStart = 0;
				m_selectedRTFBox.SelectionLength = 0;
			}
		}
	}
}
