/*
 * Wraps a native page handle from the PDF SDK and keeps the page's cached size, rotation, parse
 * state and annotation state beside its text-page and text-search handles. After the owning
 * document creates a Page, SetPropertyOfPage reads the page size. The transform methods then build
 * a device rectangle from that size, the zoom and the rotation, and pass it to the SDK. Text
 * search runs in order: parsePage, loadTextPage, startSearch, then findNext or findPrev.
 * continueSearch runs that sequence on neighbouring pages taken from the owning document. Native
 * handles stay alive until releaseTextPage and closePage free them.
 */
using System;
using System.Collections.Generic;
using PDFReader_Demo_CSharp.Interface.GSDK.PDF;
using System.Windows.Forms;

namespace PDFReader_Demo_CSharp.BLLayer.PDF
{
    public class Page : IDisposable
    {
        /// <summary>
        /// Owning document, used for the page count, for fetching neighbouring pages during search
        /// and for the zoom in isInPageRect.
        /// </summary>
        public Document m_document;
        /// <summary>
        /// IntPtr.Zero here means the page is closed, and loadTextPage then returns false.
        /// </summary>
        public IntPtr m_page = IntPtr.Zero;
        public IntPtr m_textPage = IntPtr.Zero;
        public IntPtr m_textSearch = IntPtr.Zero;
        /// <summary>
        /// Holds 0 to 3 as in pageRotation. The transforms treat 0 and 2 as upright and 1 and 3 as
        /// turned a quarter.
        /// </summary>
        public int m_pageRotation = 0;
        public float m_pageWidth = 0;
        /// <summary>
        /// Width and height stay 0 until SetPropertyOfPage runs, so every transform before that
        /// gets a 0 by 0 device size.
        /// </summary>
        public float m_pageHeight = 0;
        public float m_fTotalHeight;
        public float m_fRealWidth;
        public bool m_hasTranspancy = false;
        public int m_nPageIndex = -1;
        public bool m_bParse = false;
        public bool m_bLoadAnnots = false;
        /// <summary>
        /// When set, loadAnnots reloads even if annotations are already loaded. It is cleared only
        /// after a successful load.
        /// </summary>
        public bool m_bReLoadAnnots = false;
        /// <summary>
        /// Stays null until the first addAnnot call creates it.
        /// </summary>
        public List<Annot> m_annotList;
        public enum pageRotation
        {
            FSCRT_PAGEROTATION_0 = 0,
            FSCRT_PAGEROTATION_90 = 1,
            FSCRT_PAGEROTATION_180 = 2,
            FSCRT_PAGEROTATION_270 = 3
        }
        public enum pageBox
        {
            FSPDF_PAGEBOX_MEDIABOX = 0,
            FSPDF_PAGEBOX_CROPBOX = 1,
            FSPDF_PAGEBOX_TRIMBOX = 2,
            FSPDF_PAGEBOX_ARTBOX = 3,
            FSPDF_PAGEBOX_BLEEDBOX = 4
        }
        public enum parsePageFlag
        {
            FSPDF_PAGEPARSEFLAG_NORMAL = 0,
            FSPDF_PAGEPARSEFLAG_TEXTONLY = 1
        }
        /// <summary>
        /// Bit flags that are OR-ed into the flags argument of startSearch. For example, match case
        /// plus whole word gives 3.
        /// </summary>
        public enum searchFlag
        {
            FSCRT_SEARCHFLAG_MATCHCASE = 0x00000001,       // Match case when search text.
            FSCRT_SEARCHFLAG_MATCHWHOLEWORD = 0x00000002,  // Match whole word when search text
            FSCRT_SEARCHFLAG_CONSECUTIVE = 0x00000004      // Consecutive search
        }
        /// <summary>
        /// Stores only the handle, index and owner. Size and transparency must be read afterwards
        /// with SetPropertyOfPage.
        /// </summary>
        public Page(Document document, IntPtr page, int pageIndex)
        {
            m_page = page;
            m_pageRotation = 0;
            m_pageWidth = 0;
            m_pageHeight = 0;
            m_hasTranspancy = false;
            m_bParse = false;
            m_bLoadAnnots = false;
            m_nPageIndex = pageIndex;
            m_document = document;
        }

