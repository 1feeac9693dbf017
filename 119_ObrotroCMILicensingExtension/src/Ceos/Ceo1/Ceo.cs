/*
 * Serves as the Ceo for license servers. It builds its task list, an add-server action plus the
 * view task, which is also MainTask, and supplies a localised name, description and snap-in icons.
 * It also drives the explorer list in the view. The explorer is not set here:
 * LSViewTask.CreateViewControl hands it in and calls RefreshServerList, and after that
 * AddItemAsync lets the add dialog append servers. The extension and explorer references are not
 * serialized, so each method touching the explorer returns quietly while it is null.
 */
namespace Obrotro.CMI.LicensingExtension.Ceos.Ceo1
{
	using System;
	using System.Collections;
	using Localisation;
	using CmoTypes.LicenseServer;
	using LicenseServer = CmoTypes.LicenseServer;

	/// <summary>
	/// Summary description for Ceo.
	/// </summary>
	[Serializable()]	
	public class Ceo : Obrotro.CMI.CmiInterface.ICeo, Obrotro.CMI.CmiInterface.ICbo
	{
		#region Private Members

		private object m_frameworkObject;
		private Obrotro.CMI.CmiInterface.ICmiTask m_detailsViewTask;
		private Obrotro.CMI.CmiInterface.CollectionOfICmiTask m_allTasks;

		/// <summary>
		/// Excluded from serialization, like the explorer below, so after deserialization both are
		/// null until set again.
		/// </summary>
		[NonSerialized()]
		private Obrotro.CMI.LicensingExtension.Extension m_extension;

        [NonSerialized()]
        private Obrotro.CMI.CmiLib.CustomControls.CmiExplorer.CmoExplorer m_cmoExplorer;

		#endregion
		#region Public Properties

		/// <summary>
		/// Returns the localised name of the CEO (should be unique).
		/// </summary>
		public string Name
		{
			get
			{
				return LocalisedString.Load("$CeoName");
			}
		}

		/// <summary>
		/// Returns the localised description for the Ceo.
		/// </summary>
		public string LocalisedDescription
		{
			get
			{
				return LocalisedString.Load("$CeoDescription");
			}
		}

		/// <summary>
		/// Returns a small icon for the CEO.
		/// </summary>
		public System.Drawing.Image SmallIcon
		{
			get
			{
				return IconLibrary.GetSmallImage(IconLibrary.IconId.SnapIn, false);
			}
		}

		/// <summary>
		/// Returns a large icon for the CEO.
		/// </summary>
		public System.Drawing.Image LargeIcon
		{
			get
			{
				return IconLibrary.GetLargeImage(IconLibrary.IconId.SnapIn, false);
			}
		}

		/// <summary>
		/// Returns a small 16 colour icon for the CEO.
		/// </summary>
		public System.Drawing.Image SmallIcon16Colors
		{
			get
			{
				return IconLibrary.GetSmallImage(IconLibrary.IconId.SnapIn, true);
			}
		}

		/// <summary>
		/// Returns a large 16 colour icon for the CEO.
		/// </summary>
		public System.Drawing.Image LargeIcon16Colors
		{
			get
			{
				return IconLibrary.GetLargeImage(IconLibrary.IconId.SnapIn, true);
			}
		}


		/// <summary>
		/// Returns the relative priority for this CEO, the higher the number, the higher the priority.
		/// </summary>
		public int Priority
		{
			// we want these to be first in the list...
			get
			{
				return 4000;
			}
		}

		/// <summary>
		/// Returns the default task that will be executed against unqualified DetailsView
		/// Note - this may not be in the list of the CEO tasks.
		/// </summary>
		public Obrotro.CMI.CmiInterface.ICmiTask MainTask
		{
			get
			{
				return m_detailsViewTask;
			}
		}

		/// <summary>
		/// Returns the full list of tasks for this CEO.
		/// </summary>
		public Obrotro.CMI.CmiInterface.CollectionOfICmiTask Tasks
		{
			get
			{
				return m_allTasks;
			}
		}

		/// <summary>
		/// Sets/returns the framework context for this view.
		/// </summary>
		public object FrameworkObject
		{
			get
			{
				return m_frameworkObject;
			}
			set
			{
				m_frameworkObject = value;
			}
		}

