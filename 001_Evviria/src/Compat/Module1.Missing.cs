// Module1's last error, its Int64-handle overloads, the string utilities and conversions, and the
// annotation getters and setters, over the engine functions Module1.cs declares.
using System.Collections.Generic;

internal unsafe partial class Module1
{
    internal static Evviria.ErrorCode gRet;

    // ---- Int64-handle overloads (callers hold engine handles as Int64) ----
    internal static int FSPDF_Doc_Close(long p) => FSPDF_Doc_Close((_FSCRT_DOCUMENT*)p);
    internal static int FSPDF_Page_LoadAnnots(long p) => FSPDF_Page_LoadAnnots((_FSCRT_PAGE*)p);
    internal static int FSPDF_Page_UnloadAnnots(long p) => FSPDF_Page_UnloadAnnots((_FSCRT_PAGE*)p);
    internal static int FSPDF_Page_Clear(long p) => FSPDF_Page_Clear((_FSCRT_PAGE*)p);
    internal static int FSPDF_TextPage_Release(long p) => FSPDF_TextPage_Release((_FSPDF_TEXTPAGE*)p);
    internal static int FSPDF_TextSearch_Release(long p) => FSPDF_TextSearch_Release((_FSPDF_TEXTSEARCH*)p);
    internal static int FSPDF_TextSelection_Release(long p) => FSPDF_TextSelection_Release((_FSPDF_TEXTSELECTION*)p);
    internal static int FSPDF_TextLink_Release(long p) => FSPDF_TextLink_Release((_FSPDF_TEXTLINK*)p);
    internal static int FSCRT_Font_Release(long p) => FSCRT_Font_Release((_FSCRT_FONT*)p);
    internal static void FSCRT_Memory_Free(long p) => FSCRT_Memory_Free((void*)p);
    internal static void DestroyPath(long p) => DestroyPath((CFSPDFPath*)p);
    internal static void ClearPathPoints(long p) => ClearPathPoints((CFSPDFPath*)p);
    internal static int AddPathPoint(long p, Evviria.PathPoint point) => AddPathPoint((CFSPDFPath*)p, point);
    internal static int RemovePathPoint(long p, int index) => RemovePathPoint((CFSPDFPath*)p, index);
    internal static int FSPDF_Signature_ClearData(long p) => FSPDF_Signature_ClearData((_FSPDF_SIGNATURE*)p);
    internal static int FSPDF_Signature_InitValue(long p) => FSPDF_Signature_InitValue((_FSPDF_SIGNATURE*)p);
    internal static int FSPDF_Signature_SetFlags(long p, uint flags) => FSPDF_Signature_SetFlags((_FSPDF_SIGNATURE*)p, flags);
    internal static int FSPDF_Signature_StartSign(long p, long file, long progress) => FSPDF_Signature_StartSign((_FSPDF_SIGNATURE*)p, (_FSCRT_FILE*)file, (_FSCRT_PROGRESS**)progress);
    internal static int FSPDF_Signature_SetFilter(long p, long s) => FSPDF_Signature_SetFilter((_FSPDF_SIGNATURE*)p, (_FSCRT_BSTR*)s);
    internal static int FSPDF_Signature_SetSubFilter(long p, long s) => FSPDF_Signature_SetSubFilter((_FSPDF_SIGNATURE*)p, (_FSCRT_BSTR*)s);
    internal static int FSPDF_Signature_SetSigner(long p, long s) => FSPDF_Signature_SetSigner((_FSPDF_SIGNATURE*)p, (_FSCRT_BSTR*)s);
    internal static int FSPDF_Signature_SetLocation(long p, long s) => FSPDF_Signature_SetLocation((_FSPDF_SIGNATURE*)p, (_FSCRT_BSTR*)s);
    internal static int FSPDF_Signature_SetReason(long p, long s) => FSPDF_Signature_SetReason((_FSPDF_SIGNATURE*)p, (_FSCRT_BSTR*)s);
    internal static int FSPDF_Signature_SetContactInfo(long p, long s) => FSPDF_Signature_SetContactInfo((_FSPDF_SIGNATURE*)p, (_FSCRT_BSTR*)s);
    internal static int FSPDF_Signature_SetDistinguishedName(long p, long s) => FSPDF_Signature_SetDistinguishedName((_FSPDF_SIGNATURE*)p, (_FSCRT_BSTR*)s);
    internal static int FSPDF_Signature_SetText(long p, long s) => FSPDF_Signature_SetText((_FSPDF_SIGNATURE*)p, (_FSCRT_BSTR*)s);

    // ---- strings: the engine's BSTR is UTF-8 ----
    internal static void Util_Transform2BStr(string str, _FSCRT_BSTR* bstr)
    {
        byte[] bytes = System.Text.Encoding.UTF8.GetBytes(str);
        fixed (byte* p = bytes)
        {
            FSCRT_BStr_Set(bstr, (sbyte*)p, (uint)bytes.Length);
        }
    }

    internal static string Util_Transform2String(_FSCRT_BSTR bstr)
    {
        if (null == bstr.str)
        {
            return null;
        }

        return new string(bstr.str, 0, (int)bstr.len, System.Text.Encoding.UTF8);
    }

    // String ids: 1 Contents, 2 Name (NM), 3 Title (T), 4 Subject, 5 Intent, 6 icon name (annotations);
    // 7 Filter, 8 SubFilter, 9 Signer, 10 Location, 11 Reason, 12 ContactInfo, 13 DN, 14 Text (signatures).
    internal static string Util_GetStringfromGSDK(long pointer, int id)
    {
        if (0 == pointer)
        {
            gRet = Evviria.ErrorCode.InvaildHandle;
            return null;
        }

        BStrHandle bstr;
        FSCRT_BStr_Init((_FSCRT_BSTR*)&bstr);
        _FSCRT_BSTR* s = (_FSCRT_BSTR*)&bstr;
        _FSCRT_ANNOT* a = (_FSCRT_ANNOT*)pointer;
        _FSPDF_SIGNATURE* g = (_FSPDF_SIGNATURE*)pointer;
        int iRet;
        switch (id)
        {
            case 1: iRet = FSPDF_Annot_GetContents(a, s); break;
            case 2: iRet = FSPDF_Annot_GetName(a, s); break;
            case 3: iRet = FSPDF_Annot_GetTitle(a, s); break;
            case 4: iRet = FSPDF_Annot_GetSubject(a, s); break;
            case 5: iRet = FSPDF_Annot_GetIntent(a, s); break;
            case 6: iRet = FSPDF_Annot_GetIconName(a, s); break;
            case 7: iRet = FSPDF_Signature_GetFilter(g, s); break;
            case 8: iRet = FSPDF_Signature_GetSubFilter(g, s); break;
            case 9: iRet = FSPDF_Signature_GetSigner(g, s); break;
            case 10: iRet = FSPDF_Signature_GetLocation(g, s); break;
            case 11: iRet = FSPDF_Signature_GetReason(g, s); break;
            case 12: iRet = FSPDF_Signature_GetContactInfo(g, s); break;
            case 13: iRet = FSPDF_Signature_GetDistinguishedName(g, s); break;
            case 14: iRet = FSPDF_Signature_GetText(g, s); break;
            default: iRet = -9; break;
        }

        string str = (0 == iRet) ? Util_Transform2String(*s) : null;
        ClearBStr(&bstr);
        Util_SetErrorCodeFromGSDK(iRet);
        return str;
    }

