/*
 * Extends the ASP.NET Wizard with one shared header template and three navigation templates, for
 * Start, Step and Finish steps, that all expose the same buttons and a status message panel.
 * Callers add the steps, then call InitializeWizardControl to install the templates and size the
 * description array, then fill that array with AddStepDescription. On each step change the wizard
 * turns Auto step types into concrete ones, clears the message of the template in use and raises
 * OnActiveStep. ShowMessageText and the button and message properties route to whichever template
 * matches the active step's type. The search methods walk each step's control tree to find page
 * controls by type.
 */
using System;
using System.Collections.Generic;
using System.Web.UI.WebControls;

namespace Obrotro.ObtaNo.Web.UI.WebControls
{
    /// <summary>
    /// ParseChildren(true) makes nested markup populate properties such as WizardSteps instead of
    /// being added as child controls.
    /// </summary>
    [System.Web.UI.ParseChildren(true)]
    [System.Web.UI.PersistChildren(true)]
    public class AspWizard : Wizard
    {
        // Array for description text at the top of each step
        private string[] _stepDescriptionArray;

        // Used for status messaging on the wizard
        private AspWizardHeaderTemplate _headerItem = new AspWizardHeaderTemplate();
        /// <summary>
        /// There is one template object per navigation step type, and each remembers its type so it
        /// can disable Previous on Start and Next on Finish. These fields are never reassigned, so
        /// the ApplyClick accessors and the routing properties always reach the same three objects.
        /// </summary>
        private AspWizardNavigationTemplate _navStartItem = new AspWizardNavigationTemplate(WizardStepType.Start);
        private AspWizardNavigationTemplate _navStepItem = new AspWizardNavigationTemplate(WizardStepType.Step);
        private AspWizardNavigationTemplate _navFinishItem = new AspWizardNavigationTemplate(WizardStepType.Finish);

        // This dictionary is used to make sure we don't recurse when raising events to child controls.
        private Dictionary<CommandEventHandler, CommandEventHandler> _clickHandlers;

        public AspWizard() : base()
        {
            // Each handler is stored as both key and value. Registering the same delegate a second
            // time makes Dictionary.Add throw ArgumentException before any template is touched.
            _clickHandlers = new Dictionary<CommandEventHandler, CommandEventHandler>();
        }

        /// <summary>
        /// Raised at the very end of OnActiveStepChanged, after the step type has been resolved and
        /// the base wizard has done its own step-change processing.
        /// </summary>
        public event EventHandler OnActiveStep;

        /// <summary>
        /// The wizard renders only the navigation template for the active step's type, so any of
        /// the three Apply buttons may post back. A subscription is therefore forwarded to all
        /// three templates, which re-raise the click with the template, not the wizard, as sender.
        /// </summary>
        public event CommandEventHandler ApplyClick
        {
            add
            {
                // NOTE: Since we're doing this, we don't have to have the consumer call ClearApplyClick as well
                _clickHandlers.Add(value, value);

                // Cycle all our wizard buttons.  Each one of them needs to fire this event.
                if (null != _navFinishItem)
                {
                    _navFinishItem.ApplyClick += value;
                }
                if (null != _navStartItem)
                {
                    _navStartItem.ApplyClick += value;
                }
                if (null != _navStepItem)
                {
                    _navStepItem.ApplyClick += value;
                }
            }
            remove
            {
                // Removing a handler that was never added has no effect. Dictionary.Remove just
                // returns false, and delegate subtraction leaves each template's list unchanged.
                _clickHandlers.Remove(value);

                // Cycle all our wizard buttons.  Each one of them needs to fire this event.
                if (null != _navFinishItem)
                {
                    _navFinishItem.ApplyClick -= value;
                }
                if (null != _navStartItem)
                {
                    _navStartItem.ApplyClick -= value;
                }
                if (null != _navStepItem)
                {
                    _navStepItem.ApplyClick -= value;
                }
            }
        }

