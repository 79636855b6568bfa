/*
 * Static helpers for the book directory: they create and empty folders, extract the book zip, read
 * JSON text, open file streams, test whether a file is locked by another handle, and decide
 * whether a downloaded document is complete on disk. CheckExists is the one with rules: a PDF must
 * match its recorded size and have a companion ".txt" file (and a matching SQLite file when one is
 * attached), while an MP4 is looked up under a name marked with "@AE". Deletion failures are
 * logged and skipped rather than thrown.
 */
using System;
using System.Windows.Forms;
using System.IO;
using DocDrive_Windows.Model.Constant;
using System.IO.Compression;
using DocDrive_Windows.Model;
using System.Timers;
using System.Xml.Serialization;
using DocDrive_Windows.Model.WebResponse;
using static DocDrive_Windows.Service.MasterServices;
using Newtonsoft.Json;
using Microsoft.Win32;
using DocDrive_Windows.DocConfig;
using DocDrive_Windows.PubSubService.Event;
using DocDrive_Windows.Service;

namespace DocDrive_Windows.Utils
{
    public class FileUtils
    {
        /// <summary>
        /// Does nothing when the folder already exists; Directory.CreateDirectory also creates any
        /// missing parent folders.
        /// </summary>
        public static void CreateFolder(String URL)
        {
            if (!Directory.Exists(URL))
            {
                Directory.CreateDirectory(URL);
            }
        }

        /// <summary>
        /// Empties the folder but keeps the folder itself and the book zip file
        /// (CommonConst.BOOK_DIR + ZIP_FILE), so the book can still be extracted again afterwards.
        /// </summary>
        public static void DeleteAllFilesAndFolders(string URL)
        {
            if (!Directory.Exists(URL))
            {
                return;
            }
            DirectoryInfo directory = new DirectoryInfo(URL);
            FileInfo[] listFile = directory.GetFiles();
            // Resolved to a full path so it can be compared with FileInfo.FullName, which is
            // always absolute.
            string currentZipFile = Path.GetFullPath(CommonConst.BOOK_DIR + CommonConst.ZIP_FILE);
            foreach (FileInfo file in listFile)
            {
                try
                {
                        // The comparison ignores case because Windows paths do too; only top-level
                        // files are checked, since subfolders are removed whole below.
                        if (!file.FullName.ToLower().Equals(currentZipFile.ToLower()))
                        {
                            file.Delete();
                        }
                }
                catch (Exception ex)
                {
                    DLog.Writer.Error("Cant delete file " + ex);
                }
            }
            DirectoryInfo[] listDirectory = directory.GetDirectories();
            foreach (DirectoryInfo dir in listDirectory)
            {
                try
                {
                    // Recursive delete; one folder that fails, for example because a file in it is
                    // locked, is logged and the loop moves on to the next.
                    dir.Delete(true);
                }
                catch (Exception ex)
                {
                    DLog.Writer.Error("Cant delete folder " + ex);
                }
            }
        }

        public static void UnzipFile(String zipPath, String extractPath)
        {

            // Any exception from extraction, such as a missing zip or an extracted file that
            // already exists, reaches the caller.
            ZipFile.ExtractToDirectory(zipPath, extractPath);
        }

        /// <summary>
        /// Returns the whole file as text, or an empty string when neither the file nor the book
        /// zip exists.
        /// </summary>
        public static string GetJsonStringFromFile(String filePath)
        {
            if (!File.Exists(filePath))
            {
                // When the file is missing, the book zip is extracted into BOOK_DIR in the
                // expectation that it contains the file; the read below then runs even if it did
                // not.
                if (File.Exists(CommonConst.BOOK_DIR + CommonConst.ZIP_FILE))
                {
                    FileUtils.UnzipFile(CommonConst.BOOK_DIR + CommonConst.ZIP_FILE, CommonConst.BOOK_DIR);
                }
                else
                {
                    return "";
                }
            }

            String jsonTxt = "";

            try
            {
                using (StreamReader reader = new StreamReader(filePath))
                {
                    jsonTxt = reader.ReadToEnd();
                }
            }
            catch (Exception e)
            {
                // Read errors, including a file still missing after extraction, are shown to the
                // user and the method returns an empty string.
                MessageBox.Show(e.Message);
            }
            return jsonTxt;
        }

