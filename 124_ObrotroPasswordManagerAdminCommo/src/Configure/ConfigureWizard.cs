/*
 * Runs a one-page wizard that asks for a data store folder. It proposes the current store's
 * location or, when there is none, the DataStoreDirectory app setting. The page will not move on
 * with a blank path unless the user cancels. On finish the folder is made a data store and
 * checked, and only then set as the global storage reference; any failure keeps the wizard open.
 */
using System.Configuration;
using System.Windows.Forms;
using Obrotro.PasswordManager.Admin.BusinessLayer;
using Obrotro.PasswordManager.Admin.CommonUI.Data;
using Obrotro.PasswordManager.Admin.CommonUI.Helpers;
using Obrotro.PasswordManager.Admin.CommonUI.Wizard;

namespace Obrotro.PasswordManager.Admin.CommonUI.Configure
{
	/// <summary>
	/// Chooses the data store of the environment: a folder, which becomes a data store when it is
	/// not one yet.
	/// </summary>
	public class ConfigureWizard : WizardForm
	{
		/// <summary>Setting that proposes the data store folder.</summary>
		public const string DataStoreSetting = "DataStoreDirectory";

		private readonly DataStorePage storePage = new DataStorePage();

		public ConfigureWizard()
		{
			Text = Globals.LocalizedStrings.Load("PasswordManager", "_ConfigAndLoadDataTask");
			Pages.Add(storePage);
		}

		protected override bool OnFinish()
		{
			IStorageReference sRef = new StorageReference(storePage.Location);
			try
			{
				// Create is called for every location, whether or not it is already a store; any
				// exception is reported and finishing is refused.
				sRef.Create();
			}
			catch (System.Exception ex)
			{
				Helper.ProcessGeneralException(ex);
				return false;
			}
			if (!Helper.CheckDataStore(sRef, false))
				return false;
			// Reached only after creation and the check both succeed, so a failed attempt leaves
			// the previous reference in place.
			Globals.DataContainer.StorageReference = sRef;
			return true;
		}

		private class DataStorePage : PageBase
		{
			private readonly TextBox locationBox = new TextBox();

			public DataStorePage()
			{
				WizardPageTitle = Globals.LocalizedStrings.Load("PasswordManager_Prop_", "DataStore_Title");
				WizardHeaderDescription = Globals.LocalizedStrings.Load("PasswordManager_Prop_", "DataStore_Description");
				Rows.Add(this, "DataStore_Location", locationBox, 0);
				Button browse = new Button();
				browse.Text = Globals.LocalizedStrings.Load("PasswordManager_Button_", "Browse");
				browse.SetBounds(345, 40, 75, 23);
				browse.Anchor = AnchorStyles.Top | AnchorStyles.Right;
				browse.Click += delegate
				{
					FolderBrowserDialog dialog = new FolderBrowserDialog();
					dialog.SelectedPath = locationBox.Text;
					if (dialog.ShowDialog(this) == DialogResult.OK)
						locationBox.Text = dialog.SelectedPath;
				};
				Controls.Add(browse);
				IStorageReference current = ValueData.StoreInfo;
				// With no current store and no setting, the box starts empty, and validation then
				// demands a value.
				locationBox.Text = current != null ? current.Location : ConfigurationManager.AppSettings[DataStoreSetting];
			}

			public string Location
			{
				// The text is trimmed, so a path of only spaces counts as blank.
				get { return locationBox.Text.Trim(); }
			}

			public override bool PageValidate(EditorNavigation navigation)
			{
				if (navigation == EditorNavigation.Cancel || Location.Length > 0)
					return true;
				Display.Error("DataStoreLocationCannotBeBlank");
				locationBox.Focus();
				return false;
			}
		}
	}
}
