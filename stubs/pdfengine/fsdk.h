/* Stand-in for the native PDF engine (FSDKDLL): the C ABI types of the FSCRT_ and FSPDF_ functions.
 * Mirrors 001_Evviria/src/Compat/NativeStructs.cs exactly (same names, fields, order; default packing).
 * Numbers shared with the C# side (see that file): return codes as in engine.h; annotation types are
 * PDF /Subtype strings, a filter is a comma-separated list (empty/NULL = all); actionType 1 Goto,
 * 5 URI (0 unsupported); trigger 0 MouseUp; zoomMode 1..8; bitmap format 6 B,G,R,X, 7 B,G,R,A. */
#ifndef PDFENGINE_FSDK_H
#define PDFENGINE_FSDK_H

#include <stdint.h>
#include "engine.h"

/* ---- handles: the stand-in's own structs ---- */
typedef engine_doc _FSCRT_DOCUMENT;
typedef engine_page _FSCRT_PAGE;
typedef engine_file _FSCRT_FILE;
typedef struct fs_annot _FSCRT_ANNOT;
typedef struct fs_bitmap _FSCRT_BITMAP;
typedef struct fs_renderer _FSCRT_RENDERER;
typedef struct fs_progress _FSCRT_PROGRESS;
typedef struct fs_textpage _FSPDF_TEXTPAGE;
typedef struct fs_textsearch _FSPDF_TEXTSEARCH;
typedef struct fs_textselection _FSPDF_TEXTSELECTION;
typedef struct fs_textlink _FSPDF_TEXTLINK;
typedef struct fs_bookmark _FSPDF_BOOKMARK;
typedef struct fs_attachments _FSPDF_ATTACHMENTS;
typedef struct fs_signature _FSPDF_SIGNATURE;
typedef struct fs_rendercontext _FSPDF_RENDERCONTEXT;
typedef struct fs_font _FSCRT_FONT;

/* ---- value structs ---- */
typedef struct _FSCRT_BSTR { char *str; uint32_t len; } _FSCRT_BSTR;
typedef struct _FSCRT_RECTF { float left, bottom, right, top; } _FSCRT_RECTF;
typedef struct _FSCRT_RECT { int32_t left, top, right, bottom; } _FSCRT_RECT;
typedef struct _FSCRT_MATRIX { float a, b, c, d, e, f; } _FSCRT_MATRIX;
typedef struct _FSCRT_QUADPOINTSF { float x1, y1, x2, y2, x3, y3, x4, y4; } _FSCRT_QUADPOINTSF;
typedef struct _FSCRT_FILESIZE { uint32_t loSize, hiSize; } _FSCRT_FILESIZE;
typedef struct _FSCRT_DATETIMEZONE {
	uint16_t year, month, day, hour, minute, second, milliseconds;
	int16_t tzHour;
	uint16_t tzMinute;
} _FSCRT_DATETIMEZONE;
typedef struct _FSCRT_BITMAPINFO { int32_t width, height, format, stride; } _FSCRT_BITMAPINFO;
typedef struct _TEXTPAGE_CHARINFO_ { uint32_t unicode; int32_t state; _FSCRT_RECTF bbox; } _TEXTPAGE_CHARINFO_;
typedef struct _FSPDF_ANNOTBORDER {
	uint32_t color;
	float width;
	int32_t style;
	float cloudIntensity;
	float dashPhase;
	int32_t dashCount;
	float dashes[16];
} _FSPDF_ANNOTBORDER;
typedef struct _FSPDF_DEFAULTAPPEARANCE {
	uint32_t flags;
	_FSCRT_FONT *font;
	float fontSize;
	uint32_t textColor;
	_FSCRT_MATRIX textMatrix;
} _FSPDF_DEFAULTAPPEARANCE;
typedef struct _FSPDF_DESTDATA { int32_t pageIndex; int32_t zoomMode; float zoomParams[4]; } _FSPDF_DESTDATA;
typedef struct _FSPDF_ACTIONDATA { int32_t actionType; void *actionData; } _FSPDF_ACTIONDATA;
typedef struct _FSPDF_ACTIONDATA_GOTO { _FSPDF_DESTDATA destData; } _FSPDF_ACTIONDATA_GOTO;
typedef struct _FSPDF_ACTIONDATA_URI { _FSCRT_BSTR uri; int32_t trackPosition; } _FSPDF_ACTIONDATA_URI;
typedef struct _FSPDF_ACTIONDATA_IMPORTDATA { void *attachment; } _FSPDF_ACTIONDATA_IMPORTDATA;
typedef struct _FSPDF_ACTIONDATA_JAVASCRIPT { _FSCRT_BSTR script; } _FSPDF_ACTIONDATA_JAVASCRIPT;
typedef struct _FSPDF_ACTIONDATA_NAMED { _FSCRT_BSTR name; } _FSPDF_ACTIONDATA_NAMED;
typedef struct _FSPDF_BOOKMARKDATA_ { _FSCRT_BSTR title; uint32_t color; uint32_t style; } _FSPDF_BOOKMARKDATA_;

