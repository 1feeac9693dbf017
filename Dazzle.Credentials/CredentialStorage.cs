/*
 * Keeps credentials across sessions as one encrypted file per store, in a Credentials folder under
 * the configured local store directory. Store writes domain, user name and password as three
 * newline-separated UTF-8 lines, encrypted for the current Windows user, and Read reverses this.
 * Scrubbing overwrites each file with zeros of the same length and then deletes it. A file that
 * fails is logged and the loop moves on to the next.
 */
using System;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using Dazzle.DB;

namespace Dazzle.Credentials
{
    /// <summary>
    /// Credentials the user chose to keep: one file per store, "storeId.cred" in the Credentials
    /// folder of the user's Dazzle directory, protected for the current user (DPAPI). Scrubbing
    /// overwrites each file before deleting it.
    /// </summary>
    public static class CredentialStorage
    {
        private const string Extension = ".cred";

        private static string Folder(string dazzlePath)
        {
            return Path.Combine(dazzlePath, "Credentials");
        }

        public static void Store(string storeId, NetworkCredential credential)
        {
            // The folder is created on demand, so Store works on first use; an existing file for
            // the same store is replaced.
            string folder = Folder(Config.AnthemLocalStoreDirectory);
            Directory.CreateDirectory(folder);
            // Read relies on this order of domain, user name, password. A null part becomes an
            // empty line, because concatenation treats null as empty.
            byte[] plain = Encoding.UTF8.GetBytes(credential.Domain + "\n" + credential.UserName + "\n" + credential.Password);
            File.WriteAllBytes(Path.Combine(folder, storeId + Extension), ProtectedData.Protect(plain, null, DataProtectionScope.CurrentUser));
        }

        public static NetworkCredential Read(string storeId)
        {
            string file = Path.Combine(Folder(Config.AnthemLocalStoreDirectory), storeId + Extension);
            if (!File.Exists(file))
                return null;
            // Unprotect only succeeds for the Windows user who wrote the file. A file from another
            // account, or a damaged one, makes it throw, and the exception leaves Read.
            string[] parts = Encoding.UTF8.GetString(ProtectedData.Unprotect(File.ReadAllBytes(file), null, DataProtectionScope.CurrentUser)).Split('\n');
            // Exactly three parts are needed. "D\nuser\npw" gives domain D, user "user" and
            // password "pw", passed to NetworkCredential as (user, password, domain); any other
            // count gives null.
            return parts.Length == 3 ? new NetworkCredential(parts[1], parts[2], parts[0]) : null;
        }

        public static bool HasStoredCredentials()
        {
            string folder = Folder(Config.AnthemLocalStoreDirectory);
            // True as soon as any .cred file exists, whatever its store id or content.
            return Directory.Exists(folder) && Directory.GetFiles(folder, "*" + Extension).Length > 0;
        }

        public static void ScrubAllStoredCredentials()
        {
            ScrubAllStoredCredentials(Config.AnthemLocalStoreDirectory);
        }

        /// <summary>
        /// Scrubs the stored credentials under the given user's Dazzle directory.
        /// </summary>
        public static void ScrubAllStoredCredentials(string dazzlePath)
        {
            string folder = Folder(dazzlePath);
            if (!Directory.Exists(folder))
                return;
            foreach (string file in Directory.GetFiles(folder, "*" + Extension))
            {
                try
                {
                    // Zeros of the file's current length are written first, so the file holds only
                    // zeros when it is deleted.
                    File.WriteAllBytes(file, new byte[new FileInfo(file).Length]);
                    File.Delete(file);
                }
                catch (Exception e)
                {
                    // A failure on one file is logged and the loop goes on, so one locked file
                    // doesn't stop the rest from being scrubbed.
                    Tracer.Misc.Error(e, "Scrub credentials {0}", file);
                }
            }
        }
    }
}
