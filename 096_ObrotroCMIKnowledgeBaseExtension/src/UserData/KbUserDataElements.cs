using Obrotro.CMI.KnowledgeBaseExtension.Localisation;

namespace Obrotro.CMI.KnowledgeBaseExtension.UserData
{
    /// <summary>
    /// Implementation of <see cref="IUserDataElements"/>
    /// </summary>
    public class KbUserDataElements : IUserDataElements
    {
        private string m_caption;
        private UserDataElementList m_labels;

        /// <summary>
        /// Initializes a new instance of the <see cref="KbUserDataElements"/> class with params
        /// captionId of localized string id for the caption and a list of labels</summary>
        /// <param name="captionId">The caption id.</param>
        /// <param name="labels">A list of labels</param>
        public KbUserDataElements(string captionId, UserDataElementList labels)
        {
            // The caption id is looked up in the AlertPrototype string group.
            m_caption = LocalisedString.Load("KnowledgeCenterExtension_AlertPrototype_", captionId);
            // The list is stored as given, not copied or localised. Callers must supply
            // display-ready labels.
            m_labels = labels; // Can be null
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="KbUserDataElements"/> class with params
        /// captionId of localized string id for the caption and a list of labelIds
        /// of localized string ids for the labels</summary>
        /// <param name="captionId">The caption id.</param>
        /// <param name="labelIds">The label ids.</param>
        public KbUserDataElements(string captionId, string [] labelIds)
        {
            // Each id is localised in order from the AlertPrototype group. An empty array gives an
            // empty list, never null, and a null array throws NullReferenceException.
            m_caption = LocalisedString.Load("KnowledgeCenterExtension_AlertPrototype_", captionId);
            m_labels = new UserDataElementList();
            for (int i=0; i < labelIds.Length; i++)
                m_labels.Add(
                    LocalisedString.Load("KnowledgeCenterExtension_AlertPrototype_",
                    labelIds[i])
                    );
        }

        /// <summary>
        /// Gets the Caption - Usually a bolded string
        /// </summary>
        public string Caption
        {
            get { return m_caption; }
        }

        /// <summary>
        /// Gets the Labels - Text to show for actual user data.
        /// </summary>
        public UserDataElementList Labels
        {
            get { return m_labels; }
        }

        /// <summary>
        /// Not an oridnary MMC snapin, so we don't have to worry about it .
        /// </summary>
        /// <param name="data"></param>
        public void PopulateUserDataFromGridRow(object data)
	    {
	    }
    }
}
