/*
 * Handler signature taking a sender and ObjectAddedEventArgs for object-added events.
 */
namespace Obrotro.CpsSdk.Events
{
    public delegate void ObjectAddedEventHandler(object source, ObjectAddedEventArgs args);
}
