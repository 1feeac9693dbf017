/*
 * Lets the arrow keys move focus among a group of Windows Forms buttons, wrapping at either end.
 * HookAllButtons walks a control tree and gathers push buttons, radio buttons and columns of check
 * boxes at each container level. It passes each set to CreateButtonGroup, which builds a private
 * handler holding the group in TabIndex order. That method attaches the handler's MoveFocusInList
 * to every button's PreviewKeyDown, so the handler lives as long as those subscriptions.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Obrotro.CMI.CdfExtension
{
    /// <summary>
    /// Contains code to provide the button group functionality.
    /// </summary>
    public class ButtonHandler
    {
        /// <summary>
        /// Group members in ascending TabIndex order; shared by every button's key handler and
        /// indexed by the wrap-around arithmetic in CalcNextIndex.
        /// </summary>
        private IList<ButtonBase> m_buttons;

        public static void CreateButtonGroup(params ButtonBase[] buttons)
        {
            if (buttons == null || buttons.Length == 0)
            {
                return;
            }
            
            ButtonHandler buttonHandler = new ButtonHandler();
            

            SortedList<int, ButtonBase> sortedButtons = new SortedList<int, ButtonBase>(buttons.Length);
            foreach (ButtonBase buttonBase in buttons)
            {
                // When two buttons share a TabIndex, only the first is kept in the list; the
                // second still gets the handler, but IndexOf returns -1 for it, so it does
                // nothing.
                if (!sortedButtons.ContainsKey(buttonBase.TabIndex))
                {
                    sortedButtons.Add(buttonBase.TabIndex, buttonBase);
                }
                buttonBase.PreviewKeyDown += buttonHandler.MoveFocusInList;
                
            }
            buttonHandler.m_buttons = sortedButtons.Values;
        }

        public static void HookAllButtons(Control control)
        {
            List<Button> pushButtons = new List<Button>();
            List<RadioButton> radioButtons = new List<RadioButton>();

            List<List<CheckBox>> checkBoxList = new List<List<CheckBox>>();

            foreach (Control subcontrol in control.Controls)
            {
                Button btn = subcontrol as Button;
                
                if (btn != null)
                {
                    pushButtons.Add(btn);
                    continue;
                }

                RadioButton radioButton = subcontrol as RadioButton;
                if (radioButton != null)
                {
                    radioButtons.Add(radioButton);
                    continue;
                }

                CheckBox chkBox = subcontrol as CheckBox;
                if (chkBox != null)
                {
                    bool hooked = false;
                    foreach (List<CheckBox> list in checkBoxList)
                    {
                        // A check box joins the first column whose first box lies within 5 pixels
                        // horizontally; boxes at X 12 and 16 share a column, and one at X 20
                        // starts a new column.
                        if (Math.Abs(list[0].Location.X - chkBox.Location.X) <= 5)
                        {
                            list.Add(chkBox);
                            hooked = true; 
                            break;
                        }
                    }

                    if (!hooked)
                    {
                        List<CheckBox> list = new List<CheckBox>();
                        list.Add(chkBox);
                        checkBoxList.Add(list);
                    }
                    continue;
                }


                // Only controls that are not buttons are searched recursively, so each nested
                // container forms its own separate groups.
                HookAllButtons(subcontrol);
            }

            CreateButtonGroup(pushButtons.ToArray());
            CreateButtonGroup(radioButtons.ToArray());
            foreach (List<CheckBox> list in checkBoxList)
            {
                CreateButtonGroup(list.ToArray());
            }
        }

        private ButtonHandler()
        {

        }

        private void MoveFocusInList(object sender, PreviewKeyDownEventArgs e)
        {
            // Only Up, Down, Left and Right are handled, and not when the key is already claimed
            // as an input key.
            if (e == null || e.IsInputKey || !(isForward(e.KeyCode) || isBack(e.KeyCode)))
            {
                return;
            }

            ButtonBase button = sender as ButtonBase;
            if (button == null)
            {
                return;
            }

            int index = m_buttons.IndexOf(button);
            if (index == -1)
            {
                return;
            }

            
            ButtonBase next = button;
            // Skips disabled or unfocusable buttons and stops on reaching the sender again, so a
            // group with no other usable button leaves focus where it is.
            do
            {
                index = CalcNextIndex(index, isForward(e.KeyCode));
                next = m_buttons[index];
            } while (next != button && (!next.Enabled || !next.CanFocus));
            
            if( !next.Focused ) 
            {    
                next.Focus();
            }

            // Since the method returned earlier when IsInputKey was true, this always sets it
            // true, so the arrow is handled as an input key rather than by default dialog
            // navigation.
            e.IsInputKey = !e.IsInputKey;
        }

        private int CalcNextIndex(int currentIndex, bool forward)
        {
            // Wraps both ways: with three buttons, forward from index 2 gives 0 and back from
            // index 0 gives 2.
            int newIndex = currentIndex + (forward? 1 : -1);

            if (newIndex < 0)
            {
                newIndex = m_buttons.Count - 1;
            }
            else if (newIndex >= m_buttons.Count)
            {
                newIndex = 0;
            }
            return newIndex;
        }

        private static bool isForward(System.Windows.Forms.Keys key)
        {
            return (key == System.Windows.Forms.Keys.Down || key == System.Windows.Forms.Keys.Right);
        }

        private static bool isBack(System.Windows.Forms.Keys key)
        {
            return (key == System.Windows.Forms.Keys.Up || key == System.Windows.Forms.Keys.Left);
        }

    }
}
