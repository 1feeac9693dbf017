/*
 * Adds arrow-key focus movement within groups of WinForms buttons, radio buttons and check boxes.
 * HookAllButtons walks a control tree. In each container it sorts the direct children into plain
 * buttons, radio buttons and check-box columns, and it recurses into every other child. Each group
 * then goes to CreateButtonGroup. That method builds one private handler per group, holding the
 * group's buttons in TabIndex order, and subscribes the handler's MoveFocusInList to every
 * button's PreviewKeyDown. Up or Left moves focus to the previous enabled, focusable button in the
 * group, and Down or Right moves it to the next, wrapping at both ends.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

namespace Obrotro.CMI.HotfixExtension
{
    public class ButtonHandler
    {       
        public static void CreateButtonGroup(params ButtonBase[] buttons)
        {            
            // A null or empty group creates no handler, so HookAllButtons can pass empty lists
            // without checking.
            if (buttons == null || buttons.Length == 0)
            {
                return;
            }

            ButtonHandler handler = new ButtonHandler();
            // Keying on TabIndex puts the group in tab order: buttons with TabIndex 3, 1 and 2 end
            // up ordered 1, 2, 3.
            SortedList<int, ButtonBase> sortedButton = new SortedList<int, ButtonBase>(buttons.Length);

            foreach (ButtonBase button in buttons)
            {
                // A button whose TabIndex repeats an earlier one is left out of the list but is
                // still hooked below, so its arrow keys find no index and do nothing.
                if (!sortedButton.ContainsKey(button.TabIndex))
                {
                    sortedButton.Add(button.TabIndex, button);
                }

                button.PreviewKeyDown += new PreviewKeyDownEventHandler(handler.MoveFocusInList);  
            }

            // The list is set after all subscriptions are made; the delegates hold the handler and
            // so keep this list alive.
            handler.m_buttons = sortedButton.Values;
        }

        public static void HookAllButtons(Control control)
        {
            List<Button> buttonList = new List<Button>();
            List<RadioButton> radioButtonList = new List<RadioButton>();
            List<List<CheckBox>> checkBoxListList = new List<List<CheckBox>>();

            // Only direct children are grouped here, so buttons in different panels form separate
            // groups.
            foreach (Control childControl in control.Controls)
            {
                Button button = childControl as Button;
                if (button != null)
                {
                    buttonList.Add(button);
                    continue;
                }

                RadioButton radioButton = childControl as RadioButton;
                if (radioButton != null)
                {
                    radioButtonList.Add(radioButton);
                    continue;
                }

                CheckBox checkBox = childControl as CheckBox;
                if (checkBox != null)
                {
                    bool added = false;
                    foreach (List<CheckBox> checkBoxList in checkBoxListList)
                    {
                        // A check box joins the first column whose first box lies within 5 pixels
                        // horizontally: with a column starting at X=12, a box at X=16 (gap 4)
                        // joins it, while one at X=20 (gap 8) starts a new column.
                        Point location = checkBoxList[0].Location;
                        if (Math.Abs(location.X - checkBox.Location.X) <= 5)
                        {
                            checkBoxList.Add(checkBox);
                            added = true;
                            break;
                        }
                    }
                    if (!added)
                    {
                        List<CheckBox> addedCheckList = new List<CheckBox>();
                        addedCheckList.Add(checkBox);
                        checkBoxListList.Add(addedCheckList);
                    }

                    continue;    
                }

                //there is no need to handle button group in radio button 
                HookAllButtons(childControl);
            }
            // Groups are created only after the whole child list is scanned, so every member of a
            // group is known before it is hooked.
            CreateButtonGroup(buttonList.ToArray());
            CreateButtonGroup(radioButtonList.ToArray());
            foreach (List<CheckBox> checkBoxList in checkBoxListList)
            {
                CreateButtonGroup(checkBoxList.ToArray());
            }
        }

        /// <summary>
        /// Private, so instances come only from CreateButtonGroup, which fills m_buttons.
        /// </summary>
        private ButtonHandler()
        {
        }

        /// <summary>
        /// The group's buttons in TabIndex order, shared by every button hooked to this handler.
        /// </summary>
        private IList<ButtonBase> m_buttons;

        private void MoveFocusInList(object sender, PreviewKeyDownEventArgs e)
        {
            // Keys already marked as input keys, and any key other than the four arrows, are left
            // to normal processing.
            if (e == null || e.IsInputKey || (!isForward(e.KeyCode) && !isBack(e.KeyCode)))
            {
                return;
            }

            ButtonBase button = sender as ButtonBase;
            if (button == null)
            {
                return;
            }

            // A sender not in the list (see the duplicate TabIndex case) is ignored.
            int currentIndex = m_buttons.IndexOf(button);
            if (currentIndex == -1)
            {
                return;
            }

            ButtonBase findButton = button;
            // Steps at least once, skipping disabled or unfocusable buttons, and stops on
            // returning to the starting button. In [A, B, C], going forward from A with B disabled
            // lands on C. If every other button is disabled, the loop comes back to A, which keeps
            // focus.
            do
            {
                currentIndex = CalcNextIndex(currentIndex, isForward(e.KeyCode));
                findButton = m_buttons[currentIndex];
            }
            while (!ReferenceEquals(findButton, button) && (!findButton.Enabled || !findButton.CanFocus));

            if (!findButton.Focused)
            {
                findButton.Focus();
            }

            // IsInputKey is known to be false here, so this sets it to true: WinForms then treats
            // the arrow as input for the control instead of as a dialog navigation key.
            e.IsInputKey = !e.IsInputKey;
        }

        /// <summary>
        /// Wraps at both ends: with 3 buttons, forward from index 2 gives 3, which becomes 0, and
        /// back from index 0 gives -1, which becomes 2.
        /// </summary>
        private int CalcNextIndex(int currentIndex, bool forward)
        {
            int newIndex = currentIndex + (forward ? 1 : -1);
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

        private static bool isForward(Keys key)
        {
            return key == Keys.Down || key == Keys.Right;
        }

        private static bool isBack(Keys key)
        {
            return key == Keys.Up || key == Keys.Left;
        }
    }
}
