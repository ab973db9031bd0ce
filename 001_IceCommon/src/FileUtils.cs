/*
 * Compares two file system paths by their absolute forms, ignoring letter case.
 */
using System;
using System.IO;

namespace Ice.Common
{
    public static class FileUtils
    {
        public static bool PathsAreEqual(string path1, string path2)
        {
            // Relative inputs resolve against the process's current directory.
            string fullPath = Path.GetFullPath(path1);
            string otherFullPath = Path.GetFullPath(path2);
            return String.Equals(fullPath, otherFullPath, StringComparison.OrdinalIgnoreCase);
        }
    }
}