        public static FileStream OpenFileFromPath(String pdfFileName)
        {
            // The caller owns the returned stream and must close it; FileMode.Open throws if the
            // file does not exist.
            return new FileStream(pdfFileName, FileMode.Open);
        }

        /// <summary>
        /// Reports whether another handle holds the file by trying to open it for exclusive read
        /// and write; a file that does not exist counts as not open.
        /// </summary>
        public static bool isOpenFile(string path)
        {
            FileInfo file = new FileInfo(path);
            FileStream stream = null;
            if (File.Exists(path))
            {
                try
                {
                    stream = file.Open(FileMode.Open, FileAccess.ReadWrite, FileShare.None);
                }
                catch (IOException ioe)
                {
                    // Only IOException, the error for a sharing violation, means "in use"; other
                    // exceptions, such as UnauthorizedAccessException, reach the caller.
                    return true;
                }
                finally
                {
                    if (stream != null)
                        stream.Close();
                }
            }

            return false;
        }

        public static bool CheckExists(DocumentResponse doc)
        {
            string fileName = CommonConst.BOOK_DIR + doc.file;
            // The type is decided by the end of doc.file, compared in upper case, so "Report.pdf"
            // and "REPORT.PDF" take the same branch.
            if (doc.file.ToUpper().EndsWith("PDF"))
            {
                if (SessionManager.IsGuest)
                {
                    // Guests are checked only for the file's presence, without a size check or
                    // companion files.
                    return File.Exists(fileName);
                }
                else
                {
                    if (doc.SQLite() == null)
                    {
                        // The ".txt" file next to the PDF holds the page-label data that
                        // ThumbnailUtils.GetThumbnailFromPDFNonEncrypted writes, so a PDF without
                        // it counts as not downloaded.
                        return File.Exists(fileName) 
                            && new FileInfo(fileName).Length == doc.size
                            && File.Exists(fileName + ".txt");
                    }

                    return
                        File.Exists(fileName)
                        && new FileInfo(fileName).Length == doc.size
                        && File.Exists(fileName + ".txt")
                        // sqlite
                        && File.Exists(CommonConst.BOOK_DIR + doc.SQLite().file)
                        && new FileInfo(CommonConst.BOOK_DIR + doc.SQLite().file).Length == doc.SQLite().size
                        ;
                }
            }
            else if (doc.file.ToUpper().EndsWith("MP4"))
            {
                if (!fileName.Contains("@AE"))
                {
                    fileName = fileName.Insert(fileName.LastIndexOf("."), "@AE");
                }
                if (File.Exists(fileName))
                {
                    if (!doc.file.Contains("@AE"))
                    {
                        // This changes the caller's DocumentResponse, so later code that uses
                        // doc.file opens the "@AE" name.
                        doc.file = doc.file.Insert(doc.file.LastIndexOf("."), "@AE");
                    }
                    return true;
                }
                else
                {
                    return false;
                }

            }

            // Every other type must exist and match the server-reported size byte for byte, so a
            // partial download counts as missing.
            return File.Exists(fileName) && new FileInfo(fileName).Length == doc.size;
        }
		

        /// <summary>
        /// Deletes without throwing: any error is logged. File.Delete itself does nothing when the
        /// file is absent.
        /// </summary>
        public static void deleteFileSafety(string filePath)
        {
            try
            {
                File.Delete(filePath);
            }
            catch (Exception e)
            {
                DLog.Writer.Error(e, "FileDelete_Exception");
            }
        }
    }
}
