/*
 * Shows the objects of a view task in an embedded explorer control, wrapping each object in an
 * explorer item built with the extension's framework. The constructor, the Task setter and both
 * explorer refresh handlers reload the list the same way: they read the view task's Cmos and
 * assign them to the write-only Cmos property. The extension must be set before any load, because
 * every item is built from its Framework.
 */
namespace Obrotro.CMI.ReportCentreExtension.CEO.ViewTasks
{
	#region

	using System;
	using System.Collections;
	using System.Windows.Forms;

	using CmiInterface;

	using Obrotro.CMI.CmiLib.CustomControls.CmiExplorer;

	using Localisation;

	#endregion

	/// <summary>
	/// User control that shows the objects of a view task in an explorer.
	/// </summary>
	internal class CmoExplorer : UserControl
	{
		/// <summary>
		/// Source of every reload. It must be set, through the constructor or Task, before the
		/// explorer raises a refresh event, since both handlers read its Cmos.
		/// </summary>
		private ViewTaskBase m_viewTaskBase = null;

		private RCExtension m_extension = null;

		private Obrotro.CMI.CmiLib.CustomControls.CmiExplorer.CmoExplorer u_explorer;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public CmoExplorer()
		{
			// This call is required by the Windows Form Designer.
			InitializeComponent();
		}