        /// <summary>
        /// Reads the size into locals first, then copies it into the fields. The transparency flag
        /// is written straight into its field through ref.
        /// </summary>
        public void SetPropertyOfPage()
        {
            float width = 0;
            float height = 0;
            PageInterface.VALLARO_GetPageSize(m_page, ref width, ref height);
            m_pageWidth = width;
            m_pageHeight = height;
            PageInterface.VALLARO_PageIsHasTransparency(m_page, ref m_hasTranspancy);
        }

        /// <summary>
        /// Parses at most once. If the SDK returns nonzero, m_bParse stays false, so a later call
        /// tries again. The flag takes a parsePageFlag value.
        /// </summary>
        public void parsePage(int flag)
        {
            if (!m_bParse)
            {
                if (0 == PageInterface.VALLARO_ParsePage(m_page, flag))
                {
                    m_bParse = true;
                }
            }
        }

        /// <summary>
        /// Only stores the value. The SDK is not told until a transform method passes it.
        /// </summary>
        public void SetRotation(int pageRotation)
        {
            m_pageRotation = pageRotation;
        }
        public void loadAnnots()
        {
            // Unloads first so that a reload does not stack a second set of annotations on the
            // page. Both flags change only when loading returns 0.
            if (!m_bLoadAnnots || m_bReLoadAnnots)
            {
                PageInterface.VALLARO_PageUnLoadAnnots(m_page);
                if (0 == PageInterface.VALLARO_PageLoadAnnots(m_page))
                {
                    m_bLoadAnnots = true;
                    m_bReLoadAnnots = false;
                }
            }
        }

        /// <summary>
        /// Builds the device size from the rotated page. For example, a 612 by 792 page at zoom
        /// 1.25 with rotation 1 gives sizeX 990 and sizeY 765. x and y are the device origin.
        /// </summary>
        public int transformWindowsToDocRectf(int x, int y, float zoom, ref float left, ref float top, ref float right, ref float bottom)
        {
            float sizeX = 0;
            float sizeY = 0;
            if (0 == m_pageRotation || 2 == m_pageRotation)
            {
                sizeY = m_pageHeight * zoom;
                sizeX = m_pageWidth * zoom;
            }
            else
            {
                sizeY = m_pageWidth * zoom;
                sizeX = m_pageHeight * zoom;
            }

            // Adding 0.5 before the int cast rounds to the nearest pixel, so 595.6 becomes 596
            // instead of 595.
            return PageInterface.VALLARO_TransformWindowsToDocRectF(m_page,
                                                     x,
                                                     y,
                                                     (int)(sizeX + 0.5),
                                                     (int)(sizeY + 0.5),
                                                     m_pageRotation,
                                                     ref left,
                                                     ref top,
                                                     ref right,
                                                     ref bottom);
        }

        /// <summary>
        /// Uses the same rotation-swapped, rounded device size as the method above, but maps a page
        /// rectangle in the left/top/right/bottom refs to device coordinates.
        /// </summary>
        public int transformPageMatrixToRectf(int x, int y, float zoom, ref float left, ref float top, ref float right, ref float bottom)
        {
            float sizeX = 0;
            float sizeY = 0;
            if (0 == m_pageRotation || 2 == m_pageRotation)
            {
                sizeY = m_pageHeight * zoom;
                sizeX = m_pageWidth * zoom;
            }
            else
            {
                sizeY = m_pageWidth * zoom;
                sizeX = m_pageHeight * zoom;
            }
            return PageInterface.VALLARO_TransformPageMatrixToRectF(m_page,
                                                                    x,
                                                                    y,
                                                                    (int)(sizeX + 0.5),
                                                                    (int)(sizeY + 0.5),
                                                                    m_pageRotation,
                                                                    ref left,
                                                                    ref top,
                                                                    ref right,
                                                                    ref bottom);
        }

