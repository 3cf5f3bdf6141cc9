using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;

namespace TorvaTra.RALTALIX.FRDesignCore
{
    /// <summary>
    /// File System Utility
    /// </summary>
    public static class FileSystemUtil
    {
        /// <summary>
        /// My Executing Location
        /// </summary>
        public static string ExecLocation
        {
            get
            {
                Process process = Process.GetCurrentProcess();
                return process.MainModule.FileName;
            }
        }

        /// <summary>
        /// Check for absolute path
        /// </summary>
        /// <param name="path">check path</param>
        /// <returns>absolute path flag,true:absolute path</returns>
        public static bool IsAbsolutePath(string path)
        {
            string fullPath = System.IO.Path.GetFullPath(path);
            if (!string.IsNullOrEmpty(fullPath) && fullPath.Equals(path, StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Convert a relative path to a absolute path
        /// </summary>
        /// <param name="path">target path</param>
        /// <returns>convert value</returns>
        public static string ToFullPath(string path)
        {
            if (IsAbsolutePath(path))
            {//convert is none
                return path;
            }
            else
            {
                return System.IO.Path.Combine(Directory.GetParent(ExecLocation).FullName, path);
            }
        }

        /// <summary>
        /// check for is it directory
        /// </summary>
        /// <param name="path">check path</param>
        /// <returns>check result, true:directory</returns>
        public static bool IsDirectory(string path)
        {
            return File.GetAttributes(path).HasFlag(FileAttributes.Directory);
        }

        /// <summary>
        /// Get a valid path
        /// </summary>
        /// <param name="path">check target path</param>
        /// <returns>result</returns>
        public static string GetValidDirectory(string path)
        {
            string newDir = path;
            if (string.IsNullOrEmpty(path))
            {
                return newDir;
            }
            try
            {
                newDir = ToFullPath(path);
            }
            catch (Exception ex)
            {
                throw new DirectoryNotFoundException(string.Format(System.Globalization.CultureInfo.CurrentCulture, Properties.Resources.Msg_Err_DirIsInvalid, path), ex);
            }
            if (!Directory.Exists(newDir))
            {
                throw new DirectoryNotFoundException(string.Format(System.Globalization.CultureInfo.CurrentCulture, Properties.Resources.Msg_Err_DirNotFound, newDir));
            }
            return newDir;
        }

        /// <summary>
        /// Find file function
        /// </summary>
        /// <param name="dir">search folder</param>
        /// <param name="file">search file pattern powershell like:Set "\" for separation of between folders</param>
        /// <returns>file path list</returns>
        public static List<string> FindFiles(string dir, string file)
        {
            if (string.IsNullOrEmpty(dir) || string.IsNullOrEmpty(file) || !Directory.Exists(dir))
            {
                return null;
            }
            string[] sbs = file.Split(new char[] { '\\' });
            if (sbs.Length == 1)
            {//last file pattern
                var files = Directory.EnumerateFiles(dir, sbs[0],System.IO.SearchOption.TopDirectoryOnly);
                if (files == null)
                {
                    return null;
                }
                return files.ToList();
            }
            // next find directory
            var dirs = Directory.EnumerateDirectories(dir, sbs[0],System.IO.SearchOption.TopDirectoryOnly);
            if (dirs == null || !dirs.Any())
            {
                return null;
            }
            string filePtn = string.Join("\\", sbs.Skip(1));
            List<string> res = new List<string>();
            foreach (string fdir in dirs)
            {
                // EnumerateDirectories already returns paths that include dir, so fdir is used
                // as it is.
                List<string> rfiles = FindFiles(fdir, filePtn);
                if (rfiles != null && rfiles.Any())
                {
                    res.AddRange(rfiles);
                }
            }
            if (res.Any())
            {
                return res;
            }
            return null;
        }
    }
}