        /// <summary>
        /// Must run after WizardSteps is filled and before any description is added, because the
        /// description array is sized from the current step count. With 3 steps it holds indexes 0
        /// to 2, and a fourth step added later has no slot. Calling this method again replaces the
        /// array and drops any descriptions already stored.
        /// </summary>
        public void InitializeWizardControl()
        {
            // Wizard control properties
            this.DisplayCancelButton = true;
            this.DisplaySideBar = false;

            // Templates for wizard header and navigation buttons
            this.HeaderTemplate = _headerItem;
            // The same template objects are assigned on every call, so the buttons and panels the
            // wizard builds from them are reachable through the template fields.
            this.StartNavigationTemplate = _navStartItem;
            this.StepNavigationTemplate = _navStepItem;
            this.FinishNavigationTemplate = _navFinishItem;

            // Set flags for css styles
            this.CssClass = "AspWizard";
            this.StepStyle.CssClass = "AspWizardStep";

            // Collection of step description values
            _stepDescriptionArray = new string[this.WizardSteps.Count];
        }

        /// <summary>
        /// Runs on every change of active step. It first makes sure the new step has a concrete
        /// type, then hides the stale status message of the template that will render, then lets
        /// the base class raise ActiveStepChanged, and finally raises OnActiveStep.
        /// </summary>
        protected override void OnActiveStepChanged(object sender, EventArgs e)
        {
            // For non-standard wizards, where step types are not correctly 
            // assigned, determine user index and set active template properly
            if (this.ActiveStepIndex == 0)
            {
                // The type is written onto the step itself, so every later read of StepType,
                // including the routing properties below, sees Start instead of Auto.
                if (this.ActiveStep.StepType == WizardStepType.Auto)
                    this.ActiveStep.StepType = WizardStepType.Start;
            }
            else
            {
                // With 4 steps, index 3 is the last one and becomes Finish, while indexes 1 and 2
                // become Step. Steps that were given an explicit type in markup are left
                // unchanged.
                if (this.ActiveStep.StepType == WizardStepType.Auto)
                    this.ActiveStep.StepType = (this.ActiveStepIndex == this.WizardSteps.Count - 1) ? WizardStepType.Finish : WizardStepType.Step;
            }

            // Clear any message label text
            switch (this.ActiveStep.StepType)
            {
                // Auto has just been resolved, so only Complete steps reach the default branch,
                // and they share the Step template.
                case WizardStepType.Start:
                    _navStartItem.ClearMessageText();
                    break;
                case WizardStepType.Step:
                    _navStepItem.ClearMessageText();
                    break;
                case WizardStepType.Finish:
                    _navFinishItem.ClearMessageText();
                    break;
                
                // If the step is Complete or Auto, just use the Step template
                default:
                    _navStepItem.ClearMessageText();
                    break;
            }

            // The base call comes after the type is fixed, so ActiveStepChanged handlers and
            // rendering see the resolved step type.
            base.OnActiveStepChanged(sender, e);

            if (null != OnActiveStep)
            {
                OnActiveStep(this, e);
            }
        }

        /// <summary>
        /// Copies the stored description for stepIndex into the header's description label.
        /// InitializeWizardControl must already have created the array, and AddStepDescription must
        /// already have filled that index. An unfilled slot is null, so ToString throws
        /// NullReferenceException, and an index outside the step count throws
        /// IndexOutOfRangeException.
        /// </summary>
        public void GetStepDescription(int stepIndex)
        {
            _headerItem.SetStepText(_stepDescriptionArray.GetValue(stepIndex).ToString());
        }

        public void AddStepDescription(int stepIndex, string taskDescription)
        {
            // Overwrites any earlier description at the same index. Array.SetValue throws
            // IndexOutOfRangeException for an index outside the array sized by
            // InitializeWizardControl.
            _stepDescriptionArray.SetValue(taskDescription, stepIndex);
        }

