/*
 * An observable list of Group objects that UI code can bind to. Its two lookups scan the list in
 * order and return the first group whose Sid matches, or null if none does.
 */
namespace Obrotro.WorkflowStudio.Helpers.UISecurityHelper
{
    using System.Collections.ObjectModel;

    public class GroupsObservableCollection : System.Collections.ObjectModel.ObservableCollection<Group>
    {

        #region Default constructor

        public GroupsObservableCollection()
        {
        }

        #endregion

        //
        // Find Methods
        //
        public Group FindBySid(string sid)
        {
            Group retVal = null;

            foreach (Group group in this)
            {
                // The == on strings is ordinal and case-sensitive, so Sids that differ only in
                // letter case do not match.
                if (group.Sid == sid)
                {
                    retVal = group;
                    break;
                }
            }

            return retVal;
        }

        public Group Find(Group groupToFind)
        {
            Group retVal = null;

            foreach (Group group in this)
            {
                if (group.Sid == groupToFind.Sid)
                {
                    retVal = group;
                    break;
                }
            }

            return retVal;
        }
    }
}
