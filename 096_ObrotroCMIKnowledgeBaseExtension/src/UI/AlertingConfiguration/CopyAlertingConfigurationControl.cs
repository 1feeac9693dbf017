/*
 * Lets the user pick one source farm and a set of target farms. A combo box lists every farm
 * passed to AddAvailableFarm, and two multi-select list boxes split the eligible targets into
 * available and selected. A nested manager owns that split: it keeps the chosen targets in its own
 * collection and, on each add, remove or source change, clears and refills both list boxes from
 * the shared collection of farms, leaving out the source and any farm lacking the target
 * privilege. Each button handler moves farms through the manager and then calls updateStatus to
 * set the buttons, and callers read the outcome from SelectedSourceFarm and SelectedTargetFarms.
 */
using System;
using System.Collections;


using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

using Obrotro.CMI.CmiInterface;
using MetaFrameCOM;
using Obrotro.CMI.KnowledgeBaseExtension;

using Obrotro.CMI.KnowledgeBaseExtension.CmoTypes.Farm;
using Obrotro.CMI.KnowledgeBaseExtension.UI;
using Obrotro.CMI.KnowledgeBaseExtension.UI.Dialogs;
using Obrotro.CMI.KnowledgeBaseExtension.UI.Controls;

namespace Obrotro.CMI.KnowledgeBaseExtension.UI.AlertingConfiguration
{
	public class CopyAlertingConfigurationControl : BaseForm
	{
		/// <summary>
		/// Index into imageList of the icon the three farm controls draw, in normal colour mode,
		/// for a farm that has no small icon of its own.
		/// </summary>
		private const int DEFAULTIMAGEINDEX = 0;
		/// <summary>
		/// Fallback icon used when ObrotroColors.LowResColorMode is on.
		/// </summary>
		private const int DEFAULTIMAGE16COLORSINDEX = 1;
		/// <summary>
		/// Privilege a farm's administrator information must hold for the farm to be offered as a
		/// target; it is checked both in AddAvailableFarm and in the manager's rebuild.
		/// </summary>
		private const MetaFrameAdminPrivilege TARGETFARMPRIVILEGE = (MetaFrameAdminPrivilege)75;

		/// <summary>
		/// Every farm passed to AddAvailableFarm, in arrival order; the manager is given this
		/// collection and rebuilds both list boxes from it.
		/// </summary>
		private CmoTypes.Farm.CollectionOfCmo m_availableFarms = new CollectionOfCmo();
		private SelectedTargetFarmsManager m_selectedTargetFarmsManager;



		private Controls.CboListBox u_cboListBoxSelectedTargetFarms;
		private Controls.CboListBox u_cboListBoxAvailableTargetFarms;
		private Button u_buttonOK;
		private Button u_buttonCancel;
		private Controls.CboComboBox u_cboComboBoxSourceFarm;
		private Button u_buttonAdd;
		private Button u_buttonAddAll;
		private Button u_buttonRemove;
		private Button u_buttonRemoveAll;
		private ImageList imageList;
		private GroupBox groupBoxHolder;
		private Obrotro.WinFormsControls.Forms.TLabel u_tLabelMessage;
		private Label u_tLabelAvailableTargetFarms;
		private Label u_tLabelSelectedTargetFarms;
		private Label u_tLabelSourceFarm;
		private IContainer components;
		
		public CopyAlertingConfigurationControl(CMIExtension extension) : base(extension)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// The fallback icons are set only after InitializeComponent, which assigns null to
			// them, and they must be in place before any AddCbo call, because each item captures
			// its icon when it is added.
			Image defaultIcon = this.imageList.Images[DEFAULTIMAGEINDEX];
			Image defaultIcon16Colors = this.imageList.Images[DEFAULTIMAGE16COLORSINDEX];
			this.u_cboComboBoxSourceFarm.DefaultIcon = defaultIcon;
			this.u_cboComboBoxSourceFarm.DefaultIcon16Colors = defaultIcon16Colors;
			this.u_cboListBoxAvailableTargetFarms.DefaultIcon = defaultIcon;
			this.u_cboListBoxAvailableTargetFarms.DefaultIcon16Colors = defaultIcon16Colors;
			this.u_cboListBoxSelectedTargetFarms.DefaultIcon = defaultIcon;
			this.u_cboListBoxSelectedTargetFarms.DefaultIcon16Colors = defaultIcon16Colors;

