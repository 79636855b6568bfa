using System;
using System.Runtime.InteropServices;
using Evviria;

namespace Evviria.PDF
{
    public sealed partial class TextPage
    {
        public unsafe int CountChars()
        {
            int count = 0;
            Globals.Util_SetErrorCodeFromGSDK(Globals.FSPDF_TextPage_CountChars((_FSPDF_TEXTPAGE*)g_hValue, &count));
            return count;
        }

        /// <summary>The text of a character range; a count of -1 reads to the end of the page.</summary>
        public unsafe string GetChars(CharRange range)
        {
            if (null == range)
            {
                Globals.Util_SetErrorCodeFromGSDK(-9);
                return null;
            }

            BStrHandle chars;
            Globals.FSCRT_BStr_Init((_FSCRT_BSTR*)&chars);
            int ret = Globals.FSPDF_TextPage_GetChars((_FSPDF_TEXTPAGE*)g_hValue, range.Start, range.Count, (_FSCRT_BSTR*)&chars);
            string text = (0 == ret) ? Globals.Util_Transform2String(*(_FSCRT_BSTR*)&chars) : null;
            Globals.ClearBStr(&chars);
            Globals.Util_SetErrorCodeFromGSDK(ret);
            return text;
        }

        public unsafe CharInfo GetCharInfo(int index)
        {
            _TEXTPAGE_CHARINFO_ info;
            int ret = Globals.FSPDF_TextPage_GetCharInfo((_FSPDF_TEXTPAGE*)g_hValue, index, &info);
            Globals.Util_SetErrorCodeFromGSDK(ret);
            return (0 == ret) ? new CharInfo(info.unicode, info.state, Globals.Util_Transform2RectF(info.bbox)) : null;
        }

        /// <summary>The index of the character at a point in page space (within tolerance points), or -1.</summary>
        public unsafe int GetCharIndexAtPos(float x, float y, float tolerance)
        {
            int index = -1;
            Globals.Util_SetErrorCodeFromGSDK(Globals.FSPDF_TextPage_GetCharIndexAtPos((_FSPDF_TEXTPAGE*)g_hValue, x, y, tolerance, &index));
            return index;
        }

        public unsafe TextSelection SelectByRange(CharRange range)
        {
            if (null == range)
            {
                Globals.Util_SetErrorCodeFromGSDK(-9);
                return null;
            }

            _FSPDF_TEXTSELECTION* selection = null;
            int ret = Globals.FSPDF_TextPage_SelectByRange((_FSPDF_TEXTPAGE*)g_hValue, range.Start, range.Count, &selection);
            Globals.Util_SetErrorCodeFromGSDK(ret);
            if (0 != ret || null == selection)
            {
                return null;
            }

            TextSelection result = new TextSelection();
            result.pointer = (Int64)selection;
            return result;
        }

        /// <summary>Start a search for a pattern from a character index; flags from <see cref="TextSearch.Flag"/>.</summary>
        public unsafe TextSearch StartSearch(string pattern, UInt32 flags, int startIndex)
        {
            if (string.IsNullOrEmpty(pattern))
            {
                Globals.Util_SetErrorCodeFromGSDK(-9);
                return null;
            }

            BStrHandle text;
            Globals.InitBStrFromString(&text, pattern);
            _FSPDF_TEXTSEARCH* search = null;
            int ret = Globals.FSPDF_TextPage_StartSearch((_FSPDF_TEXTPAGE*)g_hValue, (_FSCRT_BSTR*)&text, flags, startIndex, &search);
            Globals.ClearBStr(&text);
            Globals.Util_SetErrorCodeFromGSDK(ret);
            if (0 != ret || null == search)
            {
                return null;
            }

            TextSearch result = new TextSearch();
            result.pointer = (Int64)search;
            return result;
        }
    }

    public sealed partial class TextSearch
    {
        public enum Flag : uint
        {
            FXTEXT_MATCHCASE = 1,
            FXTEXT_MATCHWHOLEWORD = 2,
            FXTEXT_CONSECUTIVE = 4,
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool FindNext()
        {
            int found = 0;
            Globals.Util_SetErrorCodeFromGSDK(Globals.FSPDF_TextSearch_FindNext((_FSPDF_TEXTSEARCH*)g_hValue, &found));
            return 0 != found;
        }

        /// <summary>The selection of the current match.</summary>
        public unsafe TextSelection GetSelection()
        {
            _FSPDF_TEXTSELECTION* selection = null;
            int ret = Globals.FSPDF_TextSearch_GetSelection((_FSPDF_TEXTSEARCH*)g_hValue, &selection);
            Globals.Util_SetErrorCodeFromGSDK(ret);
            if (0 != ret || null == selection)
            {
                return null;
            }

            TextSelection result = new TextSelection();
            result.pointer = (Int64)selection;
            return result;
        }
    }

    public sealed partial class TextSelection
    {
        public unsafe int CountPieces()
        {
            int count = 0;
            Globals.Util_SetErrorCodeFromGSDK(Globals.FSPDF_TextSelection_CountPieces((_FSPDF_TEXTSELECTION*)g_hValue, &count));
            return count;
        }

        public unsafe RectF GetPieceRect(int index)
        {
            _FSCRT_RECTF rect;
            int ret = Globals.FSPDF_TextSelection_GetPieceRect((_FSPDF_TEXTSELECTION*)g_hValue, index, &rect);
            Globals.Util_SetErrorCodeFromGSDK(ret);
            return (0 == ret) ? Globals.Util_Transform2RectF(rect) : null;
        }

        public unsafe CharRange GetPieceCharRange(int index)
        {
            int start = 0;
            int count = 0;
            int ret = Globals.FSPDF_TextSelection_GetPieceCharRange((_FSPDF_TEXTSELECTION*)g_hValue, index, &start, &count);
            Globals.Util_SetErrorCodeFromGSDK(ret);
            return (0 == ret) ? new CharRange(start, count) : null;
        }

        public unsafe string GetChars()
        {
            BStrHandle chars;
            Globals.FSCRT_BStr_Init((_FSCRT_BSTR*)&chars);
            int ret = Globals.FSPDF_TextSelection_GetChars((_FSPDF_TEXTSELECTION*)g_hValue, (_FSCRT_BSTR*)&chars);
            string text = (0 == ret) ? Globals.Util_Transform2String(*(_FSCRT_BSTR*)&chars) : null;
            Globals.ClearBStr(&chars);
            Globals.Util_SetErrorCodeFromGSDK(ret);
            return text;
        }
    }
}
