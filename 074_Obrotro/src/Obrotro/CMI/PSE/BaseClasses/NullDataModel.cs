/*
 * Provides a do-nothing IDataModel and ISupportEditionChecks through one shared instance, reached
 * by Instance: its commit, rollback and cancel notifications do nothing, and it reports no edition
 * as supported.
 */
using Obrotro.CMI.PSE.Interfaces;
using Obrotro.CMI.PSE.Utils;

namespace Obrotro.CMI.PSE.BaseClasses
{
    public class NullDataModel: IDataModel, ISupportEditionChecks
    {
        static NullDataModel m_instance = new NullDataModel();

        public static NullDataModel Instance
        {
            get
            {
                return m_instance;
            }
        }

        /// <summary>
        /// Private, so Instance is the only object of this type.
        /// </summary>
        private NullDataModel() { }

        #region IDataModel Members

        public void Commit() { }

        public void Rollback() { }

        public void CommitSucceeded() { }

        public void UserCanceled(bool rollback) { }

        public void DialogCanceled() { }

        #endregion

        #region ISupportEditionChecks Members

        public bool SupportsEdition(EditionVersion edition)
        {
            return false;
        }

        #endregion
    }
}
