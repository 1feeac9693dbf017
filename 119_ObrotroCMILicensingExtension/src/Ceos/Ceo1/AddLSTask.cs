/*
 * Supplies the add-license-server task for the Ceo: a localised name and description, an action
 * task type with priority 60, and no icons, search or view control. Activating it opens the add
 * dialog modally over the extension's main window. The Ceo given at construction is passed on, so
 * the dialog can push a newly verified server into the Ceo's explorer.
 */
using System;
using System.Windows.Forms;
using Obrotro.CMI.LicensingExtension.Localisation;  

namespace Obrotro.CMI.LicensingExtension.Ceos.Ceo1
{
	using Obrotro.CMI.CmiInterface;

    [Serializable()]	
	class AddLSTask : ICmiTask
	{
		Ceo m_Ceo;
		#region Constructors

		public AddLSTask(Ceo ceo)
		{
			m_Ceo = ceo;
		}

		#endregion

		#region ICmiTask Members


		public string LocalisedName
		{
			get
			{
				return LocalisedString.Load("$AddLicenseServer");
			}
		}

		public string LocalisedDescription
		{
			get
			{
				return LocalisedString.Load("$AddLicenseServerDesc");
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
				// make this a common task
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
				return TaskType.Action;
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
			return null;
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
			// The extension argument is cast without a check, so Activate needs this library's
			// Extension type. ShowDialog blocks until the dialog closes, and the task always
			// returns null.
			Extension ext = ((Extension)extension);

			Form f = new Ceos.Ceo1.AddLicenseServerForm(ext, m_Ceo);
			f.ShowDialog(ext.MainWindow);
			return null; // or return some task...
		}

		#endregion
	}
}
