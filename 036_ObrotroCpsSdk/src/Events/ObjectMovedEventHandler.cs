/*
 * Handler signature taking a sender and ObjectMovedEventArgs for object-moved events.
 */
namespace Obrotro.CpsSdk.Events
{
    public delegate void ObjectMovedEventHandler(object source, ObjectMovedEventArgs args);
}
