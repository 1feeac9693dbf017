using Obrotro.CMI.PSE.Cmo.Admin.Model;

namespace Obrotro.CMI.PSE.Cmo.Admin.View
{
    /// <summary>
    /// Interface that is implemented by AdminPropertiesView.
    /// </summary>
    /// <seealso cref="IAdminView"/> 
    /// <seealso cref="AdminPropertiesView"/>
    public interface IAdminPropertiesView : IAdminView
    {
        /// <summary>
        /// Initializes the specified model.
        /// </summary>
        /// <param name="model">The model.</param>
        void Initialize(IAdminPropertiesModel model);

        /// <summary>
        /// Method that commits all changes made to the UI to the data model.
        /// </summary>
        void UpdateModel();
    }
}
