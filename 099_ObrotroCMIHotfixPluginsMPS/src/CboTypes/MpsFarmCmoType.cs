/*
 * Defines the farm object type for the MPS plugin. It hands tasks and type to BaseCmoType, then
 * sets the name FARM, loads a localised display name from the Cmo_ table and marks the type as a
 * collection.
 */
using System;
using Obrotro.CMI.HotfixInterface;

namespace Obrotro.CMI.HotfixPlugins.MPS.CboTypes
{
    using Obrotro.CMI.HotfixInterface.Data;
    using Obrotro.CMI.CmiInterface;
    using CMOLocalisedString = Obrotro.CMI.HotfixPlugins.MPS.Localisation.LocalisedString;

    public class MpsFarmCmoType : BaseCmoType
    {
        public MpsFarmCmoType(CollectionOfICmiTask tasks, Type type)
            : base(tasks, type)
        {
            m_name = "FARM";
            m_localizedName = CMOLocalisedString.Load(CMOLocalisedString.CMO, "$FarmCmoType_Name");
            m_isCollection = true;
        }
    }
}