			// Created last so it receives the list boxes built by InitializeComponent rather than
			// null.
			this.m_selectedTargetFarmsManager = new SelectedTargetFarmsManager(this.m_availableFarms, this.u_cboListBoxAvailableTargetFarms, this.u_cboListBoxSelectedTargetFarms);
		}
		
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (this.components != null)
				{
					this.components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(CopyAlertingConfigurationControl));
            this.u_buttonOK = new System.Windows.Forms.Button();
            this.u_buttonCancel = new System.Windows.Forms.Button();
            this.u_cboComboBoxSourceFarm = new Obrotro.CMI.KnowledgeBaseExtension.UI.Controls.CboComboBox();
            this.u_cboListBoxAvailableTargetFarms = new Obrotro.CMI.KnowledgeBaseExtension.UI.Controls.CboListBox();
            this.u_cboListBoxSelectedTargetFarms = new Obrotro.CMI.KnowledgeBaseExtension.UI.Controls.CboListBox();
            this.u_buttonAdd = new System.Windows.Forms.Button();
            this.u_buttonAddAll = new System.Windows.Forms.Button();
            this.u_buttonRemove = new System.Windows.Forms.Button();
            this.u_buttonRemoveAll = new System.Windows.Forms.Button();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.groupBoxHolder = new System.Windows.Forms.GroupBox();
            this.u_tLabelMessage = new Obrotro.WinFormsControls.Forms.TLabel();
            this.u_tLabelAvailableTargetFarms = new System.Windows.Forms.Label();
            this.u_tLabelSelectedTargetFarms = new System.Windows.Forms.Label();
            this.u_tLabelSourceFarm = new System.Windows.Forms.Label();
            this.groupBoxHolder.SuspendLayout();
            this.SuspendLayout();
            // 
            // u_buttonOK
            // 
            resources.ApplyResources(this.u_buttonOK, "u_buttonOK");
            this.u_buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.u_buttonOK.Name = "u_buttonOK";
            // 
            // u_buttonCancel
            // 
            resources.ApplyResources(this.u_buttonCancel, "u_buttonCancel");
            this.u_buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.u_buttonCancel.Name = "u_buttonCancel";
            // 
            // u_cboComboBoxSourceFarm
            // 
            resources.ApplyResources(this.u_cboComboBoxSourceFarm, "u_cboComboBoxSourceFarm");
            this.u_cboComboBoxSourceFarm.DefaultIcon = null;
            this.u_cboComboBoxSourceFarm.DefaultIcon16Colors = null;
            this.u_cboComboBoxSourceFarm.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.u_cboComboBoxSourceFarm.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.u_cboComboBoxSourceFarm.Name = "u_cboComboBoxSourceFarm";
            this.u_cboComboBoxSourceFarm.SelectedCbo = null;
            this.u_cboComboBoxSourceFarm.SelectedIndexChanged += new System.EventHandler(this.OnSelectedSourceFarmChangedHandler);
            // 
            // u_cboListBoxAvailableTargetFarms
            // 
            resources.ApplyResources(this.u_cboListBoxAvailableTargetFarms, "u_cboListBoxAvailableTargetFarms");
            this.u_cboListBoxAvailableTargetFarms.DefaultIcon = null;
            this.u_cboListBoxAvailableTargetFarms.DefaultIcon16Colors = null;
            this.u_cboListBoxAvailableTargetFarms.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.u_cboListBoxAvailableTargetFarms.Name = "u_cboListBoxAvailableTargetFarms";
            this.u_cboListBoxAvailableTargetFarms.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            // 
            // u_cboListBoxSelectedTargetFarms
            // 
            resources.ApplyResources(this.u_cboListBoxSelectedTargetFarms, "u_cboListBoxSelectedTargetFarms");
            this.u_cboListBoxSelectedTargetFarms.DefaultIcon = null;
            this.u_cboListBoxSelectedTargetFarms.DefaultIcon16Colors = null;
            this.u_cboListBoxSelectedTargetFarms.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.u_cboListBoxSelectedTargetFarms.Name = "u_cboListBoxSelectedTargetFarms";
            this.u_cboListBoxSelectedTargetFarms.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            // 
            // u_buttonAdd
            // 
            resources.ApplyResources(this.u_buttonAdd, "u_buttonAdd");
            this.u_buttonAdd.Name = "u_buttonAdd";
            this.u_buttonAdd.Click += new System.EventHandler(this.OnAddTargetFarmsHandler);
            // 
            // u_buttonAddAll
            // 
            resources.ApplyResources(this.u_buttonAddAll, "u_buttonAddAll");
            this.u_buttonAddAll.Name = "u_buttonAddAll";
            this.u_buttonAddAll.Click += new System.EventHandler(this.OnAddAllTargetFarmsHandler);
            // 
            // u_buttonRemove
            // 
            resources.ApplyResources(this.u_buttonRemove, "u_buttonRemove");
            this.u_buttonRemove.Name = "u_buttonRemove";
            this.u_buttonRemove.Click += new System.EventHandler(this.OnRemoveTargetFarmsHandler);
            // 
            // u_buttonRemoveAll
            // 
            resources.ApplyResources(this.u_buttonRemoveAll, "u_buttonRemoveAll");
            this.u_buttonRemoveAll.Name = "u_buttonRemoveAll";
            this.u_buttonRemoveAll.Click += new System.EventHandler(this.OnRemoveAllTargetFarmsHandler);
            // 
            // imageList
            // 
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.TransparentColor = System.Drawing.Color.Magenta;
            this.imageList.Images.SetKeyName(0, "");
            this.imageList.Images.SetKeyName(1, "");
            // 
            // groupBoxHolder
            // 
            resources.ApplyResources(this.groupBoxHolder, "groupBoxHolder");
            this.groupBoxHolder.Controls.Add(this.u_tLabelMessage);
            this.groupBoxHolder.Name = "groupBoxHolder";
            this.groupBoxHolder.TabStop = false;
            // 
            // u_tLabelMessage
            // 
            this.u_tLabelMessage.AccessibleName = null;
            resources.ApplyResources(this.u_tLabelMessage, "u_tLabelMessage");
            this.u_tLabelMessage.BackColor = System.Drawing.SystemColors.Control;
            this.u_tLabelMessage.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.u_tLabelMessage.MultiLine = true;
            this.u_tLabelMessage.Name = "u_tLabelMessage";
            this.u_tLabelMessage.TruncatedToolTipText = null;
            this.u_tLabelMessage.UnTruncatedToolTipText = null;
            // 
            // u_tLabelAvailableTargetFarms
            // 
            resources.ApplyResources(this.u_tLabelAvailableTargetFarms, "u_tLabelAvailableTargetFarms");
            this.u_tLabelAvailableTargetFarms.Name = "u_tLabelAvailableTargetFarms";
            // 
            // u_tLabelSelectedTargetFarms
            // 
            resources.ApplyResources(this.u_tLabelSelectedTargetFarms, "u_tLabelSelectedTargetFarms");
            this.u_tLabelSelectedTargetFarms.Name = "u_tLabelSelectedTargetFarms";
            // 
            // u_tLabelSourceFarm
            // 
            resources.ApplyResources(this.u_tLabelSourceFarm, "u_tLabelSourceFarm");
            this.u_tLabelSourceFarm.Name = "u_tLabelSourceFarm";
            // 
            // CopyAlertingConfigurationControl
            // 
            this.AcceptButton = this.u_buttonOK;
            resources.ApplyResources(this, "$this");
            this.CancelButton = this.u_buttonCancel;
            this.Controls.Add(this.u_tLabelSourceFarm);
            this.Controls.Add(this.u_tLabelSelectedTargetFarms);
            this.Controls.Add(this.u_tLabelAvailableTargetFarms);
            this.Controls.Add(this.groupBoxHolder);
            this.Controls.Add(this.u_buttonRemoveAll);
            this.Controls.Add(this.u_buttonRemove);
            this.Controls.Add(this.u_buttonAddAll);
            this.Controls.Add(this.u_buttonAdd);
            this.Controls.Add(this.u_cboListBoxSelectedTargetFarms);
            this.Controls.Add(this.u_cboListBoxAvailableTargetFarms);
            this.Controls.Add(this.u_cboComboBoxSourceFarm);
            this.Controls.Add(this.u_buttonCancel);
            this.Controls.Add(this.u_buttonOK);
            this.Name = "CopyAlertingConfigurationControl";
            this.ShowIcon = false;
            this.groupBoxHolder.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion

