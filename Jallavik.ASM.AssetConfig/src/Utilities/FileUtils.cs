/*
 * Blocks the calling thread until a file can be opened in a given way, retrying the open in a loop
 * and sleeping between attempts. It also decides by extension which files take part in metadata
 * handling. MakeSureFileCanBeOpened and FileNeedsMetadata use the same extension list, and
 * MakeSureFileCanBeOpened waits through TryOpen only for files on that list. Apart from the
 * existence polling in TryOpenReadExists, none of the waits has a time limit.
 */
#region

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security;
using System.Threading;

#endregion

namespace Jallavik.ASM.AssetConfig.Utilities
{
    /// <summary>
    /// FileUtils helps to check the availability of the file.
    /// 
    /// </summary>
    public class FileUtils
    {
        public static string MetaDataConfigXml = "metaconfig.xml";
        public static string MetaDataConfigTempXml = "tempconfig.xml";
        /// <summary>
        /// Entries are lowercase with a leading dot because they are compared for equality with the
        /// lowercased Path.GetExtension result. For example, Report.DOCX gives .docx and matches,
        /// while a name with no extension gives an empty string and matches nothing.
        /// </summary>
        static List<string> fileExtList = new List<string>() { ".txt", ".doc", ".dot", ".pot", ".pps", ".ppt", ".xla", ".xlc", ".xlm", ".xls", ".xlt", ".xlw", ".docx", ".dotx", ".potx", ".ppsx", ".pptx", ".ppam", ".xlax", ".xlcx", ".xlmx", ".xlsx", ".xltx", ".xlwx", ".docm", ".dotm", ".potm", ".ppsm", ".pptm", ".xlam", ".xlcm", ".xlmm", ".xlsm", ".xltm", ".xlwm", ".swf" };

        /// <summary>
        /// This method waits until the given existing file can be created over
        /// </summary>
        /// <param name="filePath"> filePath of the document</param>
        // This method helps to create the file with checking availability
        public static void TryOpenCreate(string filePath)
        {
            FileStream stream = null;

            // If the file is missing, the method returns at once and creates nothing.
            if (File.Exists(filePath))
            {
                while (true)
                {
                    try
                    {
                        // File.Create truncates an existing file, so a successful attempt leaves
                        // the file empty. Any failure other than access denial is retried every 5
                        // seconds without limit.
                        using (stream = File.Create(filePath))
                        { 
                            stream.Close();                           
                        }
                    }
                    catch (UnauthorizedAccessException ex)
                    {
                        // Access denial ends the wait and reaches the caller instead of being
                        // retried.
                        throw ex;
                    }
                    catch
                    {
                        Thread.Sleep(5000);
                        continue;
                    }
                    break;
                }
            }
        }

        // Help to check the availablity while editing the file
        public static void TryOpen(string filePath)
        {
            FileStream stream = null;

            if (File.Exists(filePath))
            {
                while (true)
                {
                    try
                    {
                        FileInfo info = new FileInfo(filePath);
                        // Clearing the read-only flag first stops the write open below from
                        // failing with access denial, which would end the wait instead of retrying
                        // it.
                        if (info.Exists && info.IsReadOnly)
                        {
                            info.IsReadOnly = false;
                        }
                        // Opening for write while letting others only read succeeds once no other
                        // handle blocks writing. Nothing is written.
                        using (stream = File.Open(filePath, FileMode.Open, FileAccess.Write, FileShare.Read))
                        {
                            stream.Close();
                        }
                    }
                    catch (UnauthorizedAccessException ex)
                    {
                        throw ex;
                    }
                    catch
                    {
                        Thread.Sleep(5000);
                        continue;
                    }
                    break;
                }
            }
        }

        public static void TryOpenRead(string filePath)
        {
            FileStream stream = null;

            if (File.Exists(filePath))
            {
                while (true)
                {
                    try
                    {
                        // Sharing read and write lets this succeed even while another process
                        // writes, so it waits only for locks that deny reading. Every exception,
                        // including access denial, leads to another try after 5 seconds.
                        using (stream = File.Open(filePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                        {
                            stream.Close();
                        }
                    }
                    catch
                    {
                        Thread.Sleep(5000);
                        continue;
                    }
                    break;
                }
            }
        }

        public static void TryOpenReadExists(string filePath)
        {
            int counter = 0;
            FileStream stream = null;

            // Polls for the file to appear. The counter reaches 12 after twelve 5-second sleeps,
            // so the file is checked 13 times over about a minute. If it never appears, the method
            // returns without error.
            while (true)
            {
                if (File.Exists(filePath))
                {
                    counter = 0;
                    // Once the file exists, the open is retried every second without limit, and
                    // the method returns on the first success.
                    while (true)
                    {
                        try
                        {
                            using (stream = File.Open(filePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                            {
                                stream.Close();
                            }
                        }
                        catch
                        {
                            Thread.Sleep(1000);
                            continue;
                        }
                        return;
                    }
                }
                if (counter >= 12)
                    break;
                counter++;
                Thread.Sleep(5000);
            }
        }

        /// <summary>
        /// Helps to work with 'file.hasmeta' feature. This method checks the availablity of given file
        /// depends upon its extension.
        /// </summary>
        /// <param name="fileName">FileName of the file</param>
        public static void MakeSureFileCanBeOpened(string fileName)
        {
            // Only files whose extension is on the list are waited on. Any other file returns at
            // once.
            string ext = Path.GetExtension(fileName).ToLowerInvariant();
            var v = fileExtList.Where((string extension) => extension == ext);
            if (v.Count() > 0)
            {
                TryOpen(fileName);
            }
        }

        /// <summary>
        /// To find the given file needs metadadta checking
        /// </summary>
        /// <param name="fileName">FileName of the file</param>
        /// <returns>Returns boolean value</returns>
        public static bool FileNeedsMetadata(string fileName)
        {
            // Uses the same extension test as MakeSureFileCanBeOpened but returns the result as a
            // flag instead of acting on it.
            string ext = Path.GetExtension(fileName).ToLowerInvariant();

            var v = fileExtList.Where((string extension) => extension == ext);
            if (v.Count() > 0)
            {
                return true;
            }
            return false;
        }
    }
}
