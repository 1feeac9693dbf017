/*
 * Contract for a wizard page: four navigation flags, a SaveState call, and Initialize taking a
 * WizardManager and extra data.
 */
namespace UIHelper
{
    public interface IWizardPage
    {
        bool CanGoBack
        {
            get;
        }

        bool CanGoNext
        {
            get;
        }

        bool CanFinish
        {
            get;
        }

        bool CanCancel
        {
            get;
        }

        void SaveState();

        void Initialize(WizardManager wizardManager, object extraData);
    }
}
