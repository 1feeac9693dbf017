/*
 * Builds the resource-limits page for an application: a checkbox-gated maximum instance count, a
 * one-instance-per-user option and a CPU priority list, all bound to an AppDataModel. The
 * constructor builds the UI controller after InitializeComponent, so the designer controls already
 * exist. CreateBindings fills the priority combo according to which licensed feature the model
 * supports, then binds the combo's SelectedIndex. Two handlers sit between the controls and the
 * model: one converts the up-down's decimal to the model's int, the other maps a combo position to
 * a CpuPriority and back through CpuPriorityEx items.
 */
namespace Obrotro.CMI.PSE.Cmo.App.PropertyPages
{
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;

using Obrotro.CMI.PSE.Utils;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.PSE.BaseClasses;
using Obrotro.CMI.PSE.Cmo.App.CustomTypes;
using Obrotro.CMI.PSE.Core.Classes.Binding;
using Obrotro.CMI.PSE.Core.CommonUI.Controls;
using Obrotro.CMI.PSE.Core.Classes.UIController;

//----------------------------------------------------------
// APPLICATION/RESOURCE HANDLING TAB (CONCURRENT INSTANCES)
//----------------------------------------------------------
public partial class LimitsPage : ValidatingPageBase
{
    private UIController uiController;

    static public new string Id { get { return "Limits"; } }

    public LimitsPage()
        : base(LimitsPage.Id)
    {
        InitializeComponent();

        // CreateUIController must run first, because it assigns the uiController field, which is
        // null until then.
        this.CreateUIController();    
        this.uiController.InitializeController();
    }

    #region Class overrides

    public override bool CanIncludePage(Obrotro.CMI.PSE.Interfaces.IDataModel dataModel)
    {
        // The && stops before the cast to AppDataModel when the licence check fails, so the cast
        // runs only on a model that passed it.
        return LicensableFeature.ResourceLimits.IsSupportedOn(dataModel)
               && ((AppDataModel)dataModel).IsIca;
    }

    public override string DynamicParentId
    {
       // With zero or one application type the page sits under AdvancedCategoryPage; with two or
       // more, for example a combined app, it sits under AdvancedServerAccessCategoryPage.
       get {
           // parent depends of terminal/application type and server access page must be presented

          if (this.AppDataModel.AppTypes.Count < 2)
          {
                // single application
              return AdvancedCategoryPage.Id;
          }

            // combined app

            return AdvancedServerAccessCategoryPage.Id;
       }
    }
    #endregion
    
    private void CreateUIController()
    {
        this.uiController = new UIController();
        // The label and the up-down are chained onto the limit checkbox with the CheckBoxChecked
        // rule, so their enabled state follows that checkbox.
        this.uiController.Add(this.limitMaxInstancesCB, EnableChildrenWhen.CheckBoxChecked)
            .Add(this.maxInstancesLbl)
            .Add(this.maxInstances);
    }

