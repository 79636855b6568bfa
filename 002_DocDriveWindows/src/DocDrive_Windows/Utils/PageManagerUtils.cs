/*
 * Caches loaded PDF pages and their text pages by page index for a PageViewerControl. It loads
 * text in the background and evicts entries outside a window around the current page. GetPage
 * loads a page synchronously and records it in listPage. GetTextPage returns a cached text page or
 * starts a BackgroundWorker: Bw_DoWork loads the page through GetPage and extracts its text, then
 * Bw_RunWorkerCompleted merges the result into the cache and hands it to the viewer. PreparePage
 * queues such loads for nearby pages, and the RemoveCacheTextPage overloads release native page
 * objects and force a garbage collection; all reads and changes of listPage take a lock on the
 * list itself.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using Evviria.PDF;
using System.Drawing;
using System.Runtime.ExceptionServices;
using System.Runtime.CompilerServices;
using DocDrive_Windows.CustomControl;
using DocDrive_Windows.DocConfig;

namespace DocDrive_Windows.Utils
{
    /// <summary>
    /// https://docs.microsoft.com/en-us/dotnet/framework/performance/processes-collections-backgroundworkers
    /// </summary>
    public class PageManagerUtils
    {
        /// <summary>
        /// Set only by the two-argument constructor; RemoveCacheTextPage(int) and
        /// Bw_RunWorkerCompleted read it, so those paths need that constructor.
        /// </summary>
        private PageViewerControl pageViewControl;
        private PageMode pageMode;

        /// <summary>
        /// PageUtils entries looked up by IndexPage, each holding a loaded Page and its TextPage;
        /// the list is also the lock object for every access to it.
        /// </summary>
        List<PageUtils> listPage = new List<PageUtils>();
        Document documentCache = new Document();
        public PageManagerUtils(Document _pdfDocument)
        {
            this.documentCache = _pdfDocument;
        }
        public PageManagerUtils(PageViewerControl pageViewControl, Document _pdfDocument)
        {
            this.pageViewControl = pageViewControl;
            this.documentCache = _pdfDocument;
            pageMode = pageViewControl.GetMaxPageMode();
        }

        /// <summary>
        /// Returns the cached TextPage for currIndex if one is ready. Otherwise it starts a
        /// background load and returns null, and the text arrives later through
        /// Bw_RunWorkerCompleted. Out-of-range indexes return null at once: with 10 pages only 0 to
        /// 9 load, so PreparePage at page 0 gets null for -2 and -1.
        /// </summary>
        public TextPage GetTextPage(int currIndex)
        {
            Console.WriteLine("GetTextPage of " + currIndex);
            if (currIndex < 0 || currIndex > (documentCache.CountPages() - 1))
            {
                return null;
            }
            PageUtils pageUtils = null;
            lock (listPage)
            {
                pageUtils = listPage.FirstOrDefault<PageUtils>(a => a.IndexPage.Equals(currIndex));
            }
            // On a cache miss, a fresh entry is created but not added here; Bw_RunWorkerCompleted
            // adds it, or copies its text into an entry that GetPage created in the meantime.
            if (pageUtils == null)
            {
                pageUtils = new PageUtils();
                pageUtils.IndexPage = currIndex;
            }

            if (pageUtils.TextPageDocument != null)
            {
                return pageUtils.TextPageDocument;
            }

            if (currIndex < 0 || currIndex > (documentCache.CountPages() - 1))
            {
                return null;
            }
            BackgroundWorker bw = InitbackgroundWorkerToLoadTextPage();
            pageUtils.IndexPage = currIndex;
            Console.WriteLine("Start worker GetTextPage of " + currIndex);
            // When an entry was found in the cache, the worker fills that same object.
            bw.RunWorkerAsync(pageUtils);

            return null;
        }

        /// <summary>
        /// The attribute lets this method's catch blocks receive AccessViolationException raised by
        /// native page loading on .NET Framework.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public Page GetPage(int currIndex)
        {
            try
            {
                if (currIndex < 0 || currIndex > (documentCache.CountPages() - 1))
                {
                    return null;
                }
                PageUtils pageUtils = null;
                lock (listPage)
                {
                    pageUtils = listPage.FirstOrDefault<PageUtils>(a => a.IndexPage == currIndex);
                }

                // On a miss, the page is loaded and cached right away, so later calls and the
                // background worker for this index reuse it.
                if (pageUtils == null)
                {
                    pageUtils = new PageUtils();
                    pageUtils.IndexPage = currIndex;
                    pageUtils.PageDocument = documentCache.LoadPage(currIndex, 0, null);
                    lock (listPage)
                    {
                        listPage.Add(pageUtils);
                    }
                }

                if (pageUtils.PageDocument == null)
                {
                    pageUtils.PageDocument = documentCache.LoadPage(currIndex, 0, null);
                }

                // A page reporting size 0x0 counts as not loaded: the cached reference is cleared
                // and a fresh, uncached LoadPage result is returned below.
                if (pageUtils.PageDocument.GetSize().Equals(new Size(0, 0)))
                {
                    pageUtils.PageDocument = null;
                }

                if (pageUtils.PageDocument != null)
                {
                    return pageUtils.PageDocument;
                }

                return documentCache.LoadPage(currIndex, 0, null);
            }
            catch (AccessViolationException ex)
            {
                Console.WriteLine(ex);
                return documentCache.LoadPage(currIndex, 0, null);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                return documentCache.LoadPage(currIndex, 0, null);
            }
        }

        /// <summary>
        /// Evicts each cached entry whose index lies outside currIndex - n to currIndex + 1 + n,
        /// where n is 2 in Double mode and 1 otherwise. For example, currIndex 10 keeps pages 8 to
        /// 13 in Double mode and 9 to 12 in single mode. Text pages are released and pages closed
        /// before their entries are removed.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public void RemoveCacheTextPage(int currIndex, PageMode pageMode)
        {
            lock (listPage)
            {
                int numberPage = pageMode.Equals(PageMode.Double) ? 2 : 1;
                List<PageUtils> pageUtilsGoingRemove = listPage.Where(a => (a.IndexPage < currIndex - numberPage)
                || (a.IndexPage > (currIndex + 1) + numberPage))
                    .ToList<PageUtils>();
                try
                {
                    for (int i = 0; i < pageUtilsGoingRemove.Count(); i++)
                    {
                        if (pageUtilsGoingRemove[i].TextPageDocument != null)
                        {
                            pageUtilsGoingRemove[i].TextPageDocument.Release();
                        }
                        if (pageUtilsGoingRemove[i].PageDocument != null)
                        {
                            pageUtilsGoingRemove[i].PageDocument.Close();
                        }
                        listPage.Remove(pageUtilsGoingRemove[i]);
                    }
                }
                catch (AccessViolationException ex)
                {
                    for (int j = 0; j < pageUtilsGoingRemove.Count(); j++)
                    {
                        if (pageUtilsGoingRemove[j].TextPageDocument != null)
                        {
                            pageUtilsGoingRemove[j].TextPageDocument = null;
                        }
                        if (pageUtilsGoingRemove[j].PageDocument != null)
                        {
                            pageUtilsGoingRemove[j].PageDocument = null;
                        }
                        listPage.Remove(pageUtilsGoingRemove[j]);
                    }

                    Console.WriteLine(ex);
                }
                catch (System.Runtime.InteropServices.SEHException ex)
                {
                    for (int k = 0; k < pageUtilsGoingRemove.Count(); k++)
                    {
                        if (pageUtilsGoingRemove[k].TextPageDocument != null)
                        {
                            pageUtilsGoingRemove[k].TextPageDocument = null;
                        }
                        if (pageUtilsGoingRemove[k].PageDocument != null)
                        {
                            pageUtilsGoingRemove[k].PageDocument = null;
                        }
                        listPage.Remove(pageUtilsGoingRemove[k]);
                    }

                    Console.WriteLine(ex);
                }
                // The full collection and the wait for finalizers run while the lock is still
                // held, so other cache users wait until both finish.
                pageUtilsGoingRemove.Clear();
                GC.Collect();
                GC.WaitForPendingFinalizers();
            }
        }

        /// <summary>
        /// Evicts one page unless it lies within two pages of the viewer's current page; with
        /// current page 10, indexes 8 to 12 are kept. An index with no entry is ignored.
        /// </summary>
        public void RemoveCacheTextPage(int currIndex)
        {
            lock (listPage)
            {
                if (currIndex >= pageViewControl.CurrentPageIndex - 2 && currIndex <= pageViewControl.CurrentPageIndex + 2)
                {
                    return;
                }

                PageUtils pageUtilsGoingRemove = listPage.FirstOrDefault<PageUtils>(a => a.IndexPage.Equals(currIndex));
                if (pageUtilsGoingRemove == null)
                {
                    return;
                }

                try
                {
                    if (pageUtilsGoingRemove.TextPageDocument != null)
                    {
                        pageUtilsGoingRemove.TextPageDocument.Release();
                    }
                    if (pageUtilsGoingRemove.PageDocument != null)
                    {
                        pageUtilsGoingRemove.PageDocument.Close();
                    }
                    listPage.Remove(pageUtilsGoingRemove);
                }
                catch (AccessViolationException ex)
                {
                    Console.WriteLine(ex);
                }
                GC.Collect();
                GC.WaitForPendingFinalizers();
            }
        }

        /// <summary>
        /// Init thread work
        /// </summary>
        /// <returns></returns>
        private BackgroundWorker InitbackgroundWorkerToLoadTextPage()
        {
            // A new worker is created for each request; Bw_DoWork checks CancellationPending
            // between its steps.
            BackgroundWorker bw = new BackgroundWorker()
            {
                WorkerReportsProgress = false,
                WorkerSupportsCancellation = true
            };
            bw.DoWork += new DoWorkEventHandler(Bw_DoWork);
            bw.RunWorkerCompleted += Bw_RunWorkerCompleted;
            return bw;
        }


        private void Bw_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Reading e.Result after a cancelled run throws, so the handler returns before
            // touching it. Bw_DoWork sets Cancel when the page is null, when cancellation is
            // requested, or on a native fault.
            if (e.Cancelled)
            {
                return;
            }

            PageUtils pageUtils = e.Result as PageUtils;
            if (pageUtils == null)
            {
                return;
            }


            Console.WriteLine("Bw_RunWorkerCompleted started with index " + pageUtils.IndexPage);
            PageUtils pageDuplicate = null;
            lock (listPage)
            {
                // GetPage inside Bw_DoWork has usually cached an entry for this index already, so
                // the text page is copied onto that entry instead of adding a second one.
                pageDuplicate = listPage.FirstOrDefault<PageUtils>(a => a.IndexPage.Equals(pageUtils.IndexPage));
            }
            if (pageDuplicate != null)
            {
                pageDuplicate.TextPageDocument = pageUtils.TextPageDocument;
            }

            // The viewer is notified only when the page is its current page or the next one; other
            // prefetched pages just stay cached.
            if (pageUtils.IndexPage == pageViewControl.CurrentPageIndex
                && (pageUtils.TextPageDocument != null))
            {
                Console.WriteLine("pageViewControl.WorkerRunCompleted started with index " + pageUtils.IndexPage);
                pageViewControl.WorkerRunCompleted(sender, e, pageUtils);
            }

            if (pageUtils.IndexPage == (pageViewControl.CurrentPageIndex + 1)
                && (pageUtils.TextPageDocument != null))
            {
                Console.WriteLine("pageViewControl.WorkerRunCompleted started with index " + pageUtils.IndexPage);
                pageViewControl.WorkerRunCompleted(sender, e, pageUtils);
            }

            lock (listPage)
            {
                // A result is added only when no entry for its index was found earlier.
                if (pageDuplicate == null)
                {
                    listPage.Add(pageUtils);
                }
                Console.WriteLine("Bw_RunWorkerCompleted compled with index " + pageUtils.IndexPage);
            }
        }

        [HandleProcessCorruptedStateExceptions]
        private void Bw_DoWork(object sender, DoWorkEventArgs e)
        {
            // Gets the page through GetPage, which may also add it to the cache, then extracts its
            // text page; e.Result carries the filled PageUtils to Bw_RunWorkerCompleted.
            PageUtils pageUtils = e.Argument as PageUtils;
            Page page = GetPage(pageUtils.IndexPage);
            BackgroundWorker worker = sender as BackgroundWorker;
            try
            {
                if (page == null)
                {
                    e.Cancel = true;
                    return;
                }

                // A page the entry already holds is kept; only an empty slot is filled.
                if (pageUtils.PageDocument == null)
                {
                    pageUtils.PageDocument = page;
                }

                //Cancel Action
                if (worker.CancellationPending)
                {
                    // Before reporting cancellation, the objects loaded so far are closed or
                    // released.
                    pageUtils.PageDocument.Close();
                    e.Cancel = true;
                    return;
                }
                pageUtils.TextPageDocument = pageUtils.PageDocument.LoadTextPage(0);
                //Cancel Action
                if (worker.CancellationPending)
                {
                    pageUtils.TextPageDocument.Release();
                    pageUtils.PageDocument.Close();
                    e.Cancel = true;
                    return;
                }
                e.Result = pageUtils;
                Console.WriteLine("Bw_DoWork Done with index " + pageUtils.IndexPage);
            }
            catch (AccessViolationException)
            {
                e.Cancel = true;
            }
            catch (System.Runtime.InteropServices.SEHException)
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Starts four tasks requesting text for current - 2, current - 1, current + 2 and current
        /// + 3, so page 5 asks for 3, 4, 7 and 8. The method returns without waiting for the tasks,
        /// and each request only queues a background load.
        /// </summary>
        internal void PreparePage(int _currPageIndex, PageMode _maxPageMode)
        {
            List<Task> tasks = new List<Task>();
            tasks.Add(Task.Factory.StartNew(() => GetTextPage(_currPageIndex - 2)));
            tasks.Add(Task.Factory.StartNew(() => GetTextPage(_currPageIndex - 1)));
            tasks.Add(Task.Factory.StartNew(() => GetTextPage(_currPageIndex + 2)));
            tasks.Add(Task.Factory.StartNew(() => GetTextPage(_currPageIndex + 3)));
        }
    }

    public class TextOnly
    {
        public int id { get; set; }
        public string text { get; set; }
        public string pageLabel { get; set; }
    }
}
