/*
 * Defines the server-folder object type. The base constructor takes tasks and type, then the name
 * becomes SERVERFOLDER, its display name is loaded from the Cmo_ localisation table, and the type
 * is marked as a collection.
 */
using System;
using Obrotro.CMI.HotfixInterface;

namespace Obrotro.CMI.HotfixPlugins.MPS.CboTypes
{
    using Obrotro.CMI.HotfixInterface.Data;
    using Obrotro.CMI.CmiInterface;
    using CMOLocalisedString = Obrotro.CMI.HotfixPlugins.MPS.Localisation.LocalisedString;

    public class MpsServersCmoType : BaseCmoType
    {
        public MpsServersCmoType(CollectionOfICmiTask tasks, Type type)
            : base(tasks, type)
        {
            m_name = "SERVERFOLDER";
            m_localizedName = CMOLocalisedString.Load(CMOLocalisedString.CMO, "$ServersCmoType_Name");
            m_isCollection = true;
        }
    }
}
