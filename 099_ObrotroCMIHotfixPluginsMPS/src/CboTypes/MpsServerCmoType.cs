/*
 * Defines the single-server object type. After the base constructor stores tasks and type, it sets
 * the name SERVER, loads its localised display name and marks the type as not a collection.
 */
using System;
using Obrotro.CMI.HotfixInterface;
namespace Obrotro.CMI.HotfixPlugins.MPS.CboTypes
{
    using Obrotro.CMI.HotfixInterface.Data;
    using Obrotro.CMI.CmiInterface;
    using CMOLocalisedString = Obrotro.CMI.HotfixPlugins.MPS.Localisation.LocalisedString;

    public class MpsServerCmoType : BaseCmoType
    {
        public MpsServerCmoType(CollectionOfICmiTask tasks, Type type)
            : base(tasks, type)
        {
            m_name = "SERVER";
            m_localizedName = CMOLocalisedString.Load(CMOLocalisedString.CMO, "$ServerCmoType_Name");
            m_isCollection = false;
        }
    }
}
