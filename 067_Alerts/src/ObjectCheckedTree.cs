using System;
using System.Collections;
using System.Reflection;
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;
using System.ComponentModel;
using Obrotro.CMI.ReportCentre.Interface;
using Obrotro.CMI.ReportCentre.Interface.CustomUI;
using Obrotro.CMI.ReportCentre.ReportTypes.ReportLib;

namespace Alerts
{
	/// <summary>
	/// Tree of check boxes for choosing the alerts and metrics to report on.
	/// </summary>
	public class ObjectCheckedTree : System.Windows.Forms.UserControl, ICustomUI, ICategoryDescriptor
	{
		private System.Windows.Forms.MenuItem u_RemoveMenuItem;
		private System.Windows.Forms.TreeView u_Selection;
		/// <summary>
		/// Hashtable to store the selection in. Guid is hash key, Name is the value
		/// </summary>
		private Hashtable m_Selection = new Hashtable();
		private System.Windows.Forms.Label u_Label;
		/// <summary>
		/// maintains the count of all the selected nodes. When a node is checked
		/// this is incremented, or decremented when it is unchecked
		/// </summary>
		private int nodeSelectedCount;

		// Property handling
		private bool m_InitialSelectionSet;
		private System.ComponentModel.Container components = null;
		private PropertyInfo m_Property;
		private IReportType m_Object;
		private string errorString;
		private OleDbConnection connection;
		private AlertsTreeNode root;
		private AlertsTreeNode perfRoot;