    internal static void Util_SetString2GSDK(long pointer, int id, string value)
    {
        if (6 >= id)
        {
            int iCheck = FSCRT_CheckAnnotFeature(null, 2);
            if (0 != iCheck)
            {
                Util_SetErrorCodeFromGSDK(iCheck);
                return;
            }
        }

        if (0 == pointer)
        {
            gRet = Evviria.ErrorCode.InvaildHandle;
            return;
        }

        BStrHandle bstr;
        InitBStrFromString(&bstr, value);
        _FSCRT_BSTR* s = (_FSCRT_BSTR*)&bstr;
        _FSCRT_ANNOT* a = (_FSCRT_ANNOT*)pointer;
        _FSPDF_SIGNATURE* g = (_FSPDF_SIGNATURE*)pointer;
        int iRet;
        switch (id)
        {
            case 1: iRet = FSPDF_Annot_SetContents(a, s); break;
            case 2: iRet = FSPDF_Annot_SetName(a, s); break;
            case 3: iRet = FSPDF_Annot_SetTitle(a, s); break;
            case 4: iRet = FSPDF_Annot_SetSubject(a, s); break;
            case 5: iRet = FSPDF_Annot_SetIntent(a, s); break;
            case 6: iRet = FSPDF_Annot_SetIconName(a, s); break;
            case 7: iRet = FSPDF_Signature_SetFilter(g, s); break;
            case 8: iRet = FSPDF_Signature_SetSubFilter(g, s); break;
            case 9: iRet = FSPDF_Signature_SetSigner(g, s); break;
            case 10: iRet = FSPDF_Signature_SetLocation(g, s); break;
            case 11: iRet = FSPDF_Signature_SetReason(g, s); break;
            case 12: iRet = FSPDF_Signature_SetContactInfo(g, s); break;
            case 13: iRet = FSPDF_Signature_SetDistinguishedName(g, s); break;
            case 14: iRet = FSPDF_Signature_SetText(g, s); break;
            default: iRet = -9; break;
        }

        ClearBStr(&bstr);
        Util_SetErrorCodeFromGSDK(iRet);
    }

    // ---- conversions ----
    internal static Evviria.RectF Util_Transform2RectF(_FSCRT_RECTF rect)
    {
        return new Evviria.RectF(rect.left, rect.top, rect.right, rect.bottom);
    }

    internal static _FSCRT_RECTF Util_Transform2GSDK_RectF(Evviria.RectF rect)
    {
        _FSCRT_RECTF r;
        r.left = rect.Left;
        r.bottom = rect.Bottom;
        r.right = rect.Right;
        r.top = rect.Top;
        return r;
    }

    internal static Evviria.DateTime Util_Transform2DateTime(_FSCRT_DATETIMEZONE dt)
    {
        return new Evviria.DateTime(dt.year, dt.month, dt.day, dt.hour, dt.minute, dt.second, dt.milliseconds, dt.tzHour, dt.tzMinute);
    }

    internal static _FSCRT_DATETIMEZONE Util_Transform2GSDK_DateTime(Evviria.DateTime dateTime)
    {
        _FSCRT_DATETIMEZONE dt;
        dt.year = dateTime.Year;
        dt.month = dateTime.Month;
        dt.day = dateTime.Day;
        dt.hour = dateTime.Hour;
        dt.minute = dateTime.Minute;
        dt.second = dateTime.Second;
        dt.milliseconds = dateTime.Milliseconds;
        dt.tzHour = dateTime.TzHour;
        dt.tzMinute = dateTime.TzMinute;
        return dt;
    }

    internal static Evviria.PDF.Destination transformDestination2UWP(_FSPDF_DESTDATA destData)
    {
        int iParamCount = 0;
        switch ((Evviria.PDF.ZoomMode)destData.zoomMode)
        {
            case Evviria.PDF.ZoomMode.Custom:
                iParamCount = 3;
                break;
            case Evviria.PDF.ZoomMode.FitWidth:
            case Evviria.PDF.ZoomMode.FitHeight:
            case Evviria.PDF.ZoomMode.FitBound:
            case Evviria.PDF.ZoomMode.FitVisibleWidth:
                iParamCount = 1;
                break;
            case Evviria.PDF.ZoomMode.FitRect:
                iParamCount = 4;
                break;
            default:
                break;
        }

        List<float> zoomParams = new List<float>();
        for (int i = 0; i < iParamCount; i++)
        {
            zoomParams.Add(destData.zoomParams[i]);
        }

        return new Evviria.PDF.Destination(destData.pageIndex, (Evviria.PDF.ZoomMode)destData.zoomMode, zoomParams);
    }

    // Action data read from the engine; the caller clears it.
    internal static Evviria.PDF.Action Util_Transform2Action(_FSPDF_ACTIONDATA* actionData)
    {
        Evviria.PDF.Action action = new Evviria.PDF.Action();
        if (null == actionData->actionData)
        {
            return action;
        }

        switch ((Evviria.PDF.ActionType)actionData->actionType)
        {
            case Evviria.PDF.ActionType.Goto:
                action.actionData = transformGotoAction2UWP((_FSPDF_ACTIONDATA_GOTO*)actionData->actionData);
                break;
            case Evviria.PDF.ActionType.URI:
                _FSPDF_ACTIONDATA_URI* uri = (_FSPDF_ACTIONDATA_URI*)actionData->actionData;
                action.actionData = new Evviria.PDF.URIAction(Util_Transform2String(uri->uri), 0 != uri->trackPosition);
                break;
            case Evviria.PDF.ActionType.ImportData:
                action.actionData = transformImportDataAction2UWP((_FSPDF_ACTIONDATA_IMPORTDATA*)actionData->actionData);
                break;
            case Evviria.PDF.ActionType.Javascript:
                action.actionData = transformJavascriptAction2UWP((_FSPDF_ACTIONDATA_JAVASCRIPT*)actionData->actionData);
                break;
            case Evviria.PDF.ActionType.Named:
                action.actionData = transformNamedAction2UWP((_FSPDF_ACTIONDATA_NAMED*)actionData->actionData);
                break;
            default:
                return action;
        }

        action.Type = (Evviria.PDF.ActionType)actionData->actionType;
        return action;
    }

