using System;
using System.Collections.Generic;

using System.Windows.Forms;

namespace Obrotro.PasswordManager.Admin.CommonControls.Helpers
{
    /// <summary>
    /// This class hooks buttons for CheckBoxes, RadioButtons and Buttons into a list
    /// so that when one of the buttons in the group gets the focus all the buttons are
    /// tabable, but the arrow keys can be used to switch between them.
    /// </summary>
    public class ButtonHandler
    {
        /// <summary>
        /// This function adds the CheckBoxes or RadioButtons to the list that moves the focus with the arrow keys.
        /// </summary>
        /// <param name="controls">Controls to add to the group.  They are an array so that they can are
        /// listed directly in the function call</param>
        public static void CreateButtonGroup(params Control[] controls)
        {
            // ButtonBase arguments are taken as given. Any other control contributes only its
            // direct button children, one level deep, in TabIndex order.
            List<ButtonBase> buttons = new List<ButtonBase>();
            foreach (Control ctrl in controls)
            {
                ButtonBase btn = ctrl as ButtonBase;
                if (btn != null)
                {
                    buttons.Add(btn);
                }
                else
                {
                    List<ButtonBase> containerButtons = GetButtonsFromControl(ctrl);
                    foreach (ButtonBase containerButton in containerButtons)
                    {
                        buttons.Add(containerButton);
                    }
                }
            }
            // The array is ButtonBase[], so this binds to the other overload rather than recursing
            // into this one.
            CreateButtonGroup(buttons.ToArray());
        }

        /// <summary>
        /// This function hooks the given buttons into one group that moves the focus with the arrow keys.
        /// </summary>
        /// <param name="buttons">Buttons to add to the group</param>
        public static void CreateButtonGroup(params ButtonBase[] buttons)
        {
            // Empty input creates no handler and hooks nothing.
            if (buttons == null || buttons.Length == 0)
            {
                return;
            }
            // Each group gets its own handler. The PreviewKeyDown subscriptions keep it alive as
            // long as the buttons.
            ButtonHandler handler = new ButtonHandler();
            List<ButtonBase> buttonList = new List<ButtonBase>(buttons.Length);
            foreach (ButtonBase button in buttons)
            {
                buttonList.Add(button);
                button.PreviewKeyDown += new PreviewKeyDownEventHandler(handler.MoveFocusInList);
            }
            handler.m_buttons = buttonList.ToArray();
        }

        /// <summary>
        /// This method returns all ButtonBase descendants that have on the container by
        /// order of the TabIndex.
        /// </summary>
        /// <param name="control">The container childern to select</param>
        /// <returns>All the children who's base is ButtonBase in the order based on TabIndex</returns>
        public static List<ButtonBase> GetButtonsFromControl(Control control)
        {
            List<ButtonBase> buttonsInControl = new List<ButtonBase>();

            if (control != null)
            {
                // Ordered by TabIndex; buttons with the same TabIndex keep their Controls order.
                List<ButtonBase> sortedButtons = new List<ButtonBase>();
                foreach (Control ctrl in control.Controls)
                {
                    ButtonBase cbtn = ctrl as ButtonBase;
                    if (cbtn != null)
                    {
                        int index = sortedButtons.Count;
                        while (0 < index && cbtn.TabIndex < sortedButtons[index - 1].TabIndex)
                        {
                            index--;
                        }
                        sortedButtons.Insert(index, cbtn);
                    }
                }
                if (0 < sortedButtons.Count)
                {
                    buttonsInControl.AddRange(sortedButtons);
                }
            }
            return buttonsInControl;
        }

