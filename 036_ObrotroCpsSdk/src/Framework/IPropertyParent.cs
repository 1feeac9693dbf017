/*
 * Internal callbacks through which a property reports group access and modification and reaches
 * its KeyedObject.
 */
using Obrotro.CpsSdk.Base;

namespace Obrotro.CpsSdk.Framework
{
    internal interface IPropertyParent
    {
        void NotifyGroupAccessed(int groupId);
        void NotifyAnyGroupAccessed(int groupId, int defaultGroup);
        void NotifyGroupModified(int groupId);
        KeyedObject GetKeyedObject();
    }
}
