/*
 * Keeps the credentials given during this session in memory only, keyed by store id. Every set,
 * read, count and clear takes the same lock, so they may be called from any thread. Credentials
 * that are kept across sessions are handled by CredentialStorage.
 */
using System.Collections.Generic;
using System.Net;

namespace Dazzle.Credentials
{
    /// <summary>
    /// The credentials the user gave for each store during this session, by store id.
    /// </summary>
    public static class CredManager
    {
        private static readonly Dictionary<string, NetworkCredential> creds = new Dictionary<string, NetworkCredential>();

        public static void Set(string storeId, NetworkCredential credential)
        {
            // Replaces any earlier entry for the id. Setting null keeps the key with a null value:
            // Get then returns null, but HasAnyCreds still counts the key.
            lock (creds)
                creds[storeId] = credential;
        }

        public static NetworkCredential Get(string storeId)
        {
            lock (creds)
            {
                NetworkCredential c;
                // An unknown id gives null rather than throwing; a null storeId makes the
                // dictionary throw ArgumentNullException.
                return creds.TryGetValue(storeId, out c) ? c : null;
            }
        }

        public static bool HasAnyCreds()
        {
            lock (creds)
                return creds.Count > 0;
        }

        public static void FlushAllCreds()
        {
            lock (creds)
                creds.Clear();
        }
    }
}
