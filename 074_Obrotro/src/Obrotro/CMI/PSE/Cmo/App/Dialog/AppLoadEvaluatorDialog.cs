#region -------------- Imports  -------------------

using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Obrotro.CMI.PSE.Cmo.Server.Dialog;
using Obrotro.CMI.PSE.Core.ServiceManager.Resources;
using static Obrotro.CMI.PSE.Core.ServiceManager.Services;
using Obrotro.CMI.PSE.Cmo.Server;
using Obrotro.CMI.PSE.CommonUI.Controls;
using Obrotro.CMI.PSE.CommonUI.Dialogs;
using Obrotro.CMI.PSE.Core.CommonUI.Controls;
using Obrotro.CMI.PSE.Core.Classes;
using Obrotro.CMI.PSE.Utils;

#endregion

/*ignore_spellcheck_start*/
namespace Obrotro.CMI.PSE.Cmo.App.Dialog
{
    internal partial class AppLoadEvaluatorDialog : Form
    {
        private LoadEvaluatorSelectorDialog m_subDialog;
        private AppLoadEvaluatorModel m_model;

        public AppLoadEvaluatorDialog()
        {
            InitializeComponent();

            ButtonHandler.CreateButtonGroup(u_editButton);
            ButtonHandler.CreateButtonGroup(button1, u_cancelButton);

            // Accessibilify the message label
            label1.AccessibleName = label1.UText;

            // Turn on column sorting
            ListViewColumnSorter.Attach(u_serversList);
            ((ListViewColumnSorter)u_serversList.ListViewItemSorter).Order = SortOrder.Ascending;
        }

        /// <summary>
        /// Every list item comes from model.Load(), so each one is a ServerTableRow. Save and
        /// EditSelected depend on this for their casts.
        /// </summary>
        public AppLoadEvaluatorDialog(AppLoadEvaluatorModel model) : this()
        {
            Cursor.Current = Cursors.WaitCursor;

            Text = u_strings.Format("LoadManageAppTitleFormat", model.AppName);

            m_model = model;

            // A single selector dialog is created and reused for every edit in this window.
            m_subDialog = new LoadEvaluatorSelectorDialog( model.Farm, true );

            using( ListViewUpdateHelper u = ListViewUpdateHelper.CreateInstance(u_serversList) )
            {
                // get the load evalutaor information for all the servers...
                foreach (ListViewItem lvi in model.Load())
                {
                    u_serversList.Items.Add(lvi);
                }
            }

            Cursor.Current = Cursors.Default; 
        }

        public void Save()
        {
            // Convert from the lv items back to the row objects
            List<AppLoadEvaluatorModel.ServerTableRow> items = new List<AppLoadEvaluatorModel.ServerTableRow>();
            foreach( AppLoadEvaluatorModel.ServerTableRow item in u_serversList.Items )
            {
                items.Add( item );
            }

            // Save all the load evaluator settings back to the farm
            m_model.Save(items);
        }

        /// <summary>
        /// Does nothing when no item is selected. The edit button is enabled only when there is a
        /// selection, and double-click checks that button. The first selected row's evaluator seeds
        /// the selector, and the choice is then applied to every selected row.
        /// </summary>
        private void EditSelected()
        {
            if( u_serversList.SelectedItems.Count == 0 )
            {
                return;
            }

            // Call the loadevaluator selection dialog, passing in the load evaluator name as a starting point
            m_subDialog.SelectedEvaluatorName = u_serversList.SelectedItems[0].SubItems[1].Text;

            // If there is a selection...
            if( m_subDialog.ShowDialog(this) == DialogResult.OK )
            {
                // Update the display with the selected load evaluator
                foreach (AppLoadEvaluatorModel.ServerTableRow item in u_serversList.SelectedItems)
                {
                    item.LEName = m_subDialog.SelectedEvaluatorName;
                    // Only LEUID changes here. OriginalLEUID keeps the loaded value so that Save
                    // can detect which rows changed.
                    item.LEUID = m_subDialog.SelectedEvaluator;
                }
            }
        }

        private void u_editButton_Click(object sender, EventArgs e)
        {
            EditSelected();
        }

        private void u_serversList_SelectedIndexChanged(object sender, EventArgs e)
        {
            // This also guards the AcceptButton path, because a disabled edit button cannot be
            // clicked.
            u_editButton.Enabled = u_serversList.SelectedIndices.Count > 0;
        }

        private void u_serversList_DoubleClick(object sender, EventArgs e)
        {
            if( u_editButton.Enabled )
            {
                EditSelected();
            }
        }
    }
}
/*ignore_spellcheck_end*/
