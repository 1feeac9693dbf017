/*
 * Abstract base for alert action editor controls. It supplies do-nothing load and save hooks for
 * IActionTypeControl, empty strings for the optional client validation function and test message,
 * and a description read from the control's local resources under the key StepDescription.
 * OnControlLoad stores the configuration manager that subclasses reach through Manager, so Manager
 * is null until that call. CompID is read lazily from the signed-in identity.
 */
using Obrotro.ObtaNo.Alerts;

namespace Obrotro.ObtaNo.Web.UI.WebControls.Wizards.Alerting
{
    /// <summary>
    /// Extends CoreUserControl to provide default implementations of the IActionTypeControl interface
    /// </summary>    
    public abstract class ActionTypeControlBase : CoreUserControl, IActionTypeControl
    {
        #region Fields (2)        
        private int _compID;
        private IActionWizardConfigurationManager _manager;
        #endregion Fields

        //==================================
        // Properties (6) 
        //==================================

        #region Properties (6)

        /// <summary>
        /// Optional custom client validation function.
        /// </summary>
        /// <remarks>
        /// This function is called during ASP.NET client side validation.  If something in the client sie
        /// caused the control to fail validation (i.e. textbox is empty) then the function should
        /// return false.  If all is well it should return true.  The function will be passed two parameters ( sender, args )
        /// Designed to be inherited by derviced classes implementing IActionTypeControl
        /// </remarks>
        public virtual string CustomClientValidationFunction
        {
            get { return string.Empty; }
        }
        /// <summary>
        /// Gets a user friendly description of this control
        /// </summary>
        public virtual string Description
        {
            // A subclass with a local resource entry named StepDescription gets a description
            // without overriding this property.
            get { return (string)GetLocalResourceObject("StepDescription"); }
        }

        /// <summary>
        /// company id for the logged in company
        /// </summary>
        protected int CompID
        {
            get
            {
                // Zero marks a value not yet loaded, so a company whose CompID is 0 is looked up
                // again on every read. The control must be on a page whose user identity is a
                // CoreIdentity; any other identity makes the cast throw InvalidCastException.
                if ( _compID == 0 )
                    _compID = ((Obrotro.ObtaNo.Web.Security.CoreIdentity) Page.User.Identity).Session.Company.CompID;

                return _compID;
            }
        }

        /// <summary>
        /// configuration manager implementing IActionWizardConfigurationManager
        /// </summary>
        protected IActionWizardConfigurationManager Manager
        {
            get { return _manager; }
        }

        /// <summary>
        /// Optional success message shown when an action is successfully tested
        /// </summary>
        public virtual string TestSuccessMessage
        {
            get { return string.Empty; }
        }
        #endregion Properties        

        #region Methods (3)


        //==================================
        // Public Methods (3) 
        //==================================

        #region Public Methods (3)

        /// <summary>
        /// Handles the OnActionLoad event.  Designed to be overridden by derivied classes.
        /// </summary>
        /// <param name="action">The IAlertAction being loaded.</param>
        public virtual void OnActionLoad(IAlertAction action)
        {            
        }


        /// <summary>
        /// Handles the OnActionSave event.  Designed to be overridden by derivied classes.
        /// </summary>
        /// <param name="action">The IAlertAction being saved.</param>
        public virtual void OnActionSave(IAlertAction action)
        {
        }

        /// <summary>
        /// Stores a reference to the configuration manager.
        /// </summary>
        /// <param name="manager">An instance of the configuration manager</param>
        public virtual void OnControlLoad(IActionWizardConfigurationManager manager)
        {
            // Overrides should call this base method, or Manager stays null for the subclass.
            _manager = manager;
        }
        #endregion Public Methods

        #endregion Methods
    }
}
