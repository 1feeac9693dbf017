/*
 * Edits one property of one object through a text box and an optional "..." button, driven by a
 * PropertyDescriptor. SetEditProperty stores the target. PresentEditValue then decides whether the
 * text can be typed in and shows the value formatted by the descriptor's TypeConverter, and
 * PresentEditControl decides whether the button stays. The typed value lives in the text box's
 * Tag. OnValidating converts the typed text back and writes it to the object, and OnEdit passes
 * Tag to the descriptor's UITypeEditor and writes its result. A null Tag means there is nothing to
 * write.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Design;
using System.Windows.Forms.Design;
using Obrotro.WinFormsControls.Forms;
using Description = System.ComponentModel.DescriptionAttribute;
using Obrotro.CMI.ReportCentreExtension.Localisation;

namespace Obrotro.CMI.ReportCentreExtension.UI.ValueEditing
{
	internal class PropertyBox : System.Windows.Forms.UserControl
	{
        /// <summary>
        /// Its Tag carries the current typed value of the property; Text carries only the string
        /// form of that value.
        /// </summary>
        private CustomTextBox u_EditValue;
        private System.Windows.Forms.Button u_Button;
		
        private System.ComponentModel.Container components;

		protected PropertyDescriptor m_Property;
		protected TypeConverter m_Converter;
		protected UITypeEditor m_Editor;
		protected object m_Object;
		/// <summary>
		/// Created on the first button click together with m_Context, then reused on later clicks.
		/// </summary>
		private EditingServiceProvider m_Provider;
		private TypeDescriptorContext m_Context;

		public PropertyBox()
		{
			InitializeComponent();
            // Sizes the button to a scroll bar's width and puts the text box to its left; with a
            // width of 17 on the 184-pixel control, the button starts at 167 and the text box is
            // 167 wide.
            u_Button.Width = SystemInformation.VerticalScrollBarWidth;
            u_Button.Left = this.Width - u_Button.Width;
            u_EditValue.Width = u_Button.Left;
            MakeReadOnly();
		}

		protected override void Dispose( bool disposing )
		{
			if(disposing)
			{
                if (components != null)
                {
                    components.Dispose();
                }
			}

			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
            this.u_EditValue = new CustomTextBox();
            this.u_Button = new System.Windows.Forms.Button();
            this.SuspendLayout();
            this.u_EditValue.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.u_EditValue.Location = new System.Drawing.Point(0, 0);
            this.u_EditValue.Name = "u_EditValue";
            this.u_EditValue.Size = new System.Drawing.Size(168, 20);
            this.u_EditValue.TabIndex = 0;
            this.u_EditValue.Text = "";
            this.u_EditValue.WordWrap = false;
            this.u_Button.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.u_Button.CausesValidation = false;
            this.u_Button.Location = new System.Drawing.Point(168, 0);
            this.u_Button.Name = "u_Button";
            this.u_Button.Size = new System.Drawing.Size(16, 20);
            this.u_Button.TabIndex = 1;
            this.u_Button.Text = "...";
            this.u_Button.Click += new System.EventHandler(this.OnEdit);
            this.Controls.Add(this.u_Button);
            this.Controls.Add(this.u_EditValue);
            this.Name = "PropertyBox";
            this.Size = new System.Drawing.Size(184, 20);
            this.Validating += new System.ComponentModel.CancelEventHandler(this.OnValidating);
            this.ResumeLayout(false);
		}

		/// <summary>
		/// Must run before the control is used, because every other path dereferences m_Property;
		/// calling it again presents the control for a new target.
		/// </summary>
		public void SetEditProperty(object component, PropertyDescriptor property)
		{
			m_Object = component;
			m_Property = property;
			// PresentEditValue runs first because it sets m_Converter and the edit state, which
			// PresentEditControl then adjusts by hiding the button when no editor exists.
			PresentEditValue();
			PresentEditControl();
		}

        protected void MakeReadOnly()
        {
            u_EditValue.ReadOnly = true;
            u_Button.Visible = u_Button.Enabled = true;
            u_EditValue.Width = this.Width;
        }

        protected void MakeReadWrite()
        {
            u_EditValue.ReadOnly = false;
            u_Button.Visible = u_Button.Enabled = true;
            u_EditValue.Width = this.Width - u_Button.Width;
        }

		private void PresentEditValue()
		{
            // Resets to the editable state and clears Tag first, so nothing from a previously
            // presented property carries over.
            MakeReadWrite();
            u_EditValue.Tag = null;
            
            if ( m_Property.IsReadOnly || m_Property.Attributes.Contains( ReadOnlyAttribute.Yes ) )
			{
				MakeReadOnly();
			}

			m_Converter = m_Property.Converter;
			// cannot change a value if not going to and from string.
			if ( null != m_Converter && !m_Converter.CanConvertFrom( typeof( string ) ) )
			{
				// The text could be shown but never parsed back, so typing is blocked.
				u_EditValue.ReadOnly = true;
			}
			// With an exclusive list of standard values, free text could name a value outside the
			// list, so choices must come through the editor instead.
			if ( null != m_Converter && m_Converter.GetStandardValuesSupported() && m_Converter.GetStandardValuesExclusive() )
			{
				u_EditValue.ReadOnly = true;
			}
            
			if ( null != m_Converter && m_Converter.CanConvertTo( typeof( string ) ) )
            {
                object temp = GetInitialValue();
                // A null initial value leaves Tag null, and OnValidating then writes nothing.
                if (temp != null)
                {
                    u_EditValue.Tag = temp;
                    u_EditValue.Text = (string)m_Converter.ConvertTo(temp, typeof(string));
                }
                else
                {
                    u_EditValue.Text = "<no initial value>";
                }
			}
			else
			{
				// Without a converter to string there is no text to show, so the placeholder is
				// shown read-only and Tag stays null.
				u_EditValue.Text = "<No converter>";
				MakeReadOnly();
			}
		}

        /// <summary>
        /// Picks the value to show in this order: the property's current value, its
        /// DefaultValueAttribute value, an empty string for string properties, a new instance from
        /// a parameterless constructor, then one built from a constructor taking an empty string.
        /// Returns null when all of these fail, and construction errors are swallowed.
        /// </summary>
        protected virtual object GetInitialValue()
        {
            object tag=null;

            tag = m_Property.GetValue(m_Object);
            if (tag != null)
            {
                return tag;
            }
            // Assert: there is no meaningful value.

            // Try to provide a default
            // Check for default attribute.
            Attribute attr = m_Property.Attributes[typeof(DefaultValueAttribute)];
            if (attr != null)
            {
                // The attribute's value is returned as it is, even when it is null.
                return ((DefaultValueAttribute)attr).Value;
            }
            //Special case of string, where an empty string makes sense.
            if (m_Property.PropertyType.Equals(typeof(string)))
            {
                tag = "";
            }
            //See if there is a default ctor that will work:
            else try
                {
                    // For a value type this yields its zero value; a class without a public
                    // parameterless constructor throws MissingMethodException, and the string
                    // constructor is tried next.
                    tag = Activator.CreateInstance(m_Property.PropertyType);
                }
                // Failed to get the instance from the empty constructor, this may mean 
                // it can be constructed from a string, lets try that now. If this fails, 
                // we will just have to ignore the rest 
                catch (MissingMethodException)
                {
                    Type clazz = m_Property.PropertyType;
                    ConstructorInfo stringCtor = clazz.GetConstructor(new Type[] { typeof(string) });
                    if (stringCtor != null)
                    {
                        try
                        {
                            tag = stringCtor.Invoke(new object[] { "" });
                        }
                        catch (MemberAccessException)
                        {
                        }
                        catch (TargetInvocationException)
                        {
                        }
                    }
                }
                // This is okay, it just means that we will be unable to automatically generate from the activator, which is 
                // only a last chance to gain a default object from the property after everthing else has failed. 
                catch (MemberAccessException)
                {
                }
            return tag;
        }

		/// <summary>
		/// Keeps the button only when the descriptor supplies a UITypeEditor, and stores that
		/// editor for OnEdit; modal and drop-down editors leave the layout as PresentEditValue set
		/// it.
		/// </summary>
		private void PresentEditControl()
		{
			UITypeEditor editor;

			object tempObject = m_Property.GetEditor( typeof( UITypeEditor ) );
			if ( null != tempObject )
			{
				editor = (UITypeEditor) tempObject;
				m_Editor = editor;
				if ( editor.GetEditStyle() == UITypeEditorEditStyle.Modal )
				{
					return;
				}
				else if ( UITypeEditorEditStyle.DropDown == editor.GetEditStyle() )
				{
                    return;
				}
			}
            else //If no UITypeEditor is available, hide the button and make the text edit area wider.
            {
                u_Button.Visible = false;
                u_EditValue.Width = this.Width;
            }
		}

		private void OnValidating( object sender, System.ComponentModel.CancelEventArgs args )
		{
			// See if we've done anything...?
			if ( null == u_EditValue.Tag )
			{
				return;
			}
			if ( m_Property.IsReadOnly || m_Property.Attributes.Contains( ReadOnlyAttribute.Yes ) )
			{
				return;
			}
			// PresentEditValue leaves the box editable only after finding a converter that
			// converts from string, so m_Converter is non-null here.
			if ( !u_EditValue.ReadOnly )
			{
				if ( m_Converter.CanConvertFrom( typeof( string ) ))
				{
					try
					{
						u_EditValue.Tag = m_Converter.ConvertFrom( u_EditValue.Text );
						m_Property.SetValue( m_Object, u_EditValue.Tag );
					}
					catch ( Exception e )
					{
						// Cancelling keeps focus in the control until the text converts and is
						// accepted.
						args.Cancel = true;
						CtxMessageBox.Show( BuildErrorString( e ).ToString(), LocalisedString.Load("ReportCentre_Global_", "$MessageDialogCaption"), CtxButton.OK, MessageBoxIcon.Warning );
						// Write back non-conforming value:
						if ( m_Converter.CanConvertTo( typeof( string ) ) )
						{
							// If ConvertFrom threw, Tag still holds the last good value; if
							// SetValue threw, Tag holds the converted value. Either way its text
							// form replaces the typed text.
							u_EditValue.Text = (string) m_Converter.ConvertTo( u_EditValue.Tag, typeof( string ) );
						}
					}
				}
			}
			else
			{
				// The box is read-only, so nothing was typed; Tag, possibly replaced by OnEdit, is
				// written back unchanged.
				m_Property.SetValue( m_Object, u_EditValue.Tag );
			}
		}

		/// <summary>
		/// Joins the messages from the innermost exception outward, one per line; an error A
		/// wrapping B gives "B", a new line, then "A".
		/// </summary>
		private System.Text.StringBuilder BuildErrorString( Exception e )
		{
			if ( e.InnerException != null )
			{
				System.Text.StringBuilder s = BuildErrorString( e.InnerException );
				return s.Append( Environment.NewLine ).Append( e.Message );
			}
			return new System.Text.StringBuilder( e.Message );  
		}

		private void OnEdit( object sender, System.EventArgs args )
		{
			if ( null == m_Editor )
			{
				return;
			}

			IWindowsFormsEditorService edSvc;

			if ( null == m_Provider )
			{
				m_Provider = new EditingServiceProvider( this );
				edSvc = (IWindowsFormsEditorService) m_Provider.GetService( typeof( IWindowsFormsEditorService ) );
				// The context carries the editor service, the target object and the property,
				// which StandardValueEditor needs to build its list.
				m_Context = new TypeDescriptorContext( edSvc, m_Object, m_Property );
			}

			object value = m_Editor.EditValue( m_Context, m_Provider, u_EditValue.Tag );
			if ( null == value )
			{
				return;
			}
			m_Property.SetValue( m_Object, value );
			// Reads the value back from the object, so Tag and the text show what the property
			// actually stored.
			u_EditValue.Tag = m_Property.GetValue( m_Object );
			if ( null != m_Converter && m_Converter.CanConvertTo( typeof( string ) ) )
			{
				u_EditValue.Text = (string) m_Converter.ConvertTo( u_EditValue.Tag, typeof( string ) );
			}
		}

		[Browsable( false ), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public PropertyDescriptor Property
		{
			get
			{
				return m_Property;
			}
		}

        [@Description("The name that will be reported to accessibility clients."), Category("Accessibility")]
        public new string AccessibleName
        {
            get
            {
                return base.AccessibleName;
            }
            set
            {
                base.AccessibleName = value;
                u_EditValue.AccessibleName = value;
            }
        }
	}
}
