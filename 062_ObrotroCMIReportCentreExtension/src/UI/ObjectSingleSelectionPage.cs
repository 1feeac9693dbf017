using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Windows.Forms;
using Obrotro.CMI.ReportCentre.Interface;
using Obrotro.CMI.ReportCentre.Interface.CommonTypes.ObjectSelector;
using Obrotro.CMI.ReportCentre.Interface.CustomUI;
using Obrotro.CMI.ReportCentreExtension.UI.Wizard;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.ReportCentreExtension.Localisation;

namespace Obrotro.CMI.ReportCentreExtension.UI
{
	/// <summary>
	/// This attribute makes the page the default editor for ObjectSingleSelection properties.
	/// EditableProperty rejects a property of any other type.
	/// </summary>
	[DefaultUI("Obrotro.CMI.ReportCentre.Interface.CommonTypes.ObjectSelector.ObjectSingleSelection,RCInterfaceV1")]
	[Form]
	public class ObjectSingleSelectionPage : Obrotro.CMI.ReportCentreExtension.UI.ObjectSelectionBase, Obrotro.CMI.ReportCentre.Interface.CustomUI.ICustomUI, Obrotro.CMI.ReportCentre.Interface.ICategoryDescriptor
	{
		private System.Windows.Forms.Label u_Label;
		private System.Windows.Forms.ComboBox u_comboBox;
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Text shown in the drop-down when no object has been selected.
		/// </summary>
		string m_placeHolderString;

		/// <summary>
		/// A reverse map from name to ISelections object (for the drop-down) of name only
		/// </summary>
		Dictionary<string, Obrotro.CMI.CmiInterface.ISelectedObject> m_SelectableObjectByName;

		/// <summary>
		/// A reverse map from name to ISelections object (for the drop-down) of full path only
		/// </summary>
		Dictionary<string, Obrotro.CMI.CmiInterface.ISelectedObject> m_SelectableObjectByFullPath;

		/// <summary>
		/// Determines if we used full paths due to name clashes
		/// </summary>
		bool m_fullPaths = false;

		// True if external changes to the selection should refresh the control.
		bool m_HonourUpdates = true;

		// Prevents SelectionChanged handler executing during certian operations.
		bool m_HonourSelectionChangedEvents = true;

		/// <summary>
		/// Type names of the selectable objects.
		/// </summary>
		private Collection<string> m_cmoTypeNames = null;
		