        /// <summary>
        /// Sends the text to the template matching the active step's type. The default branch can
        /// see Auto here if this is called before any step change has resolved the type. Null or
        /// empty text hides the panel instead of showing an empty box.
        /// </summary>
        public void ShowMessageText(string msgText)
        {
            switch (this.ActiveStep.StepType)
            {
                case WizardStepType.Start:
                    _navStartItem.ShowMessageText(msgText);
                    break;
                case WizardStepType.Step:
                    _navStepItem.ShowMessageText(msgText);
                    break;
                case WizardStepType.Finish:
                    _navFinishItem.ShowMessageText(msgText);
                    break;

                // If the step is Complete or Auto, just use the Step template
                default:
                    _navStepItem.ShowMessageText(msgText);
                    break;
            }
        }

        /// <summary>
        /// Looks only at the first AspWizardPageClass found in each step, in step order, and
        /// returns the first index where that control is an instance of supportingInterface, which
        /// may be an interface or a class. A step with no page control yields null, which
        /// IsInstanceOfType rejects. Example: if steps 0 to 2 hold page controls A, B and C and
        /// only C implements the interface, the result is 2. If nothing matches, it throws
        /// IndexOutOfRangeException instead of returning -1.
        /// </summary>
        public int GetIndexOfPageSupportingInterface(System.Type supportingInterface)
        {
            if (supportingInterface == null)
            {
                throw new ArgumentNullException("AspWizard.GetIndexOfPageSupportingInterface requires supportingInterface to be non-null");
            }

            for (int i = 0; i < this.WizardSteps.Count; ++i)
            {
                if (supportingInterface.IsInstanceOfType(this.FindAspWizardPageClassFromWizardStep(this.WizardSteps[i])))
                {
                    return i;
                }
            }

            throw new IndexOutOfRangeException("AspWizard.GetIndexOfPageSupportingInterface could not find the requested interface or class");
        }

        /// <summary>
        /// Same search with the type fixed at compile time; `is T` is false for a step without a
        /// page control. A step whose first page control is not a T is skipped even if a later page
        /// control in that step is a T.
        /// </summary>
        public int GetIndexOfPageSupportingInterface<T>() where T : AspWizardPageClass
        {
            for (int i = 0; i < this.WizardSteps.Count; ++i)
            {
                if (this.FindAspWizardPageClassFromWizardStep(this.WizardSteps[i]) is T)
                {
                    return i;
                }
            }

            throw new IndexOutOfRangeException(String.Format("AspWizard.GetIndexOfPageSupportingInterface<{0}> could not find the requested class {0}", typeof(T).FullName));
        }

        /// <summary>
        /// Returns null when the step contains no AspWizardPageClass at any depth.
        /// </summary>
        public AspWizardPageClass FindAspWizardPageClassFromWizardStep(WizardStepBase wizardStepBase)
        {
            AspWizardPageClass foundAspWizardPageClass = this.FindChildControl<AspWizardPageClass>(wizardStepBase);
            return foundAspWizardPageClass;
        }

        /// <summary>
        /// Depth-first, pre-order search that finishes each child's whole subtree before moving to
        /// the next sibling, so the result is the first T in markup order. Example: for a step
        /// holding Panel[Label, PageA] followed by PageB, it visits Panel, Label, PageA and returns
        /// PageA, never reaching PageB.
        /// </summary>
        private T FindChildControl<T>(System.Web.UI.Control control) where T : System.Web.UI.Control
        {
            System.Web.UI.Control foundControl = null;

            // control.Controls is the base collection of all the 
            // children that are directly off the
            // main / parent control.
            foreach (System.Web.UI.Control childControl in control.Controls)
            {
                // Check the current control to see if it
                // is a T.  If it is, just return the control.
                if (childControl is T)
                {
                    return childControl as T;
                }

                // If the current control is not what the user
                // is requesting, then perform a look up on the
                // child controls of the current control for
                // the item the user is after.  If it is found,
                // return the control, if not, get the next child
                // controls Controls collection.
                foundControl = FindChildControl<T>(childControl);
                if (foundControl != null) 
                    return foundControl as T;
            }
            // T is constrained to Control, a reference type, so default(T) is null when no
            // descendant matches.
            return default(T);
           
        }


