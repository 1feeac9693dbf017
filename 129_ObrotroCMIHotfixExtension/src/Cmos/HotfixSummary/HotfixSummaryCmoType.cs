using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.HotfixExtension.Localisation;
using System;

namespace Obrotro.CMI.HotfixExtension.Cmos.HotfixSummary
{
    /// <summary>
    /// Single shared type for the rows of the hotfix summary view. It is not a collection and has
    /// no tasks.
    /// </summary>
    public class HotfixSummaryCmoType : ICboType
    {
        private static HotfixSummaryCmoType s_instance = new HotfixSummaryCmoType();
        private CollectionOfICmiTask m_tasks = new CollectionOfICmiTask();

        public static HotfixSummaryCmoType Instance
        {
            get { return s_instance; }
        }

        public string LocalisedName
        {
            get { return LocalisedString.Load("SnapinGlobal_", "$HotfixSummary"); }
        }

        public bool IsCollection
        {
            get { return false; }
        }

        public CollectionOfICmiTask Tasks
        {
            get { return m_tasks; }
        }

        public string Name
        {
            // Matches the prefix of HotfixSummaryCmo.GlobalObjectIdentifier.
            get { return "HOTFIX_SUMMARY"; }
        }

        public Type Type
        {
            get { return typeof(HotfixSummaryCmo); }
        }
    }
}