        /// <summary>
        /// Maps the single page point held in pointX and pointY to device coordinates, using the
        /// same device size.
        /// </summary>
        public int transformPageMatrixToPointF(int x, int y, float zoom, ref float pointX, ref float pointY)
        {

            float sizeX = 0;
            float sizeY = 0;
            if (0 == m_pageRotation || 2 == m_pageRotation)
            {
                sizeY = m_pageHeight * zoom;
                sizeX = m_pageWidth * zoom;
            }
            else
            {
                sizeY = m_pageWidth * zoom;
                sizeX = m_pageHeight * zoom;
            }
            return PageInterface.VALLARO_TransformPageMatrixToPointF(m_page,
                                                          x,
                                                          y,
                                                          (int)(sizeX + 0.5),
                                                          (int)(sizeY + 0.5),
                                                          m_pageRotation,
                                                          ref pointX,
                                                          ref pointY);
        }

        /// <summary>
        /// Returns the six matrix values a to f. The sizes here are truncated rather than rounded,
        /// so 765.6 is passed as 765.
        /// </summary>
        public int getPageMatrix(int x, int y, float zoom, ref float a, ref float b, ref float c, ref float d, ref float e, ref float f)
        {
            float sizeX = 0;
            float sizeY = 0;
            if (0 == m_pageRotation || 2 == m_pageRotation)
            {
                sizeY = m_pageHeight * zoom;
                sizeX = m_pageWidth * zoom;
            }
            else
            {
                sizeY = m_pageWidth * zoom;
                sizeX = m_pageHeight * zoom;
            }
            return PageInterface.VALLARO_GetPageMatrix(m_page, x, y, (int)sizeX, (int)sizeY, m_pageRotation, ref a, ref b, ref c, ref d, ref e, ref f);
        }

        /// <summary>
        /// Returns IntPtr.Zero until loadTextPage succeeds, and again after releaseTextPage.
        /// </summary>
        public IntPtr getTextPage()
        {
            return m_textPage;
        }
        public IntPtr getTextSearch()
        {
            return m_textSearch;
        }

        /// <summary>
        /// Succeeds only when the SDK returns 0, which fills m_textPage. A -10 result also shows
        /// the message box before returning false.
        /// </summary>
        public bool loadTextPage()
        {
            if (m_page == IntPtr.Zero)
            {
                return false;
            }
            int ret = PageInterface.VALLARO_LoadTextPage(m_page, ref m_textPage);
            if (-10 == ret)
            {
                MessageBox.Show("You don't have the right of \"FSPDF_TextPage_Load\" Functions, please purchase \"Edit Add-on\" Modules!"); 
            }
            if (ret == 0)
            {
                return true;

            }
            return false;
        }

        /// <summary>
        /// Frees any earlier search handle before the SDK writes a new one into m_textSearch. Needs
        /// m_textPage to be loaded.
        /// </summary>
        public int startSearch(string strFind, int flags, int startIndex)
        {
            if (m_textSearch != IntPtr.Zero)
            {
                PageInterface.VALLARO_ReleaseTextSearch(m_textSearch);
            }

            return PageInterface.VALLARO_StartSearch(m_textPage, strFind, flags, startIndex, ref m_textSearch);

        }

        /// <summary>
        /// Searches the pages after this one (nDirection 0) or before it (any other value). The
        /// page itself is skipped, because the index moves before the first test. nextPageIndex is
        /// written only on a match.
        /// </summary>
        public bool continueSearch(int nDirection, string strFind, int nFlags, int startIndex, ref int nextPageIndex)
        {
            bool bMatch = false;

            int nPage = m_nPageIndex;


            for (; !bMatch; )
            {

                if (nDirection == 0)
                {
                    nPage++;
                }
                else
                {
                    nPage--;
                }

                // Ends the search at either end of the document. For example, forward from index 3
                // in a 5-page document tries page 4 and then stops when the index reaches 5.
                if (nPage >= m_document.GetPageCount() || nPage < 0)
                {
                    break;
                }
                if (m_document == null)
                {
                    break;
                }
                Page nPDFPage = m_document.getPage(nPage);
                if (null == nPDFPage)
                {
                    break;
                }
                // Pages reached by the search may not be ready yet, so each one is parsed in
                // normal mode and given a text page as needed.
                if (!nPDFPage.m_bParse)
                {
                    nPDFPage.parsePage(0);
                }
                if (nPDFPage.getTextPage() == IntPtr.Zero)
                {
                    nPDFPage.loadTextPage();
                }
                // The same startIndex is used on every page visited.
                nPDFPage.startSearch(strFind, nFlags, startIndex);
                if (nDirection == 0)
                {
                    bMatch = nPDFPage.findNext();
                }
                else
                {
                    bMatch = nPDFPage.findPrev();
                }

                // Pages without a match have their text handles freed. The matching page keeps its
                // text page and search so the caller can read the hit.
                if (!bMatch)
                {
                    nPDFPage.releaseTextPage();

                }
                else
                {
                    nextPageIndex = nPDFPage.m_nPageIndex;
                }
            }
            return bMatch;
        }

