/*
 * Runs a modal dual-list picker that moves name/OID pairs between an available list and a selected
 * list, and returns the selected OIDs. _nameOIDList holds the available pairs in their current
 * sort order. AddingElement copies that list into trapOIDAvailableItemCollection, which the
 * available list box shows, while the selected list box is bound straight to
 * trapOIDSelectedItemCollection. Available pairs come from the trap file read by
 * OidInfo.readTrapOID plus newListSelectEditor.customListEntries. A caller constructs the window,
 * calls one Initialize overload, shows it as a dialog and, when DialogResult is true, reads
 * GetSelectedEntry.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Collections.ObjectModel;
using System.Linq;
using Obrotro.WorkflowStudio.ActivityLibrary.CustomPropertyEditors.Utilities;
using System.Text.RegularExpressions;
using Obrotro.WorkflowStudio.ActivityLibrary.CustomPropertyEditors.Properties;
namespace Obrotro.WorkflowStudio.ActivityLibrary.CustomPropertyEditors
{
    /// <summary>
    /// Interaction logic for ListEditor.xaml
    /// </summary>
    public partial class ListEditor : Window
    {
        #region Attribute and properties
        /// <summary>
        /// Backing store for the available items; changes to it do not reach the screen until
        /// AddingElement rebuilds the bound collection from it.
        /// </summary>
        private List<NameOID> _nameOIDList= new List<NameOID>();
        public List<NameOID> nameOIDList
        {
            get { return _nameOIDList; }
        }
        /// <summary>
        /// Display copy of _nameOIDList bound to listAvailableItems; only AddingElement writes to
        /// it, by clearing and refilling it.
        /// </summary>
        private ObservableCollection<NameOID> _trapOIDAvailableItemCollection = new ObservableCollection<NameOID>();
        public ObservableCollection<NameOID> trapOIDAvailableItemCollection { get { return _trapOIDAvailableItemCollection; } }
        /// <summary>
        /// Selected pairs bound to listSelectedItems; their order is the order GetSelectedEntry
        /// returns.
        /// </summary>
        private ObservableCollection<NameOID> _trapOIDSelectedItemCollection = new ObservableCollection<NameOID>();
        public ObservableCollection<NameOID> trapOIDSelectedItemCollection { get { return _trapOIDSelectedItemCollection; } }
        #endregion
        /// <summary>
        /// Constructor.
        /// </summary>
        public ListEditor()
        {
            InitializeComponent();

            // Binding the observable collections here makes later Add, Remove and Clear calls show
            // up in the list boxes without resetting ItemsSource.
            listAvailableItems.ItemsSource = trapOIDAvailableItemCollection;
            listSelectedItems.ItemsSource = trapOIDSelectedItemCollection;

            _trapOIDSelectedItemCollection.Clear();
            _trapOIDAvailableItemCollection.Clear();
            
        }

        /// <summary>
        /// Initializes list of selected entries and list of items to be in the dropdown.
        /// </summary>
        public void Initialize()
        {

            // Builds the available list for an empty selection: every trap-file pair and every
            // custom entry, sorted by name, with nothing selected.
            Dictionary< string, string> mib= new Dictionary<string, string>();
            mib =OidInfo.readTrapOID();
            foreach( KeyValuePair<string, string> element in mib){
                nameOIDList.Add(new NameOID { Name = element.Value, OID = element.Key });
            }
            // Add new elements to nameOIDList
            foreach( KeyValuePair<string, string> newEntry in newListSelectEditor.customListEntries){
                nameOIDList.Add(new NameOID { Name = newEntry.Value, OID = newEntry.Key });
            }
            // Sorting by Name gives the same order that clicking the Name column header produces.
            nameOIDList.Sort(NameOID.NameComparison);
      
            AddingElement();
            // Both buttons end up disabled here because no list box item is highlighted yet.
            EnableDisableButton();
        }
       
        /// <summary>
        /// Rebuilds both lists from a stored list of OIDs. Each entry is named from the trap file
        /// first, then from customListEntries, and otherwise shown with the OID as its name.
        /// Entries found in either source are recorded so that their pairs can be taken out of the
        /// available list afterwards, which keeps a pair from showing in both lists. Unlike the
        /// parameterless overload, this one does not sort the available list, which keeps trap
        /// entries first and then custom entries.
        /// </summary>
        public void Initialize(List<string> entries)
        {

            Dictionary<string, string> trapOID =new Dictionary<string,string>();
            trapOID = OidInfo.readTrapOID();

            List<string> entryToAdd = new List<string>(); // trap OID
            List<string> entryToAdd2 = new List<string>(); // new list select editor
  
            foreach ( string entry in entries){

                // check entry in trap 
                if (trapOID.ContainsKey(entry))
                {
                    _trapOIDSelectedItemCollection.Add(new NameOID { Name = trapOID[entry], OID = entry });
                    entryToAdd.Add(entry);
                }
                // check entry in new list select editor
                else if (newListSelectEditor.customListEntries.ContainsKey(entry))
                {
                    entryToAdd2.Add(entry);
                    _trapOIDSelectedItemCollection.Add(new NameOID { Name = newListSelectEditor.customListEntries[entry], OID = entry });
                }      
                else  // you can't know name
                {
                    // An entry found in neither source is selected but never put in the available
                    // list; removing it later adds it to the available list.
                    _trapOIDSelectedItemCollection.Add(new NameOID { Name = entry, OID = entry });        
                }
            }

            // Add element to available listBox
            // dictionary coming from trap OID
            foreach( KeyValuePair<string, string> element in trapOID){
                _nameOIDList.Add(new NameOID { Name = element.Value, OID = element.Key });
            }

            // Add new elements to nameOIDList
            foreach (KeyValuePair<string, string> newEntry in newListSelectEditor.customListEntries)
            {
                _nameOIDList.Add(new NameOID { Name = newEntry.Value, OID = newEntry.Key });
            }

            /// remove element in NameOIDList

            // trap OID
            foreach (string rmEntry in entryToAdd)
            {
                // First matches on both Name and OID, so it finds the exact pair built by the
                // loops above and removes only that one pair.
                NameOID toRemove = nameOIDList.First(item => (item.Name == trapOID[rmEntry] && item.OID == rmEntry));
                _nameOIDList.Remove(toRemove);
            }

            // new list select editor
            foreach (string rmEntry in entryToAdd2)
            {
                NameOID toRemove = nameOIDList.First(item => (item.Name == newListSelectEditor.customListEntries[rmEntry] && item.OID == rmEntry));
                _nameOIDList.Remove(toRemove);
            }

            // fill in the available dropbox
            AddingElement();
            EnableDisableButton();

        }

        /// <summary>
        /// Clears and refills the displayed available collection from _nameOIDList, so the view
        /// follows its contents and current sort order; every handler that changes _nameOIDList
        /// ends by calling this.
        /// </summary>
        private void AddingElement()
        {
            trapOIDAvailableItemCollection.Clear();
            foreach (NameOID nameOID in nameOIDList)
            {
                trapOIDAvailableItemCollection.Add(nameOID);
            }

        }

        /// <summary>
        /// Add is enabled only when the available list has items and at least one is highlighted;
        /// Remove follows the same rule for the selected list. Both Initialize overloads and the
        /// two SelectionChanged handlers call this.
        /// </summary>
        private void EnableDisableButton()
        {
            // only enable the add button if there are selected item in available listbox
            AddBtn.IsEnabled = trapOIDAvailableItemCollection.Count > 0 && listAvailableItems.SelectedItems.Count >0;
            RemoveBtn.IsEnabled = trapOIDSelectedItemCollection.Count > 0 && listSelectedItems.SelectedItems.Count >0;

        }
        
        /// <summary>
        /// Gets the list of selected entries.
        /// </summary>
        /// <returns>List of selected entries.</returns>
        public List<string> GetSelectedEntry()
        {
            // Returns just the OIDs, in selected-list order; display names are dropped, and
            // Initialize(entries) looks them up again from the sources.
            List<string> selectedEntry = new List<string>();
            foreach (NameOID nOID in trapOIDSelectedItemCollection)
            {                     
                    selectedEntry.Add(nOID.OID);                             
            }
            return selectedEntry;
        }

        /// <summary>
        /// Handles the sorting of available list box.
        /// </summary>
        /// <param name="sender">controller</param>
        /// <param name="e">event</param>
        private void GridViewColumnHeaderClickedHandler(object sender, RoutedEventArgs e)
        {
            // Only clicks whose source is a GridViewColumnHeader with content are handled;
            // anything else returns early.
            GridViewColumnHeader column = e.OriginalSource as GridViewColumnHeader;

            if (column == null || column.Content == null)
            {
                return;
            }

            // The header text picks the comparer. Sorting is always ascending, so clicking the
            // same header again keeps the order, and only the available list is re-sorted.
            // OIDComparison compares strings, so ".1.10" sorts before ".1.2".
            if (column.Content.ToString() == "OID")
            {
                _nameOIDList.Sort(NameOID.OIDComparison);
                AddingElement();
                return;
            }

            if (column.Content.ToString() == "Name")
            {
                _nameOIDList.Sort(NameOID.NameComparison);
                AddingElement();
                return;
            }

        }

             
    
        /// <summary>
        /// Moves the highlighted available pairs into the selected list. Each highlighted item is
        /// looked up in the displayed collection by Name and OID, then removed from _nameOIDList
        /// and appended to the selected collection in SelectedItems order.
        /// </summary>
        private void AddBtn_Click(object sender, RoutedEventArgs e)
        {
            // remove from AvalaibleItem
            //moving items from available list box to list box.

            List<NameOID> TobeRemove = new List<NameOID>();
            foreach (NameOID _nameOID in listAvailableItems.SelectedItems)
            {
                NameOID toRemove = trapOIDAvailableItemCollection.First(item => (item.Name == _nameOID.Name  && item.OID == _nameOID.OID));
                TobeRemove.Add(toRemove);
            }

            foreach (NameOID _nameOID in TobeRemove)
            {
                _nameOIDList.Remove(_nameOID); // remove the item in the ListBox
                _trapOIDSelectedItemCollection.Add(_nameOID);
             
            }

            // Clearing both selections leaves nothing highlighted after the move.
            listAvailableItems.SelectedItems.Clear();
            listSelectedItems.SelectedItems.Clear();

            AddingElement();
        }




        /// <summary>
        /// Moves the highlighted selected pairs to the end of _nameOIDList; they are not sorted
        /// back into place until a column header is clicked.
        /// </summary>
        private void RemoveBtn_Click(object sender, RoutedEventArgs e)
        {
            //moving item from selected list box to available item list box...
            List<NameOID> TobeRemove = new List<NameOID>();
            // Matches are gathered before any removal because removing from
            // trapOIDSelectedItemCollection, the source of listSelectedItems, changes the
            // SelectedItems collection being enumerated here.
            foreach (NameOID _nameOID in listSelectedItems.SelectedItems)
            {
                NameOID toRemove = trapOIDSelectedItemCollection.First(item => (item.Name == _nameOID.Name && item.OID == _nameOID.OID));
                TobeRemove.Add(toRemove);
            }

            foreach (NameOID _nameOID in TobeRemove)
            {
                _nameOIDList.Add(_nameOID);
                _trapOIDSelectedItemCollection.Remove(_nameOID);

            }

            listAvailableItems.SelectedItems.Clear();
            listSelectedItems.SelectedItems.Clear();
            AddingElement();


        }

        /// <summary>
        /// Adds a typed OID to the selected list. The text must be dot-separated digit groups with
        /// an optional leading dot: "1.3.6" and ".1.3.6" pass, while "1..3", "1.3." and empty text
        /// show the invalid-OID warning. A valid entry is named from the trap file when its OID is
        /// found there; otherwise its name is the OID itself.
        /// </summary>
        private void AddNewOidBtn_Click(object sender, RoutedEventArgs e)
        {
            #region check valid OID

            // valid full and partial
            string pattern = @"^(\.)?((([0-9])+\.))*([0-9])+$";
            Regex validFulL = new Regex(pattern);


            string newEntryTxtBx = NewOidTxtBx.Text;
            if ( !string.IsNullOrEmpty(newEntryTxtBx) && validFulL.IsMatch(newEntryTxtBx))
            {

                Dictionary<string, string> trapOID = new Dictionary<string, string>();
                trapOID = OidInfo.readTrapOID(); // to find the node name 

                string patternstartWithDot = @"^(\.)(.)*$";
                Regex startWithDot = new Regex(patternstartWithDot);


                if (!startWithDot.IsMatch(newEntryTxtBx))
                {
                    // For example, "1.3.6" becomes ".1.3.6", the form readTrapOID uses for its
                    // keys, so the lookup below can find it.
                    newEntryTxtBx = "." + newEntryTxtBx;
                }

                if (!string.IsNullOrEmpty(newEntryTxtBx))
                {
                    NameOID nOID = new NameOID { Name = newEntryTxtBx, OID = newEntryTxtBx };
                    if (trapOID.Keys.Where(item => item == newEntryTxtBx).Count() > 0)
                    {

                        // find the node name

                        nOID.Name = trapOID[nOID.OID];

                    }

                    // The entry is refused when any selected pair already has this OID, whatever
                    // its name.
                    if (_trapOIDSelectedItemCollection.Where(item => (item.Name == nOID.Name && item.OID == nOID.OID)).Count() > 0 || _trapOIDSelectedItemCollection.Where(item => (item.OID == nOID.OID)).Count() > 0)
                    {
                        MessageBox.Show(Properties.Resources.nonDistinctTrap,Properties.Resources.nonDistinctTrapDialogue, MessageBoxButton.OK, MessageBoxImage.Warning);

                    }
                    else
                    {
                        // If the OID is already offered in the available list, that existing pair
                        // is moved with its stored name rather than adding a second pair.
                        NameOID available = _nameOIDList.FirstOrDefault(item => item.OID == nOID.OID);
                        if (available != null)
                        {
                            _nameOIDList.Remove(available);
                            _trapOIDSelectedItemCollection.Add(available);
                            AddingElement();
                        }
                        else
                        {
                            // Otherwise the new pair is selected and also added to
                            // customListEntries, which both Initialize overloads read.
                            _trapOIDSelectedItemCollection.Add(nOID);

                            newListSelectEditor.customListEntries.Add(nOID.OID, nOID.Name);
                        }
                    }

                }
            }
      
            
            else
            {
                MessageBox.Show(Properties.Resources.InvalidOID,Properties.Resources.InvalidOIDDialogue,  MessageBoxButton.OK, MessageBoxImage.Warning);
            }
            #endregion


            // The text box is emptied on every path, whether the input was valid or not.
            NewOidTxtBx.Text = string.Empty; // clean the txtbox
        }      

        private void OkBtn_Click(object sender, RoutedEventArgs e)
        {
            // This is the only place DialogResult is set to true; closing the window any other way
            // does not set it to true.
            DialogResult = true;
            Close();
        }


        /// <summary>
        /// Handles the enabling or disabling of the remove button
        /// </summary>
        /// <param name="sender">controller</param>
        /// <param name="e">event</param>
        private void ItemToRemove(object sender, SelectionChangedEventArgs e)
        {
            EnableDisableButton();
        }
         /// <summary>
        /// Handles the enabling or disabling of the Add button
        /// </summary>
        /// <param name="sender">controller</param>
        /// <param name="e">event</param>
        private void ItemToAdd(object sender, SelectionChangedEventArgs e)
        {
            EnableDisableButton();
        }
        

    }
}
