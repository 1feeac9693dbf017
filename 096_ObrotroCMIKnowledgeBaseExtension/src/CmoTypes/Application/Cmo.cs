/*
 * Application node wrapping an ICmo passed to its constructor. The constructor copies that
 * object's name, identifier and description, and reads its UID property by reflection. It also
 * copies the task list of the object's type into the shared application CmoType as PseTasks.
 * Renaming is accepted locally, with one saved name kept for rollback.
 */
using System;
using System.Reflection;

using Obrotro.CMI.CmiLib.Types;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.KnowledgeBaseExtension.UI.Rollovers;
using Obrotro.CMI.KnowledgeBaseExtension.CmoTypes.Farm;
using Obrotro.CMI.KnowledgeBaseExtension.Types;
using Cmo_FarmSpecific = Obrotro.CMI.KnowledgeBaseExtension.CmoTypes.Farm.Cmo;

namespace Obrotro.CMI.KnowledgeBaseExtension.CmoTypes.Application
{
    [Serializable]
    public class Cmo : CmoBase
    {
        #region Constants
        private const string c_CommonAppUIDPropertyName = "UID";
        #endregion
        
        #region constructor and destructor
        public Cmo(ICmo cmo, Cmo_FarmSpecific farm)
            : base(CmoType.Instance)
        {
            m_farm = farm;

            // InvokeMember reads a property named UID late-bound, and a missing property throws.
            // The unboxing cast needs a boxed long, so any other numeric type throws
            // InvalidCastException.
            m_CommonAppUID = (long)cmo.GetType().InvokeMember(c_CommonAppUIDPropertyName, BindingFlags.GetProperty, null, cmo, new object[0]);

            m_Name = cmo.Name;
            m_GlobalObjectIdentifier = cmo.GlobalObjectIdentifier;
            m_LocalisedDescription = cmo.LocalisedDescription;

            ReadPseTasks(cmo);
        }
        #endregion

        #region Member Variables
        private string m_Name;
        private string m_GlobalObjectIdentifier;
        private string m_LocalisedDescription;
        private long m_CommonAppUID;
        private Cmo_FarmSpecific m_farm;
        #endregion

        #region ICbo Members

        public override bool CanBeRenamed
        {
            get { return true; }
        }


        private string m_oldName;

        /// <summary>
        /// Keeps only the name from before this call, so two renames followed by one rollback
        /// restore the intermediate name.
        /// </summary>
        public override bool OnRename(string newName)
        {
            m_oldName = m_Name;
            m_Name = newName;
            return true;
        }

        public override void OnRenameRollback()
        {
            m_Name = m_oldName;
        }
        #endregion

        #region Properties
        public long CommonAppUID
        {
            get { return m_CommonAppUID; }
        }

        public override string Name
        {
            get { return m_Name; }
        }

        public override string LocalisedDescription
        {
            get { return m_LocalisedDescription; }
        }

        public override string GlobalObjectIdentifier
        {
            get { return m_GlobalObjectIdentifier; }
        }

        public Cmo_FarmSpecific Farm
        {
            get { return m_farm; }
        }
        #endregion

        /// <summary>
        /// PseTasks lives on the shared CmoType singleton, so each call replaces the task list for
        /// every application node with the list of the latest object read. A null pseCmo leaves it
        /// unchanged.
        /// </summary>
        public void ReadPseTasks(ICmo pseCmo)
        {
            if (pseCmo != null)
            {
                (this.CboType as IKbCboType).PseTasks = pseCmo.CboType.Tasks;
            }
        }
    }
}
