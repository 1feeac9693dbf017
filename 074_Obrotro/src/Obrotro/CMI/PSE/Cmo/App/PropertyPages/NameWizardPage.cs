/*
 * Wizard step that collects an application's display name and description into an AppDataModel.
 * LastValidationState reports Invalid for an empty display name, whatever the base state. Each
 * text change calls OnValidChanged so that state is re-read, and SetPageFocus uses it to move
 * focus to the name box. PostSyncValidate checks name validity and then uniqueness. If the
 * uniqueness lookup throws a ServerException, the exception is logged and the user sees texts from
 * the strings dictionary filled by the designer.
 */
namespace Obrotro.CMI.PSE.Cmo.App.PropertyPages
{
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Obrotro.CMI.PSE.Utils;
using Obrotro.CMI.PSE.BaseClasses;
using Obrotro.CpsSdk.Exceptions;
using Obrotro.CMI.PSE.Core.Classes.UIController;
using Obrotro.CMI.PSE.Core.ServiceManager;
using Obrotro.CMI.PSE.Core.ServiceManager.Resources;
using Obrotro.CMI.PSE.Core.CommonUI.Controls;
using Obrotro.CMI.PSE.Core.Classes.Binding;

//-----------------------------------------------------------
// APPLICATION NAME WIZARD PAGE
//-----------------------------------------------------------
public partial class NameWizardPage : ValidatingPageBase
{
    static public new string Id { get { return "NameWizard"; } }
    /// <summary>
    /// InitializeComponent fills this with the CantTellUniqueName text and title; only
    /// PostSyncValidate reads it.
    /// </summary>
    private Obrotro.CMI.PSE.Core.CommonUI.Controls.StringDictionary strings;

    public NameWizardPage() : base (NameWizardPage.Id)
    {
        InitializeComponent();

        // Replaces the designer's MaxByteLength of 0.
        this.displayNameTextBox.MaxByteLength = 256; // if you change this, also change it in NamePropertyPage
        this.descriptionTextBox.MaxLength = AppCmo.MaxDescriptionLength;
    }

    #region Class overrides

    /// <summary>This is the parent to this page.</summary>
    public override string DynamicParentId
    {
        get { return BasicCategoryPage.Id; }
    }

    public override void SetPageFocus()
    {
        if (LastValidationState == Obrotro.CMI.PSE.Core.Interfaces.ValidationState.Invalid)
        {
            this.displayNameTextBox.Focus();
        }
        else
        {
            base.SetPageFocus(); // use default
        }   
    }

    /// <summary>Creates binding for this page. </summary>
    /// <returns></returns>
    protected override DataSourceBindings CreateBindings()
    {
        DataSourceBindings bindingCollection = new DataSourceBindings(typeof(AppDataModel));

        Obrotro.CMI.PSE.Core.Interfaces.IBinding binding = 
            bindingCollection.Add("AppName", this.displayNameTextBox, "Text");
        binding.SyncFlag = Obrotro.CMI.PSE.Core.Interfaces.AutoSync.Never;
        bindingCollection.Add("Description", this.descriptionTextBox, "Text");
        return bindingCollection;
    }

    protected override bool PostSyncValidate()
    {
        if (!this.AppDataModel.IsAppNameValid)
        {
            this.displayNameTextBox.Focus();
            return false;
        }     

        bool unique;

        // The uniqueness lookup can raise ServerException. It is caught here, so the page reports
        // that uniqueness could not be determined, keeps focus on the name box and fails
        // validation without passing the exception on.
        try
        {
            unique = this.AppDataModel.IsAppNameUnique;
        }
        catch (ServerException e)
        {
            Services.Exception.DumpException(e);

            Services.Message.ShowError(this, strings["CantTellUniqueNameText"], strings["CantTellUniqueNameTitle"]);
            this.displayNameTextBox.Focus();
            return false;
        }

        if (!unique)
        {
            Services.Message.ShowError(this, 
                PSESubsystem.Cmo, 
                "$AppNameMustBeUniqueText",
                "$AppNameMustBeUniqueTitle");

            this.displayNameTextBox.Focus();
            return false;
        }

        return base.PostSyncValidate();
    }

    public override Obrotro.CMI.PSE.Core.Interfaces.ValidationState LastValidationState
    {
        get
        {
            // Checked before the base state: after the user clears the box, Length is 0 and
            // Invalid is returned even if the last validation passed.
            if (this.displayNameTextBox.Text.Length == 0)
            {
                return Obrotro.CMI.PSE.Core.Interfaces.ValidationState.Invalid;
            }

            return base.LastValidationState;
        }
    }
    #endregion

    #region handlers
    private void displayNameTextBox_TextChanged(object sender, EventArgs e)
    {
        // Every text change signals a validity change, so listeners re-read LastValidationState,
        // which depends on whether the box is empty.
        OnValidChanged();
    }
    #endregion

    #region Helper method

    /// <summary>Gets the App data model</summary>
    private AppDataModel AppDataModel
    {
        get { return (AppDataModel) DataModel; }
    }
    #endregion
}
}
