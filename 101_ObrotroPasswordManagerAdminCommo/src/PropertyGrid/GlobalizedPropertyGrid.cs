using System.ComponentModel;
using System.Windows.Forms;

namespace Obrotro.PasswordManager.Admin.CommonControls.PropertyGrid
{
    /// <summary>
    /// Property grid that wraps every object it is given in a GlobalizedObject before handing it to
    /// the base grid.
    /// </summary>
    public class GlobalizedPropertyGrid : System.Windows.Forms.PropertyGrid
    {
        /// <summary>
        /// Holds designer-created components; they are disposed along with the grid.
        /// </summary>
        private System.ComponentModel.Container components = null;
        private object _selectedObj = null;

        public GlobalizedPropertyGrid()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if ( disposing )
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose( disposing );
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel. Container();
        }

#region Properties

        /// <summary>
        /// Hidden so the designer never writes the selected object into form code.
        /// </summary>
        [DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
        public object SelectedObject
        {
            get
            {
                GlobalizedObject obj = base.SelectedObject as GlobalizedObject;

                if ( null != obj )
                {
                    return obj.InnerObj;
                }
                else
                {
                    return null;
                }
            }
            set
            {
                _selectedObj = value;

                // Every assignment, null included, is wrapped, so the base grid always receives a
                // new GlobalizedObject rather than the raw value.
                GlobalizedObject obj = new GlobalizedObject( _selectedObj );

                base.SelectedObject = obj;

                return;
            }
        }

#endregion
    }
}
