using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;
using System.Collections.Generic;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.CmiLib.CustomControls.PropertyEditor;
using Obrotro.CMI.PSE.BaseClasses;
using static Obrotro.CMI.PSE.Core.ServiceManager.Services;
using Obrotro.CMI.PSE.Interfaces;
using Obrotro.CMI.PSE.Utils;

namespace Obrotro.CMI.PSE.CommonUI.Controls.DynamicWizard
{
    /// <summary>
    /// A dynamic dialog view that can support pages being created and removed dynamically.
    /// </summary>
    public class DynamicWizardDialogView: IDialogView, IDisposable
    {
        WizardDialogWrapper m_wizard;
        IPageManager        m_pageManager;

        /// <summary>
        /// ctor
        /// </summary>
        /// <param name="pageManager">the page manager to monitor</param>
        public DynamicWizardDialogView (IPageManager pageManager)
            : this (pageManager, null)
        {
        }

        /// <summary>
        /// ctor
        /// </summary>
        /// <param name="pageManager">the page manager to monitor</param>
        /// <param name="baseTitle">the base title for the wizard</param>
        public DynamicWizardDialogView (IPageManager pageManager, string baseTitle)
        {
            // The page manager is required: every handler below dereferences m_pageManager without
            // a null check.
            if (pageManager == null)
            {
                throw new ArgumentNullException ("model");
            }

            m_wizard = new WizardDialogWrapper ();
            m_wizard.BaseTitle = baseTitle;

            m_pageManager = pageManager;

            m_wizard.FormClosed += OnFormClosed;
            m_wizard.WizardFinished += OnWizardFinished;

            m_pageManager.PageListChanged += OnPageListChanged;
            m_pageManager.ObjectNameChanged += OnObjectNameChanged;

            // This sets the starting title. Later renames come through OnObjectNameChanged.
            m_wizard.ObjectName = m_pageManager.ObjectName;
        }

        /// <summary>
        /// Called when the page manager reports that the object in this wizard is renamed.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnObjectNameChanged (object sender, EventArgs e)
        {
            m_wizard.ObjectName = m_pageManager.ObjectName;
        }

        /// <summary>
        /// Called when the user is finished with the wizard and clicks finished.
        /// </summary>
        /// <param name="sender">the WizardDialogWrapper</param>
        /// <param name="e">a WizardFinishedEventArgs instance</param>
        private void OnWizardFinished (object sender, WizardFinishedEventArgs e)
        {
            // Success arrives as true, and WizardFinishedEventArgs only lets it be turned to
            // false. Leaving it alone lets the wizard close; setting it false keeps the wizard
            // open with what the user entered.
            if (e.Success)
            {
                try
                {
                    using (BackgroundWorker worker = new BackgroundWorker())
                    {
                        // The progress display cannot stop the commit partway through.
                        worker.WorkerSupportsCancellation = false;
                        worker.DoWork += CommitWizardWorker;

                        // The worker runs behind a progress popup owned by the wizard, so the
                        // wizard stays the popup's parent while saving.
                        LaunchProgressResult result = ProgressWorkerLauncher.LaunchProgressWorker(
                            worker, null, ResString.GetGlobal ("$SavingSettingsText"),
                            ResString.GetGlobal ("$SavingSettingsTitle"),
                            PopupHandlerFactory.CreateInstance (m_wizard));
                        // Any status other than Completed vetoes the finish, so the user stays on
                        // the page with the settings still entered.
                        if (result.Status != LaunchCompletionStatus.Complete)
                        {
                            // Something went wrong, stay in the wizard.
                            e.Success = false;
                        }
                    }
                }
                catch (TaskFailureException tfe)
                {
                    // Success is left true on this path, so the wizard still finishes after the
                    // failure message is shown.
                    ShowTaskFailure (tfe);
                }
                catch (System.Reflection.TargetInvocationException tie)
                {
                    // Peer into the inner invocation exception to see
                    // if we can get to one of our exceptions.
                    TaskFailureException te =
                        tie.InnerException as TaskFailureException;
                    // The exception may arrive wrapped one level deep. Only a TaskFailureException
                    // found directly inside gets the task failure display.
                    if (te == null)
                    {
                        // We didn't get one of our exceptions. Take this
                        // the more normal route.
                        PSE.Core.ServiceManager.Services.Exception.
                            DumpException (tie);

                        // Again, something went wrong, stay in the wizard.
                        e.Success = false;
                    }
                    else
                    {
                        // We were able to find one of our TaskFailureExceptions, handle this
                        // as if we caught it the normal way.
                        ShowTaskFailure (te);
                    }
                }
                catch (System.Exception ex)
                {
                    PSE.Core.ServiceManager.Services.Exception.
                        DumpException (ex);

                    // Again, something went wrong, stay in the wizard.
                    e.Success = false;
                }
            }
        }