		/// <summary>
		/// The alarm state is ignored; both overloads return the fixed snap-in icon.
		/// </summary>
		public virtual System.Drawing.Image GetLargeIcon(Obrotro.CMI.CmiInterface.AlarmState state)
		{
			return LargeIcon;
		}

		public virtual System.Drawing.Image GetSmallIcon(Obrotro.CMI.CmiInterface.AlarmState state)
		{
			return SmallIcon;
		}


		#endregion

		public Extension Extension
		{
			get
			{
				return m_extension;
			}
		}

        public Obrotro.CMI.CmiLib.CustomControls.CmiExplorer.CmoExplorer Explorer
        {
            get
            {
                return m_cmoExplorer;
            }
            set
            {
                m_cmoExplorer = value;
            }
        }

        private delegate void AddItemDelegate(Obrotro.CMI.CmiInterface.ICmo cmo);
        public void AddItemAsync(Obrotro.CMI.CmiInterface.ICmo cmo)
        {
            // Do nothing if we have an ex-uninitialized member variable.
            if (m_cmoExplorer == null) return;

            // Control.Invoke runs AddItem on the thread that owns the explorer and blocks the
            // caller until it finishes. This lets the add dialog's later Close happen after the
            // item is in the list.
            AddItemDelegate deleg = new AddItemDelegate(this.AddItem);
            object[] args = new object[] { (object)cmo };

            m_cmoExplorer.Invoke(deleg, args);
        }


        public void AddItem(Obrotro.CMI.CmiInterface.ICmo cmo)
        {
            // Do nothing if we have an ex-uninitialized member variable.
            if (m_cmoExplorer == null) return;

            Obrotro.CMI.CmiLib.CustomControls.CmiExplorer.CmoExplorerItem newCmoExplorerItem =
                new Obrotro.CMI.CmiLib.CustomControls.CmiExplorer.CmoExplorerItem(cmo, m_extension.Framework);

            // The insert is bracketed by BeginUpdate and EndUpdate, the same pairing
            // RefreshServerList uses for its bulk load.
            m_cmoExplorer.BeginUpdate();
            m_cmoExplorer.Items.Add(newCmoExplorerItem);
            m_cmoExplorer.EndUpdate();

        }

        public void RefreshServerList()
        {
            // Do nothing if we have an ex-uninitialized member variable.
            if (m_cmoExplorer == null) return;

            // Set the explorer contents to the list of license servers from the extension.
            ArrayList items = new ArrayList();

            // Rebuilds the whole view from the extension's list on every call, so the view matches
            // LicenseServers at that moment. The empty-legend text is set each time for when the
            // list holds nothing.
            foreach (LicenseServer.Cmo ls in m_extension.LicenseServers)
            {
                items.Add(new Obrotro.CMI.CmiLib.CustomControls.CmiExplorer.CmoExplorerItem(ls, m_extension.Framework));
            }

            m_cmoExplorer.BeginUpdate();
            m_cmoExplorer.LoadViewWithCmoExplorerItems(items);
            m_cmoExplorer.EndUpdate();
            m_cmoExplorer.EmptyLegend = LocalisedString.Load("$EmptyLegend");
        }

        #region ICeo Members


        public string LocalisedNavigationTaskName
        {
            get
            {
                return null;
            }
        }

        public string LocalisedNavigationTaskDescription
        {
            get
            {
                return null;
            }
        }

        public Obrotro.CMI.CmiInterface.ICboType CboType
        {
            get
            {
                return null;
            }
        }

        #endregion

		/// <summary>
		/// The task order is fixed: AddLSTask first, then the view task, which is kept both in the
		/// list and as MainTask. Both tasks hold this Ceo to reach its explorer and AddItemAsync.
		/// </summary>
		public Ceo(Extension extension)
		{
			m_extension    = extension;
			m_allTasks     = new Obrotro.CMI.CmiInterface.CollectionOfICmiTask();
			m_allTasks.Add(new AddLSTask(this));
			m_detailsViewTask = new LSViewTask(this);
			m_allTasks.Add(m_detailsViewTask);
		}
	}
}
