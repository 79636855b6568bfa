/*
 * Builds and caches thumbnail images for documents in the book directory and fills the
 * page-thumbnail list shown beside the viewer. GetThumbnail picks a PDF, text, image or MP4
 * renderer by file extension and stores each non-null result in a per-file cover cache; PDF covers
 * are also written encrypted under the thumbnail directory, so later calls decrypt them instead of
 * rendering again. A second cache maps each file to a table of per-page ListViewItems, which a
 * background worker clones into a LazyListView on the UI thread. Methods marked Synchronized lock
 * on the ThumbnailUtils type, so they never run at the same time on different threads.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using System.Text;
using Evviria.PDF;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.IO;
using System.Windows.Forms;
using DocDrive_Windows.Model.Constant;
using System.Drawing.Drawing2D;
using Evviria;
using DocDrive_Windows.Model.WebResponse;
using DocDrive_Windows.Utils.ListView;
using DocDrive_Windows.PubSubService.Event;
using DocDrive_Windows.DocConfig;
using DocDrive_Windows.Model;
using static DocDrive_Windows.Service.MasterServices;
using DocDrive_Windows.Service;
using DateTime = System.DateTime;
using Action = System.Action;
using Font = System.Drawing.Font;

namespace DocDrive_Windows.Utils
{
    public class ThumbnailUtils
    {
        /// <summary>
        /// Private constructor: the class is used only through its static members.
        /// </summary>
        private ThumbnailUtils()
        {
        }

        /// <summary>
        /// Line separator that WordWrap both searches for and appends.
        /// </summary>
        private static String NEW_LINE = "\r\n";

        /// <summary>
        /// Passed unchanged to Page.RenderPage by both page-rendering methods.
        /// </summary>
        private const uint RENDER_FLAGS = 64;

        /// <summary>
        /// Cover cache: file name relative to BOOK_DIR mapped to its rendered Image. Entries stay
        /// until RemoveThumbnail removes them.
        /// </summary>
        private static Hashtable _coverThumnailOfFile = new Hashtable();

        /// <summary>
        /// Page cache: file name mapped to a Hashtable of page index to ListViewItem, filled by
        /// GetPageThumbnailFromCache and dropped by ClearMemory.
        /// </summary>
        private static Hashtable _thumbnailOfFile = new Hashtable();

        /// <summary>
        /// Portrait thumbnail size is 123 wide by 171 tall; landscape renderers swap the two
        /// values.
        /// </summary>
        public static readonly int HEIGHT_THUMBNAIL = 171;
        public static readonly int WIDTH_THUMBNAIL = 123;

        /// <summary>
        /// Clears only the cover cache; page items in _thumbnailOfFile are untouched.
        /// </summary>
        public static void RemoveThumbnail(string file)
        {
            if (_coverThumnailOfFile.ContainsKey(file))
            {
                _coverThumnailOfFile.Remove(file);
            }
        }

        /// <summary>
        /// Maps an extension to a resource image name through listImageThumb; the lookup is
        /// case-sensitive, so "PDF" or any unlisted extension throws KeyNotFoundException and falls
        /// back to "front_unknown".
        /// </summary>
        public static Image GetImageThumb(string ext)
        {
            string key = "";
			try {
            key = listImageThumb[ext];
        }
			catch(Exception e) {
            key="front_unknown";
        }

            return DocDrive_Windows.Properties.Resources.ResourceManager.GetObject(key) as Image;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public static Image GetThumbnail(string file, string key)
        {
            // A cached cover is returned as the same instance every time, so callers that draw on
            // it (for example AddBookmarkToImage) change what later calls get.
            Image img = (Image)_coverThumnailOfFile[file];
            if (img != null)
            {
                return img;
            }
            // Files whose extension matches no branch keep img null and go to the else branch
            // below.
            if (file.ToUpper().EndsWith("PDF"))
            {
                img = GetThumbnailFromPDF(file, key, 0);
            }
            else if (file.ToUpper().EndsWith("TXT"))
            {
                img = GetThumbnailFromTextFile(file);
            }
            else if (file.ToUpper().EndsWith("PNG") || file.ToUpper().EndsWith("JPG") || file.ToUpper().EndsWith("GIF"))
            {
                img = GetThumbnailFromPNGFile(file);
            }
            else if (file.ToUpper().EndsWith("MP4"))
            {
                img = GetThumbnailFromMp4(file, key);
            }
            // A new image is cached only when not already present; when rendering failed, the
            // cache's current entry for the file (null if none) is returned instead.
            if (img != null && !_coverThumnailOfFile.ContainsKey(file))
            {
                _coverThumnailOfFile.Add(file, img);
            }
            else
            {
                return (Image)_coverThumnailOfFile[file];
            }
            return img;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public static  System.Drawing.Image GetThumbnailFromPDF(string file, string key, int indexPage)
        {
            // Location of the encrypted cover copy: the lowercased file name with ".pdf" removed,
            // under BOOK_DIR_THUMB. "Guide.PDF" becomes BOOK_DIR_THUMB + "guide".
            String sourcePath = CommonConst.BOOK_DIR_THUMB + file.ToLower().Replace(".pdf", "");
            if (File.Exists(sourcePath))
            {
                // When a cover was saved earlier, it is decrypted with the same key instead of
                // opening the PDF.
                return ImageUtil.Decrypt(sourcePath, key);
            }

            CustomFileStream customFileStream = null;
            Document pdfDoc = null;
            bool loaded = false;
            try
            {
                // The PDF is read through FileStreamManager with the key, so the file on disk can
                // stay encrypted.
                customFileStream = FileStreamManager.GetFileStream(CommonConst.BOOK_DIR + file, FileMode.Open, key);
                pdfDoc = new Document();
                loaded = pdfDoc.Load(customFileStream, "", 0);
                if (loaded)
                {
                    Page pdfPage = pdfDoc.LoadPage(indexPage, 0, null);

                    Bitmap bmp = ConvertPageForImage(pdfPage, WIDTH_THUMBNAIL, HEIGHT_THUMBNAIL);
                    
                    pdfPage.Close();

                    GC.Collect();
                    // The rendered bitmap is encrypted and saved to sourcePath so the next call
                    // takes the fast path above; the unencrypted bitmap is still what this call
                    // returns.
                    byte[] resultBTEncrypt = ImageUtil.ImageToByte2(bmp);
                    ImageUtil.Ecrypt(resultBTEncrypt, sourcePath, key);
                    return bmp;
                }
                return null;
            }
            catch (Exception e)
            {
                DLog.Writer.Error(e, typeof(ThumbnailUtils).Name);
                return null;
            }
            finally
            {
                // The document is closed only if Load succeeded, and the stream is always handed
                // back to FileStreamManager, also on the exception path.
                if (loaded)
                {
                    pdfDoc.Close();
                }
                if (customFileStream != null)
                {
                    FileStreamManager.CloseFileStream(customFileStream);
                }
            }
        }
		
		/// <summary>
		/// Returns the cached item for a page, creating it on first use. The item Text is 1-based
		/// and Name is 0-based: page index 0 gives Text "1" and Name "0", and a subitem holds the
		/// same pair.
		/// </summary>
		public static ListViewItem GetPageThumbnailFromCache(string fileFDF, int pageIndex) {
            ListViewItem item = null;
            Hashtable hashTable = (Hashtable)_thumbnailOfFile[fileFDF];
            if (hashTable == null)
            {
                hashTable = new Hashtable();
                _thumbnailOfFile.Add(fileFDF, hashTable);
            }
            item = (ListViewItem)hashTable[pageIndex];
            if (item == null)
            {
                item = new ListViewItem();
                item.Text = Convert.ToString(pageIndex + 1);
                item.Name = Convert.ToString(pageIndex);
                ListViewItem.ListViewSubItem lvsi = new ListViewItem.ListViewSubItem();
                lvsi.Text = Convert.ToString(pageIndex + 1);
                lvsi.Name = Convert.ToString(pageIndex);
                item.SubItems.Add(lvsi);
                hashTable.Add(pageIndex, item);
            }

            return item;
        }

        /// <summary>
        /// Runs on a BackgroundWorker thread (the sender) and adds one item per page to listView.
        /// Each add is marshalled to the UI thread with Invoke, which waits for it to finish, so
        /// the loop variable i read inside the lambda is the current page. Returns the file's
        /// page-item table.
        /// </summary>
        public static Hashtable GetThumbnailOfAllPageFromPDF(string fileFDF, int numOfPage, LazyListView listView, object sender, System.ComponentModel.DoWorkEventArgs e, List<TextOnly> listPageLabel)
        {
            System.ComponentModel.BackgroundWorker bl = sender as System.ComponentModel.BackgroundWorker;

            for (int i = 0; i < numOfPage; i++)
            {
                // Sleeping 1 ms per page gives the UI thread time to paint between synchronous
                // Invoke calls.
                System.Threading.Thread.Sleep(1);
                if (bl.CancellationPending)
                {
                    // Setting Cancel marks the worker's result as cancelled for its
                    // RunWorkerCompleted handler.
                    e.Cancel = true;
                    break;
                }
                else
                {
                    try
                    {
                        listView.Invoke(new Action(() =>
                        {
                            // The cached item is cloned because a ListViewItem can belong to only
                            // one ListView; the clone's Text and Name are then replaced.
                            ListViewItem item = (ListViewItem)GetPageThumbnailFromCache(fileFDF, i).Clone();

                            // Page labels are matched by id equal to the 0-based page index; pages
                            // without a label show empty text.
                            TextOnly to = listPageLabel.FirstOrDefault(a => a.id.Equals(i));
                            if (to != null)
                            {
                               item.Text = to.pageLabel;
                            }
                            else
                            {
                                item.Text = "";
                            }

                            item.Name = i.ToString();
                            listView.Items.Add(item);
                           
                            // A viewer index of -1, meaning no page yet, is treated as page 0.
                            // Once the added items pass the current page, that page is focused and
                            // scrolled into view, so the list follows the open page while it
                            // loads.
                            int currentIndex = listView.PageViewControl.CurrentPageIndex == -1 ? 0 : listView.PageViewControl.CurrentPageIndex;
                            if (currentIndex > -1 && currentIndex < i)
                            {
                                listView.Items[currentIndex].Selected = false;
                                listView.Items[currentIndex].Focused = true;
                                listView.EnsureVisible(currentIndex);
                            }
                        }));
                    }
                    catch (ObjectDisposedException ex)
                    {
                        // The list view was disposed, for example because the viewer closed, so
                        // loading stops.
                        DLog.Writer.Error(ex, "");
                        break;
                    }
                }
            }
            return (Hashtable)_thumbnailOfFile[fileFDF];
        }

        /// <summary>
        /// Creates the page-thumbnail list for a viewer: owner-drawn large icons in one image list
        /// sized 123×171, single selection, and the key and selection handlers below.
        /// </summary>
        public static LazyListView CreateManagedListView(CustomControl.PageViewerControl pageControl)
        {
            LazyListView listView = new LazyListView(pageControl);
            listView.OwnerDraw = true;
            listView.BorderStyle = BorderStyle.FixedSingle;
            listView.Dock = DockStyle.Fill;
            listView.Location = new System.Drawing.Point(0, 0);
            listView.Name = "LazyListView";

            System.Windows.Forms.ImageList imageList = new System.Windows.Forms.ImageList();
            imageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            imageList.ImageSize = new System.Drawing.Size(WIDTH_THUMBNAIL, HEIGHT_THUMBNAIL);

            listView.LargeImageList = imageList;
            listView.View = View.LargeIcon;
            listView.MultiSelect = false;
            listView.SelectedIndexChanged += new EventHandler(listView_SelectedIndexChanged);

            listView.KeyDown += new KeyEventHandler(listView_KeyDown);
            return listView;
        }

        /// <summary>
        /// Marks every key as handled, so keyboard navigation does not move the selection or
        /// trigger page jumps.
        /// </summary>
        static void listView_KeyDown(object sender, KeyEventArgs e)
        {
            e.Handled = true;
        }

        /// <summary>
        /// Opening a page from the thumbnail list: it publishes analytics and log events, records
        /// the current page and the previously shown page in history, then jumps the viewer to the
        /// selected item's index. Item order in the list matches page order, so Index is the page
        /// index.
        /// </summary>
        static void listView_SelectedIndexChanged(object sender, EventArgs e)
        {
            LazyListView list = (LazyListView)sender;
            if (list.SelectedItems.Count > 0)
            {
                //GA START
                Program.EventAggregator.PublishEvent(new GoogleAnalyticsEvent
                {
                    HitType = HitType.@event,
                    Action = GAEventAction.ADD_BOOKMARK,
                    Category = GAEventCategory.SELECT_BUTTON_IN_VIEWER,
                    Label = GAEventLabel.GetCurrentTime(),
                    Value = null
                });
                // Log record with the session's login, organisation and device identifiers;
                // document-specific fields are sent empty.
                Program.EventAggregator.PublishEvent(new Service.SendLogData
                {
                    loginid = DocDrive_Windows.Service.MasterServices.SessionManager.CurrentSession.LoginID,
                    managementid = DeviceInfoUtils.GetManagementID(),
                    org_code = DocDrive_Windows.Service.MasterServices.SessionManager.CurrentSession.Org_Code,
                    contents_code = "",
                    created_at = DateTime.UtcNow.ToString(DocConfigValue.DATE_FORMAT),
                    log_type = GAEventCategory.EVENT,
                    event_type = GAEventCategory.SELECT_BUTTON_IN_VIEWER,
                    Event = GAEventAction.ADD_BOOKMARK,
                    os_version = DocConfigValue.getOSVersion(),
                    app_version = DocConfigValue.getAppVersion(),
                    tenant_name = "",
                    mode = "",
                    stack_trace = "",
                    filter_name = "",
                    document_name = "",
                    page_label = "",
                    keyword = "",
                    label_title = "",
                    pageIndex = "",
                });
                //GA END
                ListViewItem lvi = list.SelectedItems[0];
                try
                {
                   
                    // History is saved before the jump so it records the page being left, not the
                    // page being opened.
                    HistoryManager.SaveCurrentPageToHistory(list.PageViewControl.CurrentPageIndex);
                    Operation.URLRet urlRet = Operation.HistoryManager.GetClickedContentURL(list.PagePreviousIndex, true, list.PageViewControl.ShowDocument);
                    HistoryManager.SavePageToHistoryList(urlRet);

                    int pageIndex = -1;

                    pageIndex = list.SelectedItems[0].Index;
                    if (list.PageViewControl != null)
                    {
                        // Selecting the parent form first gives keyboard focus back to the viewer
                        // rather than the list.
                        list.PageViewControl.ParentForm.Select();
                        list.PageViewControl.JumpToPage(pageIndex, true);
                    }

                    
                }
                catch (Exception ex)
                {
                    // Failures in history or navigation are logged, and the selection change is
                    // otherwise ignored.
                    DLog.Writer.Error(ex, typeof(TextPageUtils).Name);
                }
            }

        }

        /// <summary>
        /// Draws a 1-pixel grey frame inset 2 pixels from each edge: on a 123×171 image the
        /// rectangle runs from (2,2) with size 118×166.
        /// </summary>
        public static void AddBoderToImage(Image img)
        {
            using (Graphics gf = Graphics.FromImage(img))
            {
                Pen pen = new Pen(Color.Gray, 1f);
                gf.DrawRectangle(pen, 2, 2, img.Width - 5, img.Height - 5);
                gf.Flush();
                pen.Dispose();
            }
        }


        /// <summary>
        /// Draws a pink triangle with 40-pixel sides in the top-right corner. A copy of the image
        /// taken before drawing goes into Tag, and RemoveBookmarkFromImage uses it to restore the
        /// image.
        /// </summary>
        public static void AddBookmarkToImage(Image img)
        {
            Image imgSave = (Image)img.Clone();
            using (Graphics g = Graphics.FromImage(img))
            {
                int sizeBookmark = 40;
                // The corner point sits 3 pixels from the right edge and 2 from the top, just
                // inside the border that AddBoderToImage draws.
                Point point = new Point(img.Width - 3, 2);
                SolidBrush pinkBrush = new SolidBrush(Color.FromArgb(255, 253, 76, 106));

                Point point1 = point;
                Point point2 = new Point(point.X - sizeBookmark, point.Y);
                Point point3 = new Point(point.X, point.Y + sizeBookmark);

                List<Point> pontos = new List<Point> { point1, point2, point3 };
                g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                g.FillPolygon(pinkBrush, pontos.ToArray(), System.Drawing.Drawing2D.FillMode.Alternate);

                pinkBrush.Dispose();
            }
            img.Tag = imgSave;
        }

        /// <summary>
        /// Works only on images marked by AddBookmarkToImage: the saved copy is drawn back over the
        /// whole image and Tag is cleared, so a second call does nothing.
        /// </summary>
        public static void RemoveBookmarkFromImage(Image img)
        {
            if (img.Tag != null && img.Tag is Image)
            {
                Image imgSave = (Image)img.Tag;
                using (Graphics g = Graphics.FromImage(img))
                {
                    g.DrawImage(imgSave, g.ClipBounds);
                }
                img.Tag = null;
            }
        }

        /// <summary>
        /// Cover for an unencrypted PDF, read with a plain FileStream. It shares the cover cache
        /// keyed by doc.file and, as a side effect, writes the encrypted ".txt" page-label file
        /// that FileUtils.CheckExists requires for logged-in users.
        /// </summary>
        public static System.Drawing.Image GetThumbnailFromPDFNonEncrypted(DocumentResponse doc, int indexPage)
        {
            FileStream fileStream = null;
            try
            {
                Image img = (Image)_coverThumnailOfFile[doc.file];
                if (img != null)
                {
                    return img;
                }
                string sourcePath = CommonConst.BOOK_DIR + doc.file;
                fileStream = new FileStream(sourcePath, FileMode.Open);
                Document pdfDoc = new Document();
                pdfDoc.Load(fileStream, "", 0);
               
                Page pdfPage = pdfDoc.LoadPage(indexPage, 0, null);
                img = ConvertPageForImage(pdfPage, ThumbnailUtils.WIDTH_THUMBNAIL, ThumbnailUtils.HEIGHT_THUMBNAIL);
                pdfPage.Close();
                if (!File.Exists(sourcePath + ".txt"))
                {
                    try
                    {
                        // The text key is built by replacing every "@" in the template with
                        // doc.key, so it depends on the document.
                        string keyBookNonEncrypted = "@_unini_file_@".Replace("@", doc.key);
                        // Page labels are read from the same open stream before the document and
                        // stream are closed below.
                        List<TextOnly> listPageLabel = TextPageUtils.GetListPageLabel(fileStream);
                        string textEncrypt = TextPageUtils.Encrypt(TextPageUtils.CreateJsonObject(pdfDoc, listPageLabel, null), keyBookNonEncrypted);
                        // A failure while building the text file is logged but does not stop the
                        // cover from being returned.
                        File.WriteAllText(sourcePath + ".txt", textEncrypt);
                    }
                    catch (Exception ex)
                    {
                        DLog.Writer.Error(ex, typeof(ThumbnailUtils).Name);
                    }
                }
                pdfDoc.Close();
                fileStream.Close();
                GC.Collect();
                if (img != null && !_coverThumnailOfFile.ContainsKey(doc.file))
                {
                    _coverThumnailOfFile.Add(doc.file, img);
                }
                return img;
            }
            catch (Exception e)
            {
                DLog.Writer.Error(e, typeof(ThumbnailUtils).Name);
                return null;
            }
            finally
            {
                // Closes the stream again on the exception path; pdfDoc is not closed there.
                if (fileStream != null)
                {
                    fileStream.Close();
                }
            }

        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        private static Image GetThumbnailFromPNGFile(string filepath)
        {
            try
            {
                // The source is disposed by using, which is possible because GetThumbnailImage
                // returns an independent image.
                using (Image img = Image.FromFile(CommonConst.BOOK_DIR + filepath))
                {
                    int imgWidthShow;
                    if (img.Height < img.Width)
                    {
                        imgWidthShow = ThumbnailUtils.HEIGHT_THUMBNAIL;
                    }
                    else
                    {
                        imgWidthShow = ThumbnailUtils.WIDTH_THUMBNAIL;
                    }

                    return img.GetThumbnailImage(imgWidthShow, (int)((double)imgWidthShow / img.Width * img.Height), () => { return false; }, IntPtr.Zero);
                }
            }
            catch (Exception e)
            {
                DLog.Writer.Error(e, typeof(ThumbnailUtils).Name);
                return null;
            }
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        private static Image GetThumbnailFromTextFile(string filepath)
        {
            try
            {
                string absoluteFilePath = CommonConst.BOOK_DIR + filepath;
                byte[] text = File.ReadAllBytes(absoluteFilePath);
                string txtDecrypt = System.Text.Encoding.UTF8.GetString(text);
                if (txtDecrypt.Length > 400)
                {
                    txtDecrypt = txtDecrypt.Substring(0, 400);
                }

                txtDecrypt = WordWrap(txtDecrypt, 27);

                Bitmap bm = new Bitmap(ThumbnailUtils.WIDTH_THUMBNAIL, ThumbnailUtils.HEIGHT_THUMBNAIL);
                using (Graphics pic = Graphics.FromImage(bm))
                {
                    Font font = new System.Drawing.Font("ＭＳ ゴシック", 5, FontStyle.Regular);
                    Pen pen = new Pen(Color.Gray, 1f);
                    Brush brush = new SolidBrush(Color.White);
                    Brush myBrush = new SolidBrush(Color.Gray);
                    pic.FillRectangle(brush, 0, 0, bm.Width, bm.Height);
                    // The frame covers from (2,2) to the right and bottom edges minus 2, so it
                    // leaves a 2-pixel margin on every side.
                    pic.DrawRectangle(pen, 2, 2, bm.Width - 4, bm.Height - 4);
                    pic.DrawString(txtDecrypt, font, myBrush, 5, 5);
                    pic.Flush();
                    pen.Dispose();
                    brush.Dispose();
                    myBrush.Dispose();
                    font.Dispose();
                }

                return bm;
            }
            catch (Exception e)
            {
                DLog.Writer.Error(e, typeof(ThumbnailUtils).Name);
                return null;
            }
        }

        /// <summary>
        /// Wraps text to lines of at most width characters, breaking at the last whitespace when
        /// possible and dropping the whitespace at each break; every output line, including the
        /// last, ends with NEW_LINE. Example with width 5: "abc def ghi" becomes "abc", "def",
        /// "ghi".
        /// </summary>
        private static string WordWrap(string the_string, int width)
        {
            int pos, next;
            StringBuilder sb = new StringBuilder();

            // Lucidity check
            if (width < 1)
                return the_string;

            // Parse each line of text
            for (pos = 0; pos < the_string.Length; pos = next)
            {
                // Find end of line
                int eol = the_string.IndexOf(NEW_LINE, pos);

                // The last line has no terminator, so its end is the string end; otherwise the
                // next search starts after the CRLF.
                if (eol == -1)
                    next = eol = the_string.Length;
                else
                    next = eol + NEW_LINE.Length;

                // Copy this line of text, breaking into smaller lines as needed
                if (eol > pos)
                {
                    do
                    {
                        int len = eol - pos;

                        // Only a segment longer than width is split; BreakLine returns how many
                        // characters to keep on this line.
                        if (len > width)
                            len = BreakLine(the_string, pos, width);

                        sb.Append(the_string, pos, len);
                        sb.Append(NEW_LINE);

                        // Trim whitespace following break
                        pos += len;
                        // Skipping whitespace here stops the next wrapped line from starting with
                        // a space.
                        while (pos < eol && Char.IsWhiteSpace(the_string[pos]))
                            pos++;
                    } while (eol > pos);
                }
                else sb.Append(NEW_LINE);
                // Empty line
            }

            return sb.ToString();
        }


        /// <summary>
        /// Returns the length of the text before the last whitespace run inside the first max
        /// characters. With "abc def" at pos 0 and max 5, the scan stops at the space at 3 and
        /// returns 3. Without whitespace it returns max, cutting the word.
        /// </summary>
        static int BreakLine(string text, int pos, int max)
        {
            // Find last whitespace in line
            int i = max - 1;
            while (i >= 0 && !Char.IsWhiteSpace(text[pos + i]))
                i--;
            if (i < 0)
                return max; // No whitespace found; break at maximum length
            // Find start of whitespace
            while (i >= 0 && Char.IsWhiteSpace(text[pos + i]))
                i--;
            // Return length of text before whitespace
            return i + 1;
        }

        /// <summary>
        /// Releases one file's page items (only the page cache, not the cover) and then forces a
        /// garbage collection.
        /// </summary>
        public static void ClearMemory(string filename)
        {
            Hashtable hashTable = (Hashtable)_thumbnailOfFile[filename];
            if (hashTable != null)
            {
                hashTable.Clear();
            }
            _thumbnailOfFile.Remove(filename);
            GC.Collect();
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public static Bitmap ConvertPageForImage(Page page, int width, int height)
        {
            PixelSource pixel = new PixelSource();
            int newImageWidth;
            int newImageHeight;
            var cropBox = page.GetSize();
            if (cropBox.Width > cropBox.Height)
            {
                newImageWidth = height;
                newImageHeight = width;
            }
            else
            {
                newImageWidth = width;
                newImageHeight = height;
            }

            var scale = newImageWidth / (cropBox.Width);
            var canculatedHeight = (int)(cropBox.Height * scale);
            if (canculatedHeight > height)
            {
                scale = (double)height / canculatedHeight;
                newImageHeight = height;
                newImageWidth = (int)(newImageWidth * scale);
            }

            Evviria.Matrix pdfMatrix = page.GetDisplayMatrix(0, 0, newImageWidth, newImageHeight, 0);
            pixel.Width = newImageWidth;
            pixel.Height = newImageHeight;
            pixel.Format = PixelFormat.Format32bppRgb;

            page.RenderPage(pixel, pdfMatrix, RENDER_FLAGS, null);

            // The pixel buffer is pinned so GDI+ can read it through a raw pointer; the Bitmap
            // made from that pointer does not copy the pixels.
            GCHandle pinnedArray = GCHandle.Alloc(pixel.PixelBuffer, GCHandleType.Pinned);
            try
            {
                // Stride is the byte length of one row rounded up to 4 bytes; at 32 bits per pixel
                // it equals width × 4, so 123 pixels give (3936 + 31) / 32 × 4 = 492 bytes.
                using (Bitmap rendered = new Bitmap(newImageWidth, newImageHeight, ((newImageWidth * 32 + 31) / 32) * 4, PixelFormat.Format32bppRgb, pinnedArray.AddrOfPinnedObject()))
                {
                    // Copying into a new Bitmap before the finally unpins the buffer lets the
                    // result stay valid after pinning ends.
                    return new Bitmap(rendered);
                }
            }
            finally
            {
                pinnedArray.Free();
            }
        }

        /// <summary>
        /// Same rendering as ConvertPageForImage but at exactly width×height, stretching the page
        /// to fill that box whatever its shape.
        /// </summary>
        public static Bitmap ConvertPageForImageNotChange(Page page, int width, int height)
        {
            PixelSource pixel = new PixelSource();
            page.GetSize();

            Evviria.Matrix pdfMatrix;
            int newImageWidth = width;
            int newImageHeight = height;
            pdfMatrix = page.GetDisplayMatrix(0, 0, newImageWidth, newImageHeight, 0);
            pixel.Width = newImageWidth;
            pixel.Height = newImageHeight;
            pixel.Format = PixelFormat.Format32bppRgb;

            page.RenderPage(pixel, pdfMatrix, RENDER_FLAGS, null);

            GCHandle pinnedArray = GCHandle.Alloc(pixel.PixelBuffer, GCHandleType.Pinned);
            try
            {
                using (Bitmap rendered = new Bitmap(newImageWidth, newImageHeight, ((newImageWidth * 32 + 31) / 32) * 4, PixelFormat.Format32bppRgb, pinnedArray.AddrOfPinnedObject()))
                {
                    return new Bitmap(rendered);
                }
            }
            finally
            {
                pinnedArray.Free();
            }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public static  System.Drawing.Bitmap CopyImageAndFreeOringinal(Bitmap image, GCHandle gCHandle,  byte[] pixelBuffers)
        {
            Bitmap copiedImage;
            using (var ms = new System.IO.MemoryStream())
            {
                image.Save(ms, System.Drawing.Imaging.ImageFormat.Bmp);
                ms.Seek(0, SeekOrigin.Begin);
                copiedImage = new Bitmap(ms);
            }
            gCHandle.Free();
            if (pixelBuffers != null)
            {
                System.Array.Clear(pixelBuffers, 0, pixelBuffers.Length);
            }
            image.Dispose();
            return copiedImage;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public static Bitmap GetThumbnailFromMp4(string filepath, string key)
        {
            try
            {
                Stream fileIconMp4 = new MemoryStream();
                NReco.VideoConverter.FFMpegConverter ffMpeg = new NReco.VideoConverter.FFMpegConverter();
                CustomFileStream customFileStream = FileStreamManager.GetFileStream(CommonConst.BOOK_DIR + filepath, FileMode.Open, key);
                try
                {
                    string videoFile = customFileStream.CreateVideoFile();
                    try
                    {
                        ffMpeg.GetVideoThumbnail(videoFile, fileIconMp4, 1f);
                    }
                    finally
                    {
                        customFileStream.RemoveVideoFile(videoFile);
                    }
                }
                finally
                {
                    FileStreamManager.CloseFileStream(customFileStream);
                }

                if (fileIconMp4 != null)
                {
                    Bitmap img = new System.Drawing.Bitmap(fileIconMp4);
                    fileIconMp4.Close();
                    Bitmap thumb = null;
                    // Landscape frames get a 171×123 canvas and portrait frames a 123×171 one.
                    if (img.Height < img.Width)
                    {
                        thumb = new Bitmap(ThumbnailUtils.HEIGHT_THUMBNAIL, ThumbnailUtils.WIDTH_THUMBNAIL);
                    }
                    else
                    {
                        thumb = new Bitmap(ThumbnailUtils.WIDTH_THUMBNAIL, ThumbnailUtils.HEIGHT_THUMBNAIL);
                    }

                    // The frame is scaled to the canvas width and centred vertically. A 1920×1080
                    // frame becomes 171×96 (171 / 1920 × 1080 = 96.19, truncated) at offset (0,
                    // 13) on the 171×123 canvas.
                    Image thumbNEw = img.GetThumbnailImage(thumb.Width, (int)((double)thumb.Width / img.Width * img.Height), () => { return false; }, IntPtr.Zero);

                    int centerW = thumb.Width / 2 - thumbNEw.Width / 2;
                    int centerH = thumb.Height / 2 - thumbNEw.Height / 2;
                    using (Graphics gf = Graphics.FromImage(thumb))
                    {
                        gf.DrawImage(thumbNEw, new Rectangle(centerW, centerH, thumbNEw.Width, thumbNEw.Height));
                        //draw play icon for bitmap

                        img = DocDrive_Windows.Properties.Resources.ResourceManager.GetObject("video_play") as Bitmap;
                        // A 32×32 play icon is drawn centred over the frame to mark the thumbnail
                        // as a video.
                        thumbNEw = img.GetThumbnailImage(32, 32, () => { return false; }, IntPtr.Zero);
                        centerW = thumb.Width / 2 - thumbNEw.Width / 2;
                        centerH = thumb.Height / 2 - thumbNEw.Height / 2;
                        gf.DrawImage(thumbNEw, new Rectangle(centerW, centerH, thumbNEw.Width, thumbNEw.Height));
                    }

                    return thumb;
                }
                return null;
            }
            catch (Exception e)
            {
                DLog.Writer.Error(e, typeof(ThumbnailUtils).Name);
                return null;
            }


        }

        /// <summary>
        /// Maps a lowercase extension without the dot to the name of a resource image;
        /// GetImageThumb uses it for files without a rendered thumbnail.
        /// </summary>
        public static Dictionary<string, string> listImageThumb = new Dictionary<string, string>(){
            {"url", "front_web"},
           {"xls", "front_xls"},
           {"xlsx", "front_xls"},
           {"doc", "front_doc"},
           {"docx", "front_doc"},
           {"ppt", "front_ppt"},
          {"pptx", "front_ppt"},
          {"key", "front_key"},
          {"numbers", "front_numbers"},
          {"pages", "front_pages"},
          {"txt", "front_txt"},
          {"epub", "front_epub"},
           {"mov", "front_movie"},
           {"mp4", "front_movie"}

        };
    }
}
