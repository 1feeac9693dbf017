/*
 * Shows a label docked at the top and a CmoExplorer filling the rest, which lists one
 * CmoExplorerItem per object of the current view task. Setting Task sets the label text and loads
 * the list. Explorer refresh events, the console's refresh and modification notifications, and
 * deletion all reload the list through RefreshCMOs, which rebuilds the items from the task's Cmos.
 * Deletion gathers the selected objects and hands them to the virtual OnDelete, which subclasses
 * override.
 */
namespace Obrotro.CMI.ReportCentreExtension.CEO.ViewTasks
{
	using System;
	using System.Collections;
	using System.ComponentModel;
	using System.Windows.Forms;
	using Obrotro.CMI.CmiInterface;
	using Obrotro.CMI.CmiLib.CustomControls.CmiExplorer;

	/// <summary>
	/// A result pane view: a label over an explorer listing the objects of a view task.
	/// The console refreshes and deletes through it.
	/// </summary>
	internal class LabelledView : UserControl, IExtensionView
	{
		private Label u_Label;
		private Obrotro.CMI.CmiLib.CustomControls.CmiExplorer.CmoExplorer u_Explorer;
		private ViewTaskBase m_task;
		private RCExtension m_extension;

		/// <summary>
		/// The explorer is added before the label, so the label docks first and the Fill explorer
		/// takes only the space below it.
		/// </summary>
		protected LabelledView()
		{
			u_Label = new Label();
			u_Label.Dock = DockStyle.Top;
			u_Explorer = new Obrotro.CMI.CmiLib.CustomControls.CmiExplorer.CmoExplorer();
			u_Explorer.Dock = DockStyle.Fill;
			u_Explorer.CanBeRefreshed = true;
			u_Explorer.RefreshCmoData += new EventHandler( OnExplorerRefresh );
			u_Explorer.CMIRefresh += new EventHandler( OnExplorerRefresh );
			Controls.Add( u_Explorer );
			Controls.Add( u_Label );
			// This flag alone does not enable deletion, because CanBeDeleted also checks the
			// runtime type.
			m_CanBeDeleted = true;
		}

		public LabelledView( ViewTaskBase viewTaskBase, RCExtension extension ) : this()
		{
			// The extension must be stored before Task is set, because the Task setter calls
			// RefreshCMOs, which reads m_extension.Framework.
			m_extension = extension;
			// If the framework does not implement ICmiFramework3, the explorer receives null.
			u_Explorer.CmiFramework = extension.Framework as ICmiFramework3;
			Task = viewTaskBase;
		}

		/// <summary>
		/// The text over the list.
		/// </summary>
		[Localizable( true )]
		public string Label
		{
			get { return u_Label.Text; }
			set { u_Label.Text = value; }
		}

		[Browsable( false ), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public RCExtension Extension
		{
			get { return m_extension; }
			set { m_extension = value; }
		}

		/// <summary>
		/// The view task whose objects are listed; setting it loads the list.
		/// </summary>
		[Browsable( false ), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public ViewTaskBase Task
		{
			get { return m_task; }
			set
			{
				// A null task throws at the next line when LocalisedDescription is read.
				m_task = value;
				Label = m_task.LocalisedDescription;
				RefreshCMOs();
			}
		}

		protected Obrotro.CMI.CmiLib.CustomControls.CmiExplorer.CmoExplorer Explorer
		{
			get { return u_Explorer; }
		}

		/// <summary>
		/// Reloads the list from the task's objects.
		/// </summary>
		protected virtual void RefreshCMOs()
		{
			CollectionOfICmo cmos = m_task.Cmos;
			ArrayList items = new ArrayList( cmos.Count );
			foreach ( ICmo cmo in cmos )
			{
				items.Add( new CmoExplorerItem( cmo, m_extension.Framework ) );
			}
			u_Explorer.LoadViewWithCmoExplorerItems( items );
		}

		/// <summary>
		/// Deletes the given objects. A view of objects that cannot be deleted refuses.
		/// </summary>
		public virtual void OnDelete( ICmiExtension extension, CollectionOfICmo cmosToDelete )
		{
			throw new NotSupportedException();
		}

		private void OnExplorerRefresh( object sender, EventArgs e )
		{
			RefreshCMOs();
		}

		#region IExtensionView

		private CollectionOfICmiTask m_actionTasks = new CollectionOfICmiTask();
		private MenuAndVerbsChangedCallback m_menuChangeCallback;

		private bool m_CanBeDeleted;
		private bool m_CanBePrinted;
		private bool m_CanBeRefreshed = true;

		/// <summary>
		/// Only the views that handle deletion offer it.
		/// </summary>
		public bool CanBeDeleted
		{
			// For example, a JobsView with the flag set returns true, but a plain LabelledView
			// returns false whatever the flag holds.
			get { return m_CanBeDeleted && GetType() != typeof( LabelledView ); }
			set { m_CanBeDeleted = value; }
		}

		public bool CanBePrinted
		{
			get { return m_CanBePrinted; }
			set { m_CanBePrinted = value; }
		}

		public bool CanBeRefreshed
		{
			get { return m_CanBeRefreshed; }
			set { m_CanBeRefreshed = value; }
		}

		public CollectionOfICmiTask ActionTasks
		{
			get { return m_actionTasks; }
		}

		public void AddMenusAndVerbsChangeCallback( MenuAndVerbsChangedCallback menuChangeCallback )
		{
			m_menuChangeCallback += menuChangeCallback;
		}

		public void OnCmosModified( CollectionOfICmo changedCmos, NotificationFlags notificationFlags )
		{
			RefreshCMOs();
		}

		void IExtensionView.OnDelete()
		{
			// Each selected item may carry several objects, and all of them are flattened into one
			// collection without removing duplicates.
			CollectionOfICmo selected = new CollectionOfICmo();
			foreach ( CmoExplorerItem item in u_Explorer.SelectedItems )
			{
				foreach ( ICmo cmo in item.CMOs )
				{
					selected.Add( cmo );
				}
			}
			// With nothing selected, neither deletion nor a reload happens.
			if ( selected.Count > 0 )
			{
				// The base OnDelete throws NotSupportedException, so the reload is reached only in
				// views that override it.
				OnDelete( m_extension, selected );
				RefreshCMOs();
			}
		}

		public void OnRefresh()
		{
			RefreshCMOs();
		}

		public void OnPrint()
		{
			throw new NotSupportedException();
		}

		#endregion
	}
}
