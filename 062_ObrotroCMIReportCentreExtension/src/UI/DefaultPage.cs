using System;
using System.ComponentModel;
using System.Collections;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using System.Resources;

using Obrotro.CMI.ReportCentre.Interface;
using Obrotro.CMI.ReportCentre.Interface.CustomUI;

using Obrotro.CMI.ReportCentreExtension.UI.ValueEditing;
using Obrotro.CMI.ReportCentreExtension.UI.Controls;


namespace Obrotro.CMI.ReportCentreExtension.UI
{
	/// <summary>
	/// Provides a default implementation for a <see cref="CustomUI"/>.
	/// </summary>
	public class DefaultPage : UserControl, ICustomUI, ICategoryDescriptor
    {
        private Panel u_PropertyPanel;

        private Container components = null;

        /// <summary>
        /// The comparer orders entries by Order, then by Name. SortedList.Add throws
        /// ArgumentException when an equal key exists, so two displays with the same Order and Name
        /// cannot both be added.
        /// </summary>
        private SortedList m_Controls = new SortedList (c_ControlSorter);

        private IReportType m_EditObject = null;

        /// <summary>
        /// Gap in pixels placed above each stacked control by OnListLayout.
        /// </summary>
        private int m_VerticalMargin = 12;
        private ICategoryDescriptor m_Category = null;
        private bool m_ControlsChanged = false;
        private string m_Description = null;

        private static ControlSorter c_ControlSorter = new ControlSorter ();

        /// <summary>
        /// Sorts the displays added to this page. Both arguments are expected to be Controls that
        /// also implement ICategoryDescriptor.
        /// </summary>
        private class ControlSorter : IComparer
        {
            public int Compare (object x, object y)
            {
                //objects are either controls themselves or objects that implement ICustomUI so
                //that they can return an appropriate control in GetCustomUIControl.  In either
                //case the objects implement ICategoryDescriptor so we can use the x and y values
                //to sorting
                int result = (x as ICategoryDescriptor).Order.CompareTo ((y as ICategoryDescriptor).Order);
                //we then sort the ControlName if the Order isn't sufficient to determine the correct order
                if (result == 0)
                {
                    // Tie-break on Name keeps controls that share an Order in a stable, repeatable
                    // order.
                    result = (x as Control).Name.CompareTo ((y as Control).Name);
                }

                return result;
            }
        }

