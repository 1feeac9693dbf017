/*
 * Handler signature taking a sender and ObjectDeletedEventArgs for object-deleted events.
 */
namespace Obrotro.CpsSdk.Events
{
    public delegate void ObjectDeletedEventHandler(object source, ObjectDeletedEventArgs args);
}
