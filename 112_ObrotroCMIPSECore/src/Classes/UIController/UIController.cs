/*
 * Keeps a list of UIControllerNode objects, each linking a master control to child controls whose
 * state follows the master. Nodes are built by UIControllerFactory and appended, and each Add
 * returns the new node so children can be attached to it. Refresh walks the nodes in insertion
 * order, and InitializeController does nothing more than that, so it is meant to run after the
 * nodes are added. The nested Delegates class holds ready-made handlers that work out
 * args.EnableChildren from a list control's item, selection or check counts, or set the children's
 * state directly and mark args.Processed.
 */
using System;
using System.Windows.Forms;
using System.Collections.ObjectModel;
using Obrotro.CMI.PSE.Core.ServiceManager;
using Obrotro.CMI.PSE.Core.Classes.CustomTypeDescriptor;

namespace Obrotro.CMI.PSE.Core.Classes.UIController
{
    public class UIController : Collection<UIControllerNode>
    {
        public void InitializeController()
        {
            Refresh();
        }

        public void Refresh()
        {
            foreach (UIControllerNode node in this)
            {
                node.Refresh();
            }
        }

        /// <summary>Children of the master are enabled while the master is checked.</summary>
        public UIControllerNode Add(Control master)
        {
            // Uses EnableChildrenWhen.Checked as the default.
            return Add(master, EnableChildrenWhen.Checked);
        }

        public UIControllerNode Add(Control master, EnableChildrenWhen enableWhenChecked)
        {
            // The enum is reduced to a bool: true only for EnableChildrenWhen.Checked, and false
            // for any other value.
            UIControllerNode newNode = UIControllerFactory.CreateInstance(master, enableWhenChecked == EnableChildrenWhen.Checked);
            base.Add(newNode);
            return newNode;
        }

        public UIControllerNode Add(Control master, string propertyName, EventHandler<UIControllerEventArgs> controlDelegate)
        {
            // In this variant the handler passed in decides the children's state, keyed by a
            // property name of the master.
            UIControllerNode newNode = UIControllerFactory.CreateInstance(master, propertyName, controlDelegate);
            base.Add(newNode);
            return newNode;
        }

        public static class Delegates
        {
            public static void ListBoxToRemoveButton(Object sender, UIControllerEventArgs args)
            {
                if( args == null )
                {
                    throw new ArgumentNullException( "args" );
                }
                // The cast throws InvalidCastException if the master is not a ListBox, and the
                // same holds for each delegate's expected control type.
                ListBox masterCtrl = (ListBox)args.Master;
                // SelectedIndex is -1 when nothing is selected. For example, 3 items with no
                // selection gives false, and 3 items with one selected gives true.
                args.EnableChildren = (masterCtrl.Items.Count > 0) && (masterCtrl.SelectedIndex > -1);
            }

            public static void ListBoxToEditButton(Object sender, UIControllerEventArgs args)
            {
                if( args == null )
                {
                    throw new ArgumentNullException( "args" );
                }
                ListBox masterCtrl = (ListBox)args.Master;
                // Edit needs exactly one selected index, so 2 selected items in a multi-select box
                // give false.
                args.EnableChildren = (masterCtrl.Items.Count > 0) && (masterCtrl.SelectedIndices.Count == 1);
            }

            public static void ListBoxToRemoveAllButton(Object sender, UIControllerEventArgs args)
            {
                if (args == null ) {
                    throw new ArgumentNullException("args");
                }
                ListBox masterCtrl = (ListBox)args.Master;
                // Only the item count matters, so the button is enabled even when nothing is
                // selected.
                args.EnableChildren = (masterCtrl.Items.Count > 0);
            }

            public static void ListViewToRemoveButton(Object sender, UIControllerEventArgs args)
            {
                if (args == null)
                {
                    throw new ArgumentNullException("args");
                }
                ListView masterCtrl = (ListView)args.Master;
                // The ListView handlers also require the master itself to be enabled, so a
                // disabled list turns its buttons off.
                args.EnableChildren = masterCtrl.Enabled && (masterCtrl.Items.Count > 0) && (masterCtrl.SelectedIndices.Count > 0);
            }

