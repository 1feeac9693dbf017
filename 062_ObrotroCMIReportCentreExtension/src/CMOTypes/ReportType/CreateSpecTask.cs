/*
 * Opens the specification wizard for the first selected report-type CMO so the user can create a
 * new named specification without running it. Only Activate does any work. All the other members
 * return fixed values: no icons, no view control, no search, a single selection and priority 1000.
 * Activate first refuses report types that need discovery data when discovery has not yet run. Any
 * exception it raises is caught and shown in a localised error box with the exception message as
 * details, and it always returns null.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Obrotro.CMI.CmiInterface;
using Obrotro.WinFormsControls.Forms;

using Obrotro.CMI.ReportCentre.Interface;
using Obrotro.CMI.ReportCentre.Interface.CommonTypes.ObjectSelector;

using Obrotro.CMI.ReportCentreExtension.Localisation;
using Obrotro.CMI.ReportCentreExtension.UI.Wizard;

namespace Obrotro.CMI.ReportCentreExtension.CMOTypes.ReportType
{
    /// <summary>
    /// Task for generating a new spec from a reptype CMO.
    /// </summary>
    public class CreateSpecTask : ICmiTask
    {
        #region ICmiTask members
        public string LocalisedName
        {
            get
            {
                return LocalisedString.Load("ReportCentre_Task_", "$CreateSpecTask_Name");
            }
        }

        public string LocalisedDescription
        {
            get
            {
                return LocalisedString.Load("ReportCentre_Task_", "$CreateSpecTask_Description");
            }
        }

        public Image LargeIcon
        {
            get { return null; }
        }

        public Image SmallIcon
        {
            get { return null; }
        }

        public string MenuLocationLocalisedName
        {
            get { return ""; }
        }

        public bool OpensInNewWindows
        {
            get { return false; }
        }

        public ICannedSearch SearchQuery
        {
            get { return null; }
        }

        public bool CommonTask
        {
            get { return true; }
        }

        public bool MultiSelectAllowed
        {
            get { return false; }
        }

        public UserControl CreateViewControl(ICmiExtension extension, CollectionOfICmo cmos)
        {
            return null;
        }

        public string MMCNewMenuName
        {
            get { return null; }
        }

        public object SearchOperand
        {
            get { return null; }
        }

        public int TaskPriority
        {
            get{ return 1000; }
        }

        public TaskType TaskType
        {
            get{ return TaskType.Both; }
        }

        public ICmiTask Activate(object cmiContext, ICmiExtension extension, CollectionOfICmo cmos)
        {
            try
            {
                // An empty selection does nothing. Because MultiSelectAllowed is false, only the
                // first CMO is used.
                if (cmos.Count > 0)
                {
                    Cmo cmo = cmos[0] as Cmo;

                    // The discovery flag is read from the extension cast to RCExtension. The same
                    // cast supplies the wizard context below.
                    bool hasBeenDiscovered = (extension as RCExtension).DiscoveryHasBeenRun;
                    // When HasSelectionTypeAttribute reports attributes on the report type and
                    // discovery has not run, the wizard is not opened and only an error box is
                    // shown.
                    if (SelectionTypeAttribute.HasSelectionTypeAttribute(cmo.ReportType) && !hasBeenDiscovered)
                    {
                        CtxMessageBox.Show(LocalisedString.Load("ReportCentre_Global_", "$Wizard_RequiresDiscovery"),
                                           LocalisedString.Load("ReportCentre_Global_", "$MessageDialogCaption"),
                                           CtxButton.OK, MessageBoxIcon.Error);
                    }
                    else
                    {
                        // The context is set up for a new, named specification that is not run
                        // when the wizard finishes.
                        SpecContext context = new SpecContext(cmiContext, extension as RCExtension);
                        context.RunNow = false;

                        context.NewSpecification = true;
                        context.NamedSpecification = true;

                        string taskName = LocalisedString.Load("ReportCentre_Task_", "$CreateSpecTask_WizardTitle");
                        // The wizard title joins the localised task title and the CMO name through
                        // the composite-title format string.
                        context.WizardDefaultTitle = LocalisedString.Load("ReportCentre_Global_", "$Wizard_CompositeTitle", taskName, cmo.Name);

                        // ShowDialog is modal and its result is ignored, so Activate returns only
                        // after the wizard closes.
                        UI.Wizard.Wizard wizard = new UI.Wizard.Wizard(context, cmo.ReportTypeInstance, false);
                        wizard.ShowDialog();
                    }
                }
            }
            catch (Exception e)
            {
                string dlgCaption = LocalisedString.Load("ReportCentre_Global_", "$MessageDialogCaption");
                // The error box shows a fixed localised message, with the exception's Message as
                // the details.
                string msgText = LocalisedString.Load("ReportCentre_Error_", "$CreateSpec_Message");
                string details = e.Message;
                CtxMessageBox.Show(msgText, dlgCaption, CtxButton.OK, CtxButton.OK,
                    MessageBoxIcon.Error, details, false, null);
            }

            // Returning null hands no follow-on task back to the caller.
            return null;
        }
        #endregion
    }
}