		#region properties
		/// <summary>
		/// The manager is updated first, then the combo box; if the combo's index changes it raises
		/// SelectedIndexChanged, whose handler copies the combo's selection back into the manager,
		/// so the combo's selection is what the manager ends up with.
		/// </summary>
		public CmoTypes.Farm.Cmo SelectedSourceFarm
		{
			get
			{
				return this.m_selectedTargetFarmsManager.SelectedSourceFarm;
			}
			set
			{
				this.m_selectedTargetFarmsManager.SelectedSourceFarm = value;
				this.u_cboComboBoxSourceFarm.SelectedCbo = value;
			}
		}
		
		/// <summary>
		/// Read from the selected list box's current contents, not from the manager's target
		/// collection, so a target hidden because it is now the source is not returned.
		/// </summary>
		public CmoTypes.Farm.Cmo[] SelectedTargetFarms
		{
			get
			{
				return this.m_selectedTargetFarmsManager.SelectedTargetFarms;
			}
		}

		#endregion
		
		/// <summary>
		/// The farm goes into the shared collection and the combo box always, but into the
		/// available list only when it is not the current source and holds the target privilege.
		/// </summary>
		public void AddAvailableFarm(CmoTypes.Farm.Cmo farm)
		{
			this.m_availableFarms.Add(farm);

			this.u_cboComboBoxSourceFarm.AddCbo(farm);

			if(farm != this.SelectedSourceFarm &&
				farm.AlertScope.AdministratorInformation.HasPrivilege(TARGETFARMPRIVILEGE))
			{
				this.u_cboListBoxAvailableTargetFarms.AddCbo(farm);
			}
		}

		
		/// <summary>
		/// OK needs a source and at least one target; Add and Add All need a non-empty available
		/// list; Remove and Remove All need a non-empty selected list.
		/// </summary>
		private void updateStatus()
		{
			if(this.SelectedSourceFarm != null && this.SelectedTargetFarms.Length > 0)
			{
				this.u_buttonOK.Enabled = true;
				this.AcceptButton = this.u_buttonOK;
			}
			else
			{
				this.u_buttonOK.Enabled = false;
			}

			if(this.u_cboListBoxAvailableTargetFarms.Cbos.Length > 0)
			{
				this.u_buttonAdd.Enabled = true;
				this.u_buttonAddAll.Enabled = true;
			}
			else
			{
				this.u_buttonAdd.Enabled = false;
				this.u_buttonAddAll.Enabled = false;
			}

			if(this.u_cboListBoxSelectedTargetFarms.Cbos.Length > 0)
			{
				this.u_buttonRemove.Enabled = true;
				this.u_buttonRemoveAll.Enabled = true;
			}
			else
			{
				this.u_buttonRemove.Enabled = false;
				this.u_buttonRemoveAll.Enabled = false;
			}
		}

