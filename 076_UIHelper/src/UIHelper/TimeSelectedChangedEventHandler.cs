/*
 * Delegate for handlers receiving a sender and TimeSelectedChangedRoutedEventArgs.
 */
namespace UIHelper
{
    public delegate void TimeSelectedChangedEventHandler(object sender, TimeSelectedChangedRoutedEventArgs e);
}