    // Action data handed to the engine: the types Evviria can write (Goto, URI, Javascript, Named).
    internal static int Util_Transform2GSDK_Action(Evviria.PDF.Action action, _FSPDF_ACTIONDATA* actionData, void* data)
    {
        actionData->actionType = (int)action.Type;
        actionData->actionData = data;
        switch (action.Type)
        {
            case Evviria.PDF.ActionType.Goto:
                Evviria.PDF.Destination dest = ((Evviria.PDF.GotoAction)action.actionData).destination;
                if (0 == Util_CheckValid_Destination(dest))
                {
                    return -9;
                }
                _FSPDF_ACTIONDATA_GOTO* gotoData = (_FSPDF_ACTIONDATA_GOTO*)data;
                gotoData->destData.pageIndex = dest.PageIndex;
                gotoData->destData.zoomMode = (int)dest.ZoomMode;
                for (int i = 0; null != dest.Params && i < dest.Params.Count && i < 4; i++)
                {
                    gotoData->destData.zoomParams[i] = dest.Params[i];
                }
                return 0;
            case Evviria.PDF.ActionType.URI:
                Evviria.PDF.URIAction uriAction = (Evviria.PDF.URIAction)action.actionData;
                _FSPDF_ACTIONDATA_URI* uriData = (_FSPDF_ACTIONDATA_URI*)data;
                FSCRT_BStr_Init(&uriData->uri);
                Util_Transform2BStr(uriAction.Url ?? "", &uriData->uri);
                uriData->trackPosition = uriAction.MapPosition ? 1 : 0;
                return 0;
            case Evviria.PDF.ActionType.Javascript:
                FSCRT_BStr_Init((_FSCRT_BSTR*)data);
                Util_Transform2BStr(((Evviria.PDF.JavascriptAction)action.actionData).Javascript ?? "", (_FSCRT_BSTR*)data);
                return 0;
            case Evviria.PDF.ActionType.Named:
                FSCRT_BStr_Init((_FSCRT_BSTR*)data);
                Util_Transform2BStr(((Evviria.PDF.NamedAction)action.actionData).namedAction ?? "", (_FSCRT_BSTR*)data);
                return 0;
            default:
                return -16;
        }
    }

    internal static void Util_ClearGSDK_Action(Evviria.PDF.Action action, void* data)
    {
        switch (action.Type)
        {
            case Evviria.PDF.ActionType.URI:
                FSCRT_BStr_Clear(&((_FSPDF_ACTIONDATA_URI*)data)->uri);
                break;
            case Evviria.PDF.ActionType.Javascript:
            case Evviria.PDF.ActionType.Named:
                FSCRT_BStr_Clear((_FSCRT_BSTR*)data);
                break;
            default:
                break;
        }
    }

    // The annotation filter the engine takes: engine type names, comma-separated (empty = all).
    internal static string Util_Transform2GSDK_AnnotFilter(List<Evviria.PDF.Annotations.AnnotType> types)
    {
        List<string> names = new List<string>();
        if (null != types)
        {
            foreach (Evviria.PDF.Annotations.AnnotType type in types)
            {
                string name = Util_Transform2GSDK_AnnotType(type);
                if (null != name)
                {
                    names.Add(name);
                }
            }
        }

        return string.Join(",", names);
    }

    // ---- annotation objects ----
    internal static Evviria.PDF.Annotations.AnnotType FSPDF_AnnotUtil_GetType(_FSCRT_ANNOT* annot, int bNeedSetLastError)
    {
        BStrHandle bstr;
        FSCRT_BStr_Init((_FSCRT_BSTR*)&bstr);
        int iRet = FSPDF_Annot_GetType(annot, (_FSCRT_BSTR*)&bstr);
        Evviria.PDF.Annotations.AnnotType type = Evviria.PDF.Annotations.AnnotType.Unknown;
        if (0 == iRet)
        {
            string name = Util_Transform2String(*(_FSCRT_BSTR*)&bstr);
            foreach (Evviria.PDF.Annotations.AnnotType t in System.Enum.GetValues(typeof(Evviria.PDF.Annotations.AnnotType)))
            {
                if (null != name && name == Util_Transform2GSDK_AnnotType(t))
                {
                    type = t;
                    break;
                }
            }
        }

        ClearBStr(&bstr);
        if (0 != bNeedSetLastError)
        {
            Util_SetErrorCodeFromGSDK(iRet);
        }

        return type;
    }

    internal static Evviria.PDF.Annotations.AnnotType FSPDF_AnnotUtil_GetType(long annotPointer, int bNeedSetLastError)
    {
        if (0 == annotPointer)
        {
            gRet = Evviria.ErrorCode.InvaildHandle;
            return Evviria.PDF.Annotations.AnnotType.Unknown;
        }

        return FSPDF_AnnotUtil_GetType((_FSCRT_ANNOT*)annotPointer, bNeedSetLastError);
    }

    // Markup annotations (PDF 1.7, 12.5.6.2); those that take a popup leave out FreeText and Sound.
    internal static int Util_IsMarkupAnnot(Evviria.PDF.Annotations.AnnotType type, int bJudgeSupportPopup)
    {
        switch (type)
        {
            case Evviria.PDF.Annotations.AnnotType.FreeText:
            case Evviria.PDF.Annotations.AnnotType.Sound:
                return (0 != bJudgeSupportPopup) ? 0 : 1;
            case Evviria.PDF.Annotations.AnnotType.Text:
            case Evviria.PDF.Annotations.AnnotType.Line:
            case Evviria.PDF.Annotations.AnnotType.Square:
            case Evviria.PDF.Annotations.AnnotType.Circle:
            case Evviria.PDF.Annotations.AnnotType.Polygon:
            case Evviria.PDF.Annotations.AnnotType.PolyLine:
            case Evviria.PDF.Annotations.AnnotType.Highlight:
            case Evviria.PDF.Annotations.AnnotType.Underline:
            case Evviria.PDF.Annotations.AnnotType.Squiggly:
            case Evviria.PDF.Annotations.AnnotType.StrikeOut:
            case Evviria.PDF.Annotations.AnnotType.Stamp:
            case Evviria.PDF.Annotations.AnnotType.Caret:
            case Evviria.PDF.Annotations.AnnotType.Ink:
            case Evviria.PDF.Annotations.AnnotType.FileAttachment:
                return 1;
            default:
                return 0;
        }
    }

    internal static int Util_IsCalloutFreeText(long annotPointer)
    {
        if (Evviria.PDF.Annotations.AnnotType.FreeText != FSPDF_AnnotUtil_GetType(annotPointer, 0))
        {
            return 0;
        }

        BStrHandle bstr;
        FSCRT_BStr_Init((_FSCRT_BSTR*)&bstr);
        int iRet = FSPDF_Annot_GetIntent((_FSCRT_ANNOT*)annotPointer, (_FSCRT_BSTR*)&bstr);
        string intent = (0 == iRet) ? Util_Transform2String(*(_FSCRT_BSTR*)&bstr) : null;
        ClearBStr(&bstr);
        return ("FreeTextCallout" == intent) ? 1 : 0;
    }