        /// <summary>
        /// Worker thread that commits with a spiffy thread.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private void CommitWizardWorker (
            object sender, DoWorkEventArgs args)
        {
            // This runs on the BackgroundWorker's thread, so anything the manager raises during
            // Commit arrives off the UI thread.
            m_pageManager.Commit ();
        }

        /// <summary>
        /// Show the task failure
        /// </summary>
        /// <param name="tfe">exception to show</param>
        private static void ShowTaskFailure (
            TaskFailureException tfe)
        {
            // FailureCmo need not be a CmoBase. In that case a null extension is passed on to the
            // error display.
            CmoBase cmo = tfe.FailureCmo as CmoBase;
            Core.Extension.CMIExtension extension =
                cmo == null ? null : cmo.Extension;

            PSE.Core.ServiceManager.Services.Exception.
                DisplayExceptionError (
                    extension, tfe.InnerException, tfe.Message,
                    ResString.GetGlobal ("$ProductSuiteName"));
        }

        /// <summary>
        /// Handle the form closed event.
        /// </summary>
        /// <param name="sender">The form</param>
        /// <param name="e">form closed event args</param>
        private void OnFormClosed (object sender, FormClosedEventArgs e)
        {
            // Unhooking both wizard events keeps a closed form from calling back into this view.
            m_wizard.FormClosed -= OnFormClosed;
            m_wizard.WizardFinished -= OnWizardFinished;

            m_pageManager.PageListChanged -= OnPageListChanged;
            // PageListChanged is already unhooked here, so page list changes raised while the
            // manager closes do not rebuild the pages of a closed form.
            m_pageManager.OnClose ();
        }

        /// <summary>
        /// Handle() the page list changed.
        /// </summary>
        /// <param name="source"></param>
        /// <param name="args"></param>
        private void OnPageListChanged (object source, EventArgs args)
        {
            OnPageListChanged ();
        }

        /// <summary>
        /// Change the pages
        /// </summary>
        private void OnPageListChanged ()
        {
            // The event can arrive on a thread that does not own the form. The update is posted to
            // the UI thread, and this call returns without touching the pages.
            if (m_wizard.InvokeRequired)
            {
                m_wizard.BeginInvoke (new MethodInvoker (OnPageListChanged));
                return;
            }

            // Take copies before editing: CurrentPages wraps the wizard's live list, and the
            // removals and insertions below change that list.
            List<IWizardPage> currentPages =
                new List<IWizardPage> (m_wizard.CurrentPages);
            List<PageBase> currentPageList =
                new List<PageBase> (m_pageManager.PageList);

            // Skip the leading pages that are identical, by reference, in both lists.
            int currentQueryIdx = 0;
            for (;
                 currentQueryIdx < currentPages.Count && currentQueryIdx < currentPageList.Count;
                 currentQueryIdx++)
            {
                if (currentPages[currentQueryIdx] !=
                    currentPageList[currentQueryIdx])
                {
                    break;
                }
            }

            // From here on there is one cursor into each list. Everything before the cursors
            // already matches.
            int currentWizardIdx = currentQueryIdx;
            int currentManagerIdx = currentQueryIdx;

            bool changeFound = false;
            // Look for the nearest point where the two lists line up again. Drop the wizard pages
            // before it, insert the manager pages before it, then step over the matching run.
            // Example: wizard A,B,C,D and manager A,X,C,D resync on C at skip 1. B is removed and
            // X inserted, giving A,X,C,D.
            do
            {
                changeFound = false;

                int currentSubqueryIdx = 0;
                int currentSubwizardIdx = 0;

                // Skip grows by one on each pass, so the resync point with the smallest offset on
                // either side wins.
                for (int currentSkip = 1;
                    currentManagerIdx + currentSkip < currentPageList.Count ||
                    currentWizardIdx + currentSkip < currentPages.Count;
                    currentSkip++)
                {
                    if (currentWizardIdx + currentSkip < currentPages.Count)
                    {
                        // Compare the wizard page at distance skip with manager pages strictly
                        // before distance skip.
                        for (currentSubqueryIdx = 0;
                            currentSubqueryIdx < currentSkip &&
                            currentManagerIdx + currentSubqueryIdx < currentPageList.Count;
                            currentSubqueryIdx++)
                        {
                            if (currentPages[currentWizardIdx + currentSkip] ==
                                currentPageList[currentManagerIdx + currentSubqueryIdx])
                            {
                                currentSubwizardIdx = currentSkip;
                                changeFound = true;
                                break;
                            }
                        }
                    }
                    if (changeFound)
                    {
                        break;
                    }

                    if (currentManagerIdx + currentSkip < currentPageList.Count)
                    {
                        // Compare the manager page at distance skip with wizard pages up to and
                        // including distance skip. This side also covers equal offsets.
                        for (currentSubwizardIdx = 0;
                            currentSubwizardIdx <= currentSkip &&
                            currentWizardIdx + currentSubwizardIdx < currentPages.Count;
                            currentSubwizardIdx++)
                        {
                            if (currentPages[currentWizardIdx + currentSubwizardIdx] ==
                                currentPageList[currentManagerIdx + currentSkip])
                            {
                                currentSubqueryIdx = currentSkip;
                                changeFound = true;
                                break;
                            }
                        }
                    }
                    if (changeFound)
                    {
                        break;
                    }
                }

                if (changeFound)
                {
                    // Removal is by reference, so indexing into the copied list stays valid while
                    // the live list shrinks.
                    for (int i = currentWizardIdx; i < currentWizardIdx + currentSubwizardIdx; i++)
                    {
                        RemoveWizardPage (currentPages[i]);
                    }

                    currentWizardIdx += currentSubwizardIdx;

                    for (int i = currentManagerIdx; i < currentManagerIdx + currentSubqueryIdx; i++)
                    {
                        // InsertPage takes a one-based page number, so manager index i goes in as
                        // i + 1. That lands it at index i, directly after the pages that already
                        // match.
                        InsertWizardPage (i + 1, currentPageList[i]);
                    }

                    currentManagerIdx += currentSubqueryIdx;

                    // Step both cursors past every page that now matches, then search again from
                    // the next difference.
                    for (;
                        currentWizardIdx < currentPages.Count &&
                        currentManagerIdx < currentPageList.Count &&
                        currentPages[currentWizardIdx] == currentPageList[currentManagerIdx];
                        currentWizardIdx++, currentManagerIdx++)
                    {
                    }
                }
            } while (changeFound);

            // With no resync point left, any wizard pages past the cursor are dropped and any
            // remaining manager pages are appended.
            for (int i = currentWizardIdx; i < currentPages.Count; i++)
            {
                RemoveWizardPage (currentPages[i]);
            }

            for (int i = currentManagerIdx; i < currentPageList.Count; i++)
            {
                AddWizardPage (currentPageList[i]);
            }

            // Button and step state is refreshed only once the wizard has a current page to base
            // it on.
            if (m_wizard.CurrentPage != null)
            {
                m_wizard.UpdateButtonsAndSteps ();
            }
        }

