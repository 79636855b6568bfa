/* Stand-in for the native engine's VALLARO functions (FSDKDLL.dll), the second C API that
 * PDFReader_Demo_CSharp calls: manager and licence, files and streams, documents, pages (matrices,
 * boxes, text search, annotations), page labels, saving, FDF export/import, JavaScript, the form
 * filler and bitmaps. The real work is handed on to MuPDF through engine.h and the FSCRT_/FSPDF_
 * functions. The licence check stays in force: every unlock is refused and no licence type is reported. */
#include "fsdk.h"
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>


/* A growable byte buffer filled by VALLARO_WriteToStream. */
typedef struct vl_stream {
	unsigned char *data;
	size_t len, cap;
} vl_stream;

/* Save progress: the save runs at the first continue. */
typedef struct vl_progress {
	engine_doc *doc;
	engine_file *file;
	int done;
} vl_progress;

/* FDF document: annotation dictionaries (each with its /Page index) kept in a MuPDF object store. */
typedef struct vl_fdf {
	pdf_document *store;
	pdf_obj *annots;
} vl_fdf;

/* ---------- manager and licence ---------- */

ENGINE_API int VALLARO_CreateMgr(int useDefMgr)
{
	int rc;
	(void)useDefMgr;
	ENGINE_LOCK();
	if (engine_mgr)
		rc = 2;
	else if (!engine_ctx())
		rc = ENG_ERR_UNKNOWN;
	else {
		engine_mgr = 1;
		rc = ENG_OK;
	}
	ENGINE_UNLOCK();
	return rc;
}

ENGINE_API int VALLARO_UnlockLibrary(const char *licenseID, const char *unlockCode)
{
	(void)licenseID;
	(void)unlockCode;
	ENGINE_LOCK();
	ENGINE_UNLOCK();
	return ENG_ERR_LICENSE;
}

ENGINE_API int VALLARO_LicenseGetType(int *type)
{
	ENGINE_LOCK();
	if (type)
		*type = ENG_ERR_LICENSE;
	ENGINE_UNLOCK();
	return ENG_ERR_LICENSE;
}

ENGINE_API void VALLARO_FinalizeLibrary(void)
{
	ENGINE_LOCK();
	engine_pdf_module = 0;
	engine_mgr = 0;
	ENGINE_UNLOCK();
}

ENGINE_API int VALLARO_InitPDFModule(void)
{
	int rc = ENG_ERR_HANDLE;
	ENGINE_LOCK();
	if (engine_mgr) {
		engine_pdf_module = 1;
		rc = ENG_OK;
	}
	ENGINE_UNLOCK();
	return rc;
}

ENGINE_API int VALLARO_FinalizePDFModule(void)
{
	int rc = ENG_ERR_HANDLE;
	ENGINE_LOCK();
	if (engine_mgr) {
		engine_pdf_module = 0;
		rc = ENG_OK;
	}
	ENGINE_UNLOCK();
	return rc;
}

ENGINE_API int VALLARO_SetAppHander(void)
{
	int rc;
	ENGINE_LOCK();
	rc = engine_mgr ? ENG_OK : ENG_ERR_HANDLE;
	ENGINE_UNLOCK();
	return rc;
}

/* ---------- files and streams ---------- */

static int read_whole_file(const char *path, engine_file *f)
{
	FILE *fp = fopen(path, "rb");
	long n;
	if (!fp)
		return ENG_ERR_FILE;
	if (fseek(fp, 0, SEEK_END) != 0 || (n = ftell(fp)) < 0 || fseek(fp, 0, SEEK_SET) != 0) {
		fclose(fp);
		return ENG_ERR_FILE;
	}
	f->data = malloc(n > 0 ? (size_t)n : 1);
	if (!f->data) {
		fclose(fp);
		return ENG_ERR_OOM;
	}
	f->len = fread(f->data, 1, (size_t)n, fp);
	fclose(fp);
	return f->len == (size_t)n ? ENG_OK : ENG_ERR_FILE;
}

static void file_free(engine_file *f)
{
	if (!f)
		return;
	free(f->data);
	free(f->path);
	free(f);
}

/* Mode 1 reads the whole file now; mode 2 creates (truncates) it for a later save. */
static int file_open(const char *path, int mode, engine_file **out)
{
	engine_file *f;
	FILE *fp;
	int rc = ENG_OK;
	if (!path || !*path || (mode != 1 && mode != 2))
		return ENG_ERR_PARAM;
	f = calloc(1, sizeof *f);
	if (!f)
		return ENG_ERR_OOM;
	f->mode = mode;
	f->path = engine_path(path);
	if (mode == 1)
		rc = read_whole_file(f->path, f);
	else if ((fp = fopen(f->path, "wb")) != NULL)
		fclose(fp);
	else
		rc = ENG_ERR_FILE;
	if (rc != ENG_OK) {
		file_free(f);
		return rc;
	}
	*out = f;
	return ENG_OK;
}

/* UTF-16 (as the managed side passes wide strings) to UTF-8. */
static char *utf16_to_utf8(const unsigned short *w)
{
	size_t n = 0, i, o = 0;
	char *s;
	while (w[n])
		n++;
	s = malloc(n * 3 + 1);
	if (!s)
		return NULL;
	for (i = 0; i < n; i++) {
		unsigned int c = w[i];
		if (c >= 0xD800 && c < 0xDC00 && i + 1 < n && w[i + 1] >= 0xDC00 && w[i + 1] < 0xE000) {
			c = 0x10000 + ((c - 0xD800) << 10) + (w[i + 1] - 0xDC00);
			i++;
		}
		if (c < 0x80)
			s[o++] = (char)c;
		else if (c < 0x800) {
			s[o++] = (char)(0xC0 | (c >> 6));
			s[o++] = (char)(0x80 | (c & 0x3F));
		} else if (c < 0x10000) {
			s[o++] = (char)(0xE0 | (c >> 12));
			s[o++] = (char)(0x80 | ((c >> 6) & 0x3F));
			s[o++] = (char)(0x80 | (c & 0x3F));
		} else {
			s[o++] = (char)(0xF0 | (c >> 18));
			s[o++] = (char)(0x80 | ((c >> 12) & 0x3F));
			s[o++] = (char)(0x80 | ((c >> 6) & 0x3F));
			s[o++] = (char)(0x80 | (c & 0x3F));
		}
	}
	s[o] = 0;
	return s;
}