    // The Evviria object for an engine annotation, by its type.
    internal static Evviria.PDF.Annotations.IAnnot Util_CreateAnnot(_FSCRT_ANNOT* annot)
    {
        if (null == annot)
        {
            return null;
        }

        Evviria.PDF.Annotations.IAnnot obj;
        Evviria.PDF.Annotations.AnnotType type = FSPDF_AnnotUtil_GetType(annot, 0);
        switch (type)
        {
            case Evviria.PDF.Annotations.AnnotType.Text: obj = new Evviria.PDF.Annotations.Note(); break;
            case Evviria.PDF.Annotations.AnnotType.FreeText: obj = new Evviria.PDF.Annotations.FreeText(); break;
            case Evviria.PDF.Annotations.AnnotType.Circle: obj = new Evviria.PDF.Annotations.Circle(); break;
            case Evviria.PDF.Annotations.AnnotType.Highlight: obj = new Evviria.PDF.Annotations.Highlight(); break;
            case Evviria.PDF.Annotations.AnnotType.Underline: obj = new Evviria.PDF.Annotations.Underline(); break;
            case Evviria.PDF.Annotations.AnnotType.StrikeOut: obj = new Evviria.PDF.Annotations.StrikeOut(); break;
            case Evviria.PDF.Annotations.AnnotType.Squiggly: obj = new Evviria.PDF.Annotations.Squiggly(); break;
            case Evviria.PDF.Annotations.AnnotType.Polygon: obj = new Evviria.PDF.Annotations.Polygon(); break;
            case Evviria.PDF.Annotations.AnnotType.PolyLine: obj = new Evviria.PDF.Annotations.PolyLine(); break;
            case Evviria.PDF.Annotations.AnnotType.FileAttachment: obj = new Evviria.PDF.Annotations.FileAttachment(); break;
            case Evviria.PDF.Annotations.AnnotType.Popup: obj = new Evviria.PDF.Annotations.Popup(); break;
            case Evviria.PDF.Annotations.AnnotType.Link: obj = new Evviria.PDF.Annotations.Link(); break;
            default:
                obj = (0 != Util_IsMarkupAnnot(type, 0)) ? (Evviria.PDF.Annotations.IAnnot)new Evviria.PDF.Annotations.Markup() : new Evviria.PDF.Annotations.Annot();
                break;
        }

        obj.pointer = (long)annot;
        return obj;
    }

    internal static Evviria.PDF.Annotations.Note Util_CreateNote(_FSCRT_ANNOT* annot)
    {
        if (null == annot)
        {
            return null;
        }

        Evviria.PDF.Annotations.Note note = new Evviria.PDF.Annotations.Note();
        note.pointer = (long)annot;
        return note;
    }

    // ---- annotation getters ----
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool FSPDF_AnnotUtil_IsMarkup(long annotPointer)
    {
        if (0 == annotPointer)
        {
            gRet = Evviria.ErrorCode.InvaildHandle;
            return false;
        }

        return 0 != Util_IsMarkupAnnot((_FSCRT_ANNOT*)annotPointer, 0, 1);
    }

    internal static Evviria.DateTime FSPDF_AnnotUtil_GetModifiedTime(long annotPointer)
    {
        if (0 == annotPointer)
        {
            gRet = Evviria.ErrorCode.InvaildHandle;
            return null;
        }

        _FSCRT_DATETIMEZONE dt;
        int iRet = FSPDF_Annot_GetModifiedDateTime((_FSCRT_ANNOT*)annotPointer, &dt);
        Util_SetErrorCodeFromGSDK(iRet);
        return (0 == iRet) ? Util_Transform2DateTime(dt) : null;
    }

    internal static Evviria.DateTime FSPDF_AnnotUtil_GetCreationTime(long annotPointer)
    {
        if (0 == annotPointer)
        {
            gRet = Evviria.ErrorCode.InvaildHandle;
            return null;
        }

        _FSCRT_DATETIMEZONE dt;
        int iRet = FSPDF_Annot_GetCreationDateTime((_FSCRT_ANNOT*)annotPointer, &dt);
        Util_SetErrorCodeFromGSDK(iRet);
        return (0 == iRet) ? Util_Transform2DateTime(dt) : null;
    }

    internal static uint FSPDF_AnnotUtil_GetFlags(long annotPointer)
    {
        if (0 == annotPointer)
        {
            gRet = Evviria.ErrorCode.InvaildHandle;
            return 0;
        }

        uint flags = 0;
        Util_SetErrorCodeFromGSDK(FSPDF_Annot_GetFlags((_FSCRT_ANNOT*)annotPointer, &flags));
        return flags;
    }

    internal static Evviria.RectF FSPDF_AnnotUtil_GetRect(long annotPointer)
    {
        if (0 == annotPointer)
        {
            gRet = Evviria.ErrorCode.InvaildHandle;
            return null;
        }

        _FSCRT_RECTF rect;
        int iRet = FSPDF_Annot_GetRect((_FSCRT_ANNOT*)annotPointer, &rect);
        Util_SetErrorCodeFromGSDK(iRet);
        return (0 == iRet) ? Util_Transform2RectF(rect) : null;
    }

    internal static Evviria.PDF.Annotations.BorderInfo FSPDF_AnnotUtil_GetBorderInfo(long annotPointer)
    {
        if (0 == annotPointer)
        {
            gRet = Evviria.ErrorCode.InvaildHandle;
            return null;
        }

        _FSPDF_ANNOTBORDER border;
        int iRet = FSPDF_Annot_GetBorder((_FSCRT_ANNOT*)annotPointer, &border);
        Util_SetErrorCodeFromGSDK(iRet);
        if (0 != iRet)
        {
            return null;
        }

        List<float> dashes = null;
        if (0 < border.dashCount)
        {
            dashes = new List<float>();
            for (int i = 0; i < border.dashCount && i < 16; i++)
            {
                dashes.Add(border.dashes[i]);
            }
        }

        return new Evviria.PDF.Annotations.BorderInfo(border.color, border.width, (Evviria.PDF.Annotations.BorderStyle)border.style,
                                                      border.cloudIntensity, border.dashPhase, dashes);
    }

    internal static float FSPDF_AnnotUtil_GetOpacity(long annotPointer)
    {
        if (0 == annotPointer)
        {
            gRet = Evviria.ErrorCode.InvaildHandle;
            return 0f;
        }

        float opacity = 0f;
        Util_SetErrorCodeFromGSDK(FSPDF_Annot_GetOpacity((_FSCRT_ANNOT*)annotPointer, &opacity));
        return opacity;
    }

    internal static Evviria.PDF.Annotations.Popup FSPDF_AnnotUtil_GetPopup(long annotPointer)
    {
        if (0 == annotPointer)
        {
            gRet = Evviria.ErrorCode.InvaildHandle;
            return null;
        }

        _FSCRT_ANNOT* popup = null;
        int iRet = FSPDF_Annot_GetPopup((_FSCRT_ANNOT*)annotPointer, &popup);
        Util_SetErrorCodeFromGSDK(iRet);
        if (0 != iRet || null == popup)
        {
            return null;
        }

        Evviria.PDF.Annotations.Popup result = new Evviria.PDF.Annotations.Popup();
        result.pointer = (long)popup;
        return result;
    }

