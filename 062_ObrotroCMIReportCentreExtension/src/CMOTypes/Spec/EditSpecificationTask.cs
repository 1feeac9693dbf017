using System;
using System.Drawing;
using System.Windows.Forms;

using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.ReportCentreExtension.Localisation;
using Obrotro.CMI.ReportCentreExtension.UI.Wizard;
using Obrotro.CMI.ReportCentre.Interface.CommonTypes.ObjectSelector;

namespace Obrotro.CMI.ReportCentreExtension.CMOTypes.Spec
{
	#region Edit Spec Task

	/// <summary>
	/// Task for editing existing specification.
	/// </summary>
	class EditSpecificationTask : ICmiTask
    {
        #region --- ICmiTask Implementation ---

        /// <summary>
        /// Localised name of the task
        /// </summary>
        /// <value>Localised name of the task.</value>
        public string LocalisedName
        {
            get { return LocalisedString.Load("ReportCentre_Task_", "$EditSpecificationTask_Name"); }
        }

        /// <summary>
        /// Localised description of the task
        /// </summary>
        /// <value>Localised description of the task.</value>
        public string LocalisedDescription
        {
            get { return LocalisedString.Load("ReportCentre_Task_", "$EditSpecificationTask_Description"); }
        }

        /// <summary>
        /// 32x32 icon representing the task
        /// </summary>
        public Image LargeIcon
        {
            get { return null; }
        }

        /// <summary>
        /// 16x16 icon representing the task
        /// </summary>
        public Image SmallIcon
        {
            get { return null; }
        }

        /// <summary>
        /// Menu location localised name.
        /// </summary>
        /// <value>
        /// Menu location localised name.
        /// </value>
        public string MenuLocationLocalisedName
        {
            get { return ""; }
        }

        /// <summary>
        /// Task priority - used to set importance of individual task in tabular display.
        /// </summary>
        /// <value>Task priority.</value>
        public int TaskPriority
        {
            get { return 60; }
        }

        /// <summary>
        /// Whether task opens in new windows or not.
        /// </summary>
        /// <value>
        /// <c>true</c> if task opens in new windows; otherwise, <c>false</c>.
        /// </value>
        public bool OpensInNewWindows
        {
            get { return false; }
        }

        /// <summary>
        /// Gets the search query.
        /// </summary>
        /// <value>The search query.</value>
        public ICannedSearch SearchQuery
        {
            get { return null; }
        }

        /// <summary>
        /// Gets whether this is a common task
        /// </summary>
        public bool CommonTask
        {
            get { return true; }
        }

        /// <summary>
        /// Gets a value indicating whether [multi select allowed].
        /// </summary>
        /// <value><c>true</c> if [multi select allowed]; otherwise, <c>false</c>.</value>
        public bool MultiSelectAllowed
        {
            get { return false; }
        }

        /// <summary>
        /// Creates the view control.
        /// </summary>
        /// <param name="extension">The extension.</param>
        /// <param name="cmos">The cmos.</param>
        public UserControl CreateViewControl(ICmiExtension extension, CollectionOfICmo cmos)
        {
            return null;
        }

        /// <summary>
        /// MMC New Menu's name
        /// </summary>
        public string MMCNewMenuName
        {
            get { return null; }
        }

        /// <summary>
        /// Search operand
        /// </summary>
        public object SearchOperand
        {
            get { return null; }
        }

        /// <summary>
        /// Type of task
        /// </summary>
        public TaskType TaskType
        {
            get { return TaskType.Display; }
        }

        #endregion

        #region --- Public Methods ---

        /// <summary>
		/// Activate task.
		/// </summary>
		/// <param name="cmiContext">Task context.</param>
		/// <param name="extension">Extension from which the task is invoked.</param>
		/// <param name="cmos">CMOs for which the task is invoked.</param>
		public ICmiTask Activate(object cmiContext, ICmiExtension extension, CollectionOfICmo cmos)
		{
            // Errors anywhere in the edit are swallowed, and Activate returns null without a
            // message.
            try
            {

                // An empty selection does nothing. Otherwise only the first CMO is edited,
                // matching MultiSelectAllowed false.
                if (cmos.Count > 0)
                {
                    Cmo selectionCmo = cmos[0] as Cmo;
                    // extension must be an RCExtension. Any other type makes this null, and the
                    // exception that follows ends in the catch below.
                    bool discoveryHasBeenRun = (extension as RCExtension).DiscoveryHasBeenRun;
                    // Report types carrying SelectionTypeAttribute need discovery results. Until
                    // discovery has run, the wizard is refused with a stop message and nothing is
                    // opened.
                    if (SelectionTypeAttribute.HasSelectionTypeAttribute(selectionCmo.Specification.ReportType.GetType()) && !discoveryHasBeenRun)
                    {
                        // this is a request for a specification or schedule that's OU or site based so we need to have valid objects
                        Obrotro.WinFormsControls.Forms.CtxMessageBox.Show(LocalisedString.Load("ReportCentre_Global_", "$Wizard_RequiresDiscovery"), LocalisedString.Load("ReportCentre_Global_", "$MessageDialogCaption"), Obrotro.WinFormsControls.Forms.CtxButton.OK, MessageBoxIcon.Stop);
                        return null;
                    }

                    Obrotro.CMI.ReportCentreExtension.UI.Wizard.SpecContext context =
                        new Obrotro.CMI.ReportCentreExtension.UI.Wizard.SpecContext(cmiContext, (extension as RCExtension));

                    // The wizard edits a copy, so Cancel leaves the listed spec untouched.
                    context.Specification = ReportSpecification.Copy(((Cmo)cmos[0]).Specification);

                    SpecificationEditor specEditorWizard =
                        new SpecificationEditor(context);

                    // Only OK sends a Changed notification, so the console refreshes just that
                    // CMO.
                    if (specEditorWizard.ShowDialog() == DialogResult.OK)
                    {
                        (extension as RCExtension).Framework.NoteCmoChanged(cmos[0], NotificationFlags.Changed);
                    }
                }
            }
            catch
            {
            }

            return null;
		}

		#endregion
	}

	#endregion
}