ENGINE_API engine_file *VALLARO_OpenFileW_Win(const unsigned short *fileName)
{
	engine_file *f = NULL;
	char *path;
	ENGINE_LOCK();
	if (engine_mgr && fileName && (path = utf16_to_utf8(fileName)) != NULL) {
		if (file_open(path, 1, &f) != ENG_OK)
			f = NULL;
		free(path);
	}
	ENGINE_UNLOCK();
	return f;
}

ENGINE_API int VALLARO_File_CreateFromFileName(const char *fileName, int fileMode, engine_file **file)
{
	int rc;
	if (!file)
		return ENG_ERR_PARAM;
	ENGINE_LOCK();
	*file = NULL;
	rc = engine_mgr ? file_open(fileName, fileMode, file) : ENG_ERR_HANDLE;
	ENGINE_UNLOCK();
	return rc;
}

ENGINE_API int VALLARO_CloseFile(engine_file *file)
{
	if (!file)
		return ENG_ERR_PARAM;
	ENGINE_LOCK();
	file_free(file);
	ENGINE_UNLOCK();
	return ENG_OK;
}

ENGINE_API vl_stream *VALLARO_GetStream(void)
{
	vl_stream *s = NULL;
	ENGINE_LOCK();
	if (engine_mgr)
		s = calloc(1, sizeof *s);
	ENGINE_UNLOCK();
	return s;
}

ENGINE_API int VALLARO_WriteToStream(vl_stream *s, const unsigned char *buffer, int count)
{
	int rc = ENG_OK;
	if (!s || (!buffer && count > 0) || count < 0)
		return ENG_ERR_PARAM;
	ENGINE_LOCK();
	if (s->len + (size_t)count > s->cap) {
		size_t cap = s->cap ? s->cap : 65536;
		unsigned char *p;
		while (cap < s->len + (size_t)count)
			cap *= 2;
		p = realloc(s->data, cap);
		if (p) {
			s->data = p;
			s->cap = cap;
		} else
			rc = ENG_ERR_OOM;
	}
	if (rc == ENG_OK && count > 0) {
		memcpy(s->data + s->len, buffer, (size_t)count);
		s->len += (size_t)count;
	}
	ENGINE_UNLOCK();
	return rc;
}

ENGINE_API int VALLARO_AbortFileData(vl_stream *s)
{
	if (!s)
		return ENG_ERR_PARAM;
	ENGINE_LOCK();
	free(s->data);
	free(s);
	ENGINE_UNLOCK();
	return ENG_OK;
}

/* The new file takes over the stream's bytes; the stream handle is gone afterwards. */
ENGINE_API engine_file *VALLARO_Create_FSCRT_File(vl_stream *s)
{
	engine_file *f = NULL;
	if (!s)
		return NULL;
	ENGINE_LOCK();
	if (engine_mgr && (f = calloc(1, sizeof *f)) != NULL) {
		f->mode = 1;
		f->data = s->data;
		f->len = s->len;
		free(s);
	}
	ENGINE_UNLOCK();
	return f;
}

/* ---------- documents and pages ---------- */

ENGINE_API int VALLARO_LoadPDFDocument(engine_file *file, const char *password, int flag, engine_doc **document)
{
	int rc;
	(void)flag;
	if (!file || !document)
		return ENG_ERR_PARAM;
	ENGINE_LOCK();
	*document = NULL;
	if (!engine_ready())
		rc = ENG_ERR_MODULE;
	else if ((rc = engine_doc_open(file, password, document)) == ENG_OK && !(*document)->pdf) {
		engine_doc_close(*document);
		*document = NULL;
		rc = ENG_ERR_FORMAT;
	}
	ENGINE_UNLOCK();
	return rc;
}

ENGINE_API int VALLARO_ClosePDFDocument(engine_doc *document)
{
	if (!document)
		return ENG_ERR_PARAM;
	ENGINE_LOCK();
	engine_doc_close(document);
	ENGINE_UNLOCK();
	return ENG_OK;
}

ENGINE_API int VALLARO_CountPages(engine_doc *document, int *pageCount)
{
	if (!document || !pageCount)
		return ENG_ERR_PARAM;
	ENGINE_LOCK();
	*pageCount = document->page_count;
	ENGINE_UNLOCK();
	return ENG_OK;
}

ENGINE_API int VALLARO_GetPage(engine_doc *document, int pageIndex, engine_page **page)
{
	int rc;
	if (!document || !page)
		return ENG_ERR_PARAM;
	ENGINE_LOCK();
	*page = engine_doc_page(document, pageIndex);
	rc = *page ? ENG_OK : ENG_ERR_PARAM;
	ENGINE_UNLOCK();
	return rc;
}