		/// <summary>
		/// Initializes a new instance of the <see cref="ObjectSingleSelectionPage"/> class.
		/// </summary>
		public ObjectSingleSelectionPage()
		{
			InitializeComponent();

			m_placeHolderString = LocalisedString.Load("ReportCentre_Global_", "$MakeSelection");

		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ObjectSingleSelectionPage));
			this.u_Label = new System.Windows.Forms.Label();
			this.u_comboBox = new System.Windows.Forms.ComboBox();
			this.SuspendLayout();
			// 
			// u_Label
			// 
			this.u_Label.AccessibleDescription = ((string)(resources.GetObject("u_Label.AccessibleDescription")));
			this.u_Label.AccessibleName = ((string)(resources.GetObject("u_Label.AccessibleName")));
			this.u_Label.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_Label.Anchor")));
			this.u_Label.AutoSize = ((bool)(resources.GetObject("u_Label.AutoSize")));
			this.u_Label.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_Label.Dock")));
			this.u_Label.Enabled = ((bool)(resources.GetObject("u_Label.Enabled")));
			this.u_Label.Font = ((System.Drawing.Font)(resources.GetObject("u_Label.Font")));
			this.u_Label.Image = ((System.Drawing.Image)(resources.GetObject("u_Label.Image")));
			this.u_Label.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_Label.ImageAlign")));
			this.u_Label.ImageIndex = ((int)(resources.GetObject("u_Label.ImageIndex")));
			this.u_Label.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_Label.ImeMode")));
			this.u_Label.Location = ((System.Drawing.Point)(resources.GetObject("u_Label.Location")));
			this.u_Label.Name = "u_Label";
			this.u_Label.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_Label.RightToLeft")));
			this.u_Label.Size = ((System.Drawing.Size)(resources.GetObject("u_Label.Size")));
			this.u_Label.TabIndex = ((int)(resources.GetObject("u_Label.TabIndex")));
			this.u_Label.Text = resources.GetString("u_Label.Text");
			this.u_Label.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_Label.TextAlign")));
			this.u_Label.Visible = ((bool)(resources.GetObject("u_Label.Visible")));
			// 
			// u_comboBox
			// 
			this.u_comboBox.AccessibleDescription = ((string)(resources.GetObject("u_comboBox.AccessibleDescription")));
			this.u_comboBox.AccessibleName = ((string)(resources.GetObject("u_comboBox.AccessibleName")));
			this.u_comboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_comboBox.Anchor")));
			this.u_comboBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_comboBox.BackgroundImage")));
			this.u_comboBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_comboBox.Dock")));
			this.u_comboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.u_comboBox.Enabled = ((bool)(resources.GetObject("u_comboBox.Enabled")));
			this.u_comboBox.Font = ((System.Drawing.Font)(resources.GetObject("u_comboBox.Font")));
			this.u_comboBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_comboBox.ImeMode")));
			this.u_comboBox.IntegralHeight = ((bool)(resources.GetObject("u_comboBox.IntegralHeight")));
			this.u_comboBox.ItemHeight = ((int)(resources.GetObject("u_comboBox.ItemHeight")));
			this.u_comboBox.Location = ((System.Drawing.Point)(resources.GetObject("u_comboBox.Location")));
			this.u_comboBox.MaxDropDownItems = ((int)(resources.GetObject("u_comboBox.MaxDropDownItems")));
			this.u_comboBox.MaxLength = ((int)(resources.GetObject("u_comboBox.MaxLength")));
			this.u_comboBox.Name = "u_comboBox";
			this.u_comboBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_comboBox.RightToLeft")));
			this.u_comboBox.Size = ((System.Drawing.Size)(resources.GetObject("u_comboBox.Size")));
			this.u_comboBox.TabIndex = ((int)(resources.GetObject("u_comboBox.TabIndex")));
			this.u_comboBox.Text = resources.GetString("u_comboBox.Text");
			this.u_comboBox.Visible = ((bool)(resources.GetObject("u_comboBox.Visible")));
			this.u_comboBox.Validated += new EventHandler(OnValidated);
			this.u_comboBox.SelectedIndexChanged += new System.EventHandler(this.OnSelectionChanged);
			// 
			// ObjectSingleSelectionPage
			// 
			this.AccessibleDescription = ((string)(resources.GetObject("$this.AccessibleDescription")));
			this.AccessibleName = ((string)(resources.GetObject("$this.AccessibleName")));
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.Controls.Add(this.u_comboBox);
			this.Controls.Add(this.u_Label);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.Name = "ObjectSingleSelectionPage";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
			this.Load += new System.EventHandler(this.OnLoad);
			this.ResumeLayout(false);

		}
		#endregion

		private void OnLoad(object sender, EventArgs e)
		{
			// EditableObject and EditableProperty must both be set before the page loads, because
			// the current selection is read from them here.
			if (m_Property == null || m_Object == null)
				throw new InvalidOperationException();

			// A property with no value gets a new, empty selection, so later code can always read
			// m_Selection.Selection. That new object reaches the property only in OnValidated.
			m_Selection = (ObjectSingleSelection)m_Property.GetValue(m_Object, null);
			if (m_Selection == null)
				m_Selection = new ObjectSingleSelection();
			// From here on, any outside change to the selection reruns InitSelection, unless
			// m_HonourUpdates is false.
			m_Selection.ValueChanged += new ValueChangedHandler(this.SelectionChanged);

			InitSelection();
			u_comboBox.Focus();
		}

		private void SetNameAndDescription()
		{
			Type categoryType = ArgumentCategoryAttribute.GetCategoryType(m_Property);
			if (categoryType != null)
			{
				Name = DescriptionAttribute.GetLocalisedName(categoryType);
				m_Description = DescriptionAttribute.GetLocalisedDescription(categoryType);
			}
			u_Label.Text = DescriptionAttribute.GetLocalisedName(m_Property);
		}

		/// <summary>
		/// Store the user's search before they leave context
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnValidated(object sender, EventArgs e)
		{
			// Runs when the drop-down is validated. It writes the selection back to the report
			// type, which is the only point where a selection created in OnLoad is stored.
			m_Property.SetValue(m_Object, m_Selection, null);
		}

		/// <summary>
		/// Refetch the selections from the SDK if that option is on
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="args"></param>
		private void SelectionChanged(object sender, ChangeTypeArgs args)
		{
			// m_HonourUpdates is false while OnSelectionChanged applies the user's choice, so the
			// page's own change does not rebuild the drop-down.
			if (m_HonourUpdates)
				InitSelection();
		}

		/// <summary>
		/// Update the ObjectSelection to reflect the user's input.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="args"></param>
		/// <exception cref="Exception"></exception>
		private void OnSelectionChanged(object sender, EventArgs args)
		{
			// This flag is false while InitSelection fills the list, because filling it raises
			// SelectedIndexChanged.
			if (!m_HonourSelectionChangedEvents)
				return;

			// The text is looked up in the dictionary that filled the list: full paths if any
			// names clashed, plain names otherwise. Choosing the placeholder leaves m_Selection as
			// it was.
			ISelectedObject selectedObj;

			// Sort out whetehr the selected item is valid or is the place holder text
			if (u_comboBox.Text == m_placeHolderString)
				selectedObj = null;
			else if (m_fullPaths)
				selectedObj = m_SelectableObjectByFullPath[u_comboBox.Text];
			else
				selectedObj = m_SelectableObjectByName[u_comboBox.Text];

			try
			{
				// Assigning Selection raises ValueChanged, and this flag stops that from
				// re-entering InitSelection. The finally block restores the flag even if the proxy
				// or the filter throws.
				m_HonourUpdates = false;

				if (selectedObj != null)
				{
					// The selection always holds exactly one proxy, built from the proxy types
					// that InitTypes read.
					m_Selection.Selection = new SelectedObject[1] { CreateProxy(selectedObj, m_SelectionProxies) };
					// Update folder views when the selection changes
					Collection<ISelectedObject> selectables = new Collection<ISelectedObject>();
					selectables.Add(selectedObj);                  
					FilterSelection(selectables);
				}
			}
			finally
			{
				m_HonourUpdates = true;
			}
		}

		#region ICustomUI Members

		/// <summary>
		/// Retrieves the description of the control as defined in the localisation file.
		/// </summary>
		public string Description
		{
			get
			{
				return m_Description;
			}
		}

		/// <summary>
		/// Initialises the selection control and updates it ready for display. It walks the tree up to the wizard context where the selection was defined initially.
		/// </summary>
		private void InitSelection()
		{
			Control parent;
			// Only the nearest EditorPage ancestor is used. If there is none, nothing is
			// initialised and the drop-down stays empty.
			for (parent = Parent; parent != null; parent = parent.Parent)
			{
				EditorPage editor = parent as EditorPage;

				if (editor != null)
				{
					m_RcExtension = editor.Context.Extension;
				}

				if (editor != null)
				{
					/* Initialising the controls invokes methods that end up calling OnSelectionChanged on this class.  We disable 
					 * the method during initilisation because we don't want the behaviour that the method defines to occur during this 
					 * phase. */ 
					try
					{
						m_HonourSelectionChangedEvents = false;
						InitTypes();
						InitDropDown(editor.Context);

					}
					finally
					{
						m_HonourSelectionChangedEvents = true;
					}
					// This runs after the flag is restored, so setting SelectedIndex goes through
					// OnSelectionChanged and updates m_Selection and the folder filter.
					InitSelection(editor.Context);
				
					// 	Find the first parent which is a Editor Page and it is therefore the top level parent
					break;
				}
			}
		}

		public void OnActivate()
		{
		}

		/// <summary>
		/// Sets the <see cref="IReportType"/> that will represent the current object selection state.
		/// </summary>
		public IReportType EditableObject
		{
			set
			{
				m_Object = value;
			}
		}

		/// <summary>
		/// Sets the type of property that contains the object selection.
		/// </summary>
		public System.Reflection.PropertyInfo EditableProperty
		{
			set
			{
				if (value.PropertyType != typeof(Obrotro.CMI.ReportCentre.Interface.CommonTypes.ObjectSelector.ObjectSingleSelection))
					throw new ArgumentException();

				m_Property = value;
				SetNameAndDescription();
			}
		}

		/// <summary>
		/// Reads attributes from the property that define the proxy types to use for the property.
		/// </summary>
		private void InitTypes()
		{
			// Each SelectionTypeAttribute maps a type name to a proxy type. If a type name is
			// repeated, the last attribute read wins.
			m_SelectionProxies = new Dictionary<string, Type>();
			foreach (ProxyBaseAttribute attribute in m_Property.GetCustomAttributes(typeof(SelectionTypeAttribute), false))
				m_SelectionProxies[attribute.TypeName] = attribute.ProxyType;
			m_FilteredProxies = GetProxies(typeof(FilteredTypeAttribute));
			m_FilteredCMOTypeNames.Clear();
			foreach (string name in m_FilteredProxies.Keys)
				m_FilteredCMOTypeNames.Add(name);
		}

		/// <summary>
		/// Updates a drop-down list with the names of the objects that could be selected in the selection.
		/// </summary>
		/// <param name="ctx">The <see cref="Context"/> in which to display the control. Not used.</param>
		private void InitDropDown(Context ctx)
		{
			Collection<string> typenames = new Collection<string>();
			foreach (string name in m_SelectionProxies.Keys)
				typenames.Add(name);

			//map from item name to selection
			m_SelectableObjectByName = new Dictionary<string, ISelectedObject>();
			m_SelectableObjectByFullPath = new Dictionary<string, ISelectedObject>();

			// Candidates are gathered for every type name that has a selection proxy. The
			// framework is expected to implement ICmiFramework3; otherwise the cast yields null
			// and the call throws.
			Collection<ISelectedObject> selected = (m_RcExtension.Framework as ICmiFramework3).GatherSelectionCandidates(typenames);

			// Create 2 dictionaries, one for name only and one for full path
			ArrayList sortedList = new ArrayList();
			foreach (ISelectedObject selectableObject in selected)
			{
				// For example, two objects both named "Sales" in different folders set
				// m_fullPaths, and the whole list then shows full paths. Full names must be
				// unique, because Add throws on a duplicate.
				if (m_SelectableObjectByName.ContainsKey(selectableObject.Name))
					m_fullPaths = true;
				// Name only strings may clash, in which case the full paths are used instead
				m_SelectableObjectByName[selectableObject.Name] = selectableObject;
				// Add full path strings, full paths are guaranteed unique
				m_SelectableObjectByFullPath.Add(selectableObject.FullName, selectableObject);
			}

			if (m_fullPaths)
			{
				// Work off the full path dictionary if we need to
				sortedList = new ArrayList(m_SelectableObjectByFullPath.Keys);
			}
			else
			{
				sortedList = new ArrayList(m_SelectableObjectByName.Keys);
			}

			// The keys are strings, so they are sorted with the culture-sensitive default string
			// comparison.
			sortedList.Sort();

			// Populate the drop down list
			u_comboBox.Items.Clear();
			// With exactly one candidate there is no placeholder, so that candidate is item 0.
			// With no candidates, the list holds only the placeholder.
			if (sortedList.Count == 1)
			{
				u_comboBox.Items.Add(sortedList[0]);
			}
			else
			{
				u_comboBox.Items.Add(m_placeHolderString);
				foreach (string listItem in sortedList)
				{
					u_comboBox.Items.Add(listItem);
				}
			}
		}

		/// <summary>
		/// Updates the drop-down list to reflect the currently selected objects.
		/// </summary>
		/// <param name="ctx">The <see cref="Context"/> in which to display the control.</param>
		private void InitSelection(Context ctx)
		{
			m_RcExtension = ctx.Extension;

			// Figure out whether it is a single object selected, if so just set the drop down to display the current selection
			if (m_Selection.Selection.Length == 1)
			{
				SelectedObject selectedObject = m_Selection.Selection[0];

				// The name is tried first and then the full path, so either display mode matches.
				// If neither matches, the index is -1 and the drop-down shows no selection.
				int index = u_comboBox.FindStringExact(selectedObject.Name);
				if (index < 0)
					index = u_comboBox.FindStringExact(selectedObject.FullName);
				u_comboBox.SelectedIndex = index;
			}
			// We need to make sure we call these methods to update the widgets correctly
			else
			{
				// Items[0] always exists, because InitDropDown adds at least one item. With a sole
				// candidate, this selects that candidate and stores it.
				if (u_comboBox.SelectedItem == null)
					u_comboBox.SelectedItem = u_comboBox.Items[0];
			}
		}

		/// <summary>
		/// Event for allowing navigation of the dialog box forward and backwards by back and forward buttons.
		/// </summary>
		public event NavigationHandler AllowNavigation
		{
			add { m_Navigate += value; }
			remove { m_Navigate -= value; }
		}

		/// <summary>
		/// Gets the category that was set with the EditableProperty. This is final - only an Attribute can change the 
		/// category after this property is set (by implementing another ICustomUI).
		/// </summary>
		/// <remarks>
		/// The category cannot change. This control can only display one property.
		/// </remarks>
		public ICategoryDescriptor Category
		{
			get { return this; }
		}

		/// <summary>
		/// Gets the step (or order) in which the UI should appear within the category page.
		/// </summary>
		public int Order
		{
			get
			{
				object[] attributes = m_Property.GetCustomAttributes(typeof(ArgumentOrdinalAttribute), true);
				if (attributes.Length > 0)
					return ((ArgumentOrdinalAttribute)attributes[0]).Ordinal;

				// A property without an ordinal sorts ahead of every property that has one.
				return Int32.MinValue;
			}
		}

		#endregion

		#region ICategoryDescriptor Members

		/// <summary>
		/// Validates this step according to its category.
		/// </summary>
		/// <param name="toValidate">The <see cref="IReportType"/> to validate.</param>
		/// <returns>An instance of an <see cref="ValidationError"/> if it fails, null otherwise.</returns>
		public ValidationError Validate(IReportType toValidate)
		{
			Type categoryType = ArgumentCategoryAttribute.GetCategoryType(m_Property);
			if (categoryType != null)
			{
				// Validation is handed to a fresh instance of the category type. A category type
				// that is not an ICategoryDescriptor always passes.
				ICategoryDescriptor def = Activator.CreateInstance(categoryType) as ICategoryDescriptor;
				if (def != null)
					return (def.Validate(toValidate));
			}
			return null;
		}

		#endregion
	
	}
}
