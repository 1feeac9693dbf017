namespace ConfigurationLoggingReport
{
    using System;
    using System.Collections;
    using System.Drawing;
    using System.Reflection;
    using System.Windows.Forms;
    using System.Runtime;
    using Obrotro.CMI.ReportCentre.Interface;
    using Obrotro.CMI.ReportCentre.Interface.CustomUI;

    #region FarmListUIControl  USERCONTROL
    /// <summary>
    /// Custom UI for a FarmSelection property. The combo box is filled from the static
    /// LogDBConnection.m_arrSchemaInfoRecs list.
    /// </summary>
    public class FarmListUIControl : System.Windows.Forms.UserControl, ICustomUI, ICategoryDescriptor
    {
       private System.Reflection.PropertyInfo  m_Property;
       private SchemaInfoRec                   m_Arguments;
       private IReportType                     m_Object;
       public  System.Windows.Forms.ComboBox   u_cbFarmList;
       private System.Windows.Forms.Label      lFarmList;
       private bool                            m_RefreshedInLoad = false;

       /// <summary> 
       /// Required designer variable.
       /// </summary>
       private System.ComponentModel.Container components = null;

       public FarmListUIControl()
       {

          InitializeComponent();
       }

       /// <summary> 
       /// Clean up any resources being used.
       /// </summary>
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

       #region Component Designer generated code
       /// <summary> 
       /// Required method for Designer support - do not modify 
       /// the contents of this method with the code editor.
       /// </summary>
       private void InitializeComponent()
       {
            this.u_cbFarmList = new System.Windows.Forms.ComboBox();
            this.lFarmList = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // u_cbFarmList
            // 
            this.u_cbFarmList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.u_cbFarmList.FormattingEnabled = true;
            this.u_cbFarmList.Location = new System.Drawing.Point(3, 29);
            this.u_cbFarmList.Name = "u_cbFarmList";
            this.u_cbFarmList.Size = new System.Drawing.Size(168, 21);
            this.u_cbFarmList.TabIndex = 6;
            // 
            // lFarmList
            // 
            this.lFarmList.AutoSize = true;
            this.lFarmList.Location = new System.Drawing.Point(3, 10);
            this.lFarmList.Name = "lFarmList";
            this.lFarmList.Size = new System.Drawing.Size(35, 13);
            this.lFarmList.TabIndex = 7;
            this.lFarmList.Text = "label1";
            // 
            // FarmListUIControl
            // 
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.lFarmList);
            this.Controls.Add(this.u_cbFarmList);
            this.Name = "FarmListUIControl";
            this.Size = new System.Drawing.Size(336, 53);
            this.Load += new System.EventHandler(this.FarmListUIControl_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
       #endregion

       /// <summary>
       /// Called on the ICustomUI interface to notify the UI control that it has been activated.
       /// </summary>
       public void OnActivate()
       {
          System.Diagnostics.Trace.WriteLine( "FarmListUiControl.OnActive()" );
          // Load has already refreshed the list, so the first activation after Load skips a second
          // refresh. Clearing the flag makes every later activation refresh.
          if (!m_RefreshedInLoad)
             refreshFromSchemas();
          
          m_RefreshedInLoad = false;
       }

     //the following are all required parts of the ICustomUI interface.

       /// <summary>
       /// This event is required by ICustomUI is is never called or used at this time
       /// </summary>
       public event NavigationHandler AllowNavigation;
       
       /// <summary>
       /// On this set, we record the property info for the call to validate, we cache teh value
       /// </summary>
       public PropertyInfo EditableProperty
       {
          set
          {
             m_Property = value;
             // Only a FarmSelection property is accepted; any other type throws ArgumentException.
             if (m_Property.PropertyType != typeof(FarmSelection))
             {
                throw new ArgumentException();
             }
             // The current value is read from m_Object, so EditableObject must be set before this
             // property. A new record takes the farm name of the stored FarmSelection, if it has one.
             FarmSelection current = m_Property.GetValue(m_Object, null) as FarmSelection;
             m_Arguments = new SchemaInfoRec();
             if ( current != null && current.m_SchemaInfoFarmSel != null )
                m_Arguments.farmName = current.m_SchemaInfoFarmSel.farmName;

             //update the UI
             u_cbFarmList.Text = m_Arguments.farmName;
          }
       }

       /// <summary>
       /// This set only is usually called before a call to validate, we cache the Value of this call.
       /// </summary>
       public IReportType EditableObject
       {
          set
          {
             m_Object = value;
          }
       }

       #region ICategoryDescriptor Members

       /// <summary>
       /// This method is required # but not used by us basically we return a null Category descriptor
       /// </summary>
       public ICategoryDescriptor Category
       {
          get { return null;}
       }

       /// <summary>
       /// validate is called even in the case of the CustomUI, we use this as a hook to get the data we need
       /// </summary>
       /// <param name="toValidate"></param>
       /// <returns>We really return a null always because the only way we could fail is through exception</returns>
       public ValidationError Validate( IReportType toValidate )
       {
          //grab the property out of the report type we receive.
          m_Arguments.farmName = u_cbFarmList.Text;
          // Writes the combo text back through the recorded property. Always returns null, so a
          // failure shows only as an exception from SetValue.
          SetValue();
          return null;
       }

       /// <summary>
       /// The position of this category among the report's categories.
       /// </summary>
       public int Order
       {
          // 25 places this between FarmCategory (20) and ReportSelectionParams (40).
          get { return 25;}
       }
       #endregion

       private void FarmListUIControl_Load(object sender, EventArgs e)
       {
          System.Diagnostics.Trace.WriteLine( "In FarmListUIControl_Load()." );
          //set up base state here
          refreshFromSchemas();
       
          // Set after the refresh so that the OnActivate which follows Load does not refresh
          // again.
          m_RefreshedInLoad = true;

          // The label text comes from the "FarmList" resource and replaces the designer
          // placeholder.
          lFarmList.Text = ConfigurationLogging.ProgramResources.GetString("FarmList");
       }

       /// <summary>
       /// when the user changes the drop down, we'll update the schema info environment
       /// </summary>
       /// <param name="sender"></param>
       /// <param name="e"></param>
       private void u_cbFarmList_SelectedIndexChanged(object sender, System.EventArgs e)
       {
          SetValue();       
       }

       /// <summary>
       /// Builds a FarmSelection from the selected item and stores it on the edited report. With no
       /// selection, a default FarmSelection gets only the combo text as its farm name.
       /// </summary>
       private void SetValue()
       {
          //Create our return value.
          //If the selected object is null, use that instead of creating a new.
          object   obj    = u_cbFarmList.SelectedItem;
          // A direct cast, so every item in the combo must be a FarmSelHelper.
          FarmSelHelper fsHelp  = (FarmSelHelper)obj;
          FarmSelection fsArg = new FarmSelection();

          if ( fsHelp != null)
             fsArg = fsHelp.Actual;
          
          // Take this could stay the same as before so copy into structure.
          fsArg.m_farmName = this.u_cbFarmList.Text;
          if ( fsHelp != null)
          {
             // The four schema fields and SchemaInfoArg are taken from the selected item, so the
             // stored selection names the same farm database as the list entry.
             fsArg.m_SchemaInfoFarmSel.owner           = fsHelp.Actual.m_SchemaInfoFarmSel.owner;        
             fsArg.m_SchemaInfoFarmSel.databaseType    = fsHelp.Actual.m_SchemaInfoFarmSel.databaseType; 
             fsArg.m_SchemaInfoFarmSel.farmName        = fsHelp.Actual.m_SchemaInfoFarmSel.farmName;     
             fsArg.m_SchemaInfoFarmSel.schemaVersion   = fsHelp.Actual.m_SchemaInfoFarmSel.schemaVersion;
             fsArg.SchemaInfoArg = fsHelp.Actual.SchemaInfoArg;
          }
          // Needs both EditableProperty and EditableObject set beforehand, or m_Property or
          // m_Object is null here.
          m_Property.SetValue( m_Object, fsArg, null );
       }

       /// <summary>
       /// updates the farm combo box.
       /// </summary>
       private void refreshFromSchemas()
       {
          // The list is static and shared. Its count and call flags are traced to show how many
          // schemas were loaded when the list was built.
          int cArraySize = LogDBConnection.m_arrSchemaInfoRecs.Count;
          System.Diagnostics.Trace.WriteLine( "FarmListUIControl.refreshFromSchemas(): m_arrSchemaInfoRecs has " + cArraySize+ " schemas.\nGetAS=" + LogDBConnection.GetASCalled.ToString() + "\nGetSI=" + LogDBConnection.GetSICalled.ToString() );

          ArrayList  arrFarms = new ArrayList();
          string storedFarm = (u_cbFarmList.Items.Count > 0) ? u_cbFarmList.Text : ((m_Arguments != null) ? m_Arguments.farmName : null);

          FarmSelection fs; 
          foreach (SchemaInfoRec aSchemaInfo in LogDBConnection.m_arrSchemaInfoRecs)
          {
             fs   = new FarmSelection();
             fs.m_SchemaInfoFarmSel = aSchemaInfo;
             // The farm name serves as both the displayed text and the description.
             arrFarms.Add( new FarmSelHelper(aSchemaInfo.farmName, fs, aSchemaInfo.farmName ));
          }
          
          //Need to set our OnChange here instead of in desiggn interface because combo box control was trigging the update
          //it's action when it's intialized, which is before the array list is populated (use a delegate)
          this.u_cbFarmList.SelectedIndexChanged += new System.EventHandler(this.u_cbFarmList_SelectedIndexChanged);

          //Set the values and makes sure the selected farm is used.
          this.u_cbFarmList.DataSource    = arrFarms;
          // The combo shows FarmSelHelper.Displayed, and SelectedValue yields the FarmSelection
          // from Actual. The handler is attached before binding, so binding and the index change
          // below can call SetValue. That needs the property and object already set.
          this.u_cbFarmList.DisplayMember = "Displayed";
          this.u_cbFarmList.ValueMember   = "Actual";
          // An empty schema list leaves nothing selected. Otherwise the stored farm, or else the
          // first farm, is selected, which fires SetValue.
          if ( arrFarms.Count > 0 )
          {
             int idx = 0;
             for (int i = 0; i < arrFarms.Count; i++)
             {
                if (((FarmSelHelper)arrFarms[i]).Displayed == storedFarm) { idx = i; break; }
             }
             this.u_cbFarmList.SelectedIndex = idx;
          }
       }
    }

    #endregion

    #region FarmSelHelper
    /// <summary>
    /// Combo item for one farm. ToString returns the display text, so the farm name shows even
    /// without DisplayMember.
    /// </summary>
    public class FarmSelHelper
    {
        private string             farmSelDisplayed;
        private FarmSelection      fh_FarmSel;
        private string             farmDesc;

        public FarmSelHelper( string strDisplayed, FarmSelection p_FarmSel, string desc )
        { 
            farmSelDisplayed        = strDisplayed; 
            fh_FarmSel              = p_FarmSel;
            farmDesc                = desc ;  
        }
        public string Displayed
        {
            get
            {
                return farmSelDisplayed;
            }
        }
        public FarmSelection Actual
        {
            get
            {
                return fh_FarmSel ;            
            }
        }
        public override string ToString()
        {
   		   return Displayed;
        }
        public string Desc
        {
            get
            {
                return farmDesc;
            }
        }
    }
    #endregion
}