ENGINE_API int VALLARO_GetPageSize(engine_page *page, float *width, float *height)
{
	fz_context *ctx;
	int rc = ENG_OK;
	if (!page || !page->page || !width || !height)
		return ENG_ERR_PARAM;
	ENGINE_LOCK();
	ctx = engine_ctx();
	fz_try(ctx) {
		fz_rect r = fz_bound_page(ctx, page->page);
		*width = r.x1 - r.x0;
		*height = r.y1 - r.y0;
	}
	fz_catch(ctx)
		rc = ENG_ERR_UNKNOWN;
	ENGINE_UNLOCK();
	return rc;
}

ENGINE_API int VALLARO_PageIsHasTransparency(engine_page *page, int *hasTransparency)
{
	pdf_page *p;
	if (!page || !page->page || !hasTransparency)
		return ENG_ERR_PARAM;
	ENGINE_LOCK();
	p = pdf_page_from_fz_page(engine_ctx(), page->page);
	*hasTransparency = p && p->transparency ? 1 : 0;
	ENGINE_UNLOCK();
	return ENG_OK;
}

ENGINE_API int VALLARO_ClosePage(engine_page *page)
{
	if (!page)
		return ENG_ERR_PARAM;
	ENGINE_LOCK();
	if (page->doc && page->doc->pages && page->doc->pages[page->index] == page)
		page->doc->pages[page->index] = NULL;
	engine_page_free_annots(page);
	fz_drop_page(engine_ctx(), page->page);
	free(page);
	ENGINE_UNLOCK();
	return ENG_OK;
}

/* ---------- page labels (/PageLabels number tree) ---------- */

/* The entry with the greatest key not above index. */
static void find_label(fz_context *ctx, pdf_obj *node, int index, int *key, pdf_obj **val, int depth)
{
	pdf_obj *nums = pdf_dict_get(ctx, node, PDF_NAME(Nums));
	pdf_obj *kids = pdf_dict_get(ctx, node, PDF_NAME(Kids));
	int i, n;
	if (depth > 32)
		return;
	n = pdf_array_len(ctx, nums);
	for (i = 0; i + 1 < n; i += 2) {
		int k = pdf_to_int(ctx, pdf_array_get(ctx, nums, i));
		if (k <= index && k > *key) {
			*key = k;
			*val = pdf_array_get(ctx, nums, i + 1);
		}
	}
	n = pdf_array_len(ctx, kids);
	for (i = 0; i < n; i++)
		find_label(ctx, pdf_array_get(ctx, kids, i), index, key, val, depth + 1);
}

static void roman(char *out, int v, int lower)
{
	static const int vals[] = { 1000, 900, 500, 400, 100, 90, 50, 40, 10, 9, 5, 4, 1 };
	static const char *syms[] = { "M", "CM", "D", "CD", "C", "XC", "L", "XL", "X", "IX", "V", "IV", "I" };
	int i;
	char *p;
	*out = 0;
	for (i = 0; i < 13 && strlen(out) < 40; i++)
		while (v >= vals[i] && strlen(out) < 40) {
			strcat(out, syms[i]);
			v -= vals[i];
		}
	if (lower)
		for (p = out; *p; p++)
			*p = (char)(*p - 'A' + 'a');
}

static char *make_label(fz_context *ctx, pdf_document *pdf, int index)
{
	pdf_obj *tree = pdf_dict_getp(ctx, pdf_trailer(ctx, pdf), "Root/PageLabels");
	pdf_obj *val = NULL;
	const char *prefix = "", *style;
	char num[48] = "";
	char *s;
	int key = -1, v;
	if (tree)
		find_label(ctx, tree, index, &key, &val, 0);
	if (!val) {
		snprintf(num, sizeof num, "%d", index + 1);
		return strdup(num);
	}
	if (pdf_dict_get(ctx, val, PDF_NAME(P)))
		prefix = pdf_dict_get_text_string(ctx, val, PDF_NAME(P));
	v = pdf_dict_gets(ctx, val, "St") ? pdf_to_int(ctx, pdf_dict_gets(ctx, val, "St")) : 1;
	v += index - key;
	style = pdf_to_name(ctx, pdf_dict_get(ctx, val, PDF_NAME(S)));
	if (!strcmp(style, "D"))
		snprintf(num, sizeof num, "%d", v);
	else if (!strcmp(style, "R") || !strcmp(style, "r"))
		roman(num, v, style[0] == 'r');
	else if ((!strcmp(style, "A") || !strcmp(style, "a")) && v > 0) {
		int i;
		for (i = 0; i < (v - 1) / 26 + 1 && i < 40; i++)
			num[i] = (char)(style[0] + (v - 1) % 26);
		num[i] = 0;
	}
	s = malloc(strlen(prefix) + strlen(num) + 1);
	if (s) {
		strcpy(s, prefix);
		strcat(s, num);
	}
	return s;
}

/* The label stays alive with the document. */
ENGINE_API const char *VALLARO_PageIndexToPageLabel(engine_doc *document, int pageIndex)
{
	fz_context *ctx;
	const char *label = NULL;
	if (!document || !document->pdf || pageIndex < 0 || pageIndex >= document->page_count)
		return NULL;
	ENGINE_LOCK();
	ctx = engine_ctx();
	if (!document->labels[pageIndex]) {
		fz_try(ctx)
			document->labels[pageIndex] = make_label(ctx, document->pdf, pageIndex);
		fz_catch(ctx)
			document->labels[pageIndex] = NULL;
	}
	label = document->labels[pageIndex];
	ENGINE_UNLOCK();
	return label;
}

