namespace Obrotro.CMI.PSE.Interfaces
{
    /// <summary>
    /// Interface for a data model that is edited by a dialog.
    /// </summary>
    public interface IDataModel : ISupportEditionChecks
    {
        void Commit();
        void Rollback();
        void CommitSucceeded();
        /// <summary>
        /// This takes a rollback choice; DialogCanceled, by contrast, takes none.
        /// </summary>
        void UserCanceled(bool rollback);
        void DialogCanceled();
    }
}