		#region event handlers

		private void OnAddTargetFarmsHandler(object sender, System.EventArgs e)
		{
			// The starting index is remembered because each Add call below rebuilds both list
			// boxes and loses the selection; SelectedCbos is read once into an array, so those
			// rebuilds do not disturb the loop.
			int selectedIndex = this.u_cboListBoxAvailableTargetFarms.SelectedIndex;
			foreach(ICbo cbo in this.u_cboListBoxAvailableTargetFarms.SelectedCbos)
			{
				CmoTypes.Farm.Cmo farm = (CmoTypes.Farm.Cmo)cbo;
				this.m_selectedTargetFarmsManager.Add(farm);
			}

			// If the moved item was last, the index now equals Count and steps back one: with five
			// items and index 4 selected, four remain, so 4 becomes 3 and the new last item is
			// selected. With no prior selection the index stays -1 and the selection is cleared.
			if(selectedIndex == this.u_cboListBoxAvailableTargetFarms.Items.Count)
			{
				selectedIndex--;
			}

			if(this.u_cboListBoxAvailableTargetFarms.Items.Count > selectedIndex)
			{
				this.u_cboListBoxAvailableTargetFarms.SelectedIndex = selectedIndex;
			}
			updateStatus();
		}

		private void OnAddAllTargetFarmsHandler(object sender, System.EventArgs e)
		{
			// Cbos is read once into an array, so each Add rebuilding the available list does not
			// affect the iteration.
			foreach(ICbo cbo in this.u_cboListBoxAvailableTargetFarms.Cbos)
			{
				CmoTypes.Farm.Cmo farm = (CmoTypes.Farm.Cmo)cbo;
				this.m_selectedTargetFarmsManager.Add(farm);
			}
			
			updateStatus();
		}

