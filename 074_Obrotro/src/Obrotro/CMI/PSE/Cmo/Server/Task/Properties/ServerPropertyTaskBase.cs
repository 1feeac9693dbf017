namespace Obrotro.CMI.PSE.Cmo.Server.Task.Properties
{
    using Obrotro.CMI.CmiInterface;
    using Obrotro.CMI.PSE.BaseClasses;
    using Obrotro.CMI.PSE.Core.ServiceManager.Resources;

    /// <summary>
    /// ServerPropertyTaskBase
    /// 
    /// This class serves as the base class for Server Properties tasks object.
    /// </summary>
    /// 
    public abstract class ServerPropertyTaskBase : PropertyTaskBase
    {
        /// <summary>
        /// ServerPropertyTaskBase
        /// 
        /// This class serves as the base class for the individual ServerPropertyTaskBase tasks.
        /// </summary>
        /// <param name="localLocalisedNameKey"></param>
        /// <param name="localLocalisedDescriptionKey"></param>
		protected ServerPropertyTaskBase(string localLocalisedNameKey, string localLocalisedDescriptionKey) : 
				base(PSESubsystem.COMMONPROPS, localLocalisedNameKey, localLocalisedDescriptionKey)
		{
			// Every server property task shares the COMMONPROPS localizer and the same
			// write-failure text. Subclasses set their page settings after this runs.
			LocalizerSubsystem = PSESubsystem.COMMONPROPS;
			FailureErrorText = "$ErrorWritingServerSettingsText";
			FailureErrorTitle = "$ErrorWritingServerSettingsTitle";
		}

		/// <summary>Every server property task edits the selected servers' model with the server's pages, opening on its own.</summary>
		public override Obrotro.CMI.PSE.Interfaces.IDataModel CreateDataModel(CollectionOfICmo cmos, ICmiExtension extension, ICmiFramework2 framework)
		{
			return ServerPropertyModel.CreateInstance(cmos);
		}

		public override Obrotro.CMI.PSE.Interfaces.IPageManager CreatePageManager(IPropertyDialog editor, ICmiExtension extension, ICmiFramework2 framework)
		{
			return ServerPageManager.CreateInstance(Model);
		}
	}
}
