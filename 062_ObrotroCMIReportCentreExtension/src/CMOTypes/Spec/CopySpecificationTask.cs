using System;
using System.Windows.Forms;
using System.Runtime.Remoting;
using System.Drawing;

using Obrotro.WinFormsControls.Forms;

using Obrotro.CMI.ReportCentre;
using Obrotro.CMI.ReportCentre.Interface.CommonTypes;
using Obrotro.CMI.CmiLib.Types;
using Obrotro.CMI.CmiInterface;

using Obrotro.CMI.ReportCentreExtension.Localisation;
using Obrotro.CMI.ReportCentreExtension.UI;
using Obrotro.CMI.ReportCentreExtension.UI.Dialogs;
using Obrotro.CMI.ReportCentreExtension.UI.Wizard;
using Obrotro.CMI.ReportCentreExtension.ReportGenerator;

namespace Obrotro.CMI.ReportCentreExtension.CMOTypes.Spec
{
	#region Copy Report Task

	/// <summary>
	/// A task to copy report specification.
	/// </summary>
	public class CopySpecificationTask : ICmiTask
	{
        #region --- ICmiTask Implementation ---

        /// <summary>
        /// Get localised name of the task
        /// </summary>
        /// <value>Localised name of the task.</value>
        public string LocalisedName
        {
            get { return LocalisedString.Load("ReportCentre_Task_", "$CopySpecificationTask_Name"); }
        }

        /// <summary>
        /// Get localised description of the task
        /// </summary>
        /// <value>Localised description of the task.</value>
        public string LocalisedDescription
        {
            get { return LocalisedString.Load("ReportCentre_Task_", "$CopySpecificationTask_Description"); }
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
            get { return 50; }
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
            // Activate still loops over every selection, with one save dialog per spec.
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

        #region --- Private Methods ---

        /// <summary>
        /// Proposes a free name, shows the SaveAs dialog on spec, and returns true only when the
        /// user confirms with OK.
        /// </summary>
        private bool GetNameDescription(ReportSpecification spec)
        {

            int attempt;

            // Prepare a first guess new name
            //
            for (attempt = 0; attempt < 4; attempt++)
            {
                // Each pass wraps the current name again: name N becomes $CopyOf(N), then
                // $CopyOf($CopyOf(N)), up to four times. The loop stops at the first name
                // ValidateName accepts, signalled by null.
                spec.Name = LocalisedString.Load("ReportCentre_Global_", "$CopyOf", spec.Name);
                if (spec.ValidateName() == null) // Name ok
                    break;
            }

            // Checked again because the loop also ends after four rejected names. The name is then
            // cleared, so the user has to type one in the dialog.
            if (spec.ValidateName() != null)
                spec.Name = "";

            //Display SaveAs Dialog
            //
            SaveForm saveForm = new SaveForm(
                spec,
                LocalisedString.LoadGlobal("$CopySpecificationTitle"));
            // Cancel or close returns false, and the caller then saves nothing.
            return saveForm.ShowDialog() == DialogResult.OK;
        }
        #endregion

        #region --- Public Methods ---

        /// <summary>
		/// Activate task.
		/// <param name="context">Task context</param>
		/// <param name="extension">Extension from which the task is invoked.</param>
		/// <param name="cmos">CMOs for which the task is invoked.</param>
		/// </summary>
		public ICmiTask Activate(object context, ICmiExtension extension, CollectionOfICmo cmos)
		{
            // Any exception from load, dialog or save is swallowed. No message is shown and the
            // remaining selections are skipped.
            try
            {
                foreach (ICmo icmo in cmos)
                {
                    // The copy is reloaded from storage by report type class and name, so renaming
                    // it never touches the spec shown in the list.
                    Cmo cmo = (Cmo)icmo;

                    // Copy specification
                    ReportSpecification newSpec = ReportSpecification.Load(cmo.Specification.ReportTypeClassName, cmo.Specification.Name);

                    // Written only after OK, under the name chosen in the dialog.
                    if (GetNameDescription(newSpec))
                    {
                        // Save specification
                        newSpec.SaveToFile();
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
