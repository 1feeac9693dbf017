/*
 * A user control that lets the user pick a logged object type from a drop-down and enter an object
 * name, and stores the choice as an ObjectSelection on the report object through reflection. The
 * host must set EditableObject before EditableProperty, because the property setter reads the
 * current value from m_Object. On load, the combo box is filled with the localised descriptions of
 * the LogObjectType members that carry attributes, and the list is sorted. If the report has been
 * deserialised, the saved index and name are then restored. Each change of type or name builds a
 * fresh ObjectSelection in SetValue and writes it back.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Reflection;
using Obrotro.CMI.ReportCentre.Interface.CustomUI;
using Obrotro.CMI.ReportCentre.Interface;

namespace ConfigurationLoggingReport
{
	/// <summary>
	/// Lets the user choose the type and name of the logged object to report on.
	/// </summary>
	public class LogObjectUIControl : System.Windows.Forms.UserControl, ICustomUI, ICategoryDescriptor
	{
		/// <summary>
		/// These mirror the stored selection and are refreshed by EditableProperty and Validate;
		/// the name box the user sees is tbObjName.
		/// </summary>
		private ConfigurationLogging.LogObjectType u_ObjectType;
		private System.Windows.Forms.TextBox u_ObjectName;

		private ObjectSelection u_ObjectSel = new ObjectSelection();
		private PropertyInfo m_Property;
		private ObjectSelection m_Arguments;
		private IReportType m_Object;

		private System.Windows.Forms.TextBox tbObjName;
		public System.Windows.Forms.ComboBox cbObjType;
		private System.Windows.Forms.Label lObjType;
		private System.Windows.Forms.Label lObjName;
		private ObjectSelection tmpObjSel;
		private LogObjTypHelper tmpLOTH;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components;

		public LogObjectUIControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LogObjectUIControl));
            this.u_ObjectName = new System.Windows.Forms.TextBox();
            this.tbObjName = new System.Windows.Forms.TextBox();
            this.cbObjType = new System.Windows.Forms.ComboBox();
            this.lObjType = new System.Windows.Forms.Label();
            this.lObjName = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // u_ObjectName
            // 
            resources.ApplyResources(this.u_ObjectName, "u_ObjectName");
            this.u_ObjectName.Name = "u_ObjectName";
            // 
            // tbObjName
            // 
            resources.ApplyResources(this.tbObjName, "tbObjName");
            this.tbObjName.Name = "tbObjName";
            this.tbObjName.TextChanged += new System.EventHandler(this.tbObjName_TextChanged);
            // 
            // cbObjType
            // 
            this.cbObjType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbObjType.FormattingEnabled = true;
            resources.ApplyResources(this.cbObjType, "cbObjType");
            this.cbObjType.Name = "cbObjType";
            this.cbObjType.SelectedIndexChanged += new System.EventHandler(this.cbObjType_SelectedIndexChanged);
            // 
            // lObjType
            // 
            resources.ApplyResources(this.lObjType, "lObjType");
            this.lObjType.Name = "lObjType";
            // 
            // lObjName
            // 
            resources.ApplyResources(this.lObjName, "lObjName");
            this.lObjName.Name = "lObjName";
            // 
            // LogObjectUIControl
            // 
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.lObjName);
            this.Controls.Add(this.lObjType);
            this.Controls.Add(this.cbObjType);
            this.Controls.Add(this.tbObjName);
            this.Name = "LogObjectUIControl";
            resources.ApplyResources(this, "$this");
            this.Load += new System.EventHandler(this.LogObjectUIControl_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
		}
		#endregion

		public void OnActivate() 
		{
		}
    
		private NavigationHandler m_NavigationHandler;
		public event NavigationHandler AllowNavigation 
		{ 
			// Synchronized makes add and remove lock on this instance, so concurrent subscriptions
			// cannot lose a handler.
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add { m_NavigationHandler += value; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove { m_NavigationHandler -= value; }
		}   

		public PropertyInfo EditableProperty
		{
			set	{ 
				m_Property = value;
				if (m_Property.PropertyType != typeof(ObjectSelection)) 
				{
					throw new ArgumentException();
				}

				// A null or non-ObjectSelection value is replaced with an empty selection, so the
				// field reads below do not fail.
				m_Arguments = m_Property.GetValue(m_Object, null) as ObjectSelection;
				if(m_Arguments == null)
				{
					m_Arguments = new ObjectSelection();
				}
				u_ObjectType = m_Arguments.m_ObjType;
				u_ObjectName.Text = m_Arguments.m_ObjName;
			}
		}

		public IReportType EditableObject
		{
			set	{ m_Object = value; 
			}
		}

		public ICategoryDescriptor Category
		{
			get { return null; }
		}
 
		/// <summary>
		/// This reads back the ObjectSelection SetValue stored last, refreshes u_ObjectType and
		/// u_ObjectName from it, and writes it back through the property.
		/// </summary>
		public ValidationError Validate(IReportType toValidate)
		{		
			// The ?? keeps the previous m_Arguments when the property holds null or another type,
			// and that earlier value is then written back.
			m_Arguments = m_Property.GetValue(m_Object, null) as ObjectSelection ?? m_Arguments;
			u_ObjectType = m_Arguments.m_ObjType;
			u_ObjectName.Text = m_Arguments.m_ObjName;
			m_Property.SetValue(m_Object, m_Arguments, null);
			return null;
		}

		public int Order
		{
			get {return 25;}
		}

		private void tbObjName_TextChanged(object sender, EventArgs e)
		{
			SetValue();
		}

		private void LogObjectUIControl_Load(object sender, EventArgs e)
		{
            ArrayList l = new ArrayList();
            using (Graphics g = this.CreateGraphics())
            {
             
            foreach (ConfigurationLogging.LogObjectType enumtype in Enum.GetValues(typeof(ConfigurationLogging.LogObjectType) ) )
            {
                string Desc = null;

                string name = Enum.ToObject(typeof(ConfigurationLogging.LogObjectType), enumtype).ToString();

                // Type.FilterName with "*" returns every declared member of the enum type; the
                // loop keeps only those named like the current value that have at least one custom
                // attribute.
                MemberInfo[] mi = typeof(ConfigurationLogging.LogObjectType).FindMembers(MemberTypes.All | MemberTypes.All,
                    BindingFlags.DeclaredOnly | BindingFlags.Public
                    | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static, Type.FilterName, "*");

                for (int i = 0; i < mi.Length; i++)
                {
                    object[] attribs = mi[i].GetCustomAttributes(true);
                    if (attribs.Length > 0)
                    {
                        string fieldname = mi[i].Name; // is the internal name

                        if (fieldname == name)
                        {
                            Obrotro.CMI.ReportCentre.Interface.DescriptionAttribute d = (Obrotro.CMI.ReportCentre.Interface.DescriptionAttribute)attribs[0];
                            Desc = Obrotro.CMI.ReportCentre.Interface.DescriptionAttribute.GetLocalisedName(mi[i]);

                            // The localised name serves as both the displayed text and the
                            // description of the helper.
                            l.Add(new LogObjTypHelper(Desc, enumtype, Desc));

                            // The drop-down is widened to 110% of the text width: for example, a
                            // 200-pixel description gives 220 if that beats the current width.
                            int w = System.Convert.ToInt32(g.MeasureString(Desc, this.Font).Width * 1.1);
                            if (w > this.cbObjType.DropDownWidth)
                            {
                                this.cbObjType.DropDownWidth = w;
                            }
                        }
                    }
                }

            }
            }    
            // After sorting, combo indices follow the sorted order rather than enum order, and
            // ObjIndex records that sorted position.
            l.Sort();
            // Assumes m_Object is a ConfigurationLogging; any other report type throws
            // InvalidCastException here.
            bool isDeserialized = ((ConfigurationLogging)m_Object).s_DeserialziationDone; 

            if (isDeserialized)
            {
                tmpObjSel = (ObjectSelection)m_Property.GetValue(m_Object, null);
                tmpLOTH = new LogObjTypHelper(tmpObjSel.ToString(),tmpObjSel.m_ObjType,tmpObjSel.m_ObjTypeDesc);
            }
            
			cbObjType.SelectedIndexChanged += new EventHandler(this.cbObjType_SelectedIndexChanged);
            cbObjType.DataSource = l;
            cbObjType.DisplayMember = "Displayed";
            cbObjType.ValueMember = "Actual";
            
            lObjType.Text = ConfigurationLogging.ProgramResources.GetString("ObjectType");
            lObjName.Text = ConfigurationLogging.ProgramResources.GetString("ObjectName");

            // Restoring happens after binding so the index points into the sorted list. Setting it
            // raises SelectedIndexChanged, and setting the text raises TextChanged, each of which
            // calls SetValue.
            if (isDeserialized)
            {
                cbObjType.SelectedIndex = tmpObjSel.ObjIndex;
                tbObjName.Text = tmpObjSel.ObjName;
            }
		}

		private void cbObjType_SelectedIndexChanged(object sender, EventArgs e)
		{
			LogObjTypHelper tmp_lotH = (LogObjTypHelper)cbObjType.SelectedItem;
			// FARM takes no name, so the box is cleared; a real text change also fires TextChanged
			// and SetValue.
			if (tmp_lotH.Actual == ConfigurationLogging.LogObjectType.FARM)
			{
				tbObjName.Enabled = false;
				tbObjName.Text = "";
			}
			else
			{
				tbObjName.Enabled = true;
			}
			SetValue();
		}

		private void SetValue()
		{
			// Requires a selected item; if nothing is selected, tmp_lotH is null and reading
			// Actual throws.
			LogObjTypHelper tmp_lotH = (LogObjTypHelper) cbObjType.SelectedItem;
			ObjectSelection tmpObjSel = new ObjectSelection();
			tmpObjSel.ObjTypArg = tmp_lotH.Actual;
			tmpObjSel.ObjName = tbObjName.Text;
			tmpObjSel.ObjTypeDesc = tmp_lotH.Desc;
			tmpObjSel.ObjIndex = cbObjType.SelectedIndex;
			m_Property.SetValue(m_Object, tmpObjSel , null);
		}
	}
}
