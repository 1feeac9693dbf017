using System;
using System.Windows.Forms;
using Obrotro.CMI.PSE.Core.ServiceManager;

using Obrotro.CMI.PSE.Assembly;
using Obrotro.CMI.PSE.BaseClasses;
using Obrotro.CMI.PSE.Core.Classes;
using static Obrotro.CMI.PSE.Core.ServiceManager.Services;
using Obrotro.CMI.PSE.Interfaces;
using Obrotro.CMI;
using Obrotro.CMI.CmiInterface;

using Exception = System.Exception;

namespace Obrotro.CMI.PSE.BaseClasses
{
	// Base class for Property Dialog Tasks.
	public abstract class PropertyTaskBase : TaskBase, IPropertyEditTask, ICancellable
	{
		/// <summary>
		/// Property tasks are always single-select common tasks; only the subsystem and resource
		/// keys vary.
		/// </summary>
		protected PropertyTaskBase(
			Core.ServiceManager.Resources.PSESubsystem localSubsystem, 
			string localLocalisedNameKey,
			string localLocalisedDescriptionKey)
			: base(IsMultiSelectable.No, IsACommonTask.Yes, 
			localSubsystem, localLocalisedNameKey, localLocalisedDescriptionKey)
		{
			TaskType = TaskType.PropertyPages;
		}

		[Obsolete("Use the PSESubsystem version of this constructor.")]
		protected PropertyTaskBase(
			string globalLocalisedNameKey, 
			string globalLocalisedDescriptionKey)
			: base(IsMultiSelectable.No, IsACommonTask.Yes, 
				   globalLocalisedNameKey, globalLocalisedDescriptionKey)
		{
			TaskType = TaskType.PropertyPages;
		}	

		#region Public Properties
		/// <summary>
		/// Signal what property pages should be expanded by the MMC Framework
		/// when this Task is selected.
		/// </summary>
		public ExpandPropertyPages ExpandedPages
		{
			get
			{
				return m_expandPropertyPages;
			}
			protected set
			{
				m_expandPropertyPages = value;
			}
		}

		/// <summary>
		/// Signals that the property pages to the right of the PSE property
		/// pages should be shown when the PSE property dialog opens.
		/// </summary>
		public bool ShowMMCProperties
		{
			get { return m_showMMCProperties; }
			protected set { m_showMMCProperties = value; }
		}

		/// <summary>
		/// Optional setting that indicates what PageID should be shown when
		/// the Property Dialog is opened.
		/// This is useful if multiple Property Dialog Editors are sharing the
		/// same Property Dialog to provide an unique starting page for each
		/// Task.
		/// </summary>
		public string StartingPageID
		{
			get { return m_startingPageId; }
			protected set { m_startingPageId = value; }
		}
		#endregion


		#region Protected Properties
		protected IDataModel Model
		{
			get { return m_model; }
		}
		#endregion

		#region IPropertyEditTask Implementation
		/// <summary>
		/// The default returns the shared null model, so a task that does not override this still
		/// has an object behind Model.
		/// </summary>
		public virtual IDataModel CreateDataModel(CollectionOfICmo cmos, ICmiExtension extension, ICmiFramework2 framework)
		{
			return NullDataModel.Instance;
		}

		public virtual IPageManager CreatePageManager(IPropertyDialog editor, ICmiExtension extension, ICmiFramework2 framework)
		{
			return NullPageManager.Instance;
		}

		/// <summary>
		/// Relies on m_model still being set, which is why ClosedHandler calls this before it
		/// clears the model.
		/// </summary>
		public virtual void DialogCanceled()
		{
			m_model.DialogCanceled();
		}

