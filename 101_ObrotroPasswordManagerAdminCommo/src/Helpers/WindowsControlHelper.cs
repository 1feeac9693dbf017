using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Obrotro.WinFormsControls;
using Obrotro.WinFormsControls.Forms;

namespace Obrotro.PasswordManager.Admin.CommonControls.Helpers
{
    /// <summary>
    /// This class contains windows controls' common helpers.
    /// </summary>
    public static class WindowsControlHelper
    {
        /// <summary>
        /// Replace the label with a HeightAdjustingLabel so the label name/description return for JAWS.
        /// </summary>
        /// <param name="parentControl">Control that contains the label</param>
        /// <param name="originalLabel">Label to be replaced when a screen reader is running</param>
        public static void UpdateLabelForAccessibility(this Control parentControl, Label originalLabel)
        {
            if (parentControl == null)
            {
                throw new ArgumentNullException("parentControl");
            }

            if (originalLabel == null)
            {
                throw new ArgumentNullException("originalLabel");
            }

            // With no screen reader running, the original label stays and nothing changes.
            if (Accessibility.IsScreenReaderOn)
            {
                HeightAdjustingLabel a11yLabel = new HeightAdjustingLabel();

                // Mirror the properties we need
                a11yLabel.Name = originalLabel.Name;
                a11yLabel.Dock = originalLabel.Dock;
                // The text goes into DisplayText, not Text.
                a11yLabel.DisplayText = originalLabel.Text;
                a11yLabel.Font = originalLabel.Font;
                a11yLabel.Size = originalLabel.Size;
                a11yLabel.Location = originalLabel.Location;
                a11yLabel.TabIndex = originalLabel.TabIndex;
                a11yLabel.AutoSize = originalLabel.AutoSize;
                a11yLabel.RightToLeft = originalLabel.RightToLeft;
                a11yLabel.Anchor = originalLabel.Anchor;

                // Replace the control in the parent's collection
                parentControl.Controls.Remove(originalLabel);
                // The copied Name lets UpdateLabelTextForAccessibility find this label by key. It
                // is appended rather than put at the old index, so with Dock set its docking order
                // among siblings can change.
                parentControl.Controls.Add(a11yLabel);
            }
        }

        /// <summary>
        /// Returns the first matching control, looking recursively in the specified ControlCollection.
        /// </summary>
        /// <typeparam name="T">The control type to return</typeparam>
        /// <param name="controls">The collection of controls to search</param>
        /// <param name="name">The name of the control to return</param>
        /// <returns>The matching control, or null if none is found</returns>
        public static T FindControl<T>(Control.ControlCollection controls, string name) where T : Control
        {
            T typedControl;

            // Depth-first search: each control is checked before its children, and the first match
            // is returned.
            foreach (Control control in controls)
            {
                typedControl = control as T;
                if (typedControl != null && typedControl.Name == name)
                {
                    return typedControl;
                }

                // A match nested under an earlier sibling is returned ahead of a later sibling
                // with the same name.
                typedControl = FindControl<T>(control.Controls, name);
                if (typedControl != null)
                {
                    return typedControl;
                }
            }

            return null;
        }

        /// <summary>
        /// Set the text of the label, or of the HeightAdjustingLabel that replaced it.
        /// </summary>
        /// <param name="parentControl">Control that contains the label</param>
        /// <param name="originalLabel">Label to be updated</param>
        /// <param name="newText">New text for the label</param>
        public static void UpdateLabelTextForAccessibility(Control parentControl, Label originalLabel, String newText)
        {
            if (parentControl == null)
            {
                throw new ArgumentNullException("parentControl");
            }

            if (originalLabel == null)
            {
                throw new ArgumentNullException("originalLabel");
            }

            // Since the HeightAdjustingLabel is added in a different function, we need to find it in the control list
            HeightAdjustingLabel a11yLabel = parentControl.Controls[originalLabel.Name] as HeightAdjustingLabel;

            // The keyed lookup covers only direct children of parentControl. If no
            // HeightAdjustingLabel is found there, for example because no screen reader was
            // running, the original label's Text is set instead.
            if (a11yLabel != null)
            {
                a11yLabel.DisplayText = newText;
            }
            else
            {
                originalLabel.Text = newText;
            }
        }
    }
}
