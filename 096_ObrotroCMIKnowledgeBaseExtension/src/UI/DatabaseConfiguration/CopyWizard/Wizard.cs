/*
 * A two-page wizard: the first page lists candidate farms and raises SourceChanged whenever its
 * selection changes. The wizard's handler then reads the chosen farm's company database, keeps
 * clones of its configuration and credentials in its fields, and hands them to the summary page
 * for display. Finish is accepted only once a configuration has been taken, and it then sets the
 * dialog result to OK.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.CmiLib.CustomControls.PropertyEditor;
using Obrotro.CMI.KnowledgeBaseExtension.Localisation;
using Obrotro.CMI.KnowledgeBaseExtension.Types;
using Obrotro.CMI.KnowledgeBaseExtension.UI.Controls;
using Farm = Obrotro.CMI.KnowledgeBaseExtension.CmoTypes.Farm;

namespace Obrotro.CMI.KnowledgeBaseExtension.UI.DatabaseConfiguration.CopyWizard
{
	/// <summary>
	/// Copies the knowledge database configuration of another farm to a farm: the administrator picks
	/// the source farm, sees its configuration and finishes. DBConfiguration and DBCredentials then hold
	/// copies of the source farm's settings; nothing is written to either farm here.
	/// </summary>
	internal class Wizard : WizardDialog
	{
		private readonly SourceFarmPage m_sourcePage;
		private readonly ConnectionSummaryPage m_summaryPage;
		private DBConfiguration m_DBConfig;
		private DBCredentials m_DBCredentials;

		public Wizard(ICmiFramework3 framework, Farm.Cmo destinationFarm, CollectionOfICmo sourceFarms)
		{
			Text = LocalisedString.Load("KnowledgeCenterExtension_Global_", "$CopyDatabaseWizardTitle", destinationFarm.Name);
			m_sourcePage = new SourceFarmPage(sourceFarms);
			m_summaryPage = new ConnectionSummaryPage();
			// Without this subscription the fields stay null and OnFinish refuses every attempt.
			m_sourcePage.SourceChanged += new EventHandler(OnSourceChangedHandler);
			AddPage(m_sourcePage);
			AddPage(m_summaryPage);
		}

		public DBConfiguration DBConfiguration
		{
			get { return m_DBConfig; }
		}

		public DBCredentials DBCredentials
		{
			get { return m_DBCredentials; }
		}

		private void OnSourceChangedHandler(object sender, EventArgs e)
		{
			Farm.Cmo source = m_sourcePage.SourceFarm;
			if (source == null)
			{
				// Clearing both stops Finish from accepting the settings of a farm that is no
				// longer selected.
				m_DBConfig = null;
				m_DBCredentials = null;
				return;
			}
			CompanyDatabase database = source.AlertScope.CompanyDatabase;
			m_DBConfig = database.DBConfig.Clone();
			// A farm with no stored credentials still yields a new, non-null DBCredentials, so
			// DBCredentials is non-null whenever DBConfiguration is.
			m_DBCredentials = database.DBCredentials == null ? new DBCredentials() : database.DBCredentials.Clone();
			// The summary page gets the same objects this wizard exposes, not further copies.
			m_summaryPage.DBConfiguartion = m_DBConfig;
			m_summaryPage.DBCredentials = m_DBCredentials;
		}

		protected override bool OnFinish(EventArgs e)
		{
			// No source farm has been taken yet, so returning false here skips setting
			// DialogResult to OK.
			if (m_DBConfig == null)
			{
				return false;
			}
			DialogResult = DialogResult.OK;
			return base.OnFinish(e);
		}

		/// <summary>
		/// The farms whose configuration can be copied; Next is offered once one is chosen.
		/// </summary>
		private class SourceFarmPage : PageBase
		{
			private readonly CboListBox u_farmListBox;
			public event EventHandler SourceChanged;

			public SourceFarmPage(CollectionOfICmo sourceFarms)
			{
				WizardPageTitle = LocalisedString.Load("KnowledgeCenterExtension_Global_", "$CopyDatabaseSourceTitle");
				WizardStepCaption = WizardPageTitle;
				WizardPageDescription = LocalisedString.Load("KnowledgeCenterExtension_Global_", "$CopyDatabaseSourceDescription");

				u_farmListBox = new CboListBox();
				u_farmListBox.Dock = DockStyle.Fill;
				u_farmListBox.SelectionMode = SelectionMode.One;
				foreach (ICmo farm in sourceFarms)
				{
					u_farmListBox.AddCbo(farm);
				}
				u_farmListBox.SelectedIndexChanged += new EventHandler(OnSelectedIndexChangedHandler);
				Controls.Add(u_farmListBox);
			}

			public Farm.Cmo SourceFarm
			{
				// The as cast gives null both when nothing is selected and when the selected item
				// is not a Farm.Cmo.
				get { return u_farmListBox.SelectedCbo as Farm.Cmo; }
			}

			public override void PageActivate(EditorNavigation navigation)
			{
				base.PageActivate(navigation);
				if (HostDialog != null)
				{
					// Next is recomputed on each activation, so coming back to this page shows it
					// matching the current selection.
					HostDialog.EnableButton(EditorButton.Next, SourceFarm != null);
				}
			}

			public override bool PageValidate(EditorNavigation navigation)
			{
				// Leaving the page without a farm is refused, in addition to the disabled Next
				// button.
				return SourceFarm != null;
			}

			private void OnSelectedIndexChangedHandler(object sender, EventArgs e)
			{
				// The event is raised before Next is updated, so the wizard's copies already match
				// the new farm by the time Next becomes available.
				if (SourceChanged != null)
				{
					SourceChanged(this, EventArgs.Empty);
				}
				if (HostDialog != null)
				{
					HostDialog.EnableButton(EditorButton.Next, SourceFarm != null);
				}
			}
		}
	}
}