        /// <summary>
        /// The SDK reports a match through the ref flag, which stays false if nothing is found.
        /// startSearch must have run first.
        /// </summary>
        public bool findNext()
        {
            bool ret = false;
            PageInterface.VALLARO_SearchFindNext(m_textSearch, ref ret);
            return ret;
        }

        /// <summary>
        /// Gets the chosen page box in page space, then converts it in place to device space at
        /// origin 0,0 with the document's current zoom, and tests x and y against it.
        /// </summary>
        public bool isInPageRect(int pageBoxType, float x, float y)
        {
            bool inside = false;
            float left = 0;
            float top = 0;
            float right = 0;
            float bottom = 0;
            PageInterface.VALLARO_GetPageBox(m_page, pageBoxType, ref left, ref top, ref right, ref bottom);
            transformPageMatrixToRectf(0, 0, m_document.m_fZoom, ref left, ref top, ref right, ref bottom);
            // The comparisons are strict, so a point exactly on an edge counts as outside.
            if (x > left && x < right && y > top && y < bottom)
            {
                inside = true;
            }
            return inside;
        }
        public bool findPrev()
        {
            bool ret = false;
            PageInterface.VALLARO_SearchFindPrev(m_textSearch, ref ret);
            return ret;
        }

        /// <summary>
        /// Zeroes each handle after freeing it, so repeated calls do nothing and continueSearch
        /// will load the text page again later.
        /// </summary>
        public void releaseTextPage()
        {
            if (IntPtr.Zero != m_textPage)
            {
                PageInterface.VALLARO_ReleaseTextPage(m_textPage);
                m_textPage = IntPtr.Zero;
            }
            if (IntPtr.Zero != m_textSearch)
            {
                PageInterface.VALLARO_ReleaseTextSearch(m_textSearch);
                m_textSearch = IntPtr.Zero;
            }
        }

        /// <summary>
        /// Zeroing the handle makes a second call harmless.
        /// </summary>
        public void closePage()
        {
            if (m_page != IntPtr.Zero)
            {
                PageInterface.VALLARO_ClosePage(m_page);
                m_page = IntPtr.Zero;

            }
        }

        /// <summary>
        /// Returns the SDK status, with 0 meaning success. On success it sets properties, border,
        /// highlight area (from the same rectangle) and appearance, then appends an Annot for the
        /// handle. On failure the list is still created but left empty.
        /// </summary>
        public int addAnnot(float left, float top, float right, float bottom, string annotType, string annotFilter, int index)
        {
            if (m_annotList == null)
            {
                m_annotList = new List<Annot>();
            }
            int ret = -1;
            IntPtr pAnnot = IntPtr.Zero;
            ret = PageInterface.VALLARO_PageAddAnnot(m_page, left, top, right, bottom, annotType, annotFilter, index, ref pAnnot);
            if (ret == 0)
            {
                Annot annot = new Annot(pAnnot);
                annot.SetAnnotProperties();
                annot.SetAnnotBorder();
                annot.SetHighLightAnnotProperties(left, top, right, bottom);
                annot.resetAp();
                m_annotList.Add(new Annot(pAnnot));
            }
            return ret;
        }
        #region IDisposable 成员

        /// <summary>
        /// Both this finalizer and Dispose go to a Dispose(bool) with an empty body. The page and
        /// text handles are freed only through closePage and releaseTextPage.
        /// </summary>
        ~Page()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
        }

        #endregion
    }
}