            public static void ListViewToEditButton(Object sender, UIControllerEventArgs args)
            {
                if( args == null )
                {
                    throw new ArgumentNullException( "args" );
                }
                ListView masterCtrl = (ListView)args.Master;
                args.EnableChildren = masterCtrl.Enabled && (masterCtrl.Items.Count > 0) && (masterCtrl.SelectedIndices.Count == 1);
            }

            public static void ListViewToRemoveAllButton(Object sender, UIControllerEventArgs args)
            {
                if( args == null )
                {
                    throw new ArgumentNullException( "args" );
                }
                ListView masterCtrl = (ListView)args.Master;
                args.EnableChildren = masterCtrl.Enabled && (masterCtrl.Items.Count > 0);
            }

            public static void ListViewToSelectAllButton(Object sender, UIControllerEventArgs args)
            {
                if( args == null )
                {
                    throw new ArgumentNullException( "args" );
                }
                ListView masterCtrl = (ListView)args.Master;
                // Works on checked items, not selection. It is enabled while some item is
                // unchecked: 5 items with 4 checked gives true, and 5 of 5 gives false.
                args.EnableChildren = masterCtrl.Enabled && (masterCtrl.Items.Count > 0) && (masterCtrl.CheckedIndices.Count != masterCtrl.Items.Count);
            }

            public static void ListViewToDeselectAllButton(Object sender, UIControllerEventArgs args)
            {
                if( args == null )
                {
                    throw new ArgumentNullException( "args" );
                }
                ListView masterCtrl = (ListView)args.Master;
                // Enabled as soon as at least one item is checked.
                args.EnableChildren = masterCtrl.Enabled && (masterCtrl.Items.Count > 0) && (masterCtrl.CheckedIndices.Count > 0);
            }

            public static void RadioButtonToTabStop(Object sender, UIControllerEventArgs args)
            {
                if( sender == null )
                {
                    throw new ArgumentNullException( "sender" );
                }
                if( args == null )
                {
                    throw new ArgumentNullException( "args" );
                }
                RadioButton masterCtrl = (RadioButton)args.Master;
                // Sender must be the delegate node whose children get updated; any other sender
                // makes the cast throw.
                UIControllerDelegateNode delegateNode = (UIControllerDelegateNode)sender;

                foreach (Control c in delegateNode)
                {
                    // Each child's TabStop follows the master's Checked state, so children of an
                    // unchecked radio button are skipped when tabbing.
                    c.TabStop = masterCtrl.Checked;
                }
                // Sets Processed rather than EnableChildren, unlike the list handlers.
                args.Processed = true;
            }

            public static void EnabledToTwoRadioButtons(Object sender, UIControllerEventArgs args)
            {
                if (sender == null)
                {
                    throw new ArgumentNullException("sender");
                }
                if( args == null )
                {
                    throw new ArgumentNullException( "args" );
                }
                Control masterCtrl = args.Master;
                // The node must have exactly two children, and both must be RadioButtons.
                if( 2 != ((UIControllerDelegateNode)sender).Count )
                {
                    throw new InvalidOperationException("This delegate, EnabledToTwoRadioButtons, must be associated to only two RadioButton Controls");
                }

                RadioButton radioOne = ((UIControllerDelegateNode)sender)[0] as RadioButton;
                RadioButton radioTwo = ((UIControllerDelegateNode)sender)[1] as RadioButton;

                if( (null == radioOne) || (null == radioTwo) )
                {
                    throw new InvalidOperationException("The children associated to the delegate, EnabledToTwoRadioButtons, must be RadioButtons");
                }

                // An enabled master checks the first radio button and a disabled one checks the
                // second; only one Checked property is set.
                if (masterCtrl.Enabled)
                {
                    radioOne.Checked = true;
                }
                else
                {
                    radioTwo.Checked = true;
                }
                args.Processed = true;
            }
        }
            
    }
}
