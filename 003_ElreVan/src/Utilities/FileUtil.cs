/*
 * Copies a directory tree recursively through two entry points. CopyFolder copies files and
 * subfolders without overwriting and lets every exception reach the caller. The CopyDirectory
 * overloads forward to the four-argument version, which reports failure as false instead of
 * throwing.
 */
using System;
using System.IO;

namespace ElreVan.Utilities
{
    public class FileUtil
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void CopyFolder(string sourceFolderPath, string destinationFolderPath)
        {
            Tracer.LogEntrace(sourceFolderPath, destinationFolderPath);

            // CreateDirectory also creates missing parents and does nothing if the folder exists.
            // File.Copy without an overwrite flag throws when the target file already exists.
            Directory.CreateDirectory(destinationFolderPath);

            // copy all the files in the folder
            foreach (string fileName in Directory.GetFiles(sourceFolderPath))
                File.Copy(fileName, Path.Combine(destinationFolderPath, Path.GetFileName(fileName)));

            // go through each folder inside and recursively process each one
            foreach (string path in Directory.GetDirectories(sourceFolderPath))
                CopyFolder(path, Path.Combine(destinationFolderPath, new DirectoryInfo(path).Name));

            Tracer.LogExit();
        }

        /// <summary>
        /// Copies the Directory from SourcePath to the DestinationPath.
        /// </summary>
        /// <param name="SourcePath"></param>
        /// <param name="DestinationPath"></param>
        /// <param name="overwriteexisting"></param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static bool CopyDirectory(string SourcePath, string DestinationPath, bool overwriteexisting)
        {
            return CopyDirectory(SourcePath, DestinationPath, overwriteexisting, false);
        }

        /// <summary>
        /// Copies the Directory
        /// </summary>
        /// <param name="SourcePath"></param>
        /// <param name="DestinationPath"></param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static bool CopyDirectory(string SourcePath, string DestinationPath)
        {
            return CopyDirectory(SourcePath, DestinationPath, false, false);
        }

        /// <summary>
        /// Each recursion level has its own try, so an exception in a subfolder makes only that
        /// call return false. The parent records the failure and, unless quitOnFailure is set,
        /// carries on with the remaining subfolders.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static bool CopyDirectory(string SourcePath, string DestinationPath, bool overwriteexisting, bool quitOnFailure)
        {
            Tracer.LogEntrace(SourcePath, DestinationPath, overwriteexisting, quitOnFailure);

            bool success = true;
            try
            {
                // Both paths are made to end in a backslash, so C:\src and C:\src\ behave the
                // same.
                SourcePath = SourcePath.EndsWith(@"\") ? SourcePath : SourcePath + @"\";
                DestinationPath = DestinationPath.EndsWith(@"\") ? DestinationPath : DestinationPath + @"\";

                if (Directory.Exists(SourcePath))
                {
                    if (Directory.Exists(DestinationPath) == false)
                        Directory.CreateDirectory(DestinationPath);

                    //Copy all the files
                    foreach (string fileName in Directory.GetFiles(SourcePath))
                        File.Copy(fileName, Path.Combine(DestinationPath, new DirectoryInfo(fileName).Name), overwriteexisting);

                    foreach (string directoryName in Directory.GetDirectories(SourcePath))
                    {
                        //only exit with failed state, if quitOnFailure=true
                        if (CopyDirectory(directoryName, Path.Combine(DestinationPath, new DirectoryInfo(directoryName).Name), overwriteexisting, quitOnFailure) == false)
                        {
                            success = false;

                            // Breaking skips only the remaining subfolders at this level. Files at
                            // this level were already copied and are not removed.
                            if (quitOnFailure == true)
                                break;
                        }
                    }
                }
                else
                {
                    // A missing source is logged but leaves success true, so the call reports
                    // success with nothing copied.
                    Tracer.Log("SourcePath does not exist!", SourcePath);
                }
            }
            catch (Exception ex)
            {
                Tracer.LogException(ex);
                // An exception while copying this level's files skips its subfolders and returns
                // false. One example is an existing target when overwriteexisting is false.
                success = false;
            }

            Tracer.LogExit(success);
            return success;
        }
    }
}