    /// <summary>
    /// Creates binding for this page. 
    /// </summary>
    /// <returns></returns>
    protected override DataSourceBindings CreateBindings()
    {
        DataSourceBindings bindingCollection = new DataSourceBindings(typeof(AppDataModel));
        bindingCollection.Add("LimitMaxInstances", this.limitMaxInstancesCB, true, false);
        Obrotro.CMI.PSE.Core.Interfaces.IBinding binding = bindingCollection.Add("MaxInstances", this.maxInstances);

        // Typing in the up-down marks the page dirty at once through SetDirty, separately from
        // when the binding pushes the value.
        this.maxInstances.TextChanged += SetDirty;

        binding.Parse += MaxInstances_Parse;
        bindingCollection.Add("OneInstancePerUser", this.onePerUserCB, true, false);

        ComponentResourceManager resources = new ComponentResourceManager(typeof(LimitsPage));
        Obrotro.CMI.PSE.Interfaces.IDataModel dataModel = this.DataModel; 

        // intentionally not localized
        string disableCpuString = string.Empty;

        // Licensing is checked in this order: preferential CPU gives three levels,
        // NoCpuUtilization gives one hidden entry, and otherwise all five levels are listed. Each
        // level keeps the same resource key in both lists.
        if (LicensableFeature.PreferentialCpuUtilization.IsSupportedOn(dataModel))
        {
            this.cpuPriorityCombo.Items.AddRange(
                new object[] {
                    new CpuPriorityEx(CpuPriority.High, resources.GetString("cpuPriorityCombo.Items")),
                    new CpuPriorityEx(CpuPriority.Normal, resources.GetString("cpuPriorityCombo.Items2")),
                    new CpuPriorityEx(CpuPriority.Low, resources.GetString("cpuPriorityCombo.Items4")),
                });
        }
        else if (LicensableFeature.NoCpuUtilization.IsSupportedOn(dataModel))
        {
            // With a single item, SelectedIndex can only be 0, which parses to High; the combo and
            // its label are hidden.
            this.cpuPriorityCombo.Items.Add(new CpuPriorityEx(CpuPriority.High, disableCpuString));
            this.cpuPriorityCombo.Visible = false;
            this.cpuPriorityLbl.Visible = false;
        }
        else
        {
            this.cpuPriorityCombo.Items.AddRange(
                new object[] {
                    new CpuPriorityEx(CpuPriority.High, resources.GetString("cpuPriorityCombo.Items")),
                    new CpuPriorityEx(CpuPriority.AboveNormal, resources.GetString("cpuPriorityCombo.Items1")),
                    new CpuPriorityEx(CpuPriority.Normal, resources.GetString("cpuPriorityCombo.Items2")),
                    new CpuPriorityEx(CpuPriority.BelowNormal, resources.GetString("cpuPriorityCombo.Items3")),
                    new CpuPriorityEx(CpuPriority.Low, resources.GetString("cpuPriorityCombo.Items4")),
                });
        }
        
        // The binding works by position, so one index can mean different priorities: index 1 is
        // Normal in the three-item list but AboveNormal in the five-item list. CPUPriority_Parse
        // resolves this through the items.
        binding = bindingCollection.Add("CpuPriority", this.cpuPriorityCombo, "SelectedIndex");

        binding.Parse += this.CPUPriority_Parse;
        // One handler serves both directions and picks the direction from e.DesiredType.
        binding.Format += this.CPUPriority_Parse;

        return bindingCollection;
    }


    private void SetDirty(object sender, System.EventArgs e)
    {
        IsDirty = true;
    }

    #region handlers 

    // handle binding of MaxInstances and MaxInstances (for DataModel.MaxInstance is Integer)
    void MaxInstances_Parse(object sender, ConvertEventArgs e)
    {
        // Unboxing needs the exact boxed type, so each branch first unboxes the source type and
        // then converts; decimal to int drops the fraction toward zero, so 3.7 becomes 3.
        if (e.DesiredType == typeof(int))
        {
            e.Value = (int) (decimal) e.Value;
        }
        else
        {
            e.Value = (decimal) (int) e.Value;
        }
    }

    // handle binding of CpuPriority and CPUPriority
    // for binding, cpu priority should be High, Normal or Low, for combo box it should be index
    void CPUPriority_Parse(object sender, ConvertEventArgs e)
    {
        if (e.DesiredType == typeof(CpuPriority))
        {
            e.Value = ((CpuPriorityEx)this.cpuPriorityCombo.Items[(int) e.Value]).Priority;
        }
        else if (e.DesiredType == typeof(int))
        {
            // set the index based on the priority from model
            CpuPriority priority =  (CpuPriority) e.Value;
            // Index 0 is the fallback when the list has no item for the model's priority, so
            // AboveNormal with the three-item list selects index 0, which is High.
            e.Value = 0;

            for (int index = 0; index < this.cpuPriorityCombo.Items.Count; index++)
            {
                CpuPriorityEx item =  (CpuPriorityEx) this.cpuPriorityCombo.Items[index];

                if (item.Priority == priority)
                {
                    e.Value = index;
                    break;
                }
            }
        }
    }
    #endregion

    /// <summary>Gets the App data model</summary>
    private AppDataModel AppDataModel
    {
        get { return (AppDataModel) DataModel; }
    }

    // the CpuPriority combobox item
    class CpuPriorityEx
    {
        /// <summary>
        /// Pairs a priority with its display text; ToString returns that text, which the ComboBox
        /// shows.
        /// </summary>
        private CpuPriority priority;
        private string name;

        public CpuPriority Priority
        {
            get { return this.priority; }
        }
        public string Name
        {
            get { return this.name; }
        }

        public CpuPriorityEx(CpuPriority priority, string name)
        {
            this.name = name;
            this.priority = priority;
        }

        public override bool Equals(object obj)
        {
            if (obj.GetType() != this.GetType())
                return false;

            CpuPriorityEx target = (CpuPriorityEx) obj;

            return (this.Priority == target.Priority) && (this.Name == target.Name);
        }
        public override int GetHashCode()
        {
            // Hashes on priority alone, which stays consistent with Equals because equal items
            // share a priority.
            return (int)this.Priority;
        }
        public override string ToString()
        {
            return this.Name;
        }
    }
}
}