        // finds the first control below the passed in control that is an instance of the requested type
        // returns null if no item found with the interface requested.
        private object FindChildControlWithType(System.Web.UI.Control control, Type interfaceToFind)
        {
            object foundControl = null;
            foreach (System.Web.UI.Control childControl in control.Controls)
            {
                // The type is supplied at run time, so this can match an interface that no Control
                // subclass constraint could express. An empty subtree returns null without using
                // interfaceToFind.
                if (interfaceToFind.IsInstanceOfType(childControl))
                {
                    return childControl;
                }

                foundControl = FindChildControlWithType(childControl, interfaceToFind);
                // this little if block will make sure we always return the first control that supports the passed in interface.
                if (null != foundControl)
                {
                    return foundControl;
                }
            }

            return null;
        }

        // finds the specified interface on the controls from the (base 0) step index specified and forward
        // returns null if no item found with the interface requested.
        public object FindChildControlSupportingInterface(int index, Type interfaceToFind)
        {
            object foundControl = null;
            // Scans steps from index onward and stops at the first step that contains a match, so
            // a match in an earlier step always wins. An index at or beyond the step count returns
            // null without searching, and a negative index makes the WizardSteps indexer throw.
            for (int i = index; i < this.WizardSteps.Count; ++i)
            {
                foundControl = FindChildControlWithType(this.WizardSteps[i], interfaceToFind);
                if (null != foundControl)
                {
                    break;
                }
            }
            return foundControl;
        }
        // calls overload that defaults index = 0
        public object FindChildControlSupportingInterface(Type interfaceToFind)
        {
            return FindChildControlSupportingInterface(0, interfaceToFind);
        }

        public T ControlFromType<T>() where T : AspWizardPageClass
        {
            return ControlFromType<T>(0);
        }

        /// <summary>
        /// Unlike GetIndexOfPageSupportingInterface&lt;T&gt;, this finds any T anywhere in a step,
        /// not only the step's first page control, and returns null instead of throwing when
        /// nothing matches.
        /// </summary>
        public T ControlFromType<T>(int index) where T : AspWizardPageClass
        {
            T foundType;
            foundType = default(T);

            for (int i = index; i < this.WizardSteps.Count; ++i)
            {
                foundType = FindChildControl<T>(this.WizardSteps[i]);
                if (null != foundType)
                {
                    break;
                }
            }

            return foundType;
        }





        //=============
        // Properties
        //=============

        public string HeaderTitle 
        {
            // The title is copied into the header only when the wizard instantiates the header
            // template, so it must be set before then.
            get { return _headerItem.HeaderTitle; } 
            set { _headerItem.HeaderTitle = value; }
        }

        /// <summary>
        /// Basically the HTML control for "next" under the current WizardStepType
        /// </summary>
        public Button StepNext
        {
            // Returns the button from the template matching the active step's type, with Complete
            // and Auto falling back to the Step template as in ShowMessageText. The button fields
            // are filled only when the wizard instantiates that template, so the result is null
            // before then. StepPrevious, StepCancel, StepApply, MessagePanel and Message follow
            // the same routing.
            get
            {
                Button btnToReturn;
                switch (this.ActiveStep.StepType)
                {
                    case WizardStepType.Start:
                        btnToReturn = _navStartItem.navBtnNext;
                        break;
                    case WizardStepType.Step:
                        btnToReturn = _navStepItem.navBtnNext;
                        break;
                    case WizardStepType.Finish:
                        btnToReturn = _navFinishItem.navBtnNext;
                        break;
                    default:
                        btnToReturn = _navStepItem.navBtnNext;
                        break;
                }

                return btnToReturn;
            }
        }