		private void OnRemoveTargetFarmsHandler(object sender, System.EventArgs e)
		{
			// Mirrors the add handler on the selected list, including the step back when the last
			// item was removed.
			int selectedIndex = this.u_cboListBoxSelectedTargetFarms.SelectedIndex;
			foreach(ICbo cbo in this.u_cboListBoxSelectedTargetFarms.SelectedCbos)
			{
				CmoTypes.Farm.Cmo farm = (CmoTypes.Farm.Cmo)cbo;
				this.m_selectedTargetFarmsManager.Remove(farm);
			}

			if(selectedIndex == this.u_cboListBoxSelectedTargetFarms.Items.Count)
			{
				selectedIndex--;
			}

			if(this.u_cboListBoxSelectedTargetFarms.Items.Count > selectedIndex)
			{
				this.u_cboListBoxSelectedTargetFarms.SelectedIndex = selectedIndex;
			}
			updateStatus();
		}

		private void OnRemoveAllTargetFarmsHandler(object sender, System.EventArgs e)
		{
			foreach(ICbo cbo in this.u_cboListBoxSelectedTargetFarms.Cbos)
			{
				CmoTypes.Farm.Cmo farm = (CmoTypes.Farm.Cmo)cbo;
				this.m_selectedTargetFarmsManager.Remove(farm);
			}
			updateStatus();
		}

		private void OnSelectedSourceFarmChangedHandler(object sender, System.EventArgs e)
		{
			// A null selection passes null to the manager; otherwise the manager rebuilds both
			// lists so the new source drops out of them.
			this.m_selectedTargetFarmsManager.SelectedSourceFarm = (CmoTypes.Farm.Cmo)this.u_cboComboBoxSourceFarm.SelectedCbo;
			updateStatus();
		}
		#endregion

		/// <summary>
		/// Keeps the chosen targets and rebuilds both list boxes from the farm collection whenever
		/// they or the source change; it also serves as the comparer used to find previously
		/// selected farms during a rebuild.
		/// </summary>
		private class SelectedTargetFarmsManager : IComparer
		{
			private CmoTypes.Farm.Cmo m_selectedSourceFarm;
			private Controls.CboListBox m_availableListBox;
			private Controls.CboListBox m_selectedListBox;