        /// <summary>
        /// This method adds CheckBoxes or RadioButtons on the container into lists that make tabing and
        /// arrow key movment fluid.  The first CheckBox encountered for a column is added to the CheckBox list
        /// and all the chain of CheckBoxes that follow it.  Repeat for any other columns.
        /// </summary>
        /// <param name="control"></param>
        public static void HookAllButtons( Control control )
        {
            // Every Button, every RadioButton and each column of CheckBoxes in this container
            // becomes its own group, in Controls collection order rather than TabIndex order. Any
            // other child is searched recursively, so its buttons form separate groups.
            List<Button> buttons = new List<Button>();
            List<RadioButton> radioButtons = new List<RadioButton>();
            List<List<CheckBox>> listOfCheckBoxLists = new List<List<CheckBox>>();
            foreach( Control ctrl in control.Controls )
            {
                Button btn = ctrl as Button;
                if( btn != null )
                {
                    buttons.Add( btn );
                    continue;
                }
                RadioButton rb = ctrl as RadioButton;
                if( rb != null )
                {
                    radioButtons.Add( rb );
                    continue;
                }
                CheckBox cb = ctrl as CheckBox;
                if (cb != null)
                {
                    bool bFound = false;
                    foreach( List<CheckBox> cbList in listOfCheckBoxLists )
                    {
                        // A CheckBox joins a column when its X is within 5 pixels of that column's
                        // first CheckBox. For example, X 12 joins a column started at X 10, and X
                        // 16 starts a new one.
                        if( Math.Abs( cbList[0].Location.X - cb.Location.X ) <= 5 )
                        {
                            cbList.Add( cb );
                            bFound = true;
                            break;
                        }
                    }
                    if( !bFound )
                    {
                        List<CheckBox> newCbList = new List<CheckBox>();
                        newCbList.Add( cb );
                        listOfCheckBoxLists.Add( newCbList );
                    }
                }
                else
                {
                    HookAllButtons( ctrl );
                }
            }
            CreateButtonGroup( buttons.ToArray() );
            CreateButtonGroup( radioButtons.ToArray() );
            foreach( List<CheckBox> cbList in listOfCheckBoxLists )
            {
                CreateButtonGroup( cbList.ToArray() );
            }
        }

        private ButtonHandler()
        {
        }

        /// <summary>
        /// This function is the methods that hooks up to the buttons PreviewKeyDown event
        /// </summary>
        /// <param name="sender">The button that has the focus and needs to change</param>
        /// <param name="e">Event args that need to be updated in this function
        /// specifically the IsInputKey property</param>
        private void MoveFocusInList( object sender, PreviewKeyDownEventArgs e )
        {
            // Keys already claimed as input keys, and every key but the four arrows, are left to
            // normal handling.
            if (e == null || e.IsInputKey || ( !isForward(e.KeyCode) && !isBack(e.KeyCode) ) )
            {
                return;
            }
            ButtonBase button = sender as ButtonBase;
            if( button == null )
            {
                return;
            }
            int startingIndex = m_buttons.IndexOf( button );
            if( startingIndex ==  -1 )
            {
                return;
            }

            // Steps in the key's direction, skipping disabled or unfocusable buttons. It stops on
            // returning to the starting button, so a group with no other usable button leaves
            // focus where it is.
            ButtonBase nextButton = button;
            do
            {
                startingIndex = CalcNextIndex( startingIndex, isForward( e.KeyCode ) );
                nextButton = m_buttons[ startingIndex ];
            }
            while( nextButton != button && (!nextButton.Enabled || !nextButton.CanFocus) );

            if( !nextButton.Focused )
            {
                nextButton.Focus();
            }
            // IsInputKey is always false here, so this sets it true. The arrow is then treated as
            // an input key and not also used by the form's own arrow-key navigation.
            e.IsInputKey = !e.IsInputKey;
        }

        /// <summary>
        /// This function helps take care of the cycling around the list of buttons when
        /// the end is hit.
        /// </summary>
        /// <param name="currentIndex"></param>
        /// <param name="forward"></param>
        /// <returns></returns>
        private int CalcNextIndex( int currentIndex, bool forward )
        {
            // Wraps at both ends; with four buttons, back from 0 gives 3 and forward from 3 gives
            // 0.
            int nextIndex = currentIndex + ( forward ? 1 : -1 );
            if( nextIndex < 0 )
            {
                nextIndex = m_buttons.Count - 1;
            }
            else if( nextIndex >= m_buttons.Count )
            {
                nextIndex = 0;
            }
            return nextIndex;
        }

        private static bool isForward( Keys key )
        {
            return key == Keys.Down || key == Keys.Right;
        }

        private static bool isBack( Keys key )
        {
            return key == Keys.Up || key == Keys.Left;
        }

        /// <summary>
        /// This private member contains the list of buttons
        /// </summary>
        private IList<ButtonBase> m_buttons;
    }
}
