/*
 * Fetches a zip archive over HTTP into a shared folder under the common application data
 * directory, then unpacks the first root-level .msi entry beside it and returns the MSI path.
 * DownloadAndExtract drives the flow. It first runs Extract on a cached copy of the zip. It calls
 * Download and then Extract again only when that copy is missing, holds no MSI, or throws
 * SharpZipBaseException while being read. Both steps raise OnProgressUpdate on every buffer read,
 * tagged Action.Download or Action.Extraction. Download sets the process-wide default proxy from
 * OptionsHelper before each request.
 */
using System;
using System.IO;
using System.Net;
using ICSharpCode.SharpZipLib;
using ICSharpCode.SharpZipLib.Zip;

namespace Quaribex.Update
{
    /// <summary>
    /// Class to download a zip file and extract an MSI package from it
    /// </summary>
    sealed class Downloader
    {

        #region Constants


        /// <summary>
        /// Read chunk sizes for the HTTP body and the zip entry; they set how often progress events
        /// fire, not what is written.
        /// </summary>
        const int DOWNLOAD_BUFFER_SIZE = 8192;
        const int EXTRACT_BUFFER_SIZE = 2048;
        /// <summary>
        /// Folder name under CommonApplicationData where both the zip and the extracted MSI are
        /// written.
        /// </summary>
        const string QUARIBEX = "Quaribex";

        #endregion
        
        #region Fields


        /// <summary>
        /// Raised once per read in both Download and Extract, including the final zero-byte read,
        /// so the last event repeats the completed byte count.
        /// </summary>
        public event EventHandler<ProgressEventArgs> OnProgressUpdate;

        #endregion


        #region Methods

