/*
 * Turns calls that carry resource or provider IDs into calls on Controller with the matching
 * objects. Each method looks the ID up in Controller.State first. When nothing matches, it returns
 * without acting or reporting anything, so an unknown or stale ID has no effect.
 */
using Dazzle.Model;
using System;

namespace Dazzle.AppMonitor.Control
{
    /// <summary>
    /// Direct interface between DB flow and the app
    /// </summary>
    public static class DBController
    {
        /// <summary>
        /// Hands straight to Controller.RefreshStart, with no lookup or check.
        /// </summary>
        public static void DBPoll()
        {
            Controller.RefreshStart();
        }

        public static void Subscribe(string Rid, string playlistDirectory, string name)
        {
            IResource r = Controller.State.GetResourceById(Rid);
            if (r != null)
                Controller.Subscribe(r, playlistDirectory, name);
        }

        public static void Unsubscribe(string Rid)
        {
            IResource r = Controller.State.GetResourceById(Rid);
            if (r != null)
                Controller.Unsubscribe(r);
        }

        public static void MovePlayList(string Rid, string playlistFrom, string PlaylistTo)
        {
            IResource r = Controller.State.GetResourceById(Rid);
            if (r != null)
                Controller.MovePlayList(r, playlistFrom, PlaylistTo);
        }

        public static void CopyPlayList(string Rid, string newPlayList)
        {
            IResource r = Controller.State.GetResourceById(Rid);
            if (r != null)
                Controller.CopyPlayList(r, newPlayList);
        }

        public static void DeleteProvider(string Pid)
        {
            IProvider provider = Controller.State.GetProviderById(Pid);
            if (provider != null)
                Controller.DeleteProvider(provider);
        }
        /// <summary>
        /// Picks the first provider, in Controller.State.Providers order, whose FriendlyName equals
        /// name ignoring case under the current culture. Later providers with the same name are
        /// left in place, and no match means nothing is deleted.
        /// </summary>
        public static void DeleteProviderByName(string name)
        {
            IProvider provider = null;

            foreach (IProvider item in Controller.State.Providers)
            {
                if (item.FriendlyName.Equals(name, StringComparison.CurrentCultureIgnoreCase))
                {
                    provider = item;
                    break;
                }
            }

            if (provider != null)
                Controller.DeleteProvider(provider);
        }

        public static void MarkForUpdate(string Rid)
        {
            IResource r = Controller.State.GetResourceById(Rid);
            if (r != null)
                Controller.MarkForUpdate(r);
        }

    }
}