typedef struct _FSCRT_FILEHANDLER {
	void *clientData;
	void (*Release)(void *clientData);
	long long (*GetSize)(void *clientData);
	int (*ReadBlock)(void *clientData, long long offset, void *buffer, long long size);
	int (*WriteBlock)(void *clientData, long long offset, const void *buffer, long long size);
	int (*Flush)(void *clientData);
	int (*Truncate)(void *clientData, long long size);
} _FSCRT_FILEHANDLER;

typedef struct _FSCRT_PAUSEHANDLER {
	void *clientData;
	int (*NeedPauseNow)(void *clientData);
} _FSCRT_PAUSEHANDLER;

/* Mirrored for completeness; no function of the stand-in takes them. */
typedef struct _FSPDF_ICONPROVIDER {
	void *clientData;
	void *Release, *GetProviderInfo, *HasIcon, *CanChangeColor, *GetIcon, *SetShadingColor, *GetDisplaySize;
} _FSPDF_ICONPROVIDER;
typedef struct _FSPDF_SIGNATUREHANDLER {
	void *clientData;
	void *Release, *StartCalcDigest, *ContinueCalcDigest, *FinishCalcDigest, *Sign, *Verify;
} _FSPDF_SIGNATUREHANDLER;

/* ---- helpers shared by the FSCRT/FSPDF files ---- */
/* Entry-point guard: API_BEGIN takes the lock until the function returns (any return). */
static inline void fs_unlock_guard(int *g) { (void)g; ENGINE_UNLOCK(); }
#define API_BEGIN int api_guard_ __attribute__((cleanup(fs_unlock_guard), unused)) = (ENGINE_LOCK(), 0)
#define API_RETURN(x) return (x)
/* Engine not usable without the manager and the PDF module. */
#define ENG_ERR_MODULE (-3)

/* BSTR: set from UTF-8 (len bytes, or strlen when len < 0). */
int fs_bstr_set(_FSCRT_BSTR *b, const char *s, long len);
/* Plain NUL-terminated copy of a BSTR (NULL for NULL); free(). */
char *fs_bstr_dup(const _FSCRT_BSTR *b);

/* Page space: fz space (y down, rotated) <-> PDF user space. */
fz_matrix fs_page_to_pdf(engine_page *p);   /* fz space -> PDF user space */
fz_matrix fs_pdf_to_page(engine_page *p);   /* PDF user space -> fz space */

/* fscrt.c: a progress handle; the renderer's bitmap as premultiplied B,G,R,A to draw on, and stored back. */
_FSCRT_PROGRESS *fs_progress_new(void);
unsigned char *fs_renderer_pixels(_FSCRT_RENDERER *r, int *w, int *h);
void fs_renderer_store(_FSCRT_RENDERER *r, unsigned char *buf);
/* fspdf_doc.c: the action of an outline item or link annotation. */
int fs_item_action(engine_doc *doc, pdf_obj *item, _FSPDF_ACTIONDATA *ad);
/* fspdf_attach.c: an attachment over a file specification. */
struct fs_attachment *fs_attachment_from_spec(engine_doc *doc, pdf_obj *fs);
/* fspdf_annot.c: a new annotation's entries (printable, created and modified now). */
int fs_annot_stamp(_FSCRT_ANNOT *a);


#endif
