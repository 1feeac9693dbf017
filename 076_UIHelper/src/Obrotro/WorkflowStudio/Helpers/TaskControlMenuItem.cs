/*
 * A MenuItem subclass whose overrides for mouse enter, move and leave have empty bodies and do not
 * call the base handlers, so MenuItem's own handling of these three events is not run.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Obrotro.WorkflowStudio.Helpers
{
    public class TaskControlMenuItem : MenuItem
    {
        public TaskControlMenuItem()
        {

        }

        protected override void OnMouseEnter(System.Windows.Input.MouseEventArgs e)
        {
        }

        protected override void OnMouseMove(System.Windows.Input.MouseEventArgs e)
        {
        }

        protected override void OnMouseLeave(System.Windows.Input.MouseEventArgs e)
        {
        }
    }
}
