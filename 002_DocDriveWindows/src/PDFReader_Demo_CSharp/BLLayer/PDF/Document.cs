/*
 * Holds a native document handle and the Page objects built from it. The usual order is
 * loadDocument to fill m_document, then loadAllPages to count the pages and wrap each one, then
 * loadForm to load the form and run its scripts. beginFormFiller needs the m_form that loadForm
 * sets. closeDocument undoes this in reverse: it closes pages from the last index down, ends the
 * form filler, then closes the document. The finalizer calls closeDocument if a handle is still
 * held.
 */
using PDFReader_Demo_CSharp.Interface.GSDK.PDF;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

namespace PDFReader_Demo_CSharp.BLLayer.PDF
{
    public class Document : IDisposable
    {
        /// <summary>
        /// Positions match engine page indexes because loadAllPages adds pages in order from 0 up
        /// to the count.
        /// </summary>
        private List<Page> m_pageList;
        /// <summary>
        /// countPages writes this through a ref argument, and closeDocument resets it to whatever
        /// stays in the list.
        /// </summary>
        private int m_nPageCount = 0;

        public IntPtr m_document = IntPtr.Zero;
        public IntPtr m_form = IntPtr.Zero;
        public IntPtr m_formFiller = IntPtr.Zero;
        public float m_fZoom = 1.0F;
        
        public Document()
        {
        }
        ~Document()
        {
            if (m_document != IntPtr.Zero)
            {
                closeDocument();
                m_document = IntPtr.Zero;
            }
        }
        public Page getPage(int index)//잘못설정한 경우 null
        {
            // Before loadAllPages the count is zero, so any non-negative index returns null.
            if (index < 0 || index >= GetPageCount())
                return null;

            return m_pageList[index];
        }
        public int GetPageCount()
        {
            return m_nPageCount;
        }

        public int loadDocument(IntPtr file, string password, int flag)
        {
            int nReturn = DocInterface.VALLARO_LoadPDFDocument(file, password, flag, ref m_document);
            if (m_document != IntPtr.Zero && nReturn == 0)
            {
                return 0;
            }
            else
                return nReturn;

        }



        public int closeDocument()
        {
            // Walking down from the last page means RemoveAt(i) never shifts an index still to be
            // visited.
            for (int i = m_nPageCount - 1; i >= 0; i--)
            {
                if (m_pageList.Count() <= i)
                {
                    break;
                }

                if (m_pageList[i] != null)
                {
                    m_pageList[i].closePage();
                    m_pageList[i] = null;
                    m_pageList.RemoveAt(i);
                }
            }

            // Entries that were already null are not removed, so they stay counted.
            if (m_pageList != null)
                m_nPageCount = m_pageList.Count;

            // The filler is ended before the document it was built from is closed.
            if (m_formFiller != IntPtr.Zero)
            {
                endFormFiller();
                m_formFiller = IntPtr.Zero;
            }

            int nReturn = DocInterface.VALLARO_ClosePDFDocument(m_document);

            // Clearing the handle stops the finalizer from closing the same document a second
            // time.
            m_document = IntPtr.Zero;

            return nReturn;
        }
        private int countPages()
        {
            int nReturn = DocInterface.VALLARO_CountPages(m_document, ref m_nPageCount);
            return nReturn;
        }
 
        public void loadAllPages()
        {
            // Existing entries are kept, so a second call appends another full set of pages.
            if (m_pageList == null)
                m_pageList = new List<Page>();

            // Must run before the loop, because it writes the m_nPageCount that bounds the loop.
            countPages();

            for (int i = 0; i < m_nPageCount; i++)
            {
                IntPtr pPage = IntPtr.Zero;
                DocInterface.VALLARO_GetPage(m_document, i, ref pPage);
                Page page = new Page(this, pPage, i);
                // Each Page keeps a reference back to this document and to its own index.
                page.SetPropertyOfPage();
                m_pageList.Add(page);
            }
        }

        public void loadForm()
        {
            if (m_document != IntPtr.Zero)
            {
                // Sets m_form, which beginFormFiller later passes to the engine.
                DocInterface.VALLARO_LoadForm(m_document, ref m_form);
                // The script engine is started before any action runs. Actions then run in the
                // order 0, 1, 2, 4, 5 and 3.
                DocInterface.VALLARO_InitiateJavaScript(m_document);
                DocInterface.VALLARO_DoJavaScriptAction(m_document, 0);
                DocInterface.VALLARO_DoJavaScriptAction(m_document, 1);
                DocInterface.VALLARO_DoJavaScriptAction(m_document, 2);
                DocInterface.VALLARO_DoJavaScriptAction(m_document, 4);
                DocInterface.VALLARO_DoJavaScriptAction(m_document, 5);
                DocInterface.VALLARO_DoJavaScriptAction(m_document, 3);


            }
        }
        public void beginFormFiller(IntPtr cliendData)
        {
            // Uses m_form from loadForm and writes the new filler handle into m_formFiller.
            FormFillerInterface.VALLARO_BeginFormFiller(m_form, ref m_formFiller, cliendData);

            // One color is applied to all six highlight types below. The uint is cast to int bit
            // for bit, because the engine takes an int.
            uint color = 0x8000ff00;
            FormFillerInterface.VALLARO_SetFormFillerHighlightColor(m_formFiller, 1, (int)color);
            FormFillerInterface.VALLARO_SetFormFillerHighlightColor(m_formFiller, 2, (int)color);
            FormFillerInterface.VALLARO_SetFormFillerHighlightColor(m_formFiller, 4, (int)color);
            FormFillerInterface.VALLARO_SetFormFillerHighlightColor(m_formFiller, 5, (int)color);
            FormFillerInterface.VALLARO_SetFormFillerHighlightColor(m_formFiller, 3, (int)color);
            FormFillerInterface.VALLARO_SetFormFillerHighlightColor(m_formFiller, 6, (int)color);
            // Highlighting is switched on only after every color has been set.
            FormFillerInterface.VALLARO_ShowFormFillerHL(m_formFiller, true);

        }
        public void endFormFiller()
        {
            FormFillerInterface.VALLARO_EndFormFiller(m_formFiller);
        }

        public int labelToindex(string label, bool ignorecase)
        {
            int pageno = -1;

            // A nonzero engine code is returned in place of a page index. Otherwise the result is
            // the index written into pageno.
            int nReturn = DocInterface.VALLARO_PageLabelToPageIndex(m_document, ignorecase, label, ref pageno);
            if (nReturn != 0)
                return nReturn;

            return pageno;
        }

        public string indexTolabel(int pageIndex)
        {
            // The native pointer is read as an ANSI C string and copied into a managed string.
            return Marshal.PtrToStringAnsi(DocInterface.VALLARO_PageIndexToPageLabel(m_document, pageIndex));

        }

        #region IDisposable
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (m_document != IntPtr.Zero)
            {
                closeDocument();
                m_document = IntPtr.Zero;
            }
        }
        #endregion

    }
}