		public ObjectCheckedTree()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			m_InitialSelectionSet = false;
		}
		/// <summary>
		/// Rebuilds the alert branch from the AlertResources set. Each key becomes the node's
		/// ascGUID and each value its text. The _ROOT and _PERF_ROOT entries are header captions,
		/// not alerts.
		/// </summary>
		private void InitCheckedTree()
		{
			// sets up the tree with Hardware and System checkboxes
			u_Selection.Nodes.Clear();
			
			root = new AlertsTreeNode("_ROOT",
				Alerts.AlertResources.GetString("_ROOT"));
			root.Checked = true;
			root.ExpandAll();
			
			u_Selection.Nodes.Add(root);

			//get the current resource file
			System.Resources.ResourceSet aResourceSet = Alerts.AlertResources.GetResourceSet(
				System.Globalization.CultureInfo.CurrentCulture,false,true);
			// With createIfNotExists false, only a resource set the manager has already loaded is
			// returned.
			System.Collections.IDictionaryEnumerator enumerator = aResourceSet.GetEnumerator();
			//go through each resource in resource file
			while(enumerator.MoveNext())
			{
				AlertsTreeNode node = new AlertsTreeNode(enumerator.Key.ToString(),
					enumerator.Value.ToString());
				node.Checked = true;
				if( node.ascGUID != "_PERF_ROOT" && node.ascGUID != "_ROOT")
				{
					root.Nodes.Add(node);
					// Defaults fill the selection only when no saved selection arrived through
					// EditableProperty, so every alert starts selected.
					if(!m_InitialSelectionSet && !m_Selection.ContainsKey(node.ascGUID))
						m_Selection.Add(node.ascGUID, node.Text);
				}
			}
			// add the nodes to the selection to the count
			nodeSelectedCount = root.GetNodeCount(true);
			u_Selection.FullRowSelect = false;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ObjectCheckedTree));
			this.u_RemoveMenuItem = new System.Windows.Forms.MenuItem();
			this.u_Selection = new System.Windows.Forms.TreeView();
			this.u_Label = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// u_RemoveMenuItem
			// 
			this.u_RemoveMenuItem.Index = -1;
			resources.ApplyResources(this.u_RemoveMenuItem, "u_RemoveMenuItem");
			// 
			// u_Selection
			// 
			resources.ApplyResources(this.u_Selection, "u_Selection");
			this.u_Selection.CheckBoxes = true;
			this.u_Selection.Name = "u_Selection";
			this.u_Selection.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.u_Selection_AfterCheck);
			//
			// u_Label
			//
			resources.ApplyResources(this.u_Label, "u_Label");
			this.u_Label.Name = "u_Label";
			// 
			// ObjectCheckedTree
			// 
			this.Controls.Add(this.u_Label);
			this.Controls.Add(this.u_Selection);
			this.Name = "ObjectCheckedTree";
			resources.ApplyResources(this, "$this");
			this.ResumeLayout(false);

		}
		#endregion

		#region Methods for ICustomUI

		/// <summary>
		/// Passes the same hashtable to the report, so later tick changes are seen there without
		/// another SetValue.
		/// </summary>
		public void OnActivate()
		{
			// store the selection in the report
			m_Property.SetValue(m_Object, m_Selection, null);
			// initalise our tree
			InitCheckedTree();

			Alerts aAlertReport = m_Object as Alerts;
			bool flag = true;
			if ( aAlertReport != null )
			{
				// we now want to get all the metrics for this farm
				try
				{
					// The stored connection string is encrypted. The first selected farm is used,
					// and FarmParams requires exactly one.
					connection = new OleDbConnection(DBMSInfo.DecryptConnectionString(aAlertReport.DB.ConnectionString) );
					connection.Open();
					PopulateFromSDBMetrics( aAlertReport.Farm.Selection[0].Name, connection, out errorString );
				}
				catch( System.Exception ex)
				{
					// Database errors are only recorded. The tree still shows the alert branch.
					errorString = ex.Message;

				}
				finally
				{
					if ( connection != null )
						connection.Close();
				}
			}
			// defaults are applied on the first activation only
			m_InitialSelectionSet = true;
			// expand all nodes
			foreach( TreeNode aNode in u_Selection.Nodes)
			{
				// Ticks are rebuilt from m_Selection by matching display text, not keys. A header
				// is ticked when any child is. These changes arrive in AfterCheck with Action
				// Unknown and leave m_Selection alone.
				aNode.Checked = false;
				flag = false;
				foreach(TreeNode childNode in aNode.Nodes)
				{
					if(m_Selection.ContainsValue(childNode.Text))
					{
						flag = true;
						childNode.Checked = true;
					}
					else
					{
						childNode.Checked = false;
					}
				}
				if(flag)
					aNode.Checked = true;
				aNode.ExpandAll();
			}
			u_Selection.Sort();
		}

		/// <summary>
		/// Populate the form with the neccesarry information 
		/// Type of results to choose from
		/// </summary>
		/// <param name="farmName">The name of the farm</param>
		/// <param name="connection">Database connection object</param>
		private void PopulateFromSDBMetrics ( string farmName,
			OleDbConnection connection,
			out string errorString)
		{
			errorString = "";
			// Read objects from the summary database

			try
			{
				// Create select statement to determine the objects that are instanced (servers)
				const string selectObjectNames = @"
SELECT OBJECT, METRICCOUNTER, INSTANCE
FROM
    LU_METRIC,
    LU_OBJECT,
    LU_INSTANCE,
    LU_METRICCOUNTER
WHERE
    FK_OBJECTID = PK_OBJECTID
AND
    FK_INSTANCEID = PK_INSTANCEID
AND
    FK_METRICCOUNTERID = PK_METRICCOUNTERID
                ";
				DataSet ds = new DataSet();
				OleDbDataAdapter adapter = new OleDbDataAdapter(selectObjectNames,connection);
				adapter.Fill( ds, "Metrics" );
				// The metrics header is added only when rows exist. Otherwise perfRoot stays null.
				if( ds.Tables["Metrics"].Rows.Count > 0 )
				{
					perfRoot = new AlertsTreeNode("_PERF_ROOT", Alerts.AlertResources.GetString("_PERF_ROOT"));
					perfRoot.Checked = true;
					perfRoot.ExpandAll();
					u_Selection.Nodes.Add(perfRoot);
					foreach (DataRow dataRow in ds.Tables["Metrics"].Rows)
					{
						// The text joins OBJECT, METRICCOUNTER and INSTANCE with spaces. For
						// example, Processor, % Processor Time and _Total give "Processor %
						// Processor Time _Total". The key is SERVER_METRIC_ALERTS_GUID followed by
						// that text.
						string aNodeString = dataRow[0].ToString() + " " + dataRow[1].ToString() + " " + dataRow[2].ToString();
						AlertsTreeNode node = new AlertsTreeNode(AlertGUIDConstants.SERVER_METRIC_ALERTS_GUID + aNodeString, aNodeString);
						node.Checked = true;
						perfRoot.Nodes.Add(node);
						if(!m_InitialSelectionSet && !m_Selection.ContainsKey(node.ascGUID))
							m_Selection.Add(node.ascGUID, node.Text);
					}
					// we want this metrics to begin as being checked
					nodeSelectedCount = root.GetNodeCount(true) + perfRoot.GetNodeCount(true);
					perfRoot.ExpandAll();
				}
			}
			catch ( System.Exception ex )
			{
				errorString = ex.Message;
			}
		}

		/// <summary>
		/// Never raised. Handlers are dropped, so this control never blocks navigation.
		/// </summary>
		public event NavigationHandler AllowNavigation
		{
			add { }
			remove { }
		}

		public PropertyInfo EditableProperty
		{
			set
			{
				// Only Hashtable properties can be edited here.
				if ( value.PropertyType != typeof(Hashtable) )
					throw new ArgumentException();
				m_Property = value;
				// Get Category type attribute to check it.
				ArgumentCategoryAttribute.GetCategoryType( m_Property );

				// A non-empty stored hashtable marks the selection as already set, so the tree
				// builders will not add defaults to it.
				m_Selection = m_Property.GetValue(m_Object,null) as Hashtable;
				// if we didnt get a hashtable, create an empty one
				if (m_Selection == null)
				{
					m_Selection = new Hashtable();
				}
				if( m_Selection.Count != 0 )
					m_InitialSelectionSet = true; 
			}
		}

		// We need the object we are editing to apply changes to it, but
		// that will be set by the wizard later, after installing us as a control
		public IReportType EditableObject
		{
			set { m_Object = value; }
		}

		#endregion

		#region Required Methods for ICategoryDescriptor

		/// <summary>
		/// Returns no category and no errors. AlertParams checks that something is selected.
		/// </summary>
		public ICategoryDescriptor Category { get { return null; } }

		public ValidationError Validate( IReportType toValidate )
		{
			return null;
		}

		#endregion

		private void u_Selection_AfterCheck(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			// only set the properties if the checks was user made
			AlertsTreeNode aNode = e.Node as AlertsTreeNode;
			// if this is null, this is not our node, and we dont want to do anything
			if(aNode == null) return;

			// Only user clicks change the selection. Checked values set in code arrive with Action
			// Unknown and are ignored, so the header and child updates below do not recurse.
			if(e.Action != TreeViewAction.Unknown)
			{

				if(aNode.ascGUID == "_ROOT" || aNode.ascGUID == "_PERF_ROOT")
				{
					// set all the children to the same check state if this is a header node
					if(aNode.Checked)
					{
						foreach(AlertsTreeNode node in aNode.Nodes)
						{
							node.Checked = true;
							//if our hashtable doesnt already contain this item
							// then add it to our selection
							if(!m_Selection.ContainsKey(node.ascGUID))
								m_Selection.Add(node.ascGUID, node.Text);
						}
					}
					else
					{
						foreach(AlertsTreeNode node in aNode.Nodes)
						{
							node.Checked = false;
							// remove this node
							if(m_Selection.ContainsKey(node.ascGUID))
								m_Selection.Remove(node.ascGUID);
						}
					}
				}
				else // this is a child node
				{
					// set the selection
					if(aNode.Checked)
					{
						nodeSelectedCount++;
						// add it to selection
						if(!m_Selection.ContainsKey(aNode.ascGUID))
							m_Selection.Add(aNode.ascGUID, aNode.Text);
						// Ticking any child also ticks its header.
						aNode.Parent.Checked = true;
					}
					else
					{
						nodeSelectedCount--;
						// remove us from the selection
						if(m_Selection.ContainsKey(aNode.ascGUID))
							m_Selection.Remove(aNode.ascGUID);
						// uncheck the header first
						aNode.Parent.Checked = false;
						// now test if there are any more to make it checked
						foreach(TreeNode childNode in aNode.Parent.Nodes)
						{
							if(childNode.Checked)
							{
								aNode.Parent.Checked = true;
								break;
							}
						}
					}
				}
			}
		}
		/// <summary>
		/// Position of the ICustomUI
		/// Always put last even if the Description positions up to here change from the 
		/// default values .
		/// </summary>
		public int Order {get { return 35; }}

		private class AlertsTreeNode : TreeNode
		{
			/// <summary>
			/// Key into m_Selection. For alerts it is the resource key. For metrics it is the
			/// metric GUID followed by the node text.
			/// </summary>
			public string ascGUID;
			public AlertsTreeNode(string guid, string displayString) : base(displayString)
			{
				ascGUID = guid;
			}
		}
	}
}
