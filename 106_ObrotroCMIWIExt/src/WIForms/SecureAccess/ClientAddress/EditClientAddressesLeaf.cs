/*
 * Edits a connection routing policy as an ordered list of client address rules, followed by the
 * default route. Setting Configuration builds ClientRuleListViewItem rows from the policy and adds
 * them to the managed list. The add, edit, remove and move actions on that list open dialogs or
 * reorder rows, then raise DataChanged. UpdateConfiguration later walks the rows in display order
 * and writes the default route and a new rule list back into the same policy object, so
 * Configuration must be set before it is called.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

using Obrotro.WI.Configuration.Routing;
using Obrotro.WI.Configuration.Routing.Server;

namespace Obrotro.CMI.WIExt.WIForms.SecureAccess.ClientAddress
{
	public class EditClientAddressesLeaf : System.Windows.Forms.UserControl
	{
		IConnectionRoutingPolicy m_RoutingPolicy;
		private AERUDClientRoute u_ClientRouteTable;
		private System.ComponentModel.Container components = null;

		public EditClientAddressesLeaf()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		public IConnectionRoutingPolicy Configuration
		{
			set 
			{
				m_RoutingPolicy = value;
				PopulateFromData();
			}
		}

		void PopulateFromData()
		{
			IList accessMethods;
			ListViewItem[] data = CreateClientRuleListViewItems(m_RoutingPolicy, out accessMethods);

			u_ClientRouteTable.ManagedList.Items.AddRange(data);
		}

		/// <summary>
		/// Builds a row for each rule that has a condition and skips the rest, then appends the
		/// default row last. methodsInUse starts with the default's method and gains each other
		/// method once. For a default of Direct and rules Alternate, Direct, Alternate, it ends as
		/// [Direct, Alternate], and the rows are the three rules followed by the default.
		/// </summary>
		static internal ClientRuleListViewItem[] CreateClientRuleListViewItems(IConnectionRoutingPolicy policy, out IList methodsInUse)
		{
			methodsInUse = new ArrayList();

			IConnectionRoute route = policy.Default;

			ClientRuleListViewItem defaultLvi = new ClientRuleListViewItem(route);
			methodsInUse.Add(defaultLvi.Method);

			// as default rule will always be the last item in the list, we don't have to put it to the array with rules
			// just to get > the same function. Instead, keep it in a separate array and append it at the sime end
			ArrayList items = new ArrayList();

			foreach(IConnectionRoutingRule rule in policy.Rules)
			{
				if(rule.Condition != null)
				{
					ClientRuleListViewItem lvi = new ClientRuleListViewItem(rule);

					AccessMethod method = lvi.Method;
					if(!methodsInUse.Contains(method))
					{
						methodsInUse.Add(method);
					}
					items.Add(lvi);
				}
			}

			items.Add(defaultLvi);

			return (ClientRuleListViewItem[])items.ToArray(typeof(ClientRuleListViewItem));
		}
	
		internal bool ValidateInput(bool silent)
		{
			return true;
		}

		internal void UpdateConfiguration()
		{
			ListView view = u_ClientRouteTable.ManagedList;
			
			ArrayList rules = new ArrayList();
			// Row order becomes rule order, so moving rows up or down changes the order of the
			// rules written to the policy. The default row sets Default wherever it sits in the
			// list.
			foreach(ClientRuleListViewItem lvi in view.Items)
			{
				if(lvi.IsDefault)
				{
					AccessMethod method = lvi.Method;
					m_RoutingPolicy.Default = ConvertToRoute(method);
				}
				else
				{
					IConnectionRoutingRule rule = CreateRule(lvi);
					rules.Add(rule);
				}
			}

			// The rule list is replaced as a whole, so rules whose rows were removed drop out of
			// the policy.
			m_RoutingPolicy.Rules = rules;
		}

		IConnectionRoutingRule CreateRule(ClientRuleListViewItem lvi)
		{
			AccessMethod method = lvi.Method;
			IConnectionRoute route = ConvertToRoute(method);

			// The route is built first because the policy creates the rule around it; the
			// condition is then made from the row's address and mask.
			IConnectionRoutingRule result = m_RoutingPolicy.CreateConnectionRoutingRule(route);

			result.Condition = result.CreateMaskCondition(lvi.Address, lvi.Mask);

			return result;
		}

		/// <summary>
		/// Reverses the mapping used by the row: Direct and Alternate give a simple route,
		/// Translated gives a translation map, and the SG methods give a gateway route whose inner
		/// route is its own simple route or map. A method that matches none of these checks returns
		/// null.
		/// </summary>
		IConnectionRoute ConvertToRoute(AccessMethod method)
		{
			if(method.IsDirect || method.IsAlternate)
			{
				bool useAlternateAddress = method.IsAlternate;
				ISimpleConnectionRoute simpleResult = m_RoutingPolicy.CreateSimpleRoute(useAlternateAddress);

				return simpleResult;
			}
			else if(method.IsSGDirect || method.IsSGAlternate)
			{
				bool useAlternateAddress = method.IsSGAlternate;

				ISGConnectionRoute result = m_RoutingPolicy.CreateSGRoute();
				// The gateway route's own simple route gets the alternate flag and then becomes
				// its inner route, so SGDirect and SGAlternate differ only in that flag.
				ISimpleConnectionRoute internalRoute = result.SimpleRoute;
				internalRoute.UseAlternateAddress = useAlternateAddress;
				result.InternalRoute = internalRoute;
				
				return result; 
			}
			else if(method.IsTranslated)
			{
				IAddressTranslationMap result = m_RoutingPolicy.CreateMapRoute();
				return result;
			}
			else if(method.IsSGTranslated)
			{
				ISGConnectionRoute result = m_RoutingPolicy.CreateSGRoute();
				IAddressTranslationMap internalRoute = result.MapRoute;
				result.InternalRoute = internalRoute; 

				return result; 
			}

			return null;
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
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EditClientAddressesLeaf));
			this.u_ClientRouteTable = new AERUDClientRoute();
			this.SuspendLayout();
			// 
			// u_ClientRouteTable
			// 
			resources.ApplyResources(this.u_ClientRouteTable, "u_ClientRouteTable");
			this.u_ClientRouteTable.Name = "u_ClientRouteTable";
			this.u_ClientRouteTable.MoveDown += new Obrotro.CMI.WIExt.Forms.Controls.ManagedList.ManagedListViewBase.ItemManagementEventHandler(this.PageDataChanged);
			this.u_ClientRouteTable.Edit += new Obrotro.CMI.WIExt.Forms.Controls.ManagedList.ManagedListViewBase.ItemManagementEventHandler(this.EditClientRoute);
			this.u_ClientRouteTable.MoveUp += new Obrotro.CMI.WIExt.Forms.Controls.ManagedList.ManagedListViewBase.ItemManagementEventHandler(this.PageDataChanged);
			this.u_ClientRouteTable.Remove += new Obrotro.CMI.WIExt.Forms.Controls.ManagedList.ManagedListViewBase.ItemManagementEventHandler(this.RemoveClientRoute);
			this.u_ClientRouteTable.Add += new Obrotro.CMI.WIExt.Forms.Controls.ManagedList.ManagedListViewBase.ItemManagementEventHandler(this.AddClientRoute);
			// 
			// EditClientAddressesLeaf
			// 
			this.Controls.Add(this.u_ClientRouteTable);
			this.Name = "EditClientAddressesLeaf";
			resources.ApplyResources(this, "$this");
			this.ResumeLayout(false);

		}
		#endregion

		#region Event Handlers
		void AddClientRoute(object sender, Obrotro.CMI.WIExt.Forms.Controls.ManagedList.ItemManagementEventArgs e)
		{
			ListView view = u_ClientRouteTable.ManagedList;

			// An empty row is handed to the dialog, which fills it in. The row joins the list only
			// if the dialog closes with OK, but DataChanged is raised either way.
			ClientRuleListViewItem lvi = new ClientRuleListViewItem();
			AddClientRouteForm form = new AddClientRouteForm(view, lvi);
			ParentForm.AddOwnedForm(form);

			if (form.ShowDialog() == DialogResult.OK)
			{
				u_ClientRouteTable.AddItem(lvi);
				e.Handled = true;
			}

			PageDataChanged(this, new System.EventArgs());
		}

		void EditClientRoute(object sender, Obrotro.CMI.WIExt.Forms.Controls.ManagedList.ItemManagementEventArgs e)
		{
			// Acts only when exactly one row is selected. The default row gets the dialog that
			// edits only the method, other rows get the address dialog, and both change the row in
			// place.
			if(u_ClientRouteTable.ManagedList.SelectedItems.Count == 1)
			{
				ListView view = u_ClientRouteTable.ManagedList;
				ClientRuleListViewItem lvi = (ClientRuleListViewItem)view.SelectedItems[0];

				BasicForm form;
				if(lvi.IsDefault)
				{
					form = new EditDefaultRouteForm(lvi);
				}
				else
				{
					form = new EditClientRouteForm(view, lvi);
				}

				ParentForm.AddOwnedForm(form);

				if (form.ShowDialog() == DialogResult.OK)
				{
					e.Handled = true;
				}
			}

			PageDataChanged(this, new System.EventArgs());
		}
		
		void RemoveClientRoute(object sender, Obrotro.CMI.WIExt.Forms.Controls.ManagedList.ItemManagementEventArgs e)
		{
			u_ClientRouteTable.RemoveSelectedItems();
			PageDataChanged(this, new System.EventArgs());
			e.Handled = true;
		}
		#endregion
	
		#region DataChanged Event
		[Localizable(true)]
		[Description("Fires an event when a UI control value has changed by the user")]
		[Category("Action")]
		public event System.EventHandler DataChanged;

		void PageDataChanged(object sender, System.EventArgs e)
		{
			if(DataChanged != null)
				DataChanged(sender, e);
		}

		/// <summary>
		/// Adapts the list's move events to the plain DataChanged signature, raising it with this
		/// control as the sender.
		/// </summary>
		void PageDataChanged(object sender, Obrotro.CMI.WIExt.Forms.Controls.ManagedList.ItemManagementEventArgs e)
		{
			PageDataChanged(this, new System.EventArgs());
		}
		#endregion
	}
}