/* The first page whose label is the given one (compared without case when ignoreCase). */
ENGINE_API int VALLARO_PageLabelToPageIndex(engine_doc *document, int ignoreCase, const char *label, int *pageIndex)
{
	int i, rc = ENG_ERR_NOTFOUND;
	if (!document || !document->pdf || !label || !pageIndex)
		return ENG_ERR_PARAM;
	ENGINE_LOCK();
	for (i = 0; i < document->page_count && rc != ENG_OK; i++) {
		const char *s = VALLARO_PageIndexToPageLabel(document, i);
		if (s && !(ignoreCase ? strcasecmp(s, label) : strcmp(s, label))) {
			*pageIndex = i;
			rc = ENG_OK;
		}
	}
	ENGINE_UNLOCK();
	return rc;
}

/* ---------- pages: matrices, boxes, text search and annotations, over the FSPDF_ functions ---------- */
int FSPDF_Page_GetMatrix(engine_page *page, int x, int y, int w, int h, int rotate, _FSCRT_MATRIX *out);
int FSPDF_Page_LoadAnnots(engine_page *page);
int FSPDF_Page_UnloadAnnots(engine_page *page);
int FSPDF_TextPage_LoadWithOption(engine_page *page, int option, _FSPDF_TEXTPAGE **out);
int FSPDF_TextPage_Release(_FSPDF_TEXTPAGE *tp);
int FSPDF_TextPage_StartSearch(_FSPDF_TEXTPAGE *tp, const _FSCRT_BSTR *pattern, uint32_t flags, int start, _FSPDF_TEXTSEARCH **out);
int FSPDF_TextSearch_FindNext(_FSPDF_TEXTSEARCH *s, int *found);
int FSPDF_TextSearch_FindPrev(_FSPDF_TEXTSEARCH *s, int *found);
int FSPDF_TextSearch_Release(_FSPDF_TEXTSEARCH *s);
int FSPDF_Annot_Add(engine_page *page, const _FSCRT_RECTF *rect, const _FSCRT_BSTR *type, const _FSCRT_BSTR *filter,
	int index, _FSCRT_ANNOT **annot);
int FSPDF_Annot_GetBorder(_FSCRT_ANNOT *a, _FSPDF_ANNOTBORDER *b);
int FSPDF_Annot_SetBorder(_FSCRT_ANNOT *a, const _FSPDF_ANNOTBORDER *b);
int FSPDF_Annot_SetQuadPoints(_FSCRT_ANNOT *a, const _FSCRT_QUADPOINTSF *quads, int count);
int FSPDF_Annot_ResetAppearance(_FSCRT_ANNOT *a);

/* MuPDF parses a page as it loads it (VALLARO_GetPage). */
ENGINE_API int VALLARO_ParsePage(engine_page *page, int flag)
{
	API_BEGIN;
	(void)flag;
	return page && page->page ? ENG_OK : ENG_ERR_PARAM;
}

ENGINE_API int VALLARO_PageLoadAnnots(engine_page *page) { API_BEGIN; return FSPDF_Page_LoadAnnots(page); }
ENGINE_API int VALLARO_PageUnLoadAnnots(engine_page *page) { API_BEGIN; return FSPDF_Page_UnloadAnnots(page); }

/* The matrix from page space to the device rectangle (x, y, w, h) turned by rotation quarter turns. */
ENGINE_API int VALLARO_GetPageMatrix(engine_page *page, int x, int y, int w, int h, int rotation,
	float *a, float *b, float *c, float *d, float *e, float *f)
{
	_FSCRT_MATRIX m;
	int rc;
	API_BEGIN;
	if (!a || !b || !c || !d || !e || !f)
		return ENG_ERR_PARAM;
	if ((rc = FSPDF_Page_GetMatrix(page, x, y, w, h, rotation, &m)) == ENG_OK)
		*a = m.a, *b = m.b, *c = m.c, *d = m.d, *e = m.e, *f = m.f;
	return rc;
}

/* A rectangle (left, top, right, bottom) from page space onto that device rectangle, or back (toPage), as
 * the bounds of its corners: top above bottom in page space, below it on the device. */
static int transform_rect(engine_page *page, int x, int y, int w, int h, int rotation, int toPage,
	float *l, float *t, float *r, float *b)
{
	_FSCRT_MATRIX m;
	fz_matrix fm;
	fz_rect q;
	int rc;
	if (!l || !t || !r || !b)
		return ENG_ERR_PARAM;
	if ((rc = FSPDF_Page_GetMatrix(page, x, y, w, h, rotation, &m)) != ENG_OK)
		return rc;
	fm = fz_make_matrix(m.a, m.b, m.c, m.d, m.e, m.f);
	q = fz_transform_rect(fz_make_rect(fz_min(*l, *r), fz_min(*t, *b), fz_max(*l, *r), fz_max(*t, *b)),
		toPage ? fz_invert_matrix(fm) : fm);
	*l = q.x0, *r = q.x1, *t = toPage ? q.y1 : q.y0, *b = toPage ? q.y0 : q.y1;
	return ENG_OK;
}

ENGINE_API int VALLARO_TransformPageMatrixToRectF(engine_page *page, int x, int y, int w, int h, int rotation,
	float *l, float *t, float *r, float *b)
{
	API_BEGIN;
	return transform_rect(page, x, y, w, h, rotation, 0, l, t, r, b);
}

ENGINE_API int VALLARO_TransformWindowsToDocRectF(engine_page *page, int x, int y, int w, int h, int rotation,
	float *l, float *t, float *r, float *b)
{
	API_BEGIN;
	return transform_rect(page, x, y, w, h, rotation, 1, l, t, r, b);
}

ENGINE_API int VALLARO_TransformPageMatrixToPointF(engine_page *page, int x, int y, int w, int h, int rotation,
	float *px, float *py)
{
	float r, b;
	API_BEGIN;
	if (!px || !py)
		return ENG_ERR_PARAM;
	r = *px, b = *py;
	return transform_rect(page, x, y, w, h, rotation, 0, px, py, &r, &b);
}

