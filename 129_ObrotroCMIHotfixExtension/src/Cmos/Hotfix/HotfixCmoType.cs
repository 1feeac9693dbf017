using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.HotfixExtension.Localisation;
using System;

namespace Obrotro.CMI.HotfixExtension.Cmos.Hotfix
{
    /// <summary>
    /// Single shared type for the rows of the detailed hotfix view. It is not a collection and has
    /// no tasks.
    /// </summary>
    public class HotfixCmoType : ICboType
    {
        private static HotfixCmoType s_instance = new HotfixCmoType();
        private CollectionOfICmiTask m_tasks = new CollectionOfICmiTask();

        public static HotfixCmoType Instance
        {
            get { return s_instance; }
        }

        public string LocalisedName
        {
            get { return LocalisedString.Load("SnapinGlobal_", "$Hotfix"); }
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
            // Matches the prefix of HotfixCmo.GlobalObjectIdentifier.
            get { return "HOTFIX"; }
        }

        public Type Type
        {
            get { return typeof(HotfixCmo); }
        }
    }
}
