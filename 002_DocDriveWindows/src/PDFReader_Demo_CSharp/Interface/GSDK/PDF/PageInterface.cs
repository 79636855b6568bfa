/*
 * Declares entry points into FSDKDLL.dll, all with the cdecl calling convention. They cover page
 * geometry and coordinate transforms, annotations, text pages, search and selection. Every
 * function returns an int status and hands results back through ref parameters. Handles come in
 * layers: a page yields a text page through VALLARO_LoadTextPage, a text page yields a search or a
 * selection, and a search yields a selection. Each layered handle has its own release function,
 * and the page itself is closed with VALLARO_ClosePage.
 */
using PDFReader_Demo_CSharp.Interface.GSDK.PDF;
using System;
using System.Runtime.InteropServices;

namespace PDFReader_Demo_CSharp.Interface.GSDK.PDF
{
    internal class PageInterface
    {
        /// <summary>
        /// C# requires ref arguments to be assigned before the call, so callers initialise width
        /// and height even though they only receive the size.
        /// </summary>
        [DllImport("FSDKDLL.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int VALLARO_GetPageSize(
            IntPtr page,
            ref float width,
            ref float height);

        /// <summary>
        /// The page is mapped onto the device rectangle x, y, width, height at the given rotation.
        /// The six results a to f follow the usual PDF affine matrix order.
        /// </summary>
        [DllImport("FSDKDLL.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int VALLARO_GetPageMatrix(
            IntPtr page,
            int x,
            int y,
            int width,
            int height,
            int rotation,
            ref float a,
            ref float b,
            ref float c,
            ref float d,
            ref float e,
            ref float f);

        /// <summary>
        /// Takes the same display rectangle and rotation as VALLARO_GetPageMatrix. The four ref
        /// floats carry the rectangle both into and out of the call.
        /// </summary>
        [DllImport("FSDKDLL.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int VALLARO_TransformPageMatrixToRectF(
            IntPtr page,
            int pageX,
            int pageY,
            int pageWidth,
            int pageHeight,
            int rotation,
            ref float left,
            ref float top,
            ref float right,
            ref float bottom);

        /// <summary>
        /// Has the same parameter layout as VALLARO_TransformPageMatrixToRectF, so both can be
        /// driven from one display rectangle and rotation.
        /// </summary>
        [DllImport("FSDKDLL.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int VALLARO_TransformWindowsToDocRectF( IntPtr page, int pageX, int pageY, int pageWidth, int pageHeight, int rotation, 
            ref float left, ref float top, ref float right, ref float bottom);

        /// <summary>
        /// The point counterpart of the rectangle transform, with pointX and pointY passed in and
        /// written back.
        /// </summary>
        [DllImport("FSDKDLL.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int VALLARO_TransformPageMatrixToPointF(

            IntPtr page,
            int pageX,
            int pageY,
            int pageWidth,
            int pageHeight,
            int rotation,
            ref float pointX,
            ref float pointY);

        [DllImport("FSDKDLL.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int VALLARO_GetPageRotation(IntPtr page, ref int rotation);

        /// <summary>
        /// pageBoxType is an integer selector whose values are defined by the native library.
        /// </summary>
        [DllImport("FSDKDLL.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int VALLARO_GetPageBox(IntPtr page, int pageBoxType, ref float left, ref float top, ref float right, ref float bottom);

        /// <summary>
        /// A ref bool is marshalled by default as a 4-byte Win32 BOOL.
        /// </summary>
        [DllImport("FSDKDLL.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int VALLARO_PageIsHasTransparency(IntPtr page, ref bool bHasTransparency);

        [DllImport("FSDKDLL.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int VALLARO_ParsePage(IntPtr page, int flag);

        [DllImport("FSDKDLL.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int VALLARO_PageLoadAnnots(IntPtr page);

        [DllImport("FSDKDLL.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int VALLARO_PageUnLoadAnnots(IntPtr page);

        /// <summary>
        /// annotType and filter are marshalled as ANSI strings, unlike the UTF-16 search pattern.
        /// The new handle arrives in annot and can be wrapped by the Annot class.
        /// </summary>
        [DllImport("FSDKDLL.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int VALLARO_PageAddAnnot( IntPtr page,float left,float top,float right,float bottom,
            [MarshalAs(UnmanagedType.LPStr)] string annotType,[MarshalAs(UnmanagedType.LPStr)] string filter,
            int index, ref IntPtr annot);

        [DllImport("FSDKDLL.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int VALLARO_SetPageRotation(IntPtr page, int rotation);

        /// <summary>
        /// The handle written to textPage is the parent of later searches and selections and is
        /// released with VALLARO_ReleaseTextPage.
        /// </summary>
        [DllImport("FSDKDLL.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int VALLARO_LoadTextPage(
            IntPtr page,
            ref IntPtr textPage);

        /// <summary>
        /// searchPattern is passed as UTF-16. flags and startIndex go through unchanged, and the
        /// returned search handle is released with VALLARO_ReleaseTextSearch.
        /// </summary>
        [DllImport("FSDKDLL.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int VALLARO_StartSearch( IntPtr textPage, 
            [MarshalAs(UnmanagedType.LPWStr)] string searchPattern, int flags , int startIndex,
            ref IntPtr textSearch);

        /// <summary>
        /// isMatch says whether another match was found; the int return is a separate status, so
        /// callers check both.
        /// </summary>
        [DllImport("FSDKDLL.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int VALLARO_SearchFindNext(
            IntPtr textSearch, ref bool isMatch);

        [DllImport("FSDKDLL.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int VALLARO_SearchFindPrev(
            IntPtr textSearch, ref bool isMatch);

        [DllImport("FSDKDLL.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int VALLARO_ReleaseTextPage(
            IntPtr textPage);

        [DllImport("FSDKDLL.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int VALLARO_ReleaseTextSearch(
            IntPtr textSearch);

        /// <summary>
        /// Reads the selection for the search's current match. Release it with
        /// VALLARO_ReleaseTextSelection.
        /// </summary>
        [DllImport("FSDKDLL.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int VALLARO_GetTextSelection(
            IntPtr textSearch,
            ref IntPtr textSelection);

        [DllImport("FSDKDLL.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int VALLARO_CopyTextSelecionCharsToCilpBoard(
            IntPtr textSelection);

        /// <summary>
        /// A selection can span several rectangles. Count them here, then read each one with index
        /// 0 to piecesCount - 1.
        /// </summary>
        [DllImport("FSDKDLL.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int VALLARO_CountTextSelectionPieces(
            IntPtr textSelection,
            ref int piecesCount);

        [DllImport("FSDKDLL.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int VALLARO_GetTextSelectionPiectRectF(
            IntPtr textSelection,
            int pieceIndex,
            ref float left,
            ref float top,
            ref float right,
            ref float bottom);

        /// <summary>
        /// pageX is a float while charIndex is an int index into the text page.
        /// </summary>
        [DllImport("FSDKDLL.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int VALLARO_SelectTextCaretRect(
            IntPtr textPage,
            float pageX,
            int charIndex,
            ref float left,
            ref float top,
            ref float right,
            ref float bottom);

        /// <summary>
        /// startCharIndex and endCharIndex are passed alongside charIndex, and the found index
        /// comes back through index.
        /// </summary>
        [DllImport("FSDKDLL.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int VALLARO_GetStartCharIndexByPoint(
            IntPtr textPage,
            float pageX,
            int charIndex,
            int startCharIndex,
            int endCharIndex,
            ref int index);

        /// <summary>
        /// tolerance is forwarded with the point. charIndex receives the index of the character at
        /// that position.
        /// </summary>
        [DllImport("FSDKDLL.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int VALLARO_GetCharIndexAtPos(
            IntPtr textPage,
            float x,
            float y,
            float tolerance,
            ref int charIndex);

        /// <summary>
        /// Selects count characters beginning at start and returns a selection handle that must be
        /// released separately.
        /// </summary>
        [DllImport("FSDKDLL.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int VALLARO_TextPageSelectByRange(
            IntPtr textPage,
            int start,
            int count,
            ref IntPtr textSelection);

        [DllImport("FSDKDLL.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int VALLARO_ReleaseTextSelection(
            IntPtr textSelection);

        /// <summary>
        /// Release text pages, searches and selections taken from this page before closing it,
        /// since they were created from its handle.
        /// </summary>
        [DllImport("FSDKDLL.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int VALLARO_ClosePage(IntPtr page);
    }
}
