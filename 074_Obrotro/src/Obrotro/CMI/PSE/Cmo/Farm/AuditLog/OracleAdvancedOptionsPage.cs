/*
 * A settings page for Oracle connection options that edits an OracleAdvancedOptions object through
 * named bindings. The public constructor only stores the object. The Load handler reads accessible
 * names from resources, binds six properties to the controls and registers three controller rules:
 * the pooling checkbox enables its dependants, and the min and max pool sizes clamp each other.
 * Hosts listen through ContentsChanged for raw text edits or AnythingChanged for committed
 * changes, and call SyncData after Load has built the bindings.
 */
using System;
using System.Collections.Generic;

using System.Windows.Forms;
using System.ComponentModel;

using Obrotro.WinFormsControls.Forms;
using Obrotro.CMI.PSE.Core.Classes;
using Obrotro.CMI.PSE.Core.Classes.UIController;
using Obrotro.CMI.PSE.Core.Classes.Binding;
using Obrotro.CMI.PSE.Core.Interfaces;

using Obrotro.CMI.PSE.Core.CommonUI.Controls;
using Obrotro.CMI.PSE.Core.ServiceManager.Database;

namespace Obrotro.CMI.PSE.Cmo.Farm.AuditLog
{
   /// <summary>
   /// Page for Oracle Unicode, enlistment and connection-pool settings, bound to an
   /// OracleAdvancedOptions instance.
   /// </summary>
   [SuppressUTOnClass(UTTypes.UTUndefAccessName, "The designer won't let me set the AccessibleNames")]
   internal class OracleAdvancedOptionsPage : UserControl
   {
      /// <summary>
      /// Null until the Load handler creates it from m_Options.
      /// </summary>
      private DataSourceBindings m_bindings;
      /// <summary>
      /// Built in Load; holds the enable rule and both pool-size clamps for the page's lifetime.
      /// </summary>
      private UIController m_uiController;
      /// <summary>
      /// Passed as given to DataSourceBindings in Load; the page keeps no other copy of the
      /// settings.
      /// </summary>
      private OracleAdvancedOptions m_Options;

      private System.Windows.Forms.GroupBox u_connectionPoolingGroup;
      private YesNoComboBox u_enlistComboBox;
      private System.Windows.Forms.Label u_enlistLbl;
      private Obrotro.WinFormsControls.Forms.IntegerUpDown u_connectionLifeTimeControl;
      private System.Windows.Forms.Label u_connectionLifeTimeLbl;
      private Obrotro.WinFormsControls.Forms.IntegerUpDown u_maxPoolSizeControl;
      private System.Windows.Forms.Label u_maxPoolSizeLbl;
      private Obrotro.WinFormsControls.Forms.IntegerUpDown u_minPoolSizeControl;
      private System.Windows.Forms.Label u_minPoolSizeLbl;
      private System.Windows.Forms.GroupBox u_oracleConnOptions;
      private YesNoComboBox u_UnicodeComboBox;
      private System.Windows.Forms.Label label10;
      private System.Windows.Forms.CheckBox u_PoolingCheckBox;
      /// <summary>
      /// InitializeComponent never assigns this container, so it stays null and Dispose skips it.
      /// </summary>
      private System.ComponentModel.Container components = null;

      /// <summary>
      /// Creates the controls only; the public constructor also supplies the options the bindings
      /// need.
      /// </summary>
      protected OracleAdvancedOptionsPage()
      {
         InitializeComponent();
         ButtonHandler.CreateButtonGroup(u_PoolingCheckBox);
      }

      /// <summary>
      /// The options are only stored here. Bindings and rules are built in Load, so SyncData works
      /// only after the page has loaded.
      /// </summary>
      public OracleAdvancedOptionsPage(OracleAdvancedOptions options) : this()
      {
         m_Options = options;
      }

      /// <summary>
      /// on OracleAdvancedOptions_Load initialize the data binding and the uicontroler with all the 
      /// dependent controls
      /// </summary>
      private void OracleAdvancedOptions_Load(object sender, EventArgs e)
      {
         // The accessible names of the three number boxes come from the resource file here instead
         // of the designer.
         System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(OracleAdvancedOptionsPage));

         // ResourceManager.GetString returns null for a missing key, which would leave that box's
         // accessible name null.
         u_connectionLifeTimeControl.CtxAccessibilityName = resources.GetString("u_connectionLifeTimeControl.AccessibleName");
         u_maxPoolSizeControl.CtxAccessibilityName = resources.GetString("u_maxPoolSizeControl.AccessibleName");
         u_minPoolSizeControl.CtxAccessibilityName = resources.GetString("u_minPoolSizeControl.AccessibleName");

