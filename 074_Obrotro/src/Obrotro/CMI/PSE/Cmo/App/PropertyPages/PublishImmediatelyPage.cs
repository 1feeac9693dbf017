namespace Obrotro.CMI.PSE.Cmo.App.PropertyPages
{
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.PSE.BaseClasses;
using Obrotro.CMI.PSE.Core.Classes.Binding;
using Obrotro.CMI.PSE.Core.CommonUI.Controls;

//
//  Summary page in wizard
//
public partial class PublishImmediatelyPage : ValidatingPageBase
{
    // saved checkbox's state
    private bool m_previousCheckState;

    static public new string Id { get { return "PublishImmediately"; } }
    
    public PublishImmediatelyPage()
            : base(PublishImmediatelyPage.Id)
    {
        InitializeComponent();

        // give the screen reader the label text as accessible name
        this.disableAppLbl.AccessibleName = this.disableAppLbl.UText;
        this.advancedPropsLbl.AccessibleName = this.advancedPropsLbl.UText;
    }
 
    protected override DataSourceBindings CreateBindings()
    {
        DataSourceBindings bindingCollection = new DataSourceBindings(typeof(AppDataModel));
        bindingCollection.Add("ShowAdvanced", this.advancedPropsCB, true, false);
        // As on NamePropertyPage, the flags are reversed to fit a "disable" checkbox.
        bindingCollection.Add("Enabled", this.disableAppCB, false, true);
        return bindingCollection;
    }

    public override void PageActivate(EditorNavigation navigation)
    {
        // While ForceDisabled holds, the box is forced checked and locked. The user's own choice
        // is restored once the force is lifted.
        AppDataModel appModel = (AppDataModel) DataModel;
        // if the application must be disabled, save the state of the checkbox and disable it
        if (appModel.ForceDisabled)
        {
            // only save the state while the checkbox is still enabled
            if (disableAppCB.Enabled)
            {
                // Saving only while enabled stops a second forced activation from overwriting the
                // saved choice with the forced true.
                m_previousCheckState = disableAppCB.Checked;
            }
            disableAppCB.Checked = true;
            disableAppCB.Enabled = false;
        }
        else
        {
            // restore the saved state when the checkbox was disabled before
            if (! disableAppCB.Enabled)
            {
                // The saved state is restored only after a lock. Otherwise the current choice
                // stays as it is.
                disableAppCB.Checked = m_previousCheckState;
            }
            disableAppCB.Enabled = true;
        }
        base.PageActivate(navigation);
    }
}
}
