using System;
using System.IO;
using DocDrive_Windows.Model.Constant;

namespace DocDrive_Windows.Utils.Download
{
    /// <summary>
    /// What unfinished downloads leave behind: the partial "*.download" files in the book folder and
    /// the download list file (dowload.json) created at the first start.
    /// </summary>
    public static class DownloadReferences
    {
        private static readonly string REFERENCES_FILE = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\torsaro\\dowload.json";

        /// <summary>
        /// Deletes the partial downloads and empties the download list (logout).
        /// </summary>
        public static void Delete()
        {
            if (Directory.Exists(CommonConst.BOOK_DIR))
            {
                foreach (string partial in Directory.GetFiles(CommonConst.BOOK_DIR, "*" + Connection.PARTIAL_EXTENSION))
                {
                    FileUtils.deleteFileSafety(partial);
                }
            }
            if (File.Exists(REFERENCES_FILE))
            {
                File.WriteAllText(REFERENCES_FILE, "");
            }
        }
    }
}
