/*
 * Runs the compare wizard against the extension's supported tree and routes the outcome into the
 * shared ResultView task, which it returns so that view is shown.
 */
namespace Obrotro.CMI.HotfixExtension.Cmos.Management.Task
{
	using System.Windows.Forms;
    using System.Collections.Specialized;
	using Obrotro.CMI.CmiInterface;
    using Obrotro.CMI.HotfixExtension.Cmos.BaseTasks;
	using Obrotro.CMI.HotfixExtension.Wizard;
	using Obrotro.CMI.HotfixExtension.Dialogs;
    using Obrotro.CMI.HotfixExtension.Localisation;

	public class CompareToConfiguration : BaseCompareToConfiguration
	{

		public CompareToConfiguration()
		{
		}

		/// <summary>
		/// Created lazily on the first Instance read and reused after that.
		/// </summary>
		static CompareToConfiguration s_instance;
		public static CompareToConfiguration Instance
		{
			get
			{
				if(s_instance == null)
				{
					s_instance = new CompareToConfiguration();
				}

				return s_instance;
			}
		}

		/// <summary>
		/// Shows CompareWizard modally over a one-node collection. If the wizard ends with anything
		/// but OK, nothing changes and null is returned. On OK, it may show the view-switch notice,
		/// copies the configurations and the missing and extra hotfix results into
		/// ResultView.Instance, and returns that instance.
		/// </summary>
		public override ICmiTask Activate(object context, ICmiExtension extension, CollectionOfICmo theObjects, StringCollection path, ICmiFramework2 framework) 
		{
            CollectionOfCmoTreeNode nodes = new CollectionOfCmoTreeNode();
            nodes.Add(HotfixExtension.Extension.SupportedTree);
			CompareWizard compareWizard = new CompareWizard(nodes, true);
			
			DialogResult wizResult = compareWizard.ShowDialog();
			if( wizResult == DialogResult.OK)
			{
				// Display switching view to result message box, unless the user has selected not to be nagged...
				if(!HotfixExtension.Extension.PersistentData.DoNotShowViewSwitchMessage)
				{
					SwitchingToResult SwitchingToResultDlg = new SwitchingToResult();
					if(SwitchingToResultDlg.ShowDialog() == DialogResult.OK)
					{
						// The "do not show" choice is saved only when the notice closes with OK;
						// any other close leaves the setting as it was.
						HotfixExtension.Extension.PersistentData.DoNotShowViewSwitchMessage = SwitchingToResultDlg.DoNotShow;
					}
				}

				// Results go onto the shared ResultView singleton, so each OK comparison replaces
				// the previous results for all users of that instance.
				ResultView.Instance.HotfixConfigurations  = compareWizard.HotfixConfigurations;
				ResultView.Instance.MissingHotfixes = compareWizard.MissingHotfixes;
				ResultView.Instance.ExtraHotfixes = compareWizard.ExtraHotfixes;

				// When both lists are empty, an information box is shown, but ResultView is still
				// returned.
				if( (compareWizard.MissingHotfixes.Count == 0) && (compareWizard.ExtraHotfixes.Count == 0) )
				{
					string title = LocalisedString.Load("Hotfix_Global_", "$ErrorTitle");
					string message = LocalisedString.Load("Hotfix_Global_", "$ComparisonNoDifference");

					Obrotro.WinFormsControls.Forms.CtxMessageBox.Show
                        (message, title, Obrotro.WinFormsControls.Forms.CtxButton.OK, MessageBoxIcon.Information);
				}

				return ResultView.Instance;
			}

			return null;
		}

		public override string MenuLocationLocalisedName
		{
			get
			{
				return "";
			}
		}

        public override bool CommonTask
        {
            get
            {
                return true;
            }
        }
	}
}
