using System;

namespace Obrotro.CMI.CmiInterface
{
    /// <summary>
    /// Tells which farm's knowledge (tasks and rollovers of its alerts) has changed.
    /// </summary>
    public class KnowledgeUpdateEventArgs : EventArgs
    {
        private readonly string m_farmName;

        public KnowledgeUpdateEventArgs(string farmName)
        {
            m_farmName = farmName;
        }

        public string FarmName
        {
            get { return m_farmName; }
        }
    }

    public delegate void KnowledgeUpdateHandler(object sender, KnowledgeUpdateEventArgs args);

    /// <summary>
    /// An extension that keeps knowledge articles for alerts: it adds the knowledge tasks and rollovers
    /// of an alert, and tells when a farm's knowledge changes.
    /// </summary>
    public interface IKnowledgeBase
    {
        event KnowledgeUpdateHandler KnowledgeTasksAndRolloversUpdated;
        void GetKnowledgeTasksAndRollovers(IAlert2 alert, CollectionOfICmiTask knowledgeTasks, CollectionOfIRollOverControl knowledgeRollovers);
    }
}