		public virtual void AddPropertyPages(IPropertyDialog editor, CollectionOfICmo theObjects, ICmiExtension extension, ICmiFramework2 framework)
		{
			using (Profiler.Section("AddPropertyPages"))
			{
				if (editor == null)
					throw new ArgumentNullException("editor");
				if (extension == null)
					throw new ArgumentNullException("extension");

				// We must set/hold this so that we don't lose
				// the calling context later.
				m_extension = (Extension)extension;

                // If any page blocks, it will hang the editor window, because the editor window will pause processing
                // MMC Events, which blocks the main UI thread.
                m_extension.PauseEventProcessing();
                // Recorded so ClosedHandler resumes event processing exactly once, including on
                // the early failure path below.
                m_queuePaused = true;

				try
				{
					m_model = this.CreateDataModel(theObjects, extension, framework);
					m_pageMgr = this.CreatePageManager(editor, extension, framework);
				}
				catch (Exception e)
				{
					// If the model or page manager cannot be built, the error is shown and the
					// dialog is closed as soon as it loads. ClosedHandler is then called directly
					// with a null sender, so it resumes events and disposes whatever was created,
					// but does not call DialogCanceled.
					Services.Exception.DisplayExceptionError(m_extension, e, "$ErrorLoadPropertyPages", FailureErrorTitle);
					Form editorForm = editor as Form;
					if (editorForm != null)
						editorForm.Load += delegate { editorForm.Close(); };
					ClosedHandler(null, null);
					return;
				}

				// Before adding any page, attach the custom close for null'ing our data
				// members. Otherwise, if we fail to add any pages, we will not null our data
				// members for GC.
				editor.Closed += new EventHandler(ClosedHandler);

				// A failure while building the page list is reported but not rethrown, so the
				// dialog stays open with whatever pages were added.
				try
				{
					m_pageMgr.CreatePageList(editor);
				}
				catch (Exception e)
				{
					// Dump exception
					Services.Exception.DumpException(e);
					Services.Message.ShowError(m_extension, "$ErrorLoadPropertyPages");
				}
			}
		}

		/// <summary>
		/// Returns false instead of throwing; the message uses the FailureErrorText and
		/// FailureErrorTitle set by the derived task.
		/// </summary>
		public virtual bool Commit(ICmiExtension extension, ICmiFramework2 framework)
		{
			if (extension == null)
				throw new ArgumentNullException("extension");

			try
			{
				m_model.Commit();
				return true;
			}
			catch (Exception e)
			{
				Services.Exception.DisplayExceptionError((Core.Extension.CMIExtension)extension, e, FailureErrorText, FailureErrorTitle);
				return false;
			}
		}

		public virtual void CommitFailed(ICmiExtension extension, ICmiFramework2 framework)
		{
			m_model.Rollback();
		}

		public virtual void CommitSucceeded(ICmiExtension extension, ICmiFramework2 framework)
		{
			m_model.CommitSucceeded();
		}
		#endregion

		// Add ICancellable implementation to get called.
		public virtual void UserCancelled(bool rollback)
		{
			m_model.UserCanceled(rollback);
		}

		#region Event Handlers

		/// <summary>
		/// Handler for the Closed event of the property dialog form.
		/// This is used to perform cleanup after the dialog is gone.
		/// This also sets Data memebers to null for garbage clean up.
		/// </summary>
		protected virtual void ClosedHandler(object sender, EventArgs e)
		{
			// Set when anything is disposed, so a forced collection happens only when there was
			// something to release.
			bool dispose = false;

            if (m_queuePaused)
            {
                m_extension.ResumeEventProcessing();
                m_queuePaused = false;
            }

			// The page manager is told about the close before it and the model are disposed.
			if (m_pageMgr != null)
				m_pageMgr.OnClose();

			Form theForm = sender as Form;
			if (theForm != null)
			{
				// Any result other than OK, including closing from the title bar, counts as a
				// cancel.
				if (theForm.DialogResult != DialogResult.OK)
					DialogCanceled();
			}

			IDisposable d = m_pageMgr as IDisposable;
			if (d != null)
			{
				d.Dispose();
				dispose = true;
			}
			m_pageMgr = null;
			
			d = m_model as IDisposable;
			if (d != null)
			{
				d.Dispose();
				dispose = true;
			}
			m_model = null;

			IPropertyDialog dlg = sender as IPropertyDialog;
			if (dlg != null)
			{
				// Detaching removes the dialog's reference to this task, so the closed dialog no
				// longer holds it.
				dlg.Closed -= new EventHandler(ClosedHandler);
			}

			if (dispose)
				GC.Collect();
		}
		#endregion

		#region Private Members
		private IPageManager m_pageMgr = null;
		private IDataModel m_model = null;
		private string m_startingPageId = null;
		private ExpandPropertyPages m_expandPropertyPages = ExpandPropertyPages.None;
		private bool m_showMMCProperties = false;
		private Extension m_extension = null;
		private bool m_queuePaused = false;
		#endregion
	}
}
