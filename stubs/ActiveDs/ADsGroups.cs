// Stands in for the Active Directory Service Interfaces (ActiveDs) that a directory entry's native
// object implements: a directory object's name and path, a user, a group and the group's member list.
// The directory itself is not rebuilt: the objects come from the directory entries that hand them out.
using System.Collections;

namespace ActiveDs
{
    public interface IADs
    {
        string Name { get; }
        string ADsPath { get; }
    }

    public interface IADsUser : IADs
    {
    }

    public interface IADsGroup : IADs
    {
        IADsMembers Members();
    }

    /// <summary>The members (users and groups) of a group, enumerated as directory objects.</summary>
    public interface IADsMembers : IEnumerable
    {
        int Count { get; }
    }
}