    internal static int FSPDF_AnnotUtil_CountStateAnnots(long annotPointer, int stateModel)
    {
        if (0 == annotPointer)
        {
            gRet = Evviria.ErrorCode.InvaildHandle;
            return 0;
        }

        int count = 0;
        Util_SetErrorCodeFromGSDK(FSPDF_Annot_CountStateAnnots((_FSCRT_ANNOT*)annotPointer, Util_TransformMacros2GSDK_StateModel(stateModel), &count));
        return count;
    }

    internal static Evviria.PDF.Annotations.Note FSPDF_AnnotUtil_GetStateAnnot(long annotPointer, int stateModel, int index)
    {
        if (0 == annotPointer)
        {
            gRet = Evviria.ErrorCode.InvaildHandle;
            return null;
        }

        _FSCRT_ANNOT* state = null;
        int iRet = FSPDF_Annot_GetStateAnnot((_FSCRT_ANNOT*)annotPointer, Util_TransformMacros2GSDK_StateModel(stateModel), index, &state);
        Util_SetErrorCodeFromGSDK(iRet);
        return (0 == iRet) ? Util_CreateNote(state) : null;
    }

    internal static int FSPDF_AnnotUtil_CountReplies(long annotPointer)
    {
        if (0 == annotPointer)
        {
            gRet = Evviria.ErrorCode.InvaildHandle;
            return 0;
        }

        int count = 0;
        Util_SetErrorCodeFromGSDK(FSPDF_Annot_CountReplies((_FSCRT_ANNOT*)annotPointer, &count));
        return count;
    }