/* A page box in page space: 0 MediaBox, 1 CropBox (else the media box), 2 TrimBox, 3 ArtBox, 4 BleedBox
 * (each else the crop box). */
ENGINE_API int VALLARO_GetPageBox(engine_page *page, int type, float *l, float *t, float *r, float *b)
{
	pdf_obj *names[] = { PDF_NAME(MediaBox), PDF_NAME(CropBox), PDF_NAME(TrimBox), PDF_NAME(ArtBox), PDF_NAME(BleedBox) };
	fz_context *ctx;
	fz_rect box = fz_empty_rect;
	pdf_page *pp;
	int i;
	if (!page || !l || !t || !r || !b || type < 0 || type > 4)
		return ENG_ERR_PARAM;
	API_BEGIN;
	ctx = engine_ctx();
	if (!(pp = pdf_page_from_fz_page(ctx, page->page)))
		return ENG_ERR_UNSUPPORTED;
	fz_try(ctx)
		for (i = 0; i <= type; i++) {
			pdf_obj *o = pdf_dict_get_inheritable(ctx, pp->obj, names[i]);
			if ((i < 2 || i == type) && pdf_is_array(ctx, o))
				box = pdf_to_rect(ctx, o);
		}
	fz_catch(ctx)
		return ENG_ERR_FORMAT;
	*l = box.x0, *b = box.y0, *r = box.x1, *t = box.y1;
	return ENG_OK;
}

ENGINE_API int VALLARO_LoadTextPage(engine_page *page, _FSPDF_TEXTPAGE **textPage) { API_BEGIN; return FSPDF_TextPage_LoadWithOption(page, 0, textPage); }
ENGINE_API int VALLARO_ReleaseTextPage(_FSPDF_TEXTPAGE *textPage) { API_BEGIN; return FSPDF_TextPage_Release(textPage); }

/* pattern: UTF-16; flags 1 match case, 2 whole word (4, consecutive, is how every search here runs). */
ENGINE_API int VALLARO_StartSearch(_FSPDF_TEXTPAGE *textPage, const unsigned short *pattern, int flags, int startIndex,
	_FSPDF_TEXTSEARCH **textSearch)
{
	_FSCRT_BSTR b = { NULL, 0 };
	int rc;
	API_BEGIN;
	if (!pattern)
		return ENG_ERR_PARAM;
	if (!(b.str = utf16_to_utf8(pattern)))
		return ENG_ERR_OOM;
	b.len = (uint32_t)strlen(b.str);
	rc = FSPDF_TextPage_StartSearch(textPage, &b, (uint32_t)flags & 3, startIndex, textSearch);
	free(b.str);
	return rc;
}

ENGINE_API int VALLARO_SearchFindNext(_FSPDF_TEXTSEARCH *s, int *isMatch) { API_BEGIN; return FSPDF_TextSearch_FindNext(s, isMatch); }
ENGINE_API int VALLARO_SearchFindPrev(_FSPDF_TEXTSEARCH *s, int *isMatch) { API_BEGIN; return FSPDF_TextSearch_FindPrev(s, isMatch); }
ENGINE_API int VALLARO_ReleaseTextSearch(_FSPDF_TEXTSEARCH *s) { API_BEGIN; return FSPDF_TextSearch_Release(s); }

/* Adds an annotation of a type (its /Subtype name) over the rectangle (page space). */
ENGINE_API int VALLARO_PageAddAnnot(engine_page *page, float left, float top, float right, float bottom,
	const char *annotType, const char *filter, int index, _FSCRT_ANNOT **annot)
{
	_FSCRT_RECTF rect = { left, bottom, right, top };
	_FSCRT_BSTR type = { (char *)annotType, annotType ? (uint32_t)strlen(annotType) : 0 };
	_FSCRT_BSTR kinds = { (char *)filter, filter ? (uint32_t)strlen(filter) : 0 };
	API_BEGIN;
	return FSPDF_Annot_Add(page, &rect, &type, &kinds, index, annot);
}

/* A new annotation's entries: printable, created and modified now. */
ENGINE_API int VALLARO_SetAnnotProperties(_FSCRT_ANNOT *annot) { API_BEGIN; return fs_annot_stamp(annot); }

/* A solid border one point wide; the colour and opacity stay. */
ENGINE_API int VALLARO_SetAnnotBorder(_FSCRT_ANNOT *annot)
{
	_FSPDF_ANNOTBORDER b;
	int rc;
	API_BEGIN;
	if ((rc = FSPDF_Annot_GetBorder(annot, &b)) != ENG_OK)
		return rc;
	b.width = 1;
	b.style = 0;
	b.dashCount = 0;
	return FSPDF_Annot_SetBorder(annot, &b);
}

/* The highlighted area: one quadrilateral over the rectangle (page space). */
ENGINE_API int VALLARO_SetHighlightAnnotProperties(_FSCRT_ANNOT *annot, float left, float top, float right, float bottom)
{
	_FSCRT_QUADPOINTSF q = { left, top, right, top, left, bottom, right, bottom };
	API_BEGIN;
	return FSPDF_Annot_SetQuadPoints(annot, &q, 1);
}

ENGINE_API int VALLARO_AnnotResetAP(_FSCRT_ANNOT *annot) { API_BEGIN; return FSPDF_Annot_ResetAppearance(annot); }

/* ---------- saving ---------- */

ENGINE_API int VALLARO_SavePDFDocument(engine_doc *document, engine_file *file, int flag, vl_progress **progress)
{
	int rc = ENG_OK;
	(void)flag;
	if (!document || !file || file->mode != 2 || !progress)
		return ENG_ERR_PARAM;
	ENGINE_LOCK();
	if (!engine_ready())
		rc = ENG_ERR_MODULE;
	else if ((*progress = calloc(1, sizeof **progress)) == NULL)
		rc = ENG_ERR_OOM;
	else {
		(*progress)->doc = document;
		(*progress)->file = file;
	}
	ENGINE_UNLOCK();
	return rc;
}

