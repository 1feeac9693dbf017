/*
 * Lets the user pick one of a farm's load evaluators from a sorted drop-down list and shows the
 * chosen evaluator's description and rules in two read-only text boxes. Setting Farm fills the
 * list: an optional "no evaluator" entry with ID 0, then one LoadEvaluator wrapper per evaluator,
 * built while the farm's COM manager is still open. SelectedEvaluator and SelectedEvaluatorName
 * read and set the selection by ID or by displayed name. SelectedEvaluatorChanged hands its
 * subscribers straight to the combo box's own event. ShowNone has to be set before Farm, because
 * the list is built only when Farm is assigned.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Resources;

using Obrotro.CMI;
using Obrotro.CMI.PSE.Cmo.Farm;
using Obrotro.CMI.PSE.Cmo.Server;
using Obrotro.CMI.CmiInterface;

using MetaFrameCOM;
using static Obrotro.CMI.PSE.Core.ServiceManager.Services;
using Obrotro.CMI.PSE.Core.ServiceManager.Resources;
using Obrotro.CMI.PSE.Core.Classes;
using Obrotro.MfcomClient;

namespace Obrotro.CMI.PSE.Cmo.Server.Dialog
{
    /// <summary>
    /// Base class for LE Selectors.
    /// </summary>
    [SuppressUTOnClass(UTTypes.Class, "")]
    public class LoadEvaluatorSelector : Obrotro.CMI.CmiLib.CustomControls.PropertyEditor.PageBase
    {
        #region Private Class
        /// <summary>
        /// Copies the name, ID, description and rule names out of one evaluator once, so showing an
        /// item later needs no COM calls.
        /// </summary>
        private class LoadEvaluator
        {
            private string m_name;
            private long m_id;
            private string m_desc;
            private string[] m_rules;
            public LoadEvaluator()
            {
                // The "no evaluator" entry has ID 0 and one empty rule line, so selecting it
                // clears both text boxes.
                m_name = ResString.Get(PSESubsystem.LMS, "$NoEvaluator");
                m_id = 0;
                m_desc = "";
                m_rules = new string[] { "" };
            }
            public LoadEvaluator(Obrotro.MfcomClient.IComFactory comFactory, IMetaFrameLoadEvaluator parent, Obrotro.MfcomClient.ComMgr comMgr)
            {
                // Data is loaded before ID64, LEName and Description are read from the evaluator.
                parent.LoadData(0);
                m_id = parent.ID64;
                m_name = parent.LEName;
                // The two built-in evaluator names are replaced by a localised name and
                // description. Any other evaluator keeps its own name and description.
                if (m_name.Equals("MFDefaultLE"))
                {
                    m_name = ResString.Get(PSESubsystem.LMS, "$DefaultLEName");
                    m_desc = ResString.Get(PSESubsystem.LMS, "$DefaultLEDesc");
                }
                else if (m_name.Equals("LMSDefaultLE"))
                {
                    m_name = ResString.Get(PSESubsystem.LMS, "$AdvancedLEName");
                    m_desc = ResString.Get(PSESubsystem.LMS, "$AdvancedLEDesc");
                }
                else
                {
                    m_desc = parent.Description;
                }

                Obrotro.MfcomClient.WrapperTypes.ComLMRuleCollection rules;
                // This can return null, which leaves an empty rules array instead of a null one.
                rules = comFactory.GetLMRules(comMgr, parent);
                if (rules != null)
                {
                    // The array is sized to the collection count, and each rule fills the next
                    // slot in turn.
                    m_rules = new string[rules.Count];
                    int count = 0;
                    foreach (IMetaFrameLMRule2 rule in rules)
                    {
                        // Each rule type's name, prefixed with "$", becomes the resource key for
                        // its displayed text.
                        m_rules[count++] = ResString.Get(PSESubsystem.LMS, "$" + rule.RuleType.ToString());
                    }
                }
                else
                {
                    m_rules = new string[0];
                }
            }
            /// <summary>
            /// The combo box shows and sorts items by this string, so the localised name decides
            /// both the label and the order.
            /// </summary>
            public override string ToString()
            {
                return Name;
            }
            public String Name
            {
                get
                {
                    return m_name;
                }
            }
            public long ID64
            {
                get
                {
                    return m_id;
                }
            }
            public String Description
            {
                get
                {
                    return m_desc;
                }
            }
            public String[] Rules
            {
                get
                {
                    return m_rules;
                }
            }
        }
        #endregion
        #region Private Data Members
        /// <summary>
        /// InitializeComponent never assigns this container.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>Whether to show the no evaluator in the list</summary>
        private bool m_showNone;
        /// <summary>
        /// Read-only, with one line for each rule of the selected evaluator.
        /// </summary>
        private System.Windows.Forms.TextBox u_rulesList;
        private System.Windows.Forms.TextBox u_descField;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private Obrotro.WinFormsControls.Forms.TLabel label3;
        private System.Windows.Forms.Label label4;
        /// <summary>
        /// Sorted, drop-down-list-only selector that holds LoadEvaluator items.
        /// </summary>
        private ComboBox u_evalList;
        #endregion
        #region Dispose Overrides
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LoadEvaluatorSelector));
            this.u_rulesList = new System.Windows.Forms.TextBox();
            this.u_descField = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new Obrotro.WinFormsControls.Forms.TLabel();
            this.label4 = new System.Windows.Forms.Label();
            this.u_evalList = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // u_rulesList
            // 
            this.u_rulesList.Multiline = true;
            this.u_rulesList.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            resources.ApplyResources(this.u_rulesList, "u_rulesList");
            this.u_rulesList.AccessibleRole = System.Windows.Forms.AccessibleRole.StaticText;
            this.u_rulesList.BackColor = System.Drawing.SystemColors.Control;
            this.u_rulesList.Name = "u_rulesList";
            this.u_rulesList.ReadOnly = true;
            // 
            // u_descField
            // 
            this.u_descField.Multiline = true;
            resources.ApplyResources(this.u_descField, "u_descField");
            this.u_descField.AccessibleRole = System.Windows.Forms.AccessibleRole.StaticText;
            this.u_descField.BackColor = System.Drawing.SystemColors.Control;
            this.u_descField.Name = "u_descField";
            this.u_descField.ReadOnly = true;
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // label3
            // 
            this.label3.AccessibleName = null;
            resources.ApplyResources(this.label3, "label3");
            this.label3.BackColor = System.Drawing.SystemColors.Control;
            this.label3.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.label3.MultiLine = true;
            this.label3.Name = "label3";
            this.label3.TruncatedToolTipText = null;
            this.label3.UnTruncatedToolTipText = null;
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // u_evalList
            // 
            resources.ApplyResources(this.u_evalList, "u_evalList");
            this.u_evalList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.u_evalList.FormattingEnabled = true;
            this.u_evalList.Name = "u_evalList";
            this.u_evalList.Sorted = true;
            this.u_evalList.SelectedIndexChanged += new System.EventHandler(this.u_evalsBox_SelectedIndexChanged);
            // 
            // LoadEvaluatorSelector
            // 
            this.Controls.Add(this.u_evalList);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.u_descField);
            this.Controls.Add(this.u_rulesList);
            this.Name = "LoadEvaluatorSelector";
            this.ParentSize = Obrotro.CMI.CmiInterface.EditorSize.FullPage;
            resources.ApplyResources(this, "$this");
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
        #region Constructors
        /// <summary>
        /// Parameter-less Constructor
        /// </summary>
        public LoadEvaluatorSelector()
        {
            // The list stays empty until Farm is set.
            InitializeComponent();
        }
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="farmCmo">Farm Cmo</param>
        /// <param name="showNone">Show the none option</param>
        public LoadEvaluatorSelector(FarmCmo farmCmo, bool showNone)
            : this()
        {
            // Must come before Farm, because the Farm setter reads ShowNone to decide whether to
            // add the "no evaluator" entry.
            m_showNone = showNone;
            Farm = farmCmo;
        }
        #endregion
        #region Public Properties
        /// <summary>
        /// Show to none item.
        /// </summary>
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Localizable(false)]
        public bool ShowNone
        {
            get
            {
                return m_showNone;
            }
            set
            {
                m_showNone = value;
            }
        }
        /// <summary>
        /// The farm cmo this control will draw its data from
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public FarmCmo Farm
        {
            set
            {
                // A null farm is rejected before the list is cleared, so the current entries stay.
                if (value == null)
                    throw new ArgumentNullException("value");

                // The manager is disposed when the block ends, so every LoadEvaluator is built
                // inside it while COM access is still open.
                using (Obrotro.MfcomClient.ComMgr comMgr = new Obrotro.MfcomClient.ComMgr())
                {
                    Obrotro.MfcomClient.WrapperTypes.ComLoadEvaluatorCollection evaluators;
                    evaluators = value.ComFactory.GetFarmLoadEvaluators(comMgr);
                    // Clearing first means that assigning Farm again rebuilds the list instead of
                    // adding to it.
                    this.u_evalList.Items.Clear();
                    if (ShowNone)
                    {
                        u_evalList.Items.Add(new LoadEvaluator());
                    }
                    // Wrapping every evaluator before AddRange adds all of them in one call.
                    LoadEvaluator[] evalItems = new LoadEvaluator[evaluators.Count];
                    for (int i = 0; i < evaluators.Count; i++)
                    {
                        evalItems[i] = new LoadEvaluator(value.ComFactory, evaluators[i], comMgr);
                    }
                    this.u_evalList.Items.AddRange(evalItems);
                    // Because the list is sorted, index 0 is the first item by name, not
                    // necessarily the "no evaluator" entry.
                    this.u_evalList.SelectedIndex = 0;
                }
            }
        }
        /// <summary>
        /// The Selected Load Evaluator
        /// </summary>

        [System.ComponentModel.Browsable(false)]
        public long SelectedEvaluator
        {
            get
            {
                // With nothing selected this returns 0, the same value the "no evaluator" entry
                // gives.
                LoadEvaluator le = u_evalList.SelectedItem as LoadEvaluator;
                if (le != null)
                    return le.ID64;
                return 0;
            }
            set
            {
                // With no matching ID the current selection is left as it is.
                foreach (LoadEvaluator le in u_evalList.Items)
                {
                    if (le.ID64 == value)
                    {
                        u_evalList.SelectedItem = le;
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// The name of the selected load evaluator
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public String SelectedEvaluatorName
        {
            get
            {
                LoadEvaluator le = u_evalList.SelectedItem as LoadEvaluator;
                if (le != null)
                    return le.Name;
                return "";
            }
            set
            {
                // This matches against the displayed name, so the built-in evaluators must be
                // named by their localised text.
                foreach (LoadEvaluator le in u_evalList.Items)
                {
                    if (le.Name.Equals(value))
                    {
                        u_evalList.SelectedItem = le;
                        break;
                    }
                }
            }
        }
        #endregion
        #region Public Event Handlers
        /// <summary>
        /// Subscribers are attached straight to the combo box. They run after
        /// u_evalsBox_SelectedIndexChanged, which was attached first in InitializeComponent, so the
        /// description and rules are already updated when they run.
        /// </summary>
        new public event EventHandler SelectedEvaluatorChanged
        {
            add
            {
                this.u_evalList.SelectedIndexChanged += value;
            }
            remove
            {
                this.u_evalList.SelectedIndexChanged -= value;
            }
        }
        #endregion
        #region Event Handlers
        // Show the description and rule set of the just selected/loaded LE Policy
        private void u_evalsBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Runs whenever the selection changes, including when the Farm setter sets
            // SelectedIndex to 0.
            LoadEvaluator le = (LoadEvaluator)u_evalList.SelectedItem;
            u_descField.Text = le.Description;
            // Lines puts each rule on its own line in the text box.
            u_rulesList.Lines = le.Rules;
        }

        #endregion
    }
}
