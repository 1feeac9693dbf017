using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using Obrotro.WinFormsControls.Forms;
using Obrotro.WinFormsControls.LayoutPanels;

namespace Obrotro.CMI.CmiFramework.Controls.LoadedProductLinks
{
	/// <summary>
	/// Summary description for LoadedLinksPanel.
	/// </summary>
	public class LoadedLinksPanel : System.Windows.Forms.UserControl
	{
		private VerticalColumnFlowLayout u_linkPanel;

		private Obrotro.CMI.CmiFramework.Types.IFrame m_frame;

		/// <summary>
		/// Reference to the containing frame
		/// </summary>
		[Browsable(false), 
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Obrotro.CMI.CmiFramework.Types.IFrame Frame
		{
			set
			{
				this.m_frame = value;
				if (m_frame != null)
					UpdateInfoLinks();
			}
			get
			{
				return m_frame;
			}
		}

		/// <summary>
		/// The default constructor
		/// </summary>
		/// 
		public LoadedLinksPanel()
		{
			InitializeComponent();
		}

		protected void ProductNodeLinkClicked(object sender, Obrotro.CMI.CmiFramework.Types.ViewTreeNode node)
		{
			if (m_frame != null)
				m_frame.LoadView(node, null, true);
		}

		/// <summary>
		/// Clean up any resources the user has allocated
		/// </summary>
		/// 
		protected override void Dispose( bool disposing )
		{
			try {
				if( disposing ) {
					u_linkPanel.Resize -= new EventHandler(u_linkPanel_Resize);
				}
			}
			finally {
				base.Dispose( disposing );
			}
		}

		public void UpdateInfoLinks() {
			CmiFramework framework = m_frame.Framework;
			foreach (Types.ExtensionInfo info in framework.ExtensionList)
			{
				Obrotro.CMI.CmiInterface.ICmiExtension extn = info.Extension;

				if ((extn is Obrotro.CMI.CmiInterface.ICmiExtension2)
					&& (framework.ProductNameOfExtension(extn) != null)
					&& (extn.ProductFeatureLocalisedName == null)
					) {
					Obrotro.CMI.CmiInterface.ICmiExtension2 extn2 = extn as Obrotro.CMI.CmiInterface.ICmiExtension2;
					if (extn2.ExtensionLocalisedDescription != null) {
						IconLink link = new IconLink();
						Obrotro.CMI.CmiFramework.Controls.TopLevelNode.CMILink label = link.CmiLink;
						label.ToolTip = m_frame.IFrameControl.ToolTip;
						label.Description = extn2.ExtensionLocalisedDescription;
						label.Name = framework.ProductNameOfExtension(extn);
						label.Title = framework.ProductNameOfExtension(extn);
						label.TabIndex = u_linkPanel.Controls.Count;
						foreach (Types.ViewTreeNode node in framework.DiscoveredViewTree.Children)
						{
							Types.ViewTreeProductNode pNode = (Types.ViewTreeProductNode)node;
							if (pNode.Extension == info.Extension)
							{
								label.LinkNode = pNode;
								link.LinkIcon = pNode.GetLargeIcon(Obrotro.CMI.CmiInterface.AlarmState.Normal);
								break;
							}
						}
						label.Link = new Obrotro.CMI.CmiFramework.Controls.TopLevelNode.ActivateLinkDelegate(ProductNodeLinkClicked);
						u_linkPanel.Controls.Add(link);
					}
				}
			}
			PerformLayout();
		}

		/// <summary>
		/// Required method for Designer support - don't modify
		/// the contents of this method with the code editor
		/// </summary>
		/// 
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(LoadedLinksPanel));
			u_linkPanel = new VerticalColumnFlowLayout();
			SuspendLayout();
			// 
			// u_linkPanel
			// 
			u_linkPanel.AccessibleDescription = resources.GetString("u_linkPanel.AccessibleDescription");
			u_linkPanel.AccessibleName = resources.GetString("u_linkPanel.AccessibleName");
			u_linkPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_linkPanel.Anchor")));
			u_linkPanel.AutoScroll = ((bool)(resources.GetObject("u_linkPanel.AutoScroll")));
			u_linkPanel.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("u_linkPanel.AutoScrollMargin")));
			u_linkPanel.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("u_linkPanel.AutoScrollMinSize")));
			u_linkPanel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_linkPanel.BackgroundImage")));
			u_linkPanel.BottomBorder = 0;
			u_linkPanel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_linkPanel.Dock")));
			u_linkPanel.Enabled = ((bool)(resources.GetObject("u_linkPanel.Enabled")));
			u_linkPanel.Font = ((System.Drawing.Font)(resources.GetObject("u_linkPanel.Font")));
			u_linkPanel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_linkPanel.ImeMode")));
			u_linkPanel.LeftDividerGap = 8;
			u_linkPanel.LeftGap = 0;
			u_linkPanel.Location = ((System.Drawing.Point)(resources.GetObject("u_linkPanel.Location")));
			u_linkPanel.Name = "u_linkPanel";
			u_linkPanel.RightDividerGap = 8;
			u_linkPanel.RightGap = 0;
			u_linkPanel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_linkPanel.RightToLeft")));
			u_linkPanel.Size = ((System.Drawing.Size)(resources.GetObject("u_linkPanel.Size")));
			u_linkPanel.TabIndex = ((int)(resources.GetObject("u_linkPanel.TabIndex")));
			u_linkPanel.Text = resources.GetString("u_linkPanel.Text");
			u_linkPanel.TopBorder = 0;
			u_linkPanel.VerticalGap = 8;
			u_linkPanel.Visible = ((bool)(resources.GetObject("u_linkPanel.Visible")));
			u_linkPanel.Resize += new EventHandler(u_linkPanel_Resize);
			// 
			// LoadedLinksPanel
			// 
			AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			AccessibleName = resources.GetString("$this.AccessibleName");
			AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			BackColor = System.Drawing.SystemColors.Window;
			BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			Controls.Add(u_linkPanel);
			Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			Name = "LoadedLinksPanel";
			RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
			ResumeLayout(false);
		}

		private void u_linkPanel_Resize(object sender, EventArgs e)
		{
			if (DesignMode && u_linkPanel.Height < 20)
			{
				Height = 20;
			}
			else
			{
				Height = u_linkPanel.Height;
			}
		}
	}

	public class IconLink : System.Windows.Forms.UserControl
	{
		private PictureBox u_pictureBox;
		private Obrotro.CMI.CmiFramework.Controls.TopLevelNode.CMILink u_cmiLink;

		private Image m_icon;
		public Image LinkIcon
		{
			set
			{
				m_icon = value;
				u_pictureBox.Image = value;
			}
			get
			{
				return m_icon;
			}
		}

		/// <summary>
		/// Gets the embedded link control
		/// </summary>
		public Obrotro.CMI.CmiFramework.Controls.TopLevelNode.CMILink CmiLink
		{
			get
			{
				return u_cmiLink;
			}
		}

		/// <summary>
		/// The default constructor
		/// </summary>
		/// 
		public IconLink()
		{
			InitializeComponent();
		}

		protected override void OnLayout(LayoutEventArgs levent)
		{
			base.OnLayout (levent);
			this.Height = Math.Max(u_cmiLink.Height, u_pictureBox.Height);
		}

		protected virtual bool CanResizeAsynchronously
		{
			get
			{
				return false;
			}
		}


		/// <summary>
		/// Required method for Designer support - don't modify
		/// the contents of this method with the code editor
		/// </summary>
		/// 
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(IconLink));
			this.u_pictureBox = new System.Windows.Forms.PictureBox();
			this.u_cmiLink = new Obrotro.CMI.CmiFramework.Controls.TopLevelNode.CMILink();
			this.SuspendLayout();
			// 
			// u_pictureBox
			// 
			this.u_pictureBox.AccessibleDescription = resources.GetString("u_pictureBox.AccessibleDescription");
			this.u_pictureBox.AccessibleName = resources.GetString("u_pictureBox.AccessibleName");
			this.u_pictureBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_pictureBox.Anchor")));
			this.u_pictureBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_pictureBox.BackgroundImage")));
			this.u_pictureBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_pictureBox.Dock")));
			this.u_pictureBox.Enabled = ((bool)(resources.GetObject("u_pictureBox.Enabled")));
			this.u_pictureBox.Font = ((System.Drawing.Font)(resources.GetObject("u_pictureBox.Font")));
			this.u_pictureBox.Image = ((System.Drawing.Image)(resources.GetObject("u_pictureBox.Image")));
			this.u_pictureBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_pictureBox.ImeMode")));
			this.u_pictureBox.Location = ((System.Drawing.Point)(resources.GetObject("u_pictureBox.Location")));
			this.u_pictureBox.Name = "u_pictureBox";
			this.u_pictureBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_pictureBox.RightToLeft")));
			this.u_pictureBox.Size = ((System.Drawing.Size)(resources.GetObject("u_pictureBox.Size")));
			this.u_pictureBox.SizeMode = ((System.Windows.Forms.PictureBoxSizeMode)(resources.GetObject("u_pictureBox.SizeMode")));
			this.u_pictureBox.TabIndex = ((int)(resources.GetObject("u_pictureBox.TabIndex")));
			this.u_pictureBox.TabStop = false;
			this.u_pictureBox.Text = resources.GetString("u_pictureBox.Text");
			this.u_pictureBox.Visible = ((bool)(resources.GetObject("u_pictureBox.Visible")));
			// 
			// u_cmiLink
			// 
			this.u_cmiLink.AccessibleDescription = resources.GetString("u_cmiLink.AccessibleDescription");
			this.u_cmiLink.AccessibleName = resources.GetString("u_cmiLink.AccessibleName");
			this.u_cmiLink.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_cmiLink.Anchor")));
			this.u_cmiLink.AutoScroll = ((bool)(resources.GetObject("u_cmiLink.AutoScroll")));
			this.u_cmiLink.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("u_cmiLink.AutoScrollMargin")));
			this.u_cmiLink.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("u_cmiLink.AutoScrollMinSize")));
			this.u_cmiLink.BackColor = System.Drawing.SystemColors.Window;
			this.u_cmiLink.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_cmiLink.BackgroundImage")));
			this.u_cmiLink.Description = resources.GetString("u_cmiLink.Description");
			this.u_cmiLink.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_cmiLink.Dock")));
			this.u_cmiLink.Enabled = ((bool)(resources.GetObject("u_cmiLink.Enabled")));
			this.u_cmiLink.Font = ((System.Drawing.Font)(resources.GetObject("u_cmiLink.Font")));
			this.u_cmiLink.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_cmiLink.ImeMode")));
			this.u_cmiLink.Location = ((System.Drawing.Point)(resources.GetObject("u_cmiLink.Location")));
			this.u_cmiLink.Name = "u_cmiLink";
			this.u_cmiLink.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_cmiLink.RightToLeft")));
			this.u_cmiLink.Size = ((System.Drawing.Size)(resources.GetObject("u_cmiLink.Size")));
			this.u_cmiLink.TabIndex = ((int)(resources.GetObject("u_cmiLink.TabIndex")));
			this.u_cmiLink.Title = resources.GetString("u_cmiLink.Title");
			this.u_cmiLink.ToolTip = null;
			this.u_cmiLink.Visible = ((bool)(resources.GetObject("u_cmiLink.Visible")));
			// 
			// IconLink
			// 
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.Controls.Add(this.u_pictureBox);
			this.Controls.Add(this.u_cmiLink);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.Name = "IconLink";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
			this.ResumeLayout(false);
		}
	}

	/// <summary>
	/// A strongly typed collection of IconLink controls
	/// </summary>
	public class CollectionOfIconLink : System.Collections.CollectionBase {
		/// <summary>
		/// Initialise the collection of IconLink objects
		/// </summary>
		/// 
		public CollectionOfIconLink () : base()
		{
		}
			
		public CollectionOfIconLink (CollectionOfIconLink source) : base() {
			AddRange(source);
		}

		public CollectionOfIconLink (IconLink[] source) : base() {
			AddRange(source);
		}

		/// <summary>
		/// Get or set an element of the IconLink collection
		/// </summary>
		public IconLink this[int index] {
			get {
				return (IconLink)List[index];
			}
			set {
				List[index] = value;
			}
		}

		/// <summary>
		/// Puts an element on the end of the collection
		/// </summary>
		public virtual int Add(IconLink item) {
			return List.Add(item);
		}

		/// <summary>
		/// Adds multiple elements to the collection
		/// </summary>
		public virtual void AddRange(IconLink[] item) {
			for (int i = 0; i < item.Length; i++) {
				Add(item[i]);
			}
		}

		/// <summary>
		/// Adds multiple elements to the collection
		/// </summary>
		public virtual void AddRange(CollectionOfIconLink item) {
			for (int i = 0; i < item.Count; i++) {
				Add(item[i]);
			}
		}

		/// <summary>
		/// Puts an item in the collection at a defined index
		/// </summary>
		public virtual void Insert(int index, IconLink item) {
			List.Insert(index, item);
		}

		/// <summary>
		/// Removes an element from the collection
		/// </summary>
		public virtual void Remove(IconLink item) {
			List.Remove(item);
		}

		/// <summary>
		/// Returns if an element is in the collection
		/// </summary>
		public bool Contains(IconLink item) {
			return List.Contains(item);
		}

		/// <summary>
		/// Gets the index of a specific element
		/// </summary>
		public int IndexOf(IconLink item) {
			return List.IndexOf(item);
		}

		public void CopyTo(IconLink[] array, int index) {
			List.CopyTo(array, index);
		}

		/// <summary>
		/// Gets the enumerator that iterates over a collection of IconLink objects
		/// </summary>
		public IconLinkEnumerator GetEnumerator() {
			return new IconLinkEnumerator(this);
		}

		/// <summary>
		/// An enumerator class that iterates over a collection of IconLink objects
		/// </summary>
		public class IconLinkEnumerator : System.Collections.IEnumerator {
			private System.Collections.IEnumerator m_enum;
			
			/// <summary>
			/// Initialise the enumerator
			/// </summary>
			public IconLinkEnumerator(CollectionOfIconLink coll) {
				m_enum = ((System.Collections.IEnumerable)coll).GetEnumerator();
			}

			/// <summary>
			/// Get the current element in the enumeration
			/// </summary>
			public IconLink Current {
				get {
					return ((IconLink)(m_enum.Current));
				}
			}

			object System.Collections.IEnumerator.Current {
				get {
					return (m_enum.Current);
				}
			}

			/// <summary>
			/// Progresses the enumeration, returning true if next element exists
			/// </summary>
			public bool MoveNext() {
				return m_enum.MoveNext();
			}

			bool System.Collections.IEnumerator.MoveNext() {
				return m_enum.MoveNext();
			}
			
			/// <summary>
			/// Resets the enumeration
			/// </summary>
			public void Reset() {
				m_enum.Reset();
			}

			void System.Collections.IEnumerator.Reset() {
				m_enum.Reset();
			}
		}
	}
}
