// Util.X and FSPDF.AnnotUtil.X: the names under which Note, FileAttachment, PolyLine and Polygon call
// Module1's Util_X and FSPDF_AnnotUtil_X.
using System.Collections.Generic;
using Evviria;
using Evviria.PDF;
using Evviria.PDF.Annotations;
using DateTime = Evviria.DateTime;

// Evviria's own tests start the engine behind the licence check through Module1's externs.
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("DocDrive.Tests")]

internal static class Util
{
    internal static void SetErrorCodeFromGSDK(int gsdkRet) => Module1.Util_SetErrorCodeFromGSDK(gsdkRet);
    internal static string GetStringfromGSDK(long pointer, int id) => Module1.Util_GetStringfromGSDK(pointer, id);
    internal static void SetString2GSDK(long pointer, int id, string value) => Module1.Util_SetString2GSDK(pointer, id, value);
}

internal static class FSPDF
{
    internal static class AnnotUtil
    {
        internal static Note AddReply(long p) => Module1.FSPDF_AnnotUtil_AddReply(p);
        internal static Note AddState(long p, State state) => Module1.FSPDF_AnnotUtil_AddState(p, state);
        internal static int CountReplies(long p) => Module1.FSPDF_AnnotUtil_CountReplies(p);
        internal static int CountStateAnnots(long p, int stateModel) => Module1.FSPDF_AnnotUtil_CountStateAnnots(p, stateModel);
        internal static Attachment GetAttachment(long p) => Module1.FSPDF_AnnotUtil_GetAttachment(p);
        internal static BorderInfo GetBorderInfo(long p) => Module1.FSPDF_AnnotUtil_GetBorderInfo(p);
        internal static uint GetColor(long p, bool bFill) => Module1.FSPDF_AnnotUtil_GetColor(p, bFill);
        internal static DateTime GetCreationTime(long p) => Module1.FSPDF_AnnotUtil_GetCreationTime(p);
        internal static uint GetFlags(long p) => Module1.FSPDF_AnnotUtil_GetFlags(p);
        internal static List<IMarkup> GetGroupElements(long p) => Module1.FSPDF_AnnotUtil_GetGroupElements(p);
        internal static IMarkup GetGroupHeader(long p) => Module1.FSPDF_AnnotUtil_GetGroupHeader(p);
        internal static List<string> GetLineEndingStyles(long p, bool bLine) => Module1.FSPDF_AnnotUtil_GetLineEndingStyles(p, bLine);
        internal static DateTime GetModifiedTime(long p) => Module1.FSPDF_AnnotUtil_GetModifiedTime(p);
        internal static float GetOpacity(long p) => Module1.FSPDF_AnnotUtil_GetOpacity(p);
        internal static bool GetOpenStatus(long p) => Module1.FSPDF_AnnotUtil_GetOpenStatus(p);
        internal static Popup GetPopup(long p) => Module1.FSPDF_AnnotUtil_GetPopup(p);
        internal static RectF GetRect(long p) => Module1.FSPDF_AnnotUtil_GetRect(p);
        internal static Note GetReply(long p, int index) => Module1.FSPDF_AnnotUtil_GetReply(p, index);
        internal static State GetState(long p) => Module1.FSPDF_AnnotUtil_GetState(p);
        internal static Note GetStateAnnot(long p, int stateModel, int index) => Module1.FSPDF_AnnotUtil_GetStateAnnot(p, stateModel, index);
        internal static List<PointF> GetVertices(long p) => Module1.FSPDF_AnnotUtil_GetVertices(p);
        internal static bool IsGrouped(long p) => Module1.FSPDF_AnnotUtil_IsGrouped(p);
        internal static bool Move(long p, RectF rect) => Module1.FSPDF_AnnotUtil_Move(p, rect);
        internal static bool RemoveAllReplies(long p) => Module1.FSPDF_AnnotUtil_RemoveAllReplies(p);
        internal static bool RemoveAllStates(long p) => Module1.FSPDF_AnnotUtil_RemoveAllStates(p);
        internal static bool RemoveReply(long p, int index) => Module1.FSPDF_AnnotUtil_RemoveReply(p, index);
        internal static bool ResetApppearance(long p) => Module1.FSPDF_AnnotUtil_ResetApppearance(p);
        internal static void SetAttachment(long p, Attachment attachment) => Module1.FSPDF_AnnotUtil_SetAttachment(p, attachment);
        internal static void SetBorderInfo(long p, BorderInfo border) => Module1.FSPDF_AnnotUtil_SetBorderInfo(p, border);
        internal static void SetColor(long p, bool bFill, uint color) => Module1.FSPDF_AnnotUtil_SetColor(p, bFill, color);
        internal static void SetCreationTime(long p, DateTime time) => Module1.FSPDF_AnnotUtil_SetCreationTime(p, time);
        internal static void SetFlags(long p, uint flags) => Module1.FSPDF_AnnotUtil_SetFlags(p, flags);
        internal static void SetLineEndingStyles(long p, string starting, string ending, bool bLine) => Module1.FSPDF_AnnotUtil_SetLineEndingStyles(p, starting, ending, bLine);
        internal static void SetModifiedTime(long p, DateTime time) => Module1.FSPDF_AnnotUtil_SetModifiedTime(p, time);
        internal static void SetOpacity(long p, float opacity) => Module1.FSPDF_AnnotUtil_SetOpacity(p, opacity);
        internal static void SetOpenStatus(long p, bool status) => Module1.FSPDF_AnnotUtil_SetOpenStatus(p, status);
        internal static void SetState(long p, State state) => Module1.FSPDF_AnnotUtil_SetState(p, state);
        internal static void SetVertices(long p, List<PointF> vertices) => Module1.FSPDF_AnnotUtil_SetVertices(p, vertices);
        internal static bool Ungroup(long p) => Module1.FSPDF_AnnotUtil_Ungroup(p);
    }
}
