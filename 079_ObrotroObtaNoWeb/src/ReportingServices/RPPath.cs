using System;

namespace Obrotro.ObtaNo.Web.ReportingServices {
    /// <summary>
    /// This class provides static methods for working with paths.
    /// </summary>
    public static class RPPath {

        /// <summary>
        /// The path separator as a char value.
        /// </summary>
        public static readonly Char FolderSeparatorChar = '/';

        /// <summary>
        /// Combines two strings into a path.
        /// </summary>
        /// <param name="path1">The first path to combine.</param>
        /// <param name="path2">The second path to combine.</param>
        /// <exception cref="ArgumentNullException">path1 or path2 is null.</exception>
        /// <returns>The combined paths.  If one of the specified paths is a zero-length string,
        /// this method returns the other path.  If path2 contains an absolute path,
        /// this method returns path2.</returns>
        public static string Combine(string path1, string path2) {
            if (path1 == null)
                throw new ArgumentNullException("path1");

            if (path2 == null)
                throw new ArgumentNullException("path2");

            // An empty part returns the other part unchanged: Combine("", "b") gives "b".
            if (path1.Length == 0)
                return path2;
            if (path2.Length == 0)
                return path1;

            // Avoids doubling the separator: Combine("/a/", "b") and Combine("/a", "b") both give
            // "/a/b". A leading separator on path2 is not removed.
            if (path1[path1.Length - 1] == RPPath.FolderSeparatorChar)
                return path1 + path2;

            return path1 + RPPath.FolderSeparatorChar + path2;
        }

        /// <summary>
        /// Returns the folder path of the given full path.
        /// </summary>
        /// <param name="path">The full path from which to retrieve the directory information.</param>
        /// <exception cref="ArgumentNullException">path parameter is null.</exception>
        /// <returns>A string containing the directory path information. This may be string.Empty
        /// if the lowest level in the path is the root.</returns>
        public static string GetFolderName(string path) {
            if (path == null)
                throw new ArgumentNullException("path");

            // "/Reports/Sales" gives "/Reports"; "/Sales" gives the empty root string.
            int index = path.LastIndexOf(RPPath.FolderSeparatorChar);
            if (-1 != index) {
                return path.Substring(0, index);
            } else {
                return path; //if no delimiter is specified, just return the path
            }
        }

        /// <summary>
        /// Returns the item name of the given full report path.
        /// </summary>
        /// <param name="path">The report path.</param>
        /// <exception cref="ArgumentNullException">path parameter is null.</exception>
        /// <returns></returns>
        public static string GetItemName(string path) {
            if (path == null)
                throw new ArgumentNullException("path");

            // "/Reports/Sales" gives "Sales". A trailing separator yields an empty name.
            int index = path.LastIndexOf(RPPath.FolderSeparatorChar);
            if (-1 != index) {
                return path.Substring(index + 1);
            } else {
                return path; //if no delimiter is specified, just return the path
            }
        }

        /// <summary>
        /// Resolves the actual path from a canonical path.
        /// </summary>
        /// <param name="path">The canonical path passed in.</param>
        /// <returns>The actual path to pass to a method.</returns>
        public static string Resolve(string path) {
            // Every "~" is replaced, not only a leading one; "~/Sales" with report folder "/R"
            // becomes "/R/Sales". A null path throws NullReferenceException.
            return path.Replace("~", RSUtility.ReportFolder);
        }
    }
}
