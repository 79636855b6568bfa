using System;
using System.Runtime.InteropServices;
using Evviria.Common;
using Evviria;
using ErrorCode = Evviria.Common.Constants.e_ErrCodeNo;
using System.Security;

namespace Evviria.PDF
{
	/// <summary>
	/// The class to stand for character information in text object.
	/// </summary>
	public sealed class CharInfo
	{
        private uint fUnicode;
        private int fState;
        private RectF fBBox;
		
        /// <summary>
        /// Constructor of CharInfo.
        /// </summary>
        /// <param name="unicode">[in] The unicode value for a text character.</param>
        /// <param name="state">[in] The state of this text character. Please refer to VALLARO_CharState enumeration for details.</param>
        /// <param name="bbox">[in] The bounding box for a text character. It stands for a rectangular area where the character is located.</param>
        public CharInfo(uint unicode, int state, RectF bbox)
        {
            fUnicode = unicode;
            fState = state;
            fBBox = bbox;
        }

        /// <summary>
        /// The property of Unicode.
        /// </summary>
		public uint Unicode
		{
            get { return fUnicode; }
            set { fUnicode = value; }
		}
        /// <summary>
        /// The property of State.
        /// </summary>
		public int State
		{
			get { return fState; }
			set { fState = value; }
		}
        /// <summary>
        /// The property of BBox.
        /// </summary>
		public RectF BBox
		{
            get { return fBBox; }
            set { fBBox = value; }
		}
	}

    /// <summary>
    /// The class to stand for character range information, often used for text extraction or search.
    /// </summary>
    public sealed class CharRange
    {
        private int iStart;
        private int iCount;
        /// <summary>
        /// Constructor of CharRange.
        /// </summary>
        /// <param name="start">[in] The start character index of the whole text object;</param>
        /// <param name="count">[in] The count of the text object.</param>
        public CharRange(int start, int count)
        {
            iStart = start;
            iCount = count;
        }

        /// <summary>
        /// The property of Start;
        /// </summary>
        public int Start
        {
            get { return iStart; }
            set { iStart = value; }
        }
        /// <summary>
        /// The property of Count;
        /// </summary>
        public int Count
        {
            get { return iCount; }
            set { iCount = value; }
        }
    }

    /// <summary>
    /// <para>
    /// The text selection object (TextSelection) is an small object used to store the selected text within a page. You can add, subtract or test emptiness.
    /// </para>
    /// <para>
    /// User can perform the specified operation using the instance of this class. For example, text selection, text search when the user's finger is touching the device.
    /// </para>
    /// <para>
    /// If you want to reuse a destroyed text selection, please call [TextSelection::Release] to release it.
    /// </para>
    /// </summary>
    public sealed partial class TextSelection
    {
        private Int64 g_hValue = 0;
        /// <summary>
        /// Release the text selection object.
        /// </summary>
        /// <returns>True means succeed, false means failed.</returns>
        [SecuritySafeCritical]
        public bool Release()
        {
            if (0 != g_hValue)
            {
                int fileErrorCode = Globals.FSPDF_TextSelection_Release(g_hValue);
                if ((int)ErrorCode.e_ErrSuccess != fileErrorCode)
                {
                    Globals.Util_SetErrorCodeFromGSDK(fileErrorCode);
                    return false;
                }
                g_hValue = 0;
            }
            Globals.Util_SetErrorCodeFromGSDK((int)ErrorCode.e_ErrSuccess);
            return true;
        }
        /// <summary>
        /// Get the point member.
        /// </summary>
        public Int64 pointer
        {
            set
            {
                g_hValue = value;
            }
            get
            {
                return g_hValue;
            }
        }
        /// <summary>
        /// Constructor of the TextSelection.
        /// </summary>
        public TextSelection()
        {

        }
    }

    /// <summary>
	/// The text search object (TextSearch) provides features to search for specified text on a PDF page. Please refer to Evviria PDF SDK document for keyword like search. It is not an regular expression search.
    /// </summary>
    public sealed partial class TextSearch
	{
        private Int64 g_hValue = 0;
        /// <summary>
        /// Release the TextSearch excution context.
        /// </summary>
        /// <returns>True means succeed, false means failed.</returns>
        [SecuritySafeCritical]
        public bool Release()
		{
            if (0 != g_hValue)
            {
                int fileErrorCode = Globals.FSPDF_TextSearch_Release(g_hValue);
                if ((int)ErrorCode.e_ErrSuccess != fileErrorCode)
                {
                    Globals.Util_SetErrorCodeFromGSDK(fileErrorCode);
                    return false;
                }
                g_hValue = 0;
            }
            Globals.Util_SetErrorCodeFromGSDK((int)ErrorCode.e_ErrSuccess);
            return true;
		}
        /// <summary>
        /// Get the point member.
        /// </summary>
        public Int64 pointer
        {
            set
            {
                g_hValue = value;
            }
            get
            {
                return g_hValue;
            }
        }
        /// <summary>
        /// Constructor of the TextSearch.
        /// </summary>
        public TextSearch()
        {

        }
	}

    /// <summary>
	/// Text page is an object containing all information about text in a single PDF page. In Evviria PDF SDK, there is 1 to 1 correspondence between last time and a PDF page. That is to say, each TextPage instance is owned by exact one Page. Text page object is related with text information only. Do not load text page for non-contents PDF page.
    /// </summary>
    public sealed partial class TextPage
	{
        private Int64 g_hValue = 0;
        private Int64 g_hLinkValue = 0;
        [SecuritySafeCritical]
		public bool Release()
		{
            if (0 != g_hLinkValue)
            {
                int fileErrorCode = Globals.FSPDF_TextLink_Release(g_hLinkValue);
                if ((int)ErrorCode.e_ErrSuccess != fileErrorCode)
                {
                    Globals.Util_SetErrorCodeFromGSDK(fileErrorCode);
                    return false;
                }
                g_hLinkValue = 0;
            }
            if (0 != g_hValue)
            {
                int fileErrorCode = Globals.FSPDF_TextPage_Release(g_hValue);
                if ((int)ErrorCode.e_ErrSuccess != fileErrorCode)
                {
                    Globals.Util_SetErrorCodeFromGSDK(fileErrorCode);
                    return false;
                }
                g_hValue = 0;
            }
            Globals.Util_SetErrorCodeFromGSDK((int)ErrorCode.e_ErrSuccess);
            return true;
		}
        public Int64 pointer
        {
            set
            {
                g_hValue = value;
            }
            get
            {
                return g_hValue;
            }
        }
        public Int64 linkPointer
        {
            set
            {
                g_hLinkValue = value;
            }
            get
            {
                return g_hLinkValue;
            }
        }
        public TextPage()
        {

        }
    }
}
