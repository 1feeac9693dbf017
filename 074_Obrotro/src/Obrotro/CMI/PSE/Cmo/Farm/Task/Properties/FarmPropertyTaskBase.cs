/*
 * Gives the shared setup for farm property dialog tasks: the localisation subsystem is fixed to
 * LIS, the error keys shown when committing fails are set, and the farm data model and page
 * manager are supplied. PropertyTaskBase.AddPropertyPages calls CreateDataModel first and stores
 * its result before calling CreatePageManager, and that order is what lets the page manager be
 * built from the Model property. Subclasses only add their name keys and page settings.
 */
#region Using


using MetaFrameCOM;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.PSE.BaseClasses;
using static Obrotro.CMI.PSE.Core.ServiceManager.Services;
using Obrotro.CMI.PSE.Core.Interfaces;
using Obrotro.CMI.PSE.Resources;
using Obrotro.CMI.PSE.Core.Classes;
using Obrotro.CMI.PSE.Core.ServiceManager.Resources;

#endregion

namespace Obrotro.CMI.PSE.Cmo.Farm.Task.Properties
{
    /// <summary>
    /// Base class for Farm Property Dialog Tasks.
    /// </summary>
    public abstract class FarmPropertyTaskBase : PropertyTaskBase
    {
        #region Constructors

        /// <summary>
        /// Base constructor.
        /// </summary>
        protected FarmPropertyTaskBase(
          string localLocalisedNameKey,
          string localLocalisedDescriptionKey)
            : base(PSESubsystem.LIS, localLocalisedNameKey, localLocalisedDescriptionKey)
        {
            // Set here as well as passed to the base constructor.
            LocalizerSubsystem = PSESubsystem.LIS;
            // PropertyTaskBase.Commit shows this text and this title when committing the model
            // throws. The title is also used when building the pages fails.
            FailureErrorText = "$ErrorWritingFarmSettingsText";
            FailureErrorTitle = "$ErrorWritingFarmSettingsTitle";
        }
        #endregion

        /// <summary>Every farm property task edits the selected farms' model with the farm's pages, opening on its own.</summary>
        public override Obrotro.CMI.PSE.Interfaces.IDataModel CreateDataModel(CollectionOfICmo cmos, ICmiExtension extension, ICmiFramework2 framework)
        {
            // The model is built from the CMOs that AddPropertyPages passes in.
            return FarmPropertyModel.CreateInstance(cmos);
        }

        public override Obrotro.CMI.PSE.Interfaces.IPageManager CreatePageManager(IPropertyDialog editor, ICmiExtension extension, ICmiFramework2 framework)
        {
            // Model already holds the model that CreateDataModel just returned, because
            // AddPropertyPages assigns it before making this call.
            return FarmPageManager.CreateInstance(Model);
        }
    }
}
