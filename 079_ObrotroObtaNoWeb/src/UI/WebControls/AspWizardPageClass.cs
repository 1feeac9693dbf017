/*
 * Base class for user controls placed inside wizard steps. It finds its hosting AspWizardPage and
 * AspWizard by walking up the parent chain on every access. It also provides virtual hooks for
 * navigation clicks, summary rendering and button-state updates, whose defaults do nothing and
 * return false. StepDescription has no default value and throws unless a subclass overrides it.
 */
using System;
using Obrotro.ObtaNo.Web.UI;
using Obrotro.ObtaNo.Web.UI.WebControls;
using System.Web.UI.WebControls;
using System.Web.UI;

namespace Obrotro.ObtaNo.Web.UI.WebControls
{
    public class AspWizardPageClass : CoreUserControl
    {
        /// <summary>
        /// Returns the AspWizardPageClass's converted parent aspwizardpage container.  "this.Parent" in the webform
        /// </summary>
        public AspWizardPage AspWizardPageContainer
        {
            // Recomputed on every read with no caching. Throws InvalidOperationException when the
            // control has no AspWizardPage ancestor, for example before it has been added to a
            // page; AspWizardContainer behaves the same way for AspWizard.
            get { return GetTypedParentControl<AspWizardPage>(this); }
        }

        public AspWizard AspWizardContainer
        {
            get { return GetTypedParentControl<AspWizard>(this); }
        }

        public AspWizardPageClass()
        {
            
        }

        // virtual functions the consumer can override / utilize

        /// <summary>
        /// Assigns any control properties that need assignment on the current page, based on the particular sender passed in
        /// </summary>
        public virtual void AssignControlProperties(object sender)
        {
        }

        /// <summary>
        /// Event for the OnNextButtonClick, to act on the event inside of the control
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// <returns>if event was short-circuited due to a problem, returns false, else returns true</returns>
        public virtual bool OnNextButtonClick(object sender, WizardNavigationEventArgs e)
        {
            // By the documented contract, the default false reports the click as short-circuited,
            // so overriding classes return true on success. The previous, apply and cancel hooks
            // follow the same rule.
            return false;
        }

        /// <summary>
        /// Event for the OnPreviousButtonClick, to act on the event inside of the control
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// <returns>if event was short-circuited due to a problem, returns false, else returns true</returns>
        public virtual bool OnPreviousButtonClick(object sender, WizardNavigationEventArgs e)
        {
            return false;
        }

        /// <summary>
        /// Event for the OnApplyButtonClick, to act on the event inside of the control
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// <returns>if event was short-circuited due to a problem, returns false, else returns true</returns>
        public virtual bool OnApplyButtonClick(object sender, CommandEventArgs e)
        {
            return false;
        }

        /// <summary>
        /// Event for the OnCancelButtonClick, to act on the event inside of the control
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// <returns>if event was short-circuited due to a problem, returns false, else returns true</returns>
        public virtual bool OnCancelButtonClick(object sender, EventArgs e)
        {
            return false;
        }

        /// <summary>
        /// Renders the Summary data on the page, base is an empty member to allow inheriting objects to override.
        ///     
        /// NOTE: THIS IS A BASE CLASS FUNCTION, AND IS IMPLEMENTED IN THE INHERITING CLASSES BECAUSE IT's probably the only way we can do it, since "how to render the summary" is a decision of the actual control and we break
        /// the parent / child model if we RenderSummaryData in the parent.
        /// </summary>
        public virtual void RenderSummaryData()
        {
        }

        /// <summary>
        /// Called when updating the "next" (and other) button status.
        /// </summary>
        public virtual void OnUpdateNavigationButtonStatus(object sender)
        {
        }

        // Properties

        public virtual string StepDescription
        {
            // Any read of StepDescription on a subclass that does not override it throws
            // NotImplementedException.
            get { throw new NotImplementedException("AspWizardStepControl.get_StepDescription must be implemented"); }
        }

        /// <summary>
        /// This method converts the parent container from the AspWizard generic parent container to an AspWizardPage (which goes up to a "CorePage")
        /// </summary>
        /// <param name="c"></param>
        /// <returns></returns>
        private T GetTypedParentControl<T>(Control c) where T : Control
        {
            // Starting at the parent means a control that is itself a T is never returned as its
            // own container.
            c = c.Parent;       // We know we are not C so we can start with the parent instead
            // Stops at the first ancestor that is a T or after passing the root, whose Parent is
            // null. For a page control inside a WizardStep inside an AspWizard, asking for
            // AspWizard skips the step and any other containers and stops at the wizard.
            while (!(c is T) && c != null)
            {
                c = c.Parent;
            }

            // Null here means the walk passed the root without meeting a T.
            if (null == c)
            {
                throw new InvalidOperationException(String.Format("GetTypedParentControl<{0}> couldn't find a parent with the requested type", typeof(T).FullName));
            }
            else
            {
                return c as T;
            }
        }
    }
}