        public string DownloadAndExtract(Uri downloadUrl)
        {
            string result;
            // The cache file name is the last segment of the URL path, so two URLs ending in the
            // same name share one cached zip, and query strings play no part because LocalPath
            // excludes them.
            string fileName = Path.GetFileName(downloadUrl.LocalPath);
            string directory = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), QUARIBEX);
            if (!Directory.Exists(directory))
            {
                Directory.CreateDirectory(directory);
            }
            string filePath = Path.Combine(directory, fileName);
            FileInfo fileInfo = new FileInfo(filePath);
            //Optimize by not downloading the file if we already have it
            if (fileInfo.Exists)
            {
                try
                {
                    result = Extract(filePath);
                    // A null result means the cached archive holds no root-level .msi, so control
                    // falls through to a fresh download instead of returning nothing.
                    if (!string.IsNullOrEmpty(result))
                    {
                        return result;
                    }
                }
                catch (SharpZipBaseException ex)
                {
                    //A truncated zip, as an interrupted download leaves, is downloaded again
                    System.Diagnostics.Trace.WriteLine(ex);
                }
            }
            // Download replaces the cached zip; if it returns early on a non-OK status, any old
            // file is left in place and Extract below reads it, or throws FileNotFoundException
            // when there is none.
            Download(downloadUrl, filePath);
            result = Extract(filePath);
            return result;
        }

        private void Download(Uri downloadUrl, string filePath)
        {

            System.Diagnostics.Trace.WriteLine(GetType().Name + ": Setting proxy");
            // Setting DefaultWebProxy changes the proxy for every later WebRequest in the process;
            // a null from GetWebProxy means direct connections.
            WebRequest.DefaultWebProxy = OptionsHelper.GetWebProxy();

            HttpWebRequest webRequest = (HttpWebRequest)WebRequest.Create(downloadUrl);

            using (HttpWebResponse webResponse = (HttpWebResponse)webRequest.GetResponse())
            {
                using (Stream responseStream = webResponse.GetResponseStream())
                {
                    System.Diagnostics.Trace.WriteLine(GetType().Name + ": Downloading from " + downloadUrl.AbsoluteUri);

                    if (webResponse.StatusCode != HttpStatusCode.OK)
                        return;

                    // ContentLength is -1 when the server sends no length, and that -1 becomes the
                    // progress total; lengths above int.MaxValue make Convert.ToInt32 throw
                    // OverflowException.
                    int pendingLength = Convert.ToInt32(webResponse.ContentLength);

                    FileInfo fileInfo = new FileInfo(filePath);
                    if (fileInfo.Exists)
                    {
                        System.Diagnostics.Trace.WriteLine(GetType().Name + ": File exists, deleting file");
                        // FileInfo.Delete throws on a read-only file, so the attribute is cleared
                        // first.
                        fileInfo.Attributes &= ~FileAttributes.ReadOnly;
                        fileInfo.Delete();
                    }

                    using (Stream fileStream = fileInfo.Create())
                    {
                        System.Diagnostics.Trace.WriteLine(GetType().Name + ": Writing file stream");

                        int bytesSize = 0;
                        int totalBytesRead = 0;
                        byte[] fileContent = new byte[DOWNLOAD_BUFFER_SIZE];
                        // Copies until Read returns 0, which marks the end of the response body; a
                        // short read does not end the loop.
                        do
                        {
                            bytesSize = responseStream.Read(fileContent, 0, DOWNLOAD_BUFFER_SIZE);

                            //Write bytes to the file
                            if (bytesSize > 0)
                                fileStream.Write(fileContent, 0, bytesSize);

                            totalBytesRead = totalBytesRead + bytesSize;
                            if (OnProgressUpdate != null)
                            {
                                // For a 20,000-byte body where each read fills the 8192-byte
                                // buffer, events report 8192, 16384, 20000 and then 20000 again,
                                // all against a total of 20000.
                                OnProgressUpdate(this, new ProgressEventArgs(totalBytesRead, pendingLength, Action.Download, filePath));
                            }

                        } while (bytesSize > 0);
                        System.Diagnostics.Trace.WriteLine(GetType().Name + ": Zip file written to disk");
                    }
                }
            }
            System.Diagnostics.Trace.WriteLine(GetType().Name + ": Zip file located at " + filePath);
        }

        /// <summary>
        /// Scans entries in archive order and extracts only the first whose name has no directory
        /// part and ends in .msi in any letter case, returning its path, or null when no entry
        /// matches.
        /// </summary>
        private string Extract(string zipPath)
        {
            if (!File.Exists(zipPath))
            {
                throw new FileNotFoundException();
            }
            string msiPath = null;
            //Extract MSI package
            using (ZipInputStream zipInputStream = new ZipInputStream(File.OpenRead(zipPath)))
            {
                System.Diagnostics.Trace.WriteLine(GetType().Name + ": Opening " + zipPath);
                ZipEntry entry;
                bool msiFound = false;
                // msiFound is tested before GetNextEntry, so the loop stops right after extracting
                // the match instead of reading further entries.
                while (!msiFound && (entry = zipInputStream.GetNextEntry()) != null)
                {
                    System.Diagnostics.Trace.WriteLine(GetType().Name + ": Iterating through entry " + entry.Name);
                    //MSI package file should not be within a folder
                    msiFound = (string.IsNullOrEmpty(Path.GetDirectoryName(entry.Name)) && Path.GetExtension(entry.Name).Equals(".msi", StringComparison.OrdinalIgnoreCase));
                    if (msiFound)
                    {
                        System.Diagnostics.Trace.WriteLine(GetType().Name + ": MSI entry found");

                        string directory = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), QUARIBEX);
                        // The entry name becomes the file name inside the shared folder, so the
                        // MSI lands beside the zip and replaces any earlier file of that name.
                        msiPath = Path.Combine(directory, entry.Name);
                        // The entry size is used only as the progress total; Convert.ToInt32
                        // throws OverflowException for sizes above int.MaxValue.
                        int msiSize = Convert.ToInt32(entry.Size);

                        //Extract the MSI file
                        System.Diagnostics.Trace.WriteLine(GetType().Name + ": Extracting MSI file to " + directory);
                        FileInfo fileInfo = new FileInfo(msiPath);
                        if (fileInfo.Exists)
                        {
                            System.Diagnostics.Trace.WriteLine(GetType().Name + ": File exists, deleting file");
                            // Same read-only clearing as in Download, here for an earlier
                            // extracted MSI of the same name.
                            fileInfo.Attributes &= ~FileAttributes.ReadOnly;
                            fileInfo.Delete();
                        }

                        using (FileStream extractedFile = fileInfo.Create())
                        {
                            System.Diagnostics.Trace.WriteLine(GetType().Name + ": Writing file stream");

                            int bytesSize = 0;
                            int totalBytesRead = 0;
                            byte[] fileContent = new byte[EXTRACT_BUFFER_SIZE];
                            do
                            {
                                // After GetNextEntry, reads return the decompressed bytes of the
                                // current entry only, ending with 0 at the entry's end.
                                bytesSize = zipInputStream.Read(fileContent, 0, EXTRACT_BUFFER_SIZE);

                                //Write bytes to the file
                                if (bytesSize > 0)
                                    extractedFile.Write(fileContent, 0, bytesSize);

                                totalBytesRead = totalBytesRead + bytesSize;
                                if (OnProgressUpdate != null)
                                {
                                    OnProgressUpdate(this, new ProgressEventArgs(totalBytesRead, msiSize, Action.Extraction, entry.Name));
                                }

                            } while (bytesSize > 0);
                            System.Diagnostics.Trace.WriteLine(GetType().Name + ": MSI file written to disk");
                        }
                    }
                }
            }
            System.Diagnostics.Trace.WriteLine(GetType().Name + ": MSI file located at " + msiPath);
            return msiPath;
        }

        #endregion

    }
}
