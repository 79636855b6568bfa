// Native engine C ABI types used by Module1's FSCRT_*/FSPDF_* externs.
// The C header stubs/pdfengine/fsdk.h mirrors this file: same names, same fields, same order.
// Layout is sequential with default packing; pointers are 64-bit; callbacks are Cdecl.
// Opaque handles are empty structs (only used as pointers).
//
// Numbers shared with the engine (the C# enums are in Compat/EvviriaTypes.cs):
//   return codes: 0 ok, -1 unknown, -2 handle, -3 module, -4 recover, -5 out of memory, -6 password,
//     -7 format, -8 file I/O, -9 parameter, -10 licence, -11 callback, -12 security handler,
//     -13 certificate, -14 not found, -15 wrong object, -16 unsupported, -17 not parsed, -18 wrong state,
//     -19 overflow, -20 conflict, -21 missing contents, -22 rebuilt, -23 record not found;
//     progress: 1 to be continued, 2 finished, 3 rollback.
//   annotation types are strings ("Highlight", "Link", "Square", ... as PDF /Subtype); a filter
//     _FSCRT_BSTR is a comma-separated list of them, empty/NULL = all.
//   actionType: 0 unsupported, 1 Goto, 2 RemoteGoto, 3 EmbeddedGoto, 4 Launch, 5 URI, 6 Hide, 7 Named,
//     8 SubmitForm, 9 ResetForm, 10 ImportData, 11 Javascript.
//   action trigger (annotation): 0 MouseUp (/A); bookmark actions take no trigger.
//   zoomMode: 1 Custom (XYZ: left, top, zoom), 2 FitPage (Fit), 3 FitWidth (FitH: top), 4 FitHeight (FitV: left),
//     5 FitRect (FitR: l,b,r,t), 6 FitContent (FitB), 7 FitVisibleWidth (FitBH: top), 8 FitBound (FitBV: left).
//   border style: 0 Solid, 1 Dash, 2 Underline, 3 Beveled, 4 Inset, 5 Cloud.
//   bitmap format: 5 B,G,R (24bpp), 6 B,G,R,X, 7 B,G,R,A, 8 RGB565, 10 1bpp; stride = width*4 for 6/7.
//   FSCRT_File_CreateFromFileName mode: 1 read an existing file, 2 create/truncate to write.
//   Start* functions return 0 with a progress; FSCRT_Progress_Continue returns 1 (again) or 2 (finished).
//   FSPDF_Annot_Add(page, rect, type, filter NULL, index -1 = append, &annot).
//   Icon provider callbacks (Cdecl, clientData first): Release(); GetProviderInfo(BSTR* id, uint* version);
//     HasIcon/CanChangeColor(BSTR* type, BSTR* icon, int* result); GetIcon(BSTR* type, BSTR* icon, uint color,
//     void** path); SetShadingColor(BSTR* type, BSTR* icon, uint ref, int index, uint* first, uint* second);
//     GetDisplaySize(BSTR* type, BSTR* icon, float* w, float* h); all return 0 on success.
using System;
using System.Runtime.InteropServices;

// ---- opaque handles ----
internal struct _FSCRT_DOCUMENT { }
internal struct _FSCRT_PAGE { }
internal struct _FSCRT_ANNOT { }
internal struct _FSCRT_FILE { }
internal struct _FSCRT_FONT { }
internal struct _FSCRT_BITMAP { }
internal struct _FSCRT_RENDERER { }
internal struct _FSCRT_PROGRESS { }
internal struct _FSCRT_PATHDATA { }
internal struct _FSPDF_TEXTPAGE { }
internal struct _FSPDF_TEXTSEARCH { }
internal struct _FSPDF_TEXTSELECTION { }
internal struct _FSPDF_TEXTLINK { }
internal struct _FSPDF_BOOKMARK { }
internal struct _FSPDF_ATTACHMENT { }
internal struct _FSPDF_ATTACHMENTS { }
internal struct _FSPDF_SIGNATURE { }
internal struct _FSPDF_RENDERCONTEXT { }

// ---- value structs ----

// UTF-8 string owned by the engine (FSCRT_BStr_Init/Set/Clear). len in bytes, no terminator counted.
[StructLayout(LayoutKind.Sequential)]
internal unsafe struct _FSCRT_BSTR
{
    public sbyte* str;
    public uint len;
}

// PDF user space (points, y up): top > bottom.
[StructLayout(LayoutKind.Sequential)]
internal struct _FSCRT_RECTF
{
    public float left;
    public float bottom;
    public float right;
    public float top;
}

// Device space (pixels, y down).
[StructLayout(LayoutKind.Sequential)]
internal struct _FSCRT_RECT
{
    public int left;
    public int top;
    public int right;
    public int bottom;
}

// x' = a*x + c*y + e ; y' = b*x + d*y + f
[StructLayout(LayoutKind.Sequential)]
internal struct _FSCRT_MATRIX
{
    public float a;
    public float b;
    public float c;
    public float d;
    public float e;
    public float f;
}

// One quadrilateral: (x1,y1) upper-left, (x2,y2) upper-right, (x3,y3) lower-left, (x4,y4) lower-right.
[StructLayout(LayoutKind.Sequential)]
internal struct _FSCRT_QUADPOINTSF
{
    public float x1;
    public float y1;
    public float x2;
    public float y2;
    public float x3;
    public float y3;
    public float x4;
    public float y4;
}

