namespace Obrotro.CMI.PSE.Cmo.App
{
    /// <summary>
    /// Indicates the mode for the AppDataModel
    /// </summary>
    public enum AppDataModelMode
    {
        /// <summary>
        /// Values are explicit, so reordering the members does not change them.
        /// </summary>
        Publishing = 0,     // Used by PublishAppWizard
        Properties = 1,     // Used by AppPropertiesEditor
        ChangeType = 2,     // Used by ChangeAppTypeWizard
        CreateNew = Publishing,  // The same mode under the name other pieces use
    }
}
