using Obrotro.ObtaNo.Alerts;

namespace Obrotro.ObtaNo.Web.UI.WebControls.Wizards.Alerting
{
    /// <summary>
    /// A control of the alert action wizard that edits one type of alert action.
    /// </summary>
    public interface IActionTypeControl
    {
        /// <summary>
        /// Optional client validation function called by ASP.NET client side validation.
        /// </summary>
        string CustomClientValidationFunction { get; }

        /// <summary>
        /// A user friendly description of the control.
        /// </summary>
        string Description { get; }

        /// <summary>
        /// Optional message shown when an action is successfully tested.
        /// </summary>
        string TestSuccessMessage { get; }

        void OnActionLoad(IAlertAction action);

        void OnActionSave(IAlertAction action);

        void OnControlLoad(IActionWizardConfigurationManager manager);
    }

    /// <summary>
    /// The alert action wizard that hosts the action type controls and hands itself to each of
    /// them on load.
    /// </summary>
    public interface IActionWizardConfigurationManager
    {
    }
}
