/*
 * Lets arrow keys move focus among a set of buttons, ordered by TabIndex and wrapping at both
 * ends. CreateButtonGroup builds one private handler per group and hooks each button's
 * PreviewKeyDown to MoveFocusInList, which uses CalcNextIndex to step past disabled or unfocusable
 * buttons. HookAllButtons walks a control tree and forms groups per container: plain buttons,
 * radio buttons, and check boxes gathered into columns.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Obrotro.CMI.PSE.Core.Classes
{
    public class ButtonHandler
    {
        public static void CreateButtonGroup(params ButtonBase[] buttons)
        {
            if (buttons == null || buttons.Length == 0)
            {
                return;
            }
            ButtonHandler bh = new ButtonHandler();
            // The SortedList keys on TabIndex, so m_buttons is in tab order; a button whose
            // TabIndex repeats is kept out of the list but still gets the handler, and
            // MoveFocusInList then finds it at index -1 and ignores its keys.
            SortedList<int, ButtonBase> list =
                    new SortedList<int, ButtonBase>(buttons.Length);
            foreach (ButtonBase buttonBase in buttons)
            {
                if (!list.ContainsKey(buttonBase.TabIndex))
                {
                    list.Add(buttonBase.TabIndex, buttonBase);
                }
                else
                {
                    // this shouldn't happen.
                    ServiceManager.Services.Tracer.Main.Assert(false, "TabIndex repeated in button group");
                }
                buttonBase.PreviewKeyDown +=
                        new PreviewKeyDownEventHandler(bh.MoveFocusInList);
            }
            bh.m_buttons = list.Values;
        }

        private ButtonHandler()
        {
        }

        private IList<ButtonBase> m_buttons;

        private void MoveFocusInList(Object sender, PreviewKeyDownEventArgs e)
        {
            // Only Up, Down, Left and Right are handled, and only when no earlier handler has
            // already marked the key as an input key.
            if (e == null || e.IsInputKey ||
                !(isForward(e.KeyCode) || isBack(e.KeyCode)))
            {
                // if outsider won't deal with it, or we don't care about
                // the keypress, then just return.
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
            ButtonBase candButton = button;
            // Steps at least once; if no other button is enabled and focusable, the loop comes
            // back to the starting button and focus stays put.
            do
            {
                index = CalcNextIndex(index, isForward(e.KeyCode));
                candButton = m_buttons[index];
                //until we hit the starting index or one that's selectable.
            }while ( candButton != button &&
                    (!candButton.Enabled || !candButton.CanFocus));
            if (!candButton.Focused)
            {
                candButton.Focus();
            }
            // IsInputKey was false on entry, so this sets it to true, making the control treat the
            // arrow as ordinary input rather than default focus navigation.
            e.IsInputKey = !(e.IsInputKey);
        }

        private int CalcNextIndex(int currentIndex, bool forward)
        {
            // Wraps at both ends: with three buttons, going back from 0 gives -1, which becomes 2,
            // and going forward from 2 gives 3, which becomes 0.
            int next = currentIndex + (forward ? 1 : -1);
            if (next < 0)
            {
                next = m_buttons.Count - 1;
            }
            else if (next >= m_buttons.Count)
            {
                next = 0;
            }
            return next;
        }

        private static bool isForward(Keys key)
        {
            return (key == Keys.Down || key == Keys.Right);
        }

        private static bool isBack(Keys key)
        {
            return (key == Keys.Up || key == Keys.Left);
        }

        public static void HookAllButtons(Control control)
        {
            List<Button> buttons = new List<Button>();
            List<RadioButton> rButtons = new List<RadioButton>();
            List<List<CheckBox>> cButtons = new List<List<CheckBox>>();
            foreach (Control c in control.Controls)
            {
                Button b = c as Button;
                if (b != null)
                {
                    buttons.Add(b);
                    continue;
                }
                RadioButton r = c as RadioButton;
                if (r != null)
                {
                    rButtons.Add(r);
                    continue;
                }
                CheckBox cBox = c as CheckBox; 
                if (cBox != null)
                {
                    bool found = false;
                    foreach (List<CheckBox> list in cButtons)
                    {
                        System.Drawing.Point point = list[0].Location;
                        // A check box joins the first list whose first member lies within 5 pixels
                        // horizontally, so boxes at X=10 and X=13 share a group while one at X=40
                        // starts a new one.
                        if (Math.Abs(point.X - cBox.Location.X) <= 5) // need to adjust for jittery errors
                        {
                            list.Add(cBox);
                            found = true;
                            break;
                        }
                    }
                    if (!found)
                    {
                        List<CheckBox>  list = new List<CheckBox>();
                        list.Add(cBox);
                        cButtons.Add(list);
                    }
                    continue;
                }


                // Only controls that are not buttons, radio buttons or check boxes are searched,
                // and each container's children form groups separate from its parent's.
                ButtonHandler.HookAllButtons(c);
            }
            ButtonHandler.CreateButtonGroup(buttons.ToArray());
            ButtonHandler.CreateButtonGroup(rButtons.ToArray());
            foreach (List<CheckBox> list in  cButtons)
            {
                ButtonHandler.CreateButtonGroup(list.ToArray());
            }
        }
    }
}
