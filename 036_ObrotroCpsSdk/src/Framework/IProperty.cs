/*
 * Internal property contract: binds to a parent per group id, reports IsDirty, receives group
 * load, unload and save notices, and copies from a source.
 */
using Obrotro.CpsSdk.Base;

namespace Obrotro.CpsSdk.Framework
{
    internal interface IProperty
    {
        bool IsDirty { get; }

        void Bind(int groupId, IPropertyParent parent);

        void Unbind(int groupId);

        void NotifyLoaded(int groupId);

        void NotifyUnloaded(int groupId);

        void NotifySaved(int groupId);

        void CopyFrom(object source);
    }
}