         // Setup the Win32 Page and Control Bindings
         m_bindings = new DataSourceBindings(m_Options);

         // Each first argument names a property of m_Options; renaming that property means
         // changing the string here.
         m_bindings.Add("Unicode", u_UnicodeComboBox, "YesNo");
         m_bindings.Add("Enlist", u_enlistComboBox, "YesNo");
         m_bindings.Add("ConnectionPooling", u_PoolingCheckBox, "Checked");
         // The three number boxes are bound without naming a control property, unlike the two
         // combos and the checkbox above.
         m_bindings.Add("MaxPoolSize", u_maxPoolSizeControl);
         m_bindings.Add("MinPoolSize", u_minPoolSizeControl);
         m_bindings.Add("ConnectionLifetime", u_connectionLifeTimeControl);

         m_uiController = new UIController();

         // Min size, max size, lifetime and enlistment are enabled only while pooling is checked.
         m_uiController.Add(u_PoolingCheckBox, EnableChildrenWhen.MasterChecked).Add(u_minPoolSizeControl, u_maxPoolSizeControl, u_connectionLifeTimeControl, u_enlistComboBox);

         // Keeps min at or below max by lowering min: with max 100, raising min to 150 sets it
         // back to 100.
         m_uiController.Add(u_minPoolSizeControl, "Value", delegate(object o, UIControllerEventArgs args)
         {
            if (((IntegerUpDown)args.Master).Value > u_maxPoolSizeControl.Value)
            {
               // If this write sets the rule off again, min now equals max and the test is false,
               // so it goes no further.
               u_minPoolSizeControl.Value = u_maxPoolSizeControl.Value;
            }
         });

         // The mirror rule raises max instead: with min 10, lowering max to 5 sets it back to 10.
         // Either way the box being edited yields.
         m_uiController.Add(u_maxPoolSizeControl, "Value", delegate(object o, UIControllerEventArgs args)
         {
            if ((args.Master as IntegerUpDown).Value < u_minPoolSizeControl.Value)
            {
               // Same reasoning as the min rule: after this write, max equals min and the
               // comparison no longer holds.
               u_maxPoolSizeControl.Value = u_minPoolSizeControl.Value;
            }
         });


         // Comes after every Add call, so all three rules are in place when the controller
         // refreshes.
         m_uiController.Refresh();
      }

      #region public events

      /// <summary>
      /// public event ContentsChanged is raised when the text of a pool size
      /// or connection lifetime control changes.
      /// </summary>
      public event EventHandler ContentsChanged
      {
         // Fires on every text change while typing, before the number is committed;
         // AnythingChanged follows committed values instead.
         add
         {
            u_maxPoolSizeControl.TextChanged += value;
            u_minPoolSizeControl.TextChanged += value;
            u_connectionLifeTimeControl.TextChanged += value;
         }
         // Must detach from the same three boxes that add attached to.
         remove
         {
            u_maxPoolSizeControl.TextChanged -= value;
            u_minPoolSizeControl.TextChanged -= value;
            u_connectionLifeTimeControl.TextChanged -= value;
         }
      }
      #endregion

      #region public functions
      public void FocusFirstControl()
      {
         // The Unicode combo sits in the connection options group, outside the pooling group that
         // the checkbox can disable.
         u_UnicodeComboBox.Focus();
      }

      /// <summary>
      /// Covers all six inputs. A clamp by the min/max rules raises a second ValueChanged for the
      /// adjusted box.
      /// </summary>
      public event EventHandler AnythingChanged
      {
         add
         {
            u_enlistComboBox.SelectedIndexChanged += value;
            u_connectionLifeTimeControl.ValueChanged += value;
            u_maxPoolSizeControl.ValueChanged += value;
            u_minPoolSizeControl.ValueChanged += value;
            u_UnicodeComboBox.SelectedIndexChanged += value;
            u_PoolingCheckBox.CheckedChanged += value;
         }
         // Mirrors add one for one; a new input needs a line in both accessors.
         remove
         {
            u_enlistComboBox.SelectedIndexChanged -= value;
            u_connectionLifeTimeControl.ValueChanged -= value;
            u_maxPoolSizeControl.ValueChanged -= value;
            u_minPoolSizeControl.ValueChanged -= value;
            u_UnicodeComboBox.SelectedIndexChanged -= value;
            u_PoolingCheckBox.CheckedChanged -= value;
         }
      }