		/// <param name="viewTaskBase"></param>
		/// <param name="extension"></param>
		public CmoExplorer(ViewTaskBase viewTaskBase, RCExtension extension)
		{
			// This call is required by the Windows Form Designer.
			InitializeComponent();

			// The extension is stored before the Cmos load below, because the Cmos setter reads
			// m_extension.Framework for each item.
			m_extension = extension;
			m_viewTaskBase = viewTaskBase;

			Cmos = m_viewTaskBase.Cmos;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if(disposing)
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Loads the explorer with the given objects.
		/// </summary>
		[
			System.ComponentModel.DesignerSerializationVisibility(
				System.ComponentModel.DesignerSerializationVisibility.Hidden),
			System.ComponentModel.Browsable(false)
		]
		public CollectionOfICmo Cmos
		{
			set
			{
				// A null collection is rejected, while an empty one loads an empty list.
				if(value == null)
					throw new ArgumentNullException();

				// Capacity matches the count, and items keep the collection's enumeration order.
				ArrayList items = new ArrayList(value.Count);
				foreach(ICmo cmo in value)
				{
					items.Add(new CmoExplorerItem(cmo, m_extension.Framework));
				}
				u_explorer.LoadViewWithCmoExplorerItems(items);
			}
		}

		/// <summary>
		/// Adds an object to the explorer.
		/// </summary>
		/// <param name="cmo"></param>
		public void AddCmo(ICmo cmo)
		{
			// Appends one item without rereading the view task, so the next refresh reloads only
			// what the task's Cmos return.
			u_explorer.Items.Add(new CmoExplorerItem(cmo, m_extension.Framework));
		}

		#region Component Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(CmoExplorer));
			this.u_explorer = new Obrotro.CMI.CmiLib.CustomControls.CmiExplorer.CmoExplorer();
			this.SuspendLayout();
			// 
			// u_explorer
			// 
			this.u_explorer.AccessibleDescription = resources.GetString("u_explorer.AccessibleDescription");
			this.u_explorer.AccessibleName = resources.GetString("u_explorer.AccessibleName");
			this.u_explorer.AllowDrop = true;
			this.u_explorer.Anchor = ((System.Windows.Forms.AnchorStyles) (resources.GetObject("u_explorer.Anchor")));
			this.u_explorer.AutoArrangeOnDisplay = true;
			this.u_explorer.AutoScroll = ((bool) (resources.GetObject("u_explorer.AutoScroll")));
			this.u_explorer.AutoScrollMargin = ((System.Drawing.Size) (resources.GetObject("u_explorer.AutoScrollMargin")));
			this.u_explorer.AutoScrollMinSize = ((System.Drawing.Size) (resources.GetObject("u_explorer.AutoScrollMinSize")));
			this.u_explorer.AutoSort = false;
			this.u_explorer.BackgroundImage = ((System.Drawing.Image) (resources.GetObject("u_explorer.BackgroundImage")));
			this.u_explorer.CanBeDeleted = false;
			this.u_explorer.CanBePrinted = false;
			this.u_explorer.CanBeRefreshed = true;
			this.u_explorer.CmoExplorerViewType = CmiInterface.ICmoExplorerView.SmallIcon;
			this.u_explorer.Dock = ((System.Windows.Forms.DockStyle) (resources.GetObject("u_explorer.Dock")));
			this.u_explorer.EmptyLegend = resources.GetString("u_explorer.EmptyLegend");
			this.u_explorer.Enabled = ((bool) (resources.GetObject("u_explorer.Enabled")));
			this.u_explorer.ExplorerGraphicalViewBackgroundImageOrigin = new System.Drawing.Point(0, 0);
			this.u_explorer.ExplorerGraphicalViewBackgroundImagePath = null;
			this.u_explorer.ExplorerGraphicalViewIconSize = CmiInterface.ExplorerGraphicalViewIconSize.Small;
			this.u_explorer.ExplorerGraphicalViewShowCustomControls = true;
			this.u_explorer.ExplorerGraphicalViewShowLabels = true;
			this.u_explorer.ExplorerViewType = CmiInterface.ExplorerView.List;
			this.u_explorer.Font = ((System.Drawing.Font) (resources.GetObject("u_explorer.Font")));
			this.u_explorer.ImeMode = ((System.Windows.Forms.ImeMode) (resources.GetObject("u_explorer.ImeMode")));
			this.u_explorer.Location = ((System.Drawing.Point) (resources.GetObject("u_explorer.Location")));
			this.u_explorer.Name = "u_explorer";
			this.u_explorer.RightToLeft = ((System.Windows.Forms.RightToLeft) (resources.GetObject("u_explorer.RightToLeft")));
			this.u_explorer.Size = ((System.Drawing.Size) (resources.GetObject("u_explorer.Size")));
			this.u_explorer.TabIndex = ((int) (resources.GetObject("u_explorer.TabIndex")));
			this.u_explorer.ToolTip = null;
			this.u_explorer.Visible = ((bool) (resources.GetObject("u_explorer.Visible")));
			this.u_explorer.RefreshCmoData += new System.EventHandler(this.u_explorer_RefreshCmoData);
			this.u_explorer.CMIRefresh += new System.EventHandler(this.u_explorer_CMIRefresh);
			// 
			// CmoExplorer
			// 
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScroll = ((bool) (resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size) (resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size) (resources.GetObject("$this.AutoScrollMinSize")));
			this.BackColor = System.Drawing.SystemColors.Window;
			this.BackgroundImage = ((System.Drawing.Image) (resources.GetObject("$this.BackgroundImage")));
			this.Controls.Add(this.u_explorer);
			this.Enabled = ((bool) (resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font) (resources.GetObject("$this.Font")));
			this.ImeMode = ((System.Windows.Forms.ImeMode) (resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point) (resources.GetObject("$this.Location")));
			this.Name = "CmoExplorer";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft) (resources.GetObject("$this.RightToLeft")));
			this.Size = ((System.Drawing.Size) (resources.GetObject("$this.Size")));
			this.ResumeLayout(false);
		}

		#endregion

		#region Event Handlers

		/// <summary>
		/// Event called by the explorer when the CMI wants to be refreshed.
		/// </summary>
		private void u_explorer_CMIRefresh(object sender, EventArgs e)
		{
			Cmos = m_viewTaskBase.Cmos;
		}

		/// <summary>
		/// Event called by the explorer when the non-CMI view wants to be refreshed
		/// </summary>
		private void u_explorer_RefreshCmoData(object sender, EventArgs e)
		{
			// Handled the same way as the CMI refresh, by rereading the task's Cmos.
			Cmos = m_viewTaskBase.Cmos;
		}

		#endregion

		#region Public Properties

		/// <summary>
		/// The extension that owns this control.
		/// </summary>
		[
			System.ComponentModel.DesignerSerializationVisibility(
				System.ComponentModel.DesignerSerializationVisibility.Hidden),
			System.ComponentModel.Browsable(false)
		]
		public RCExtension Extension
		{
			get
			{
				return m_extension;
			}
			set
			{
				m_extension = value;
			}
		}

		/// <summary>
		/// The view task whose objects are shown; setting it reloads the explorer.
		/// </summary>
		[System.ComponentModel.Browsable(false),
		System.ComponentModel.DesignerSerializationVisibility(
			System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		public ViewTaskBase Task
		{
			get
			{
				return m_viewTaskBase;
			}
			set
			{
				// The field is stored first so the reload and later refresh handlers read the same
				// task.
				m_viewTaskBase = value;
				Cmos = m_viewTaskBase.Cmos;
			}
		}

		#endregion
	} //CmoExplorer
}