ENGINE_API int VALLARO_ProgressContinue(vl_progress *progress)
{
	int rc = ENG_FINISHED;
	if (!progress)
		return ENG_ERR_PARAM;
	ENGINE_LOCK();
	if (!progress->done) {
		int r = engine_doc_save(progress->doc, progress->file->path);
		progress->done = 1;
		if (r != ENG_OK)
			rc = r;
	}
	ENGINE_UNLOCK();
	return rc;
}

ENGINE_API int VALLARO_ProgressRelease(vl_progress *progress)
{
	if (!progress)
		return ENG_ERR_PARAM;
	ENGINE_LOCK();
	free(progress);
	ENGINE_UNLOCK();
	return ENG_OK;
}

/* ---------- forms and FDF ---------- */

/* The form handle is the document itself: nothing in the FDF steps needs more. */
ENGINE_API int VALLARO_LoadForm(engine_doc *document, void **form)
{
	int rc;
	if (!document || !form)
		return ENG_ERR_PARAM;
	ENGINE_LOCK();
	*form = document;
	rc = engine_ready() ? ENG_OK : ENG_ERR_MODULE;
	ENGINE_UNLOCK();
	return rc;
}

static void fdf_free(fz_context *ctx, vl_fdf *f)
{
	if (!f)
		return;
	pdf_drop_obj(ctx, f->annots);
	pdf_drop_document(ctx, f->store);
	free(f);
}

ENGINE_API int VALLARO_CreateFDFDocument(int fdfType, vl_fdf **fdf)
{
	fz_context *ctx;
	vl_fdf *f;
	int rc = ENG_OK;
	(void)fdfType;
	if (!fdf)
		return ENG_ERR_PARAM;
	ENGINE_LOCK();
	ctx = engine_ctx();
	*fdf = NULL;
	if (!engine_ready())
		rc = ENG_ERR_MODULE;
	else if ((f = calloc(1, sizeof *f)) == NULL)
		rc = ENG_ERR_OOM;
	else {
		fz_try(ctx) {
			f->store = pdf_create_document(ctx);
			f->annots = pdf_new_array(ctx, f->store, 8);
			*fdf = f;
		}
		fz_catch(ctx) {
			fdf_free(ctx, f);
			rc = ENG_ERR_OOM;
		}
	}
	ENGINE_UNLOCK();
	return rc;
}

/* A copy in dst with every indirect reference resolved (streams and links to other objects left
 * out), so the FDF can hold each annotation as one direct dictionary. */
static pdf_obj *copy_direct(fz_context *ctx, pdf_document *dst, pdf_obj *obj, int depth)
{
	pdf_obj *res;
	int i, n;
	if (pdf_is_indirect(ctx, obj) && pdf_is_stream(ctx, obj))
		return NULL;
	obj = pdf_resolve_indirect(ctx, obj);
	if (depth > 16)
		return NULL;
	if (pdf_is_array(ctx, obj)) {
		n = pdf_array_len(ctx, obj);
		res = pdf_new_array(ctx, dst, n);
		for (i = 0; i < n; i++) {
			pdf_obj *v = copy_direct(ctx, dst, pdf_array_get(ctx, obj, i), depth + 1);
			pdf_array_push_drop(ctx, res, v ? v : PDF_NULL);
		}
		return res;
	}
	if (pdf_is_dict(ctx, obj)) {
		n = pdf_dict_len(ctx, obj);
		res = pdf_new_dict(ctx, dst, n);
		for (i = 0; i < n; i++) {
			pdf_obj *key = pdf_dict_get_key(ctx, obj, i);
			pdf_obj *v;
			if (depth == 0 && (pdf_name_eq(ctx, key, PDF_NAME(P)) || pdf_name_eq(ctx, key, PDF_NAME(Popup)) ||
					pdf_name_eq(ctx, key, PDF_NAME(Parent)) || pdf_name_eq(ctx, key, PDF_NAME(IRT)) ||
					pdf_name_eq(ctx, key, PDF_NAME(AP))))
				continue;
			v = copy_direct(ctx, dst, pdf_dict_get_val(ctx, obj, i), depth + 1);
			if (v)
				pdf_dict_put_drop(ctx, res, key, v);
		}
		return res;
	}
	return pdf_keep_obj(ctx, obj);
}

/* Every page's markup annotations (not links, popups or widgets), each with its /Page index. */
ENGINE_API int VALLARO_PDFDoc_ExportAnnotsToFDFDoc(engine_doc *document, vl_fdf *fdf)
{
	fz_context *ctx;
	int rc = ENG_OK, i;
	if (!document || !document->pdf || !fdf)
		return ENG_ERR_PARAM;
	ENGINE_LOCK();
	ctx = engine_ctx();
	fz_try(ctx) {
		for (i = 0; i < document->page_count; i++) {
			engine_page *ep = engine_doc_page(document, i);
			pdf_annot *a;
			if (!ep)
				fz_throw(ctx, FZ_ERROR_GENERIC, "cannot load page %d", i);
			for (a = pdf_first_annot(ctx, pdf_page_from_fz_page(ctx, ep->page)); a; a = pdf_next_annot(ctx, a)) {
				enum pdf_annot_type t = pdf_annot_type(ctx, a);
				pdf_obj *copy;
				if (t == PDF_ANNOT_LINK || t == PDF_ANNOT_POPUP || t == PDF_ANNOT_WIDGET)
					continue;
				copy = copy_direct(ctx, fdf->store, pdf_annot_obj(ctx, a), 0);
				pdf_dict_put_int(ctx, copy, PDF_NAME(Page), i);
				pdf_array_push_drop(ctx, fdf->annots, copy);
			}
		}
	}
	fz_catch(ctx)
		rc = ENG_ERR_UNKNOWN;
	ENGINE_UNLOCK();
	return rc;
}