        /// <summary>
        /// Add one page to the wizard
        /// </summary>
        /// <param name="page"></param>
        private void AddWizardPage (IWizardPage page)
        {
            // Each page added or inserted gets OnValidChanged hooked. RemoveWizardPage unhooks it,
            // so every page must go through these three methods.
            ValidatingPageBase validatingPage = page as ValidatingPageBase;
            if (validatingPage != null)
            {
                validatingPage.ValidChanged += OnValidChanged;
            }
            m_wizard.AddPage (page);
        }

        /// <summary>
        /// Insert a page at a particular point in the list
        /// </summary>
        /// <param name="p"></param>
        /// <param name="page"></param>
        private void InsertWizardPage (int p, IWizardPage page)
        {
            ValidatingPageBase validatingPage = page as ValidatingPageBase;
            if (validatingPage != null)
            {
                validatingPage.ValidChanged += OnValidChanged;
            }
            m_wizard.InsertPage (p, page);
        }

        /// <summary>
        /// Remove a page from the wizard
        /// </summary>
        /// <param name="page"></param>
        private void RemoveWizardPage (IWizardPage page)
        {
            ValidatingPageBase validatingPage = page as ValidatingPageBase;
            if (validatingPage != null)
            {
                validatingPage.ValidChanged -= OnValidChanged;
            }
            m_wizard.RemovePage (page);
        }

        /// <summary>
        /// Handle the page changing.
        /// </summary>
        /// <param name="source"></param>
        /// <param name="args"></param>
        private void OnValidChanged (object source, ValidChangedEventArgs args)
        {
            // Next and Accept are both driven by the validation state of whichever page raised the
            // event.
            bool enable = args.LastValidationState == Core.Interfaces.ValidationState.Valid;
            m_wizard.EnableButton (EditorButton.Next, enable);
            m_wizard.EnableButton (EditorButton.Accept, enable);
        }

        #region IDialogView Members
        /// <summary>
        /// Display the wizard
        /// </summary>
        /// <param name="parent">parent HWND if available or null</param>
        /// <returns>true if the user clicks OK or finish.</returns>
        public DialogResult Display (IWin32Window parent)
        {
            return m_wizard.ShowDialog (parent);
        }

        #endregion

        #region IDisposable Members

        /// <summary>
        /// Standard dispose pattern.
        /// </summary>
        public void Dispose ()
        {
            Dispose (true);
            GC.SuppressFinalize (this);
        }

        /// <summary>
        /// Clean up the windows resources.
        /// </summary>
        /// <param name="disposing"></param>
        protected virtual void Dispose (bool disposing)
        {
            // Only the disposing path touches m_wizard. When called from the finalizer, other
            // managed objects may already be finalized.
            if (disposing)
            {
                m_wizard.Dispose ();
            }
        }

        /// <summary>
        /// Destructor -- make sure the form gets destroyed if it leaks.
        /// </summary>
        ~DynamicWizardDialogView ()
        {
            Dispose (false);
        }

        #endregion
    }
}