		/// <summary> 
		/// Default constructor - calls <see cref="UserControl.UserControl"/>.
		/// </summary>
		public DefaultPage ()
		{
			InitializeComponent ();
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose (bool disposing)
		{
			if (disposing)
            {
                if (components != null)
                {
                    components.Dispose ();
                }
            }

			base.Dispose (disposing);
		}

		private void InitializeComponent ()
		{
            ResourceManager resources = new System.Resources.ResourceManager (typeof (DefaultPage));
            this.u_PropertyPanel = new System.Windows.Forms.Panel ();
            this.SuspendLayout ();
            // 
            // u_PropertyPanel
            // 
            this.u_PropertyPanel.AccessibleDescription = resources.GetString ("u_PropertyPanel.AccessibleDescription");
            this.u_PropertyPanel.AccessibleName = resources.GetString ("u_PropertyPanel.AccessibleName");
            this.u_PropertyPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject ("u_PropertyPanel.Anchor")));
            this.u_PropertyPanel.AutoScroll = ((bool)(resources.GetObject ("u_PropertyPanel.AutoScroll")));
            this.u_PropertyPanel.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject ("u_PropertyPanel.AutoScrollMargin")));
            this.u_PropertyPanel.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject ("u_PropertyPanel.AutoScrollMinSize")));
            this.u_PropertyPanel.BackColor = System.Drawing.SystemColors.Control;
            this.u_PropertyPanel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject ("u_PropertyPanel.BackgroundImage")));
            this.u_PropertyPanel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject ("u_PropertyPanel.Dock")));
            this.u_PropertyPanel.Enabled = ((bool)(resources.GetObject ("u_PropertyPanel.Enabled")));
            this.u_PropertyPanel.Font = ((System.Drawing.Font)(resources.GetObject ("u_PropertyPanel.Font")));
            this.u_PropertyPanel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject ("u_PropertyPanel.ImeMode")));
            this.u_PropertyPanel.Location = ((System.Drawing.Point)(resources.GetObject ("u_PropertyPanel.Location")));
            this.u_PropertyPanel.Name = "u_PropertyPanel";
            this.u_PropertyPanel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject ("u_PropertyPanel.RightToLeft")));
            this.u_PropertyPanel.Size = ((System.Drawing.Size)(resources.GetObject ("u_PropertyPanel.Size")));
            this.u_PropertyPanel.TabIndex = ((int)(resources.GetObject ("u_PropertyPanel.TabIndex")));
            this.u_PropertyPanel.Text = resources.GetString ("u_PropertyPanel.Text");
            this.u_PropertyPanel.Visible = ((bool)(resources.GetObject ("u_PropertyPanel.Visible")));
            this.u_PropertyPanel.Layout += new System.Windows.Forms.LayoutEventHandler (this.OnListLayout);
            // 
            // $this
            // 
            this.AccessibleDescription = resources.GetString ("$this.AccessibleDescription");
            this.AccessibleName = resources.GetString ("$this.AccessibleName");
            this.AutoScroll = ((bool)(resources.GetObject ("$this.AutoScroll")));
            this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject ("$this.AutoScrollMargin")));
            this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject ("$this.AutoScrollMinSize")));
            this.BackColor = System.Drawing.SystemColors.Control;
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject ("$this.BackgroundImage")));
            this.Controls.Add (this.u_PropertyPanel);
            this.Enabled = ((bool)(resources.GetObject ("$this.Enabled")));
            this.Font = ((System.Drawing.Font)(resources.GetObject ("$this.Font")));
            this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject ("$this.ImeMode")));
            this.Location = ((System.Drawing.Point)(resources.GetObject ("$this.Location")));
            this.Name = "DefaultPage";
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject ("$this.RightToLeft")));
            this.Size = ((System.Drawing.Size)(resources.GetObject ("$this.Size")));
            this.ResumeLayout (false);
        }

		/// <summary>
		/// Chooses the editor control for one property: a registered custom UI first, then a
		/// drop-down for converters with standard values, otherwise a generic control.
		/// </summary>
		private Control GetPropertyControl (PropertyInfo property)
        {
			Control result = null;
			
            Type customUIType = CustomUIResolver.Resolve (property);

            //if we have a custom UI for this property, then we should invoke
            //its constructor
			if (customUIType != null)
			{
                // A custom UI type must have a public parameterless constructor and derive from
                // Control, or creating it fails.
                ConstructorInfo constructor = customUIType.GetConstructor (Type.EmptyTypes);
                if (constructor == null)
                {
                    throw new InvalidOperationException ();
                }

                result = (Control)constructor.Invoke (null);
            }
            else
            {
                // The descriptor is looked up on m_EditObject by property name, so EditableObject
                // must be set before AddProperty is called.
                PropertyDescriptor descriptor = new GlobalisedProperty (TypeDescriptor.GetProperties (m_EditObject)[property.Name]);

                TypeConverter converter = descriptor.Converter;
                // Converters that offer a fixed list of values (enums, for example) get a
                // drop-down instead of free entry.
                if (converter != null && converter.GetStandardValuesSupported ())
                {
                    result = new EnumerationDropDownControl ();
                }
                else
                {
                    //otherwise we create a generic property control that makes use of
                    //the GlobalisedProperty to set/get the properties value
                    result = new GenericControl ();
                }
            }

			return result;
		}

		#region ICustomUI Implementation
		
		/// <summary>
		/// Allows the implementation to add a property to the DefaultPage view.
		/// </summary>
		/// <param name="property">The property to add.</param>
        public void AddProperty (PropertyInfo property)
        {
            //don't add a property unless we can provide a custom UI for it
            Control display = GetPropertyControl (property);
			// The editor control must also implement ICustomUI so that it can receive the object
			// and property it edits.
			if (display != null)
			{
                if (!(display is ICustomUI))
                {
                    throw new InvalidOperationException ();
                }

                (display as ICustomUI).EditableObject = m_EditObject;
                (display as ICustomUI).EditableProperty = property;

                // The base name uses GetType(), so a page derived in another namespace looks up
                // ParameterBox resources under its own namespace.
                ResourceManager resources = new System.Resources.ResourceManager (GetType ().Namespace + ".ParameterBox", Assembly.GetExecutingAssembly ());
				// Location is a placeholder. OnListLayout sets the vertical position once the
				// controls have been sorted.
				display.Location = new System.Drawing.Point (0, 0);
				display.AccessibleDescription = resources.GetString ("AccessibleDescription");
				display.AccessibleName = resources.GetString ("AccessibleName");
				display.Anchor = (AnchorStyles) resources.GetObject ("Anchor");
				display.BackgroundImage = (System.Drawing.Image) resources.GetObject ("BackgroundImage");
				display.Dock = (DockStyle) resources.GetObject ("Dock");
				display.Enabled = (bool) resources.GetObject ("Enabled");
				display.Font = (System.Drawing.Font) resources.GetObject ("Font");
				display.ImeMode = (ImeMode) resources.GetObject ("ImeMode");
				display.RightToLeft = (RightToLeft) resources.GetObject ("RightToLeft");
				display.Visible = (bool) resources.GetObject ("Visible");

                u_PropertyPanel.Controls.Add (display);
                // Setting the flag inside the same lock as the list lets OnListLayout see the new
                // control and restack everything on the next layout.
                lock (m_Controls)
                {
                    // Key and value are the same control, so Keys and Values both enumerate the
                    // displays in sorted order.
                    m_Controls.Add (display, display);
                    m_ControlsChanged = true;
                }
			}
        }

        protected override void OnLoad (EventArgs args)
        {
            base.OnLoad (args);
            // A page holding a single control whose type FormAttribute.IsForm accepts lets that
            // control fill the page instead of stacking it.
            if (m_Controls.Count == 1)
            {
                object key = m_Controls.GetKey (0);
                if (FormAttribute.IsForm (key.GetType ()))
                {
                    (key as Control).Dock = DockStyle.Fill;
                }
            }
        }

        /// <summary>
        /// Sets the <see cref="IReportType"/> object that should be edited by the <see cref="CustomUI"/>
        /// instance.  Property values retrieved and set on the <see cref="CustomUI"/>s controls should
        /// be done through the given <see cref="IReportType"/> object.
        /// </summary>
        [Browsable (false)]
        [DesignerSerializationVisibility (DesignerSerializationVisibility.Hidden)]
        public IReportType EditableObject
        {
            set
            {
                m_EditObject = value;
            }
        }

        /// <summary>
        /// Sets the <see cref="System.Reflection.PropertyInfo"/> object that should be edited by the
        /// <see cref="CustomUI"/> instance.  Property values retrieved and set on the <see cref="CustomUI"/>s
        /// controls should be done through its <see cref="EditableObject"/>.
        /// </summary>
        [DesignerSerializationVisibility (DesignerSerializationVisibility.Hidden)]
        [Browsable (false)]
        public PropertyInfo EditableProperty
        {
            set
            {
                //we don't use a property on the type here, but if we did, nothing would change
            }
        }

        /// <summary>
        /// Event fired to implementation so it has chance to cancel navigation to next page in the
        /// editor.  If it is cancelled the navigation will revert to the previous page without
        /// performing the change.
        /// </summary>
        public event NavigationHandler AllowNavigation
        {
			// Handlers are forwarded to the controls present at the time of subscribing. Controls
			// added later do not receive earlier handlers.
			add
            {
                foreach (ICustomUI theControl in m_Controls.Keys)
                {
                    theControl.AllowNavigation += value;
                }
            }
            
            remove
            {
                foreach (ICustomUI theControl in m_Controls.Keys)
                {
                    theControl.AllowNavigation -= value;
                }
            }
        }
        #endregion

        #region ICustomUI Methods

        /// <summary>
        /// Activates each child control in sorted order.
        /// </summary>
        public void OnActivate ()
        {
            foreach (ICustomUI theControl in m_Controls.Keys)
            {
                theControl.OnActivate ();
            }
        }

        #endregion

        #region ICategoryDescriptor Methods


        /// <summary>
        /// Sets and gets the <see cref="ICategoryDescriptor"/> instance backing this <see cref="CustomUI"/>.
        /// It is required as all <see cref="CustomUI"/>s are also <see cref="ICategoryDescriptor"/>s. 
        /// </summary>
        [Browsable (false)]
        [DesignerSerializationVisibility (DesignerSerializationVisibility.Hidden)]
        public ICategoryDescriptor Category
        {
            get
            {
                return m_Category;
            }
            set 
            {
                // Order and Validate read from the category, so it must be set before either is
                // used.
                if (value == null)
                {
                    throw new ArgumentNullException ();
                }

                // Name also feeds the ControlSorter tie-break when pages themselves are sorted.
                m_Category = value;
                // Name of the control is the same as the localised name of the category
                Name = Obrotro.CMI.ReportCentre.Interface.DescriptionAttribute.GetLocalisedName (m_Category.GetType ());
                m_Description = Obrotro.CMI.ReportCentre.Interface.DescriptionAttribute.GetLocalisedDescription (m_Category.GetType ());
            }
        }

        /// <summary>
        /// Gets the description of the page.  This is the localised description of the
        /// <see cref="CustomUI"/> instance, as per the [Description] attribute flag.
        /// </summary>
        [Localizable (true)]
        [Category ("Appearance")]
        [System.ComponentModel.Description ("The localised description of the control.")]
        public string Description
        {
            // Null until Category has been set.
            get
            {
                return m_Description;
            }
        }

        /// <summary>
        /// Gets the vertical margin between the controls in the view of this <see cref="CustomUI"/>
        /// instance.  The is only relevant if the default behaviour of adding property controls
        /// vertically one under the other is overridden.
        /// </summary>
        [Localizable (true)]
        [Category ("Appearance")]
        [System.ComponentModel.Description ("The vertical separation to be used for between controls.")]
        public int VerticalMargin
        {
            get
            {
                return m_VerticalMargin;
            }

            set
            {
                m_VerticalMargin = value;
            }
        }

        /// <summary>
        /// Gets the relative order of this <see cref="DefaultPage"/> control compared to others.
        /// </summary>
        [Localizable (true)]
        [Category ("Appearance")]
        [System.ComponentModel.Description ("The relative position of the control.")]
        public int Order
        {
            get 
            {
                // Throws NullReferenceException if Category has not been set.
                return m_Category.Order;
            }
        }

        /// <summary>
        /// Validates a given <see cref="IReportType"/> object without calling the validation method of
        /// a specific <see cref="DefaultPage"/> implementation, which "proxies" all calls to the backing
        /// <see cref="ICategoryDescriptor"/> object.  The handling of validation is described in this
        /// respective class, and should be referred to for more details.
        /// </summary>
        /// <param name="toValidate">The object to validate.</param>
        /// <returns>A validation error if found, null otherwise.</returns>
        public ValidationError Validate (IReportType toValidate)
        {
            // Validation is delegated entirely to the category, so a page is only as strict as its
            // category.
            return m_Category.Validate (toValidate);
        }

        #endregion

        #region Event Implementations

        /// <summary>
        /// Stacks the controls top to bottom in sorted order, only after the set has changed.
        /// </summary>
        private void OnListLayout (object sender, LayoutEventArgs e)
        {
            //only do this if the controls collection has changed
            if (m_ControlsChanged)
            {
                lock (m_Controls)
                {
                    //double check the control changed property and then iterate over all the controls
                    //locking the list
                    if (m_ControlsChanged)
                    {
                        // Example with a margin of 12 and no scrolling: a 20-pixel control gets
                        // Top 12 and Bottom 32, and the next one gets Top 44.
                        int top = 0;
                        foreach (Control display in m_Controls.Values)
                        {
                            // AutoScrollPosition.Y is zero or negative when scrolled, so positions
                            // are shifted into the scrolled coordinate space.
                            display.Top = top + VerticalMargin + AutoScrollPosition.Y;
                            top = display.Bottom;
                        }

                        //reset the changed flag
                        m_ControlsChanged = false;
                    }
                }
            }
		}

		#endregion
	}
}