      #endregion

      public void SyncData()
      {
         // Covers the six bindings added in Load, passing Sync.ControlAndSource for all of them at
         // once.
         m_bindings.SyncAllData(Sync.ControlAndSource);
      }

      #region Windows Form Designer generated code

      protected override void Dispose(bool disposing)
      {
         if (disposing)
         {
            // With components still null from construction, only base.Dispose releases anything.
            if (components != null)
               components.Dispose();
         }
         base.Dispose(disposing);
      }

      #endregion

      #region Windows Form Designer generated code

      /// <summary>
      /// Builds both group boxes and their children. Each number box is capped at 10,000,000 and
      /// wrapped in BeginInit/EndInit. Both combos start with YesNo false and the pooling checkbox
      /// starts checked, so the bound values from Load replace these defaults. The Load handler is
      /// hooked here.
      /// </summary>
      private void InitializeComponent()
      {
         System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OracleAdvancedOptionsPage));
         this.u_connectionPoolingGroup = new System.Windows.Forms.GroupBox();
         this.u_enlistComboBox = new Obrotro.CMI.PSE.Cmo.Farm.AuditLog.YesNoComboBox();
         this.u_enlistLbl = new System.Windows.Forms.Label();
         this.u_connectionLifeTimeControl = new Obrotro.WinFormsControls.Forms.IntegerUpDown();
         this.u_connectionLifeTimeLbl = new System.Windows.Forms.Label();
         this.u_maxPoolSizeControl = new Obrotro.WinFormsControls.Forms.IntegerUpDown();
         this.u_maxPoolSizeLbl = new System.Windows.Forms.Label();
         this.u_minPoolSizeControl = new Obrotro.WinFormsControls.Forms.IntegerUpDown();
         this.u_minPoolSizeLbl = new System.Windows.Forms.Label();
         this.u_PoolingCheckBox = new System.Windows.Forms.CheckBox();
         this.u_oracleConnOptions = new System.Windows.Forms.GroupBox();
         this.u_UnicodeComboBox = new Obrotro.CMI.PSE.Cmo.Farm.AuditLog.YesNoComboBox();
         this.label10 = new System.Windows.Forms.Label();
         this.u_connectionPoolingGroup.SuspendLayout();
         ((System.ComponentModel.ISupportInitialize)(this.u_connectionLifeTimeControl)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this.u_maxPoolSizeControl)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this.u_minPoolSizeControl)).BeginInit();
         this.u_oracleConnOptions.SuspendLayout();
         this.SuspendLayout();
         // 
         // u_connectionPoolingGroup
         // 
         this.u_connectionPoolingGroup.Controls.Add(this.u_enlistComboBox);
         this.u_connectionPoolingGroup.Controls.Add(this.u_enlistLbl);
         this.u_connectionPoolingGroup.Controls.Add(this.u_connectionLifeTimeControl);
         this.u_connectionPoolingGroup.Controls.Add(this.u_connectionLifeTimeLbl);
         this.u_connectionPoolingGroup.Controls.Add(this.u_maxPoolSizeControl);
         this.u_connectionPoolingGroup.Controls.Add(this.u_maxPoolSizeLbl);
         this.u_connectionPoolingGroup.Controls.Add(this.u_minPoolSizeControl);
         this.u_connectionPoolingGroup.Controls.Add(this.u_minPoolSizeLbl);
         this.u_connectionPoolingGroup.Controls.Add(this.u_PoolingCheckBox);
         resources.ApplyResources(this.u_connectionPoolingGroup, "u_connectionPoolingGroup");
         this.u_connectionPoolingGroup.Name = "u_connectionPoolingGroup";
         this.u_connectionPoolingGroup.TabStop = false;
         // 
         // u_enlistComboBox
         // 
         resources.ApplyResources(this.u_enlistComboBox, "u_enlistComboBox");
         this.u_enlistComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
         this.u_enlistComboBox.Items.AddRange(new object[] {
            resources.GetString("u_enlistComboBox.Items"),
            resources.GetString("u_enlistComboBox.Items1")});
         this.u_enlistComboBox.Name = "u_enlistComboBox";
         this.u_enlistComboBox.YesNo = false;
         // 
         // u_enlistLbl
         // 
         resources.ApplyResources(this.u_enlistLbl, "u_enlistLbl");
         this.u_enlistLbl.Name = "u_enlistLbl";
         // 
         // u_connectionLifeTimeControl
         // 
         resources.ApplyResources(this.u_connectionLifeTimeControl, "u_connectionLifeTimeControl");
         this.u_connectionLifeTimeControl.CtxAccessibilityName = "";
         this.u_connectionLifeTimeControl.Maximum = new decimal(new int[] {
            10000000,
            0,
            0,
            0});
         this.u_connectionLifeTimeControl.Name = "u_connectionLifeTimeControl";
         // 
         // u_connectionLifeTimeLbl
         // 
         resources.ApplyResources(this.u_connectionLifeTimeLbl, "u_connectionLifeTimeLbl");
         this.u_connectionLifeTimeLbl.Name = "u_connectionLifeTimeLbl";
         // 
         // u_maxPoolSizeControl
         // 
         resources.ApplyResources(this.u_maxPoolSizeControl, "u_maxPoolSizeControl");
         this.u_maxPoolSizeControl.CtxAccessibilityName = "";
         this.u_maxPoolSizeControl.Maximum = new decimal(new int[] {
            10000000,
            0,
            0,
            0});
         this.u_maxPoolSizeControl.Name = "u_maxPoolSizeControl";
         // 
         // u_maxPoolSizeLbl
         // 
         resources.ApplyResources(this.u_maxPoolSizeLbl, "u_maxPoolSizeLbl");
         this.u_maxPoolSizeLbl.Name = "u_maxPoolSizeLbl";
         // 
         // u_minPoolSizeControl
         // 
         resources.ApplyResources(this.u_minPoolSizeControl, "u_minPoolSizeControl");
         this.u_minPoolSizeControl.CtxAccessibilityName = "";
         this.u_minPoolSizeControl.Maximum = new decimal(new int[] {
            10000000,
            0,
            0,
            0});
         this.u_minPoolSizeControl.Name = "u_minPoolSizeControl";
         // 
         // u_minPoolSizeLbl
         // 
         resources.ApplyResources(this.u_minPoolSizeLbl, "u_minPoolSizeLbl");
         this.u_minPoolSizeLbl.Name = "u_minPoolSizeLbl";
         // 
         // u_PoolingCheckBox
         // 
         resources.ApplyResources(this.u_PoolingCheckBox, "u_PoolingCheckBox");
         this.u_PoolingCheckBox.Checked = true;
         this.u_PoolingCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
         this.u_PoolingCheckBox.Name = "u_PoolingCheckBox";
         // 
         // u_oracleConnOptions
         // 
         this.u_oracleConnOptions.Controls.Add(this.u_UnicodeComboBox);
         this.u_oracleConnOptions.Controls.Add(this.label10);
         resources.ApplyResources(this.u_oracleConnOptions, "u_oracleConnOptions");
         this.u_oracleConnOptions.Name = "u_oracleConnOptions";
         this.u_oracleConnOptions.TabStop = false;
         // 
         // u_UnicodeComboBox
         // 
         resources.ApplyResources(this.u_UnicodeComboBox, "u_UnicodeComboBox");
         this.u_UnicodeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
         this.u_UnicodeComboBox.Items.AddRange(new object[] {
            resources.GetString("u_UnicodeComboBox.Items"),
            resources.GetString("u_UnicodeComboBox.Items1")});
         this.u_UnicodeComboBox.Name = "u_UnicodeComboBox";
         this.u_UnicodeComboBox.YesNo = false;
         // 
         // label10
         // 
         resources.ApplyResources(this.label10, "label10");
         this.label10.Name = "label10";
         // 
         // OracleAdvancedOptionsPage
         // 
         this.Controls.Add(this.u_connectionPoolingGroup);
         this.Controls.Add(this.u_oracleConnOptions);
         this.Name = "OracleAdvancedOptionsPage";
         resources.ApplyResources(this, "$this");
         this.Load += new System.EventHandler(this.OracleAdvancedOptions_Load);
         this.u_connectionPoolingGroup.ResumeLayout(false);
         this.u_connectionPoolingGroup.PerformLayout();
         ((System.ComponentModel.ISupportInitialize)(this.u_connectionLifeTimeControl)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this.u_maxPoolSizeControl)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this.u_minPoolSizeControl)).EndInit();
         this.u_oracleConnOptions.ResumeLayout(false);
         this.u_oracleConnOptions.PerformLayout();
         this.ResumeLayout(false);

      }
      #endregion

   }
}