    internal static Evviria.PDF.Annotations.Note FSPDF_AnnotUtil_GetReply(long annotPointer, int index)
    {
        if (0 == annotPointer)
        {
            gRet = Evviria.ErrorCode.InvaildHandle;
            return null;
        }

        _FSCRT_ANNOT* reply = null;
        int iRet = FSPDF_Annot_GetReply((_FSCRT_ANNOT*)annotPointer, index, &reply);
        Util_SetErrorCodeFromGSDK(iRet);
        return (0 == iRet) ? Util_CreateNote(reply) : null;
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool FSPDF_AnnotUtil_IsGrouped(long annotPointer)
    {
        if (0 == annotPointer)
        {
            gRet = Evviria.ErrorCode.InvaildHandle;
            return false;
        }

        int bGrouped = 0;
        Util_SetErrorCodeFromGSDK(FSPDF_Annot_IsGrouped((_FSCRT_ANNOT*)annotPointer, &bGrouped));
        return 0 != bGrouped;
    }

    internal static Evviria.PDF.Annotations.IMarkup FSPDF_AnnotUtil_GetGroupHeader(long annotPointer)
    {
        if (0 == annotPointer)
        {
            gRet = Evviria.ErrorCode.InvaildHandle;
            return null;
        }

        _FSCRT_ANNOT* header = null;
        int iRet = FSPDF_Annot_GetGroupHeader((_FSCRT_ANNOT*)annotPointer, &header);
        Util_SetErrorCodeFromGSDK(iRet);
        return (0 == iRet) ? Util_CreateAnnot(header) as Evviria.PDF.Annotations.IMarkup : null;
    }

    internal static List<Evviria.PDF.Annotations.IMarkup> FSPDF_AnnotUtil_GetGroupElements(long annotPointer)
    {
        if (0 == annotPointer)
        {
            gRet = Evviria.ErrorCode.InvaildHandle;
            return null;
        }

        int count = 0;
        int iRet = FSPDF_Annot_GetGroupElements((_FSCRT_ANNOT*)annotPointer, null, &count);
        if (0 != iRet || 0 >= count)
        {
            Util_SetErrorCodeFromGSDK(iRet);
            return null;
        }

        _FSCRT_ANNOT*[] elements = new _FSCRT_ANNOT*[count];
        fixed (_FSCRT_ANNOT** p = elements)
        {
            iRet = FSPDF_Annot_GetGroupElements((_FSCRT_ANNOT*)annotPointer, p, &count);
        }

        Util_SetErrorCodeFromGSDK(iRet);
        if (0 != iRet)
        {
            return null;
        }

        List<Evviria.PDF.Annotations.IMarkup> list = new List<Evviria.PDF.Annotations.IMarkup>();
        for (int i = 0; i < count; i++)
        {
            list.Add(Util_CreateAnnot(elements[i]) as Evviria.PDF.Annotations.IMarkup);
        }

        return list;
    }

    internal static List<Evviria.PointF> FSPDF_AnnotUtil_GetQuadPoints(long annotPointer)
    {
        if (0 == annotPointer)
        {
            gRet = Evviria.ErrorCode.InvaildHandle;
            return null;
        }

        int count = 0;
        int iRet = FSPDF_Annot_GetQuadPoints((_FSCRT_ANNOT*)annotPointer, null, &count);
        if (0 != iRet || 0 >= count)
        {
            Util_SetErrorCodeFromGSDK(iRet);
            return null;
        }

        _FSCRT_QUADPOINTSF[] quads = new _FSCRT_QUADPOINTSF[count];
        fixed (_FSCRT_QUADPOINTSF* p = quads)
        {
            iRet = FSPDF_Annot_GetQuadPoints((_FSCRT_ANNOT*)annotPointer, p, &count);
        }

        Util_SetErrorCodeFromGSDK(iRet);
        if (0 != iRet)
        {
            return null;
        }

        List<Evviria.PointF> points = new List<Evviria.PointF>();
        for (int i = 0; i < count; i++)
        {
            points.Add(new Evviria.PointF(quads[i].x1, quads[i].y1));
            points.Add(new Evviria.PointF(quads[i].x2, quads[i].y2));
            points.Add(new Evviria.PointF(quads[i].x3, quads[i].y3));
            points.Add(new Evviria.PointF(quads[i].x4, quads[i].y4));
        }

        return points;
    }

    internal static uint FSPDF_AnnotUtil_GetColor(long annotPointer, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool bFill)
    {
        if (0 == annotPointer)
        {
            gRet = Evviria.ErrorCode.InvaildHandle;
            return 0;
        }

        uint color = 0;
        Util_SetErrorCodeFromGSDK(FSPDF_Annot_GetColor((_FSCRT_ANNOT*)annotPointer, bFill ? 1 : 0, &color));
        return color;
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool FSPDF_AnnotUtil_GetOpenStatus(long annotPointer)
    {
        if (0 == annotPointer)
        {
            gRet = Evviria.ErrorCode.InvaildHandle;
            return false;
        }

        int status = 0;
        Util_SetErrorCodeFromGSDK(FSPDF_Annot_GetOpenStatus((_FSCRT_ANNOT*)annotPointer, &status));
        return 0 != status;
    }

    internal static Evviria.PDF.Annotations.State FSPDF_AnnotUtil_GetState(long annotPointer)
    {
        if (0 == annotPointer)
        {
            gRet = Evviria.ErrorCode.InvaildHandle;
            return Evviria.PDF.Annotations.State.Undefined;
        }

        int stateModel = -1;
        int state = -1;
        int iRet = FSPDF_Annot_GetState((_FSCRT_ANNOT*)annotPointer, &stateModel, &state);
        Util_SetErrorCodeFromGSDK(iRet);
        return (0 == iRet) ? Util_TransformMacrosFromGSDK_State(stateModel, state) : Evviria.PDF.Annotations.State.Undefined;
    }

    internal static Evviria.PDF.Annotations.HighlightingMode FSPDF_AnnotUtil_GetHighlightingMode(long annotPointer)
    {
        if (0 == annotPointer)
        {
            gRet = Evviria.ErrorCode.InvaildHandle;
            return Evviria.PDF.Annotations.HighlightingMode.None;
        }

        int mode = 0;
        Util_SetErrorCodeFromGSDK(FSPDF_Annot_GetHighlightingMode((_FSCRT_ANNOT*)annotPointer, &mode));
        return (Evviria.PDF.Annotations.HighlightingMode)mode;
    }

    internal static int FSPDF_AnnotUtil_CountActions(long annotPointer, Evviria.PDF.Annotations.ActionTrigger trigger)
    {
        if (0 == annotPointer)
        {
            gRet = Evviria.ErrorCode.InvaildHandle;
            return 0;
        }

        int count = 0;
        Util_SetErrorCodeFromGSDK(FSPDF_Annot_CountActions((_FSCRT_ANNOT*)annotPointer, (int)trigger, &count));
        return count;
    }

    internal static Evviria.PDF.Action FSPDF_AnnotUtil_GetAction(long annotPointer, Evviria.PDF.Annotations.ActionTrigger trigger, int index)
    {
        if (0 == annotPointer)
        {
            gRet = Evviria.ErrorCode.InvaildHandle;
            return null;
        }

        _FSPDF_ACTIONDATA actionData;
        FSPDF_ActionData_Init(&actionData);
        int iRet = FSPDF_Annot_GetAction((_FSCRT_ANNOT*)annotPointer, (int)trigger, index, &actionData);
        Evviria.PDF.Action action = (0 == iRet) ? Util_Transform2Action(&actionData) : null;
        FSPDF_ActionData_Clear(&actionData);
        Util_SetErrorCodeFromGSDK(iRet);
        return action;
    }

    internal static List<string> FSPDF_AnnotUtil_GetLineEndingStyles(long annotPointer, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool bLine)
    {
        if (0 == annotPointer)
        {
            gRet = Evviria.ErrorCode.InvaildHandle;
            return null;
        }

        BStrHandle starting;
        BStrHandle ending;
        FSCRT_BStr_Init((_FSCRT_BSTR*)&starting);
        FSCRT_BStr_Init((_FSCRT_BSTR*)&ending);
        int iRet = FSPDF_Annot_GetLineEndingStyles((_FSCRT_ANNOT*)annotPointer, (_FSCRT_BSTR*)&starting, (_FSCRT_BSTR*)&ending);
        List<string> styles = null;
        if (0 == iRet)
        {
            styles = new List<string>();
            styles.Add(Util_Transform2String(*(_FSCRT_BSTR*)&starting));
            styles.Add(Util_Transform2String(*(_FSCRT_BSTR*)&ending));
        }

        ClearBStr(&starting);
        ClearBStr(&ending);
        Util_SetErrorCodeFromGSDK(iRet);
        return styles;
    }

    internal static Evviria.PDF.DefaultAppearance FSPDF_AnnotUtil_GetDefaultAppearance(long annotPointer)
    {
        if (0 == annotPointer)
        {
            gRet = Evviria.ErrorCode.InvaildHandle;
            return null;
        }

        _FSPDF_DEFAULTAPPEARANCE da;
        int iRet = FSPDF_Annot_GetDefaultAppearance((_FSCRT_ANNOT*)annotPointer, &da);
        Util_SetErrorCodeFromGSDK(iRet);
        if (0 != iRet)
        {
            return null;
        }

        Evviria.Font font = new Evviria.Font();
        font.pointer = (long)da.font;
        return new Evviria.PDF.DefaultAppearance(da.flags, font, da.fontSize, da.textColor,
                                                 new Evviria.Matrix(da.textMatrix.a, da.textMatrix.b, da.textMatrix.c, da.textMatrix.d, da.textMatrix.e, da.textMatrix.f));
    }

    internal static List<Evviria.PointF> FSPDF_AnnotUtil_GetCalloutLinePoints(long annotPointer)
    {
        if (0 == annotPointer)
        {
            gRet = Evviria.ErrorCode.InvaildHandle;
            return null;
        }

        float x1, y1, x2, y2, x3, y3;
        int iRet = FSPDF_Annot_GetCalloutLinePoints((_FSCRT_ANNOT*)annotPointer, &x1, &y1, &x2, &y2, &x3, &y3);
        Util_SetErrorCodeFromGSDK(iRet);
        if (0 != iRet)
        {
            return null;
        }

        return new List<Evviria.PointF> { new Evviria.PointF(x1, y1), new Evviria.PointF(x2, y2), new Evviria.PointF(x3, y3) };
    }

    internal static int FSPDF_AnnotUtil_GetAlignment(long annotPointer)
    {
        if (0 == annotPointer)
        {
            gRet = Evviria.ErrorCode.InvaildHandle;
            return 0;
        }

        int alignment = 0;
        Util_SetErrorCodeFromGSDK(FSPDF_Annot_GetAlignment((_FSCRT_ANNOT*)annotPointer, &alignment));
        return alignment;
    }

    internal static List<Evviria.PointF> FSPDF_AnnotUtil_GetVertices(long annotPointer)
    {
        if (0 == annotPointer)
        {
            gRet = Evviria.ErrorCode.InvaildHandle;
            return null;
        }

        int count = 0;
        int iRet = FSPDF_Annot_GetVertices((_FSCRT_ANNOT*)annotPointer, null, &count);
        if (0 != iRet || 0 >= count)
        {
            Util_SetErrorCodeFromGSDK(iRet);
            return null;
        }

        float[] coords = new float[count * 2];
        fixed (float* p = coords)
        {
            iRet = FSPDF_Annot_GetVertices((_FSCRT_ANNOT*)annotPointer, p, &count);
        }

        Util_SetErrorCodeFromGSDK(iRet);
        if (0 != iRet)
        {
            return null;
        }

        List<Evviria.PointF> vertices = new List<Evviria.PointF>();
        for (int i = 0; i < count; i++)
        {
            vertices.Add(new Evviria.PointF(coords[2 * i], coords[2 * i + 1]));
        }

        return vertices;
    }

    internal static Evviria.PDF.Attachment FSPDF_AnnotUtil_GetAttachment(long annotPointer)
    {
        if (0 == annotPointer)
        {
            gRet = Evviria.ErrorCode.InvaildHandle;
            return null;
        }

        _FSPDF_ATTACHMENT* attachment = null;
        int iRet = FSPDF_Annot_GetAttachment((_FSCRT_ANNOT*)annotPointer, &attachment);
        Util_SetErrorCodeFromGSDK(iRet);
        if (0 != iRet || null == attachment)
        {
            return null;
        }

        Evviria.PDF.Attachment result = new Evviria.PDF.Attachment();
        result.pointer = (long)attachment;
        return result;
    }

    // ---- annotation setters (each behind the annotation feature check, as Module1.cs's setters) ----
    internal static void FSPDF_AnnotUtil_SetModifiedTime(long annotPointer, Evviria.DateTime modifiedTime)
    {
        int iRet = FSCRT_CheckAnnotFeature(null, 2);
        if (0 != iRet)
        {
            Util_SetErrorCodeFromGSDK(iRet);
            return;
        }
        else if (0 == annotPointer)
        {
            gRet = Evviria.ErrorCode.InvaildHandle;
            return;
        }
        else if (null == modifiedTime)
        {
            Util_SetErrorCodeFromGSDK(-9);
            return;
        }

        _FSCRT_DATETIMEZONE dt = Util_Transform2GSDK_DateTime(modifiedTime);
        Util_SetErrorCodeFromGSDK(FSPDF_Annot_SetModifiedDateTime((_FSCRT_ANNOT*)annotPointer, &dt));
    }

    internal static void FSPDF_AnnotUtil_SetCreationTime(long annotPointer, Evviria.DateTime creationTime)
    {
        int iRet = FSCRT_CheckAnnotFeature(null, 2);
        if (0 != iRet)
        {
            Util_SetErrorCodeFromGSDK(iRet);
            return;
        }
        else if (0 == annotPointer)
        {
            gRet = Evviria.ErrorCode.InvaildHandle;
            return;
        }
        else if (null == creationTime)
        {
            Util_SetErrorCodeFromGSDK(-9);
            return;
        }

        _FSCRT_DATETIMEZONE dt = Util_Transform2GSDK_DateTime(creationTime);
        Util_SetErrorCodeFromGSDK(FSPDF_Annot_SetCreationDateTime((_FSCRT_ANNOT*)annotPointer, &dt));
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool FSPDF_AnnotUtil_Move(long annotPointer, Evviria.RectF rect)
    {
        int iRet = FSCRT_CheckAnnotFeature(null, 2);
        if (0 != iRet)
        {
            Util_SetErrorCodeFromGSDK(iRet);
            return false;
        }
        else if (0 == annotPointer)
        {
            gRet = Evviria.ErrorCode.InvaildHandle;
            return false;
        }
        else if (null == rect)
        {
            Util_SetErrorCodeFromGSDK(-9);
            return false;
        }

        _FSCRT_RECTF r = Util_Transform2GSDK_RectF(rect);
        int iSdkRet = FSPDF_Annot_Move((_FSCRT_ANNOT*)annotPointer, &r);
        Util_SetErrorCodeFromGSDK(iSdkRet);
        return (0 == iSdkRet) ? true : false;
    }

    internal static void FSPDF_AnnotUtil_SetBorderInfo(long annotPointer, Evviria.PDF.Annotations.BorderInfo border)
    {
        int iRet = FSCRT_CheckAnnotFeature(null, 2);
        if (0 != iRet)
        {
            Util_SetErrorCodeFromGSDK(iRet);
            return;
        }
        else if (0 == annotPointer)
        {
            gRet = Evviria.ErrorCode.InvaildHandle;
            return;
        }
        else if (null == border)
        {
            Util_SetErrorCodeFromGSDK(-9);
            return;
        }

        _FSPDF_ANNOTBORDER b;
        b.color = border.Color;
        b.width = border.Width;
        b.style = (int)border.Style;
        b.cloudIntensity = border.CloudIntensity;
        b.dashPhase = border.DashPhase;
        b.dashCount = 0;
        if (null != border.DashPatterns)
        {
            for (int i = 0; i < border.DashPatterns.Count && i < 16; i++)
            {
                b.dashes[i] = border.DashPatterns[i];
                b.dashCount = i + 1;
            }
        }

        Util_SetErrorCodeFromGSDK(FSPDF_Annot_SetBorder((_FSCRT_ANNOT*)annotPointer, &b));
    }

    internal static void FSPDF_AnnotUtil_SetQuadPoints(long annotPointer, List<Evviria.PointF> quadPoints)
    {
        int iRet = FSCRT_CheckAnnotFeature(null, 2);
        if (0 != iRet)
        {
            Util_SetErrorCodeFromGSDK(iRet);
            return;
        }
        else if (0 == annotPointer)
        {
            gRet = Evviria.ErrorCode.InvaildHandle;
            return;
        }
        else if (null == quadPoints || 0 == quadPoints.Count || 0 != quadPoints.Count % 4)
        {
            Util_SetErrorCodeFromGSDK(-9);
            return;
        }

        int count = quadPoints.Count / 4;
        _FSCRT_QUADPOINTSF[] quads = new _FSCRT_QUADPOINTSF[count];
        for (int i = 0; i < count; i++)
        {
            quads[i].x1 = quadPoints[4 * i].X;
            quads[i].y1 = quadPoints[4 * i].Y;
            quads[i].x2 = quadPoints[4 * i + 1].X;
            quads[i].y2 = quadPoints[4 * i + 1].Y;
            quads[i].x3 = quadPoints[4 * i + 2].X;
            quads[i].y3 = quadPoints[4 * i + 2].Y;
            quads[i].x4 = quadPoints[4 * i + 3].X;
            quads[i].y4 = quadPoints[4 * i + 3].Y;
        }

        fixed (_FSCRT_QUADPOINTSF* p = quads)
        {
            Util_SetErrorCodeFromGSDK(FSPDF_Annot_SetQuadPoints((_FSCRT_ANNOT*)annotPointer, p, count));
        }
    }

    internal static void FSPDF_AnnotUtil_SetVertices(long annotPointer, List<Evviria.PointF> vertices)
    {
        int iRet = FSCRT_CheckAnnotFeature(null, 2);
        if (0 != iRet)
        {
            Util_SetErrorCodeFromGSDK(iRet);
            return;
        }
        else if (0 == annotPointer)
        {
            gRet = Evviria.ErrorCode.InvaildHandle;
            return;
        }
        else if (null == vertices || 0 == vertices.Count)
        {
            Util_SetErrorCodeFromGSDK(-9);
            return;
        }

        float[] coords = new float[vertices.Count * 2];
        for (int i = 0; i < vertices.Count; i++)
        {
            coords[2 * i] = vertices[i].X;
            coords[2 * i + 1] = vertices[i].Y;
        }

        fixed (float* p = coords)
        {
            Util_SetErrorCodeFromGSDK(FSPDF_Annot_SetVertices((_FSCRT_ANNOT*)annotPointer, p, vertices.Count));
        }
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool FSPDF_AnnotUtil_ResetApppearance(long annotPointer)
    {
        int iRet = FSCRT_CheckAnnotFeature(null, 2);
        if (0 != iRet)
        {
            Util_SetErrorCodeFromGSDK(iRet);
            return false;
        }
        else if (0 == annotPointer)
        {
            gRet = Evviria.ErrorCode.InvaildHandle;
            return false;
        }

        int iSdkRet = FSPDF_Annot_ResetAppearance((_FSCRT_ANNOT*)annotPointer);
        Util_SetErrorCodeFromGSDK(iSdkRet);
        return (0 == iSdkRet) ? true : false;
    }

    internal static Evviria.PDF.Annotations.Note FSPDF_AnnotUtil_AddState(long annotPointer, Evviria.PDF.Annotations.State state)
    {
        int iRet = FSCRT_CheckAnnotFeature(null, 2);
        if (0 != iRet)
        {
            Util_SetErrorCodeFromGSDK(iRet);
            return null;
        }
        else if (0 == annotPointer)
        {
            gRet = Evviria.ErrorCode.InvaildHandle;
            return null;
        }
        else if (1 > ((int)state) ||
                7 < ((int)state))
        {
            Util_SetErrorCodeFromGSDK(-9);
            return null;
        }

        _FSCRT_ANNOT* stateAnnot = null;
        int iSdkRet = FSPDF_Annot_AddState((_FSCRT_ANNOT*)annotPointer, Util_GetStateModelByState(state), Util_TransformMacros2GSDK_State(state), &stateAnnot);
        Util_SetErrorCodeFromGSDK(iSdkRet);
        return (0 == iSdkRet) ? Util_CreateNote(stateAnnot) : null;
    }

    internal static Evviria.PDF.Annotations.Note FSPDF_AnnotUtil_AddReply(long annotPointer)
    {
        int iRet = FSCRT_CheckAnnotFeature(null, 2);
        if (0 != iRet)
        {
            Util_SetErrorCodeFromGSDK(iRet);
            return null;
        }
        else if (0 == annotPointer)
        {
            gRet = Evviria.ErrorCode.InvaildHandle;
            return null;
        }

        int count = 0;
        FSPDF_Annot_CountReplies((_FSCRT_ANNOT*)annotPointer, &count);
        _FSCRT_ANNOT* reply = null;
        int iSdkRet = FSPDF_Annot_InsertReply((_FSCRT_ANNOT*)annotPointer, count, &reply);
        Util_SetErrorCodeFromGSDK(iSdkRet);
        return (0 == iSdkRet) ? Util_CreateNote(reply) : null;
    }

    internal static void FSPDF_AnnotUtil_SetLineEndingStyles(long annotPointer, string startingStyle, string endingStyle, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool bLine)
    {
        int iRet = FSCRT_CheckAnnotFeature(null, 2);
        if (0 != iRet)
        {
            Util_SetErrorCodeFromGSDK(iRet);
            return;
        }
        else if (0 == annotPointer)
        {
            gRet = Evviria.ErrorCode.InvaildHandle;
            return;
        }
        else if (0 == Util_CheckValid_LineEndingStyle(startingStyle) || 0 == Util_CheckValid_LineEndingStyle(endingStyle))
        {
            Util_SetErrorCodeFromGSDK(-9);
            return;
        }

        BStrHandle starting;
        BStrHandle ending;
        InitBStrFromString(&starting, startingStyle);
        InitBStrFromString(&ending, endingStyle);
        int iSdkRet = FSPDF_Annot_SetLineEndingStyles((_FSCRT_ANNOT*)annotPointer, (_FSCRT_BSTR*)&starting, (_FSCRT_BSTR*)&ending);
        ClearBStr(&starting);
        ClearBStr(&ending);
        Util_SetErrorCodeFromGSDK(iSdkRet);
    }

    internal static void FSPDF_AnnotUtil_SetDefaultAppearance(long annotPointer, Evviria.PDF.DefaultAppearance defaultAP)
    {
        int iRet = FSCRT_CheckAnnotFeature(null, 2);
        if (0 != iRet)
        {
            Util_SetErrorCodeFromGSDK(iRet);
            return;
        }
        else if (0 == annotPointer)
        {
            gRet = Evviria.ErrorCode.InvaildHandle;
            return;
        }
        else if (null == defaultAP)
        {
            Util_SetErrorCodeFromGSDK(-9);
            return;
        }

        _FSPDF_DEFAULTAPPEARANCE da;
        da.flags = defaultAP.Flags;
        da.font = (null != defaultAP.Font) ? (_FSCRT_FONT*)defaultAP.Font.pointer : null;
        da.fontSize = defaultAP.FontSize;
        da.textColor = defaultAP.TextColor;
        Evviria.Matrix m = defaultAP.TextMatrix ?? new Evviria.Matrix();
        da.textMatrix.a = m.A;
        da.textMatrix.b = m.B;
        da.textMatrix.c = m.C;
        da.textMatrix.d = m.D;
        da.textMatrix.e = m.E;
        da.textMatrix.f = m.F;
        Util_SetErrorCodeFromGSDK(FSPDF_Annot_SetDefaultAppearance((_FSCRT_ANNOT*)annotPointer, &da));
    }

    internal static void FSPDF_AnnotUtil_SetAction(long annotPointer, Evviria.PDF.Annotations.ActionTrigger trigger, int index, Evviria.PDF.Action action)
    {
        Util_PutAction(annotPointer, trigger, index, action, false);
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool FSPDF_AnnotUtil_InsertAction(long annotPointer, Evviria.PDF.Annotations.ActionTrigger trigger, int index, Evviria.PDF.Action action)
    {
        return 0 == Util_PutAction(annotPointer, trigger, index, action, true);
    }

    internal static int Util_PutAction(long annotPointer, Evviria.PDF.Annotations.ActionTrigger trigger, int index, Evviria.PDF.Action action, bool bInsert)
    {
        int iRet = FSCRT_CheckAnnotFeature(null, 2);
        if (0 != iRet)
        {
            Util_SetErrorCodeFromGSDK(iRet);
            return iRet;
        }
        else if (0 == annotPointer)
        {
            gRet = Evviria.ErrorCode.InvaildHandle;
            return -2;
        }
        else if (null == action || null == action.actionData)
        {
            Util_SetErrorCodeFromGSDK(-9);
            return -9;
        }

        _FSPDF_ACTIONDATA actionData;
        long* data = stackalloc long[8];
        int iSdkRet = Util_Transform2GSDK_Action(action, &actionData, data);
        if (0 == iSdkRet)
        {
            iSdkRet = bInsert ? FSPDF_Annot_InsertAction((_FSCRT_ANNOT*)annotPointer, (int)trigger, index, &actionData)
                              : FSPDF_Annot_SetAction((_FSCRT_ANNOT*)annotPointer, (int)trigger, index, &actionData);
            Util_ClearGSDK_Action(action, data);
        }

        Util_SetErrorCodeFromGSDK(iSdkRet);
        return iSdkRet;
    }
}