        /// <summary>
        /// Basically the HTML control for "previous" under the current WizardStepType
        /// </summary>
        public Button StepPrevious
        {
            get
            {
                Button btnToReturn;
                switch (this.ActiveStep.StepType)
                {
                    case WizardStepType.Start:
                        btnToReturn = _navStartItem.navBtnPrev;
                        break;
                    case WizardStepType.Step:
                        btnToReturn = _navStepItem.navBtnPrev;
                        break;
                    case WizardStepType.Finish:
                        btnToReturn = _navFinishItem.navBtnPrev;
                        break;
                    default:
                        btnToReturn = _navStepItem.navBtnPrev;
                        break;
                }

                return btnToReturn;
            }
        }

        /// <summary>
        /// Basically the HTML control for "cancel" under the current WizardStepType
        /// </summary>
        public Button StepCancel
        {
            get
            {
                Button btnToReturn;
                switch (this.ActiveStep.StepType)
                {
                    case WizardStepType.Start:
                        btnToReturn = _navStartItem.navBtnCancel;
                        break;
                    case WizardStepType.Step:
                        btnToReturn = _navStepItem.navBtnCancel;
                        break;
                    case WizardStepType.Finish:
                        btnToReturn = _navFinishItem.navBtnCancel;
                        break;
                    default:
                        btnToReturn = _navStepItem.navBtnCancel;
                        break;
                }

                return btnToReturn;
            }
        }

        /// <summary>
        /// Basically the HTML control for "apply" under the current WizardStepType
        /// </summary>
        public Button StepApply
        {
            get
            {
                Button btnToReturn;
                switch (this.ActiveStep.StepType)
                {
                    case WizardStepType.Start:
                        btnToReturn = _navStartItem.navBtnApply;
                        break;
                    case WizardStepType.Step:
                        btnToReturn = _navStepItem.navBtnApply;
                        break;
                    case WizardStepType.Finish:
                        btnToReturn = _navFinishItem.navBtnApply;
                        break;
                    default:
                        btnToReturn = _navStepItem.navBtnApply;
                        break;
                }

                return btnToReturn;
            }
        }

        public System.Web.UI.Control MessagePanel
        {
            get
            {
                System.Web.UI.Control ctrlToReturn;
                switch (this.ActiveStep.StepType)
                {
                    case WizardStepType.Start:
                        ctrlToReturn = _navStartItem.MessagePanel;
                        break;
                    case WizardStepType.Step:
                        ctrlToReturn = _navStepItem.MessagePanel;
                        break;
                    case WizardStepType.Finish:
                        ctrlToReturn = _navFinishItem.MessagePanel;
                        break;
                    default:
                        ctrlToReturn = _navStepItem.MessagePanel;
                        break;
                }

                return ctrlToReturn;
            }
        }

        public System.Web.UI.Control Message
        {
            get
            {
                System.Web.UI.Control ctrlToReturn;
                switch (this.ActiveStep.StepType)
                {
                    case WizardStepType.Start:
                        ctrlToReturn = _navStartItem.MessageLabel;
                        break;
                    case WizardStepType.Step:
                        ctrlToReturn = _navStepItem.MessageLabel;
                        break;
                    case WizardStepType.Finish:
                        ctrlToReturn = _navFinishItem.MessageLabel;
                        break;
                    default:
                        ctrlToReturn = _navStepItem.MessageLabel;
                        break;
                }

                return ctrlToReturn;
            }
        }

        /// <summary>
        /// Basically used to init the buttons with their default state on start, for this wizard
        /// </summary>
        public string StartupScriptBlock
        {
            get
            {
                // Builds a call to the client function initializeWizardControls with the client
                // IDs of the active template's Next button, Apply button, message panel and
                // message label, in that order. For IDs a, b, c and d the result is
                // initializeWizardControls('a', 'b', 'c', 'd');. The active template must already
                // be instantiated, or a null control throws NullReferenceException when its
                // ClientID is read.
                return String.Format("initializeWizardControls('{0}', '{1}', '{2}', '{3}');", this.StepNext.ClientID, this.StepApply.ClientID, this.MessagePanel.ClientID, this.Message.ClientID);
            }
        }


    }
}
