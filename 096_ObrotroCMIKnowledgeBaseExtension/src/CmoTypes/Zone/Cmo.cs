using System;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.CmiLib.Types;


namespace Obrotro.CMI.KnowledgeBaseExtension.CmoTypes.Zone
{
    // Obrotro.CMI.CmiLib.Framework.CmoInstanceFactory will again call the constructor with the CmoProxy parameter.
    // If the Tasks for the type are non-static, it will call CmoProxy.Tasks.Add() to append those tasks to the
    // per-instance list of actions that can be performed as a singleton.  When the instances of this type are
    // collated in a MultiSelection, the MultiSelectionTaskAnalyzer can make use of this list.
    [Serializable()]
    public class Cmo : CmoBase
    {
        private string m_Name;
        public override string Name
        {
            get { return m_Name; }
        }

        private string m_LocalisedDescription;
        public override string LocalisedDescription
        { 
            get { return m_LocalisedDescription; }
        }

        private string m_GlobalObjectIdentifier;
        public override string GlobalObjectIdentifier
        {
            get { return m_GlobalObjectIdentifier; }
        }

        private Farm.Cmo m_farm;
        public Farm.Cmo Farm
        {
            get { return m_farm; }
        }

        /// <summary>
        /// Name, identifier and description are copied once, so later changes on the source cmo are
        /// not seen. cmo must not be null here, even though ReadPseTasks tolerates null.
        /// </summary>
        public Cmo(ICmo cmo, Farm.Cmo farm):base(CmoType.Instance)
        {
            m_farm = farm;

            m_Name = cmo.Name;

            m_GlobalObjectIdentifier = cmo.GlobalObjectIdentifier;

            m_LocalisedDescription = cmo.LocalisedDescription;

            ReadPseTasks(cmo);
        }

        /// <summary>
        /// The tasks are stored on the type object, not on this instance, so every zone sharing
        /// that type sees the list assigned by the most recent call. A null pseCmo leaves the list
        /// unchanged.
        /// </summary>
        public void ReadPseTasks(ICmo pseCmo)
        {
            //this function reads Pse tasks (if any) associated with this Kb Cmo and
            //assigns them to the Kb Cbo.
            if (null != pseCmo)
                ((IKbCboType)CboType).PseTasks = pseCmo.CboType.Tasks;
        }
    }
}