			private CmoTypes.Farm.CollectionOfCmo m_availableFarms;
			/// <summary>
			/// May hold a farm that is currently the source and thus shown in neither list.
			/// </summary>
			private CmoTypes.Farm.CollectionOfCmo m_selectedTargetFarms = new CollectionOfCmo();

			public SelectedTargetFarmsManager(CmoTypes.Farm.CollectionOfCmo availableFarms, Controls.CboListBox availableListBox, Controls.CboListBox selectedListBox)
			{
				this.m_availableFarms = availableFarms;
				this.m_availableListBox = availableListBox;
				this.m_selectedListBox = selectedListBox;
			}

			#region public methods
			public void Add(CmoTypes.Farm.Cmo farm)
			{
				this.m_selectedTargetFarms.Add(farm);
				update();
			}

			public void Remove(CmoTypes.Farm.Cmo farm)
			{
				this.m_selectedTargetFarms.Remove(farm);
				update();
			}
			#endregion

			private void update()
			{
				// Both selections are captured before the lists are cleared, so farms that land in
				// the same list again can be re-selected after the refill.
				ICbo[] selectedAvailableCbos = this.m_availableListBox.SelectedCbos;
				ICbo[] selectedSelectedCbos = this.m_selectedListBox.SelectedCbos;

				this.m_availableListBox.Items.Clear();
				this.m_selectedListBox.Items.Clear();

				// Walking the farm collection in arrival order keeps both lists in that order; a
				// chosen target goes to the selected list, any other eligible farm to the
				// available list.
				foreach(CmoTypes.Farm.Cmo farm in this.m_availableFarms)
				{
					if(farm != this.SelectedSourceFarm &&
						farm.AlertScope.AdministratorInformation.HasPrivilege(TARGETFARMPRIVILEGE))
					{
						if(!this.m_selectedTargetFarms.Contains(farm))
						{
							int index = this.m_availableListBox.AddCbo(farm);

							// The farm is re-selected when Array.BinarySearch, using this object's
							// Compare, reports it among the captured selection.
							if(Array.BinarySearch(selectedAvailableCbos, farm, this) > -1)
							{
								this.m_availableListBox.SetSelected(index, true);
							}
						}
						else
						{
							int index = this.m_selectedListBox.AddCbo(farm);

							if(Array.BinarySearch(selectedSelectedCbos, farm, this) > -1)
							{
								this.m_selectedListBox.SetSelected(index, true);
							}
						}
					}
				}
			}

			public CmoTypes.Farm.Cmo SelectedSourceFarm
			{
				get
				{
					return this.m_selectedSourceFarm;
				}
				set
				{
					// A rebuild runs before and after the change, each only when the source then
					// in force is non-null; assigning null after a farm rebuilds once with the old
					// farm still excluded and not again, so the lists keep leaving it out until
					// the next rebuild.
					if(this.m_selectedSourceFarm != null)
					{
						update();
					}
					this.m_selectedSourceFarm = value;
					if(this.m_selectedSourceFarm != null)
					{
						update();
					}
				}
			}

			public CmoTypes.Farm.Cmo[] SelectedTargetFarms
			{
				get
				{
					// CopyTo casts each ICbo to a farm and throws InvalidCastException if any item
					// is not one.
					ICbo[] cbos = this.m_selectedListBox.Cbos;
					CmoTypes.Farm.Cmo[] farms = new CmoTypes.Farm.Cmo[cbos.Length];
					cbos.CopyTo(farms, 0);
					return farms;
				}
			}

			public int Compare(object x, object y)
			{
				// Reports 0 only when both arguments are the same reference and -1 otherwise, so
				// it gives no ordering.
				if(x == y)
				{
					return 0;
				}
				else
				{
					return -1;
				}
				
			}
		}	
	}
}