ENGINE_API int VALLARO_SaveFDFDocument(vl_fdf *fdf, engine_file *file)
{
	fz_context *ctx;
	fz_output *out = NULL;
	int rc = ENG_OK;
	if (!fdf || !file || file->mode != 2)
		return ENG_ERR_PARAM;
	ENGINE_LOCK();
	ctx = engine_ctx();
	fz_var(out);
	fz_try(ctx) {
		out = fz_new_output_with_path(ctx, file->path, 0);
		fz_write_string(ctx, out, "%FDF-1.2\n1 0 obj\n<</FDF<</Annots ");
		pdf_print_obj(ctx, out, fdf->annots, 1, 0);
		fz_write_string(ctx, out, ">>>>\nendobj\ntrailer\n<</Root 1 0 R>>\n%%EOF\n");
		fz_close_output(ctx, out);
	}
	fz_always(ctx)
		fz_drop_output(ctx, out);
	fz_catch(ctx)
		rc = ENG_ERR_FILE;
	ENGINE_UNLOCK();
	return rc;
}

ENGINE_API int VALLARO_LoadFDFDocument(engine_file *file, vl_fdf **fdf)
{
	fz_context *ctx;
	fz_stream *stm = NULL;
	vl_fdf *f;
	int rc = ENG_OK;
	if (!file || !file->data || !fdf)
		return ENG_ERR_PARAM;
	ENGINE_LOCK();
	ctx = engine_ctx();
	*fdf = NULL;
	if (!engine_ready())
		rc = ENG_ERR_MODULE;
	else if ((f = calloc(1, sizeof *f)) == NULL)
		rc = ENG_ERR_OOM;
	else {
		fz_var(stm);
		fz_try(ctx) {
			stm = fz_open_memory(ctx, file->data, file->len);
			f->store = pdf_open_document_with_stream(ctx, stm);
			f->annots = pdf_keep_obj(ctx, pdf_dict_getp(ctx, pdf_trailer(ctx, f->store), "Root/FDF/Annots"));
			if (!pdf_is_array(ctx, f->annots))
				fz_throw(ctx, FZ_ERROR_GENERIC, "no FDF annotations");
			*fdf = f;
		}
		fz_always(ctx)
			fz_drop_stream(ctx, stm);
		fz_catch(ctx) {
			fdf_free(ctx, f);
			rc = ENG_ERR_FORMAT;
		}
	}
	ENGINE_UNLOCK();
	return rc;
}

/* Recreates each FDF annotation on the page its /Page names and builds its appearance. */
ENGINE_API int VALLARO_FDFDoc_ExportAnnotsToPDFDoc(vl_fdf *fdf, engine_doc *document)
{
	fz_context *ctx;
	pdf_annot *annot = NULL;
	int rc = ENG_OK, i, n;
	if (!fdf || !document || !document->pdf)
		return ENG_ERR_PARAM;
	ENGINE_LOCK();
	ctx = engine_ctx();
	fz_var(annot);
	fz_try(ctx) {
		n = pdf_array_len(ctx, fdf->annots);
		for (i = 0; i < n; i++) {
			pdf_obj *src = pdf_array_get(ctx, fdf->annots, i);
			engine_page *ep = engine_doc_page(document, pdf_dict_get_int(ctx, src, PDF_NAME(Page)));
			enum pdf_annot_type t = pdf_annot_type_from_string(ctx, pdf_to_name(ctx, pdf_dict_get(ctx, src, PDF_NAME(Subtype))));
			pdf_obj *dst;
			int k, m;
			if (!ep || t == PDF_ANNOT_UNKNOWN || t == PDF_ANNOT_LINK || t == PDF_ANNOT_POPUP || t == PDF_ANNOT_WIDGET)
				continue;
			annot = pdf_create_annot(ctx, pdf_page_from_fz_page(ctx, ep->page), t);
			dst = pdf_annot_obj(ctx, annot);
			m = pdf_dict_len(ctx, src);
			for (k = 0; k < m; k++) {
				pdf_obj *key = pdf_dict_get_key(ctx, src, k);
				if (pdf_name_eq(ctx, key, PDF_NAME(Page)) || pdf_name_eq(ctx, key, PDF_NAME(P)) ||
						pdf_name_eq(ctx, key, PDF_NAME(Popup)) || pdf_name_eq(ctx, key, PDF_NAME(Parent)) ||
						pdf_name_eq(ctx, key, PDF_NAME(IRT)) || pdf_name_eq(ctx, key, PDF_NAME(AP)))
					continue;
				pdf_dict_put_drop(ctx, dst, key, pdf_graft_object(ctx, document->pdf, pdf_dict_get_val(ctx, src, k)));
			}
			pdf_dirty_annot(ctx, annot);
			pdf_update_annot(ctx, annot);
			pdf_drop_annot(ctx, annot);
			annot = NULL;
		}
	}
	fz_catch(ctx) {
		pdf_drop_annot(ctx, annot);
		rc = ENG_ERR_UNKNOWN;
	}
	ENGINE_UNLOCK();
	return rc;
}

/* ---------- JavaScript and the form filler ---------- */