[StructLayout(LayoutKind.Sequential)]
internal struct _FSCRT_FILESIZE
{
    public uint loSize;
    public uint hiSize;
}

[StructLayout(LayoutKind.Sequential)]
internal struct _FSCRT_DATETIMEZONE
{
    public ushort year;
    public ushort month;
    public ushort day;
    public ushort hour;
    public ushort minute;
    public ushort second;
    public ushort milliseconds;
    public short tzHour;
    public ushort tzMinute;
}

[StructLayout(LayoutKind.Sequential)]
internal struct _FSCRT_BITMAPINFO
{
    public int width;
    public int height;
    public int format;
    public int stride;
}

[StructLayout(LayoutKind.Sequential)]
internal struct _TEXTPAGE_CHARINFO_
{
    public uint unicode;
    public int state;
    public _FSCRT_RECTF bbox;
}

// style: BorderStyle values; dashes[0..dashCount-1] used when style is Dash.
[StructLayout(LayoutKind.Sequential)]
internal unsafe struct _FSPDF_ANNOTBORDER
{
    public uint color;
    public float width;
    public int style;
    public float cloudIntensity;
    public float dashPhase;
    public int dashCount;
    public fixed float dashes[16];
}

[StructLayout(LayoutKind.Sequential)]
internal unsafe struct _FSPDF_DEFAULTAPPEARANCE
{
    public uint flags;
    public _FSCRT_FONT* font;
    public float fontSize;
    public uint textColor;
    public _FSCRT_MATRIX textMatrix;
}

// zoomMode: ZoomMode values (1..8); zoomParams count depends on it (Custom 3, FitRect 4, ...).
[StructLayout(LayoutKind.Sequential)]
internal unsafe struct _FSPDF_DESTDATA
{
    public int pageIndex;
    public int zoomMode;
    public fixed float zoomParams[4];
}

// actionType: ActionType values; actionData points to the type's struct below, owned by the engine
// and freed by FSPDF_ActionData_Clear.
[StructLayout(LayoutKind.Sequential)]
internal unsafe struct _FSPDF_ACTIONDATA
{
    public int actionType;
    public void* actionData;
}

[StructLayout(LayoutKind.Sequential)]
internal struct _FSPDF_ACTIONDATA_GOTO
{
    public _FSPDF_DESTDATA destData;
}

[StructLayout(LayoutKind.Sequential)]
internal struct _FSPDF_ACTIONDATA_URI
{
    public _FSCRT_BSTR uri;
    public int trackPosition;
}

[StructLayout(LayoutKind.Sequential)]
internal unsafe struct _FSPDF_ACTIONDATA_IMPORTDATA
{
    public _FSPDF_ATTACHMENT* attachment;
}

[StructLayout(LayoutKind.Sequential)]
internal struct _FSPDF_ACTIONDATA_JAVASCRIPT
{
    public _FSCRT_BSTR script;
}

[StructLayout(LayoutKind.Sequential)]
internal struct _FSPDF_ACTIONDATA_NAMED
{
    public _FSCRT_BSTR name;
}

[StructLayout(LayoutKind.Sequential)]
internal struct _FSPDF_BOOKMARKDATA_
{
    public _FSCRT_BSTR title;
    public uint color;
    public uint style;
}

// Callbacks (Cdecl), all taking clientData first:
//   void      Release(void* clientData)
//   long long GetSize(void* clientData)
//   int       ReadBlock(void* clientData, long long offset, void* buffer, long long size)   0 = ok
//   int       WriteBlock(void* clientData, long long offset, const void* buffer, long long size)
//   int       Flush(void* clientData)
//   int       Truncate(void* clientData, long long size)
[StructLayout(LayoutKind.Sequential)]
internal unsafe struct _FSCRT_FILEHANDLER
{
    public void* clientData;
    public IntPtr Release;
    public IntPtr GetSize;
    public IntPtr ReadBlock;
    public IntPtr WriteBlock;
    public IntPtr Flush;
    public IntPtr Truncate;
}

//   int NeedPauseNow(void* clientData)   non-zero = pause
[StructLayout(LayoutKind.Sequential)]
internal unsafe struct _FSCRT_PAUSEHANDLER
{
    public void* clientData;
    public IntPtr NeedPauseNow;
}

[StructLayout(LayoutKind.Sequential)]
internal unsafe struct _FSPDF_ICONPROVIDER
{
    public void* clientData;
    public IntPtr Release;
    public IntPtr GetProviderInfo;
    public IntPtr HasIcon;
    public IntPtr CanChangeColor;
    public IntPtr GetIcon;
    public IntPtr SetShadingColor;
    public IntPtr GetDisplaySize;
}

[StructLayout(LayoutKind.Sequential)]
internal unsafe struct _FSPDF_SIGNATUREHANDLER
{
    public void* clientData;
    public IntPtr Release;
    public IntPtr StartCalcDigest;
    public IntPtr ContinueCalcDigest;
    public IntPtr FinishCalcDigest;
    public IntPtr Sign;
    public IntPtr Verify;
}

// Not part of the engine ABI: the Win32 type in the (never called) GetTimeZoneInformation declaration.
internal struct _TIME_ZONE_INFORMATION { }
