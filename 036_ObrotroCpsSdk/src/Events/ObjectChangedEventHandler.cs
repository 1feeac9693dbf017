/*
 * Handler signature taking a sender and ObjectChangedEventArgs for object-changed events.
 */
namespace Obrotro.CpsSdk.Events
{
    public delegate void ObjectChangedEventHandler(object source, ObjectChangedEventArgs args);
}
