/*
 * Provides the view task that shows the license-server shortcut list. CreateViewControl builds a
 * LicenseServerShortcutControl, hands its explorer to the owning Ceo and has the Ceo fill it from
 * the extension's server list. Everything else is fixed metadata, and Activate does nothing.
 */
namespace Obrotro.CMI.LicensingExtension.Ceos.Ceo1
{
	using System;
	using Obrotro.CMI.CmiInterface;
	using Obrotro.CMI.LicensingExtension.Localisation;

    /// <summary>
	/// View task is just a wrapper round the license server shortcut list. 
	/// </summary>
    [Serializable()]
	class LSViewTask : ICmiTask
	{

		#region Private members

		private Ceo m_ceo;

		#endregion

		#region Constructors

        public LSViewTask(Ceo ceo)
		{
            m_ceo = ceo;
		}

		#endregion

		#region ICmiTask Members


		public string LocalisedName
		{
			get
			{
				return LocalisedString.Load("$DetailsView");
			}
		}

		public string LocalisedDescription
		{
			get
			{
				return LocalisedString.Load("$ViewLicenseServerDesc");
			}
		}

		public bool MultiSelectAllowed
		{
			get
			{
				return true;
			}
		}

		public System.Drawing.Image SmallIcon
		{
			get
			{
                return null;
			}
		}

		public System.Drawing.Image LargeIcon
		{
			get
			{
				return null;
			}
		}

		public bool CommonTask
		{
			get
			{

				return true;
			}
		}

		public int TaskPriority
		{
			get
			{
				return 60;
			}
		}

		public string MenuLocationLocalisedName
		{
			get
			{
				// make this the view task
				return "";
			}
		}

		public string MMCNewMenuName
		{
			get
			{
				return null;
			}
		}

		public TaskType TaskType
		{
			get
			{
				return TaskType.View;
			}
		}


		public ICannedSearch SearchQuery
		{
			get
			{
				return null;
			}
		}

		public object SearchOperand
		{
			get
			{
				return null;
			}
		}

		public System.Windows.Forms.UserControl CreateViewControl(Obrotro.CMI.CmiInterface.ICmiExtension extension, Obrotro.CMI.CmiInterface.CollectionOfICmo theCmos)
		{
            // The cast expects this library's Extension type. The Ceo's explorer is replaced on
            // every call, so AddItemAsync always targets the control created last.
            Extension ext = (Extension) extension;

            LicenseServerShortcutControl control = new LicenseServerShortcutControl(ext.Framework);

			// Set up the CEOs explorer
            m_ceo.Explorer = control.Explorer;
            m_ceo.RefreshServerList();
			return control;
		}

		public bool OpensInNewWindows
		{
			get
			{
				return false;
			}
		}

		public ICmiTask Activate(object context, ICmiExtension extension, CollectionOfICmo theObjects)
		{	

			// Activation returns null without doing anything; all the work happens in
			// CreateViewControl.
			return null; // or return some task...
		}

		#endregion
	}
}