/* Starts MuPDF's JavaScript engine for the document (which runs its document-level scripts). */
ENGINE_API int VALLARO_InitiateJavaScript(engine_doc *document)
{
	fz_context *ctx;
	if (!document || !document->pdf)
		return ENG_ERR_PARAM;
	API_BEGIN;
	ctx = engine_ctx();
	fz_try(ctx)
		pdf_enable_js(ctx, document->pdf);
	fz_catch(ctx)
		return ENG_ERR_UNKNOWN;
	return ENG_OK;
}

/* Runs the document's additional action of a trigger (/AA): 0 will close, 1 will save, 2 did save,
 * 3 will print, 4 did print (none without the JavaScript engine). */
ENGINE_API int VALLARO_DoJavaScriptAction(engine_doc *document, int trigger)
{
	void (*events[])(fz_context *, pdf_document *) = { pdf_document_event_will_close, pdf_document_event_will_save,
		pdf_document_event_did_save, pdf_document_event_will_print, pdf_document_event_did_print };
	fz_context *ctx;
	if (!document || !document->pdf || trigger < 0 || trigger > 4)
		return ENG_ERR_PARAM;
	API_BEGIN;
	ctx = engine_ctx();
	fz_try(ctx)
		events[trigger](ctx, document->pdf);
	fz_catch(ctx)
		return ENG_ERR_UNKNOWN;
	return ENG_OK;
}

/* The form filler of a form (VALLARO_LoadForm): the highlight colours of the field types 1..6 and whether
 * they show. VALLARO renders no pages, so nothing draws them here. */
typedef struct vl_filler {
	engine_doc *doc;
	void *clientData;
	int colors[7];
	int show;
} vl_filler;

ENGINE_API int VALLARO_BeginFormFiller(engine_doc *form, vl_filler **filler, void *clientData)
{
	API_BEGIN;
	if (!form || !filler)
		return ENG_ERR_PARAM;
	if (!(*filler = calloc(1, sizeof **filler)))
		return ENG_ERR_OOM;
	(*filler)->doc = form;
	(*filler)->clientData = clientData;
	return ENG_OK;
}

ENGINE_API int VALLARO_SetFormFillerHighlightColor(vl_filler *filler, int fieldType, int color)
{
	API_BEGIN;
	if (!filler || fieldType < 1 || fieldType > 6)
		return ENG_ERR_PARAM;
	filler->colors[fieldType] = color;
	return ENG_OK;
}

ENGINE_API int VALLARO_ShowFormFillerHL(vl_filler *filler, int show)
{
	API_BEGIN;
	if (!filler)
		return ENG_ERR_PARAM;
	filler->show = show != 0;
	return ENG_OK;
}

ENGINE_API int VALLARO_EndFormFiller(vl_filler *filler)
{
	API_BEGIN;
	free(filler);
	return ENG_OK;
}

/* ---------- bitmaps (formats and 0xAARRGGBB colours as FSCRT_Bitmap_Create and _FillRect) ---------- */
int FSCRT_Bitmap_Create(int width, int height, int format, void *buffer, int stride, _FSCRT_BITMAP **out);
int FSCRT_Bitmap_FillRect(_FSCRT_BITMAP *b, uint32_t color, const _FSCRT_RECT *rect);
int FSCRT_Bitmap_GetSize(_FSCRT_BITMAP *b, int *w, int *h);
int FSCRT_Bitmap_GetLineStride(_FSCRT_BITMAP *b, int *stride);
int FSCRT_Bitmap_GetLineBuffer(_FSCRT_BITMAP *b, int line, void **buf);

ENGINE_API int VALLARO_CreateBitmap(int width, int height, int format, void *buffer, int stride, _FSCRT_BITMAP **bitmap)
{
	API_BEGIN;
	return FSCRT_Bitmap_Create(width, height, format, buffer, stride, bitmap);
}

ENGINE_API int VALLARO_FillBitmapRect(_FSCRT_BITMAP *bitmap, uint32_t color, int left, int top, int right, int bottom)
{
	_FSCRT_RECT rect = { left, top, right, bottom };
	API_BEGIN;
	return FSCRT_Bitmap_FillRect(bitmap, color, &rect);
}

/* The bytes of the bitmap (stride * height); 0 without one. */
ENGINE_API int VALLARO_GetBitmapSize(_FSCRT_BITMAP *bitmap)
{
	int w, h, stride;
	API_BEGIN;
	return FSCRT_Bitmap_GetSize(bitmap, &w, &h) == ENG_OK && FSCRT_Bitmap_GetLineStride(bitmap, &stride) == ENG_OK ? stride * h : 0;
}

/* A copy of the bitmap's bytes, handed back through VALLARO_ReleaseBitmap. */
ENGINE_API int VALLARO_GetBitmapBuffer(_FSCRT_BITMAP *bitmap, void **buffer)
{
	void *first;
	int size;
	API_BEGIN;
	if (!buffer || FSCRT_Bitmap_GetLineBuffer(bitmap, 0, &first) != ENG_OK)
		return ENG_ERR_PARAM;
	size = VALLARO_GetBitmapSize(bitmap);
	if (!(*buffer = malloc(size)))
		return ENG_ERR_OOM;
	memcpy(*buffer, first, size);
	return ENG_OK;
}

ENGINE_API int VALLARO_ReleaseBitmap(_FSCRT_BITMAP *bitmap, void *buffer)
{
	API_BEGIN;
	(void)bitmap;
	free(buffer);
	return ENG_OK;
}

ENGINE_API int VALLARO_CloseFDFDocument(vl_fdf *fdf)
{
	if (!fdf)
		return ENG_ERR_PARAM;
	ENGINE_LOCK();
	fdf_free(engine_ctx(), fdf);
	ENGINE_UNLOCK();
	return ENG_OK;
}
