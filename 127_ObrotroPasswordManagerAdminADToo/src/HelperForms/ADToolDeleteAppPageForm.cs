/*
 * Deletes one page from its parent application in storage. ProcessTask rereads the parent
 * application by ParentApplication.Name and finds the page whose Guid matches the inherited
 * entityInfo. It removes that page and writes the whole application back through
 * ApplicationManager, which reports progress through ShowCurrentStatus. ParentApplication must be
 * set before the task runs.
 */
#region Using Directives
using System;
using System.ComponentModel;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;

using Obrotro.PasswordManager.Admin.Entities;
using Obrotro.PasswordManager.Admin.BusinessLayer;
using Obrotro.PasswordManager.Admin.Entities.Exceptions;
using Obrotro.PasswordManager.Admin.Utilities.Exceptions;
using Obrotro.PasswordManager.Admin.CommonUI.Helpers;
using Obrotro.PasswordManager.Admin.CommonUI.Data;    
using Obrotro.PasswordManager.Admin.CommonUI;
using Obrotro.PasswordManager.Admin.ADTool.Enumerations;
using Obrotro.PasswordManager.Admin.Utilities.Validations;
#endregion

namespace Obrotro.PasswordManager.Admin.ADTool.HelperForms
{
	#region Using Directives
	#endregion

	/// <summary>
	/// This class provides the behavior to delete a page from its
	/// parent application: it reads the parent application by name,
	/// removes the matching page and updates the application.
	/// </summary>
	internal class ADToolDeleteAppPageForm : Obrotro.PasswordManager.Admin.ADTool.HelperForms.ADToolDeleteForm
	{
		/// <summary>
		/// Designer required object
		/// </summary>
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Only the Name of this application is used, to look up the stored copy.
		/// </summary>
		private IApplication parentApplication = null;

		public ADToolDeleteAppPageForm() : base()
		{
			InitializeComponent();
		}

		public IApplication ParentApplication
		{
			get { return parentApplication; }
			set { parentApplication = value; }
		}

		protected override void Dispose(bool disposing)
		{
			if ( disposing )
			{
				if( components != null )
                {
					components.Dispose();
                }
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
	
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ADToolDeleteAppPageForm));
			// 
			// labelPrompt
			// 
			// 
			// labelObjectName
			// 
			// 
			// progressStatus
			// 
			//
			// DeleteAppPageForm
			// 
			this.SuspendLayout();
			this.labelPrompt.Name = "labelPrompt";
			this.labelObjectName.Name = "labelObjectName";
			this.progressStatus.Name = "progressStatus";
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
			this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
			this.Name = "ADToolDeleteAppPageForm";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
			this.Text = resources.GetString("$this.Text");
			this.ResumeLayout(false);

		}
		#endregion

		#region overridden methods
		protected override TaskStatus ProcessTask()
		{
			UpdateProgress progressHandler = new UpdateProgress(ShowCurrentStatus);
			try
			{
                IApplicationManager appManager = new ApplicationManager();
                // Reading by name gives the stored copy that is edited and written back. A null
                // ParentApplication throws here and is handled by the catch below.
                IApplication application = appManager.ReadApplicationByName(StorageReference, this.ParentApplication.Name, false);
                IPage appPage = null;

                if (application.Pages != null)
                {
                    foreach (IPage eachPage in application.Pages)
                    {
                        // Guids are compared lowercased, so "AB12" matches "ab12". entityInfo must
                        // be an IPage or the cast throws.
                        if (eachPage.Guid.ToLower() == ((IPage)entityInfo).Guid.ToLower())
                        {
                            appPage = eachPage;
                            break;
                        }
                    }
                }

                // A null Pages list also ends here, so Remove below never sees a null list. A page
                // that is not found shows an error but still reports SUCCEEDED.
                if (appPage == null)
                {
                    Display.Error("EntityNotFound.ApplicationForm");
                    return TaskStatus.SUCCEEDED;
                }

                application.Pages.Remove(appPage);
                application.Validate(new ValidationIssueList());
                // Progress notifications from the update go to ShowCurrentStatus.
                appManager.UpdateApplication(StorageReference, application, progressHandler);

				return TaskStatus.SUCCEEDED;
			}
			catch(Exception ex)
			{
				if (progressStatus.Visible == true)
					progressStatus.Visible = false;
				// Any display action other than NONE gives SUCCEEDED, and only NONE gives FAILED.
				if (Obrotro.PasswordManager.Admin.CommonUI.Helpers.Helper.ProcessGeneralException(ex) != Obrotro.PasswordManager.Admin.CommonUI.Helpers.Helper.DisplayAction.NONE)
					return TaskStatus.SUCCEEDED;
				else
					return TaskStatus.FAILED;
			}
		}
		#endregion
	}
}
