using System;
using System.Drawing;
using System.Windows.Forms;
using Obrotro.CMI.CmiInterface;
using Obrotro.WinFormsControls.Forms;
using Obrotro.CMI.ReportCentreExtension.Localisation;
using Obrotro.CMI.ReportCentreExtension.UI.Wizard;
using Obrotro.CMI.ReportCentreExtension.UI;
using Obrotro.CMI.ReportCentre.Interface;
using Obrotro.CMI.ReportCentre.Interface.CommonTypes;
using Obrotro.CMI.ReportCentre.Interface.CommonTypes.ObjectSelector;

namespace Obrotro.CMI.ReportCentreExtension.CMOTypes.ReportType
{
	/// <summary>
	/// Task that generates a report from a report type through the wizard.
	/// </summary>
	public class GenerateTask : ICmiTask
	{
		#region Properties
		/// <value>A string which is used to label the task in the CMI UI.</value>
		public string LocalisedName 
		{
			get {return LocalisedString.Load("ReportCentre_ReportTypeGenerateTask_", "$Name");}
		}

		/// <value>A string which is used to show what the task does in the CMI UI.</value>
		public string LocalisedDescription
		{
			get{return LocalisedString.Load("ReportCentre_ReportTypeGenerateTask_", "$Description");}
		}

		/// <value>An Image type that points to a 32x32 icon to be used in large icon views.</value>
		public Image LargeIcon
		{
			get {return null;}
		}

		/// <value>An Image type that points to a 16x16 icon to be used in detail icon views.</value>
		public Image SmallIcon
		{
			get{return null;}
		}

		/// <value>A string which indicates where in the task menu the task should be inserted.</value>
		public string MenuLocationLocalisedName
		{
			get{return "";}
		}

        public int TaskPriority
        {
            // Highest of the shown task priorities: 1000 against 100, 80 and 10.
            get { return 1000; }
        }

		/// <value>A bool flag which shows whether a new MMC window should be opened to receive results (true), or the current window used (false).</value>
		public bool OpensInNewWindows
		{
			get{return false;}
		}

		/// <value>A CannedSearch object which can be used by the CMI when returning the results of this task.</value>
		public ICannedSearch SearchQuery
		{
			get{return null;}
		}

		/// <value>A bool flag indicating whether this task is accessible via the ToolçMST rather than just the Action menu.</value>
		public bool CommonTask
		{
			get{return true;}
		}

		/// <value>A bool flag that indicates whether the task should be enabled in the CMI when multiple CMOs are selected.</value>
		public bool MultiSelectAllowed
		{
			get{return false;}
		}

		/// <summary>Create a UserControl to display this task's results</summary>
		/// <param name="extension">The extension that creates this control.</param>
		/// <param name="cmos">A collection of CMOs for which the control will display views.</param>
		public UserControl CreateViewControl (ICmiExtension extension, CollectionOfICmo cmos)
		{
			return null;
		}

		/// <value>A string which specifies what the tasks would appear as in the MMC New menu.</value>
		public string MMCNewMenuName
		{
			get{return null;}
		}

		/// <value>An object which specifies what should be input by the user when using the task in conjunctionafter pressing the search button in the CMI.</value>
		public object SearchOperand
		{
			get{return null;}
		}
    

        /// <value>Specifies the type of CmiTask that this is..</value>
        public Obrotro.CMI.CmiInterface.TaskType TaskType 
        {
            get { return Obrotro.CMI.CmiInterface.TaskType.CmiDefault; }
        }
		#endregion

		#region ICmiTask Members
 
		/// <summary> Activate a specified instance of the ICmiTask.
		/// </summary>
		/// <param name="extension">The extension which has been asked to activate this ICmiTask.</param>
		/// <param name="cmos">The CMO's on which to activate this task.</param>
		/// <returns>An new instance of the ICmiTask, or null.</returns>
		public ICmiTask Activate(object cmiContext, ICmiExtension extension, CollectionOfICmo cmos)
		{
			try
			{
				// An empty selection does nothing; with several items only the first is used.
				if(cmos.Count > 0)
				{
					Cmo cmo = cmos[0] as Cmo;
					
					// for backward compatibility reasons
					// if the report likely uses an object selecion property and it has not been run yet then prompt to run it
					bool rediscoveryRun = (extension as RCExtension).DiscoveryHasBeenRun;

					// Report types carrying a selection type attribute need discovery to have run
					// first. Without it, an error is shown and no wizard opens.
					if(SelectionTypeAttribute.HasSelectionTypeAttribute(cmo.ReportType) && (!rediscoveryRun))
					{
						CtxMessageBox.Show(LocalisedString.Load ("ReportCentre_Global_", "$Wizard_RequiresDiscovery"), LocalisedString.Load ("ReportCentre_Global_", "$MessageDialogCaption"), CtxButton.OK, MessageBoxIcon.Error);
						return null;
					}

					// The context carries the host's context object and the extension through the
					// wizard.
					SpecContext wizardContext = new SpecContext(cmiContext, extension as RCExtension);
					wizardContext.RunNow = true;
					wizardContext.NewSpecification = true;
					wizardContext.NamedSpecification = true;

					string defaultWizardTitle = LocalisedString.Load("ReportCentre_ReportTypeGenerateTask_", "$WizardTitle");
                    // The title combines the generic wizard title with the report type's localised
                    // name through the composite format string.
                    wizardContext.WizardDefaultTitle = LocalisedString.Load("ReportCentre_Global_", "$Wizard_CompositeTitle", defaultWizardTitle, cmo.Name);						
					// ReportTypeInstance builds a fresh object on each read, so the wizard works
					// on its own instance. ShowDialog blocks until the wizard closes.
					new Wizard(wizardContext, cmo.ReportTypeInstance, true).ShowDialog();
				}
			}
			catch(Exception ex)
			{
				CtxMessageBox.Show(ex.Message, LocalisedString.Load ("ReportCentre_Global_", "$MessageDialogCaption"), CtxButton.OK, MessageBoxIcon.Error);
			}
			return null;
		}
		#endregion
	}
}
