/* Stand-in for the native PDF engine (FSDKDLL): FSPDF_ document, page, rendering and bookmark functions,
 * handed on to MuPDF. Page space is PDF user space (points, y up). */
#include "fsdk.h"
#include <stdlib.h>
#include <string.h>

struct fs_rendercontext { fz_matrix m; uint32_t flags; };

#define RENDER_ANNOTS 64u

/* ---- page space ---- */
fz_matrix fs_pdf_to_page(engine_page *p)
{
	fz_context *ctx = engine_ctx();
	fz_matrix ctm = fz_identity;
	pdf_page *pp = p ? pdf_page_from_fz_page(ctx, p->page) : NULL;
	if (pp) {
		fz_try(ctx)
			pdf_page_transform(ctx, pp, NULL, &ctm);
		fz_catch(ctx)
			ctm = fz_identity;
	}
	return ctm;
}

fz_matrix fs_page_to_pdf(engine_page *p)
{
	return fz_invert_matrix(fs_pdf_to_page(p));
}

/* ---- documents ---- */
/* The document is parsed here; the progress then finishes in its first step. */
ENGINE_API int FSPDF_Doc_StartLoadWithFlag(engine_file *file, const _FSCRT_BSTR *password, uint32_t flags,
	engine_doc **doc, _FSCRT_PROGRESS **progress)
{
	char *pw;
	int r;
	(void)flags;
	if (!file || !doc || !progress)
		return ENG_ERR_PARAM;
	*doc = NULL;
	*progress = NULL;
	API_BEGIN;
	if (!engine_ready())
		API_RETURN(ENG_ERR_MODULE);
	pw = fs_bstr_dup(password);
	r = engine_doc_open(file, pw, doc);
	free(pw);
	if (r == ENG_OK) {
		*progress = fs_progress_new();
		if (!*progress) {
			engine_doc_close(*doc);
			*doc = NULL;
			r = ENG_ERR_OOM;
		}
	}
	API_RETURN(r);
}

ENGINE_API int FSPDF_Doc_Close(engine_doc *doc)
{
	if (!doc)
		return ENG_OK;
	API_BEGIN;
	engine_doc_close(doc);
	API_RETURN(ENG_OK);
}

ENGINE_API int FSPDF_Doc_CountPages(engine_doc *doc, int *count)
{
	if (!doc || !count)
		return ENG_ERR_PARAM;
	API_BEGIN;
	*count = doc->page_count;
	API_RETURN(ENG_OK);
}

ENGINE_API int FSPDF_Doc_GetPage(engine_doc *doc, int index, engine_page **page)
{
	if (!doc || !page)
		return ENG_ERR_PARAM;
	*page = NULL;
	if (index < 0 || index >= doc->page_count)
		return ENG_ERR_PARAM;
	API_BEGIN;
	if (!engine_ready())
		API_RETURN(ENG_ERR_MODULE);
	*page = engine_doc_page(doc, index);
	API_RETURN(*page ? ENG_OK : ENG_ERR_FORMAT);
}

/* Writes the whole document (with its annotation changes) to a file made by
 * FSCRT_File_CreateFromFileName(path, 2). */
ENGINE_API int FSPDF_Doc_StartSaveToFile(engine_doc *doc, engine_file *file, int flags, _FSCRT_PROGRESS **progress)
{
	int r;
	(void)flags;
	if (!doc || !file || !progress)
		return ENG_ERR_PARAM;
	*progress = NULL;
	if (!file->path || file->mode != 2)
		return ENG_ERR_UNSUPPORTED;
	API_BEGIN;
	if (!engine_ready())
		API_RETURN(ENG_ERR_MODULE);
	r = engine_doc_save(doc, file->path);
	if (r == ENG_OK)
		*progress = fs_progress_new();
	API_RETURN(r);
}

/* ---- pages ---- */
ENGINE_API int FSPDF_Page_StartParse(engine_page *page, uint32_t flags, _FSCRT_PROGRESS **progress)
{
	(void)flags;
	if (!page || !progress)
		return ENG_ERR_PARAM;
	API_BEGIN;
	*progress = fs_progress_new();
	API_RETURN(*progress ? ENG_OK : ENG_ERR_OOM);
}

/* Annotations are a licensed feature: the null-handle probe answers "not licensed". */
ENGINE_API int FSPDF_Page_LoadAnnots(engine_page *page)
{
	if (!page)
		return ENG_ERR_LICENSE;
	API_BEGIN;
	page->annots_loaded = 1;
	API_RETURN(ENG_OK);
}

ENGINE_API int FSPDF_Page_UnloadAnnots(engine_page *page)
{
	if (!page)
		return ENG_OK;
	API_BEGIN;
	page->annots_loaded = 0;
	API_RETURN(ENG_OK);
}

/* Pages belong to their document (one handle per index, freed with it). */
ENGINE_API int FSPDF_Page_Clear(engine_page *page)
{
	API_BEGIN;
	(void)page;
	return ENG_OK;
}

ENGINE_API int FSPDF_Page_GetIndex(engine_page *page, int *index)
{
	API_BEGIN;
	if (!page || !index)
		return ENG_ERR_PARAM;
	*index = page->index;
	return ENG_OK;
}

ENGINE_API int FSCRT_Page_GetDocument(engine_page *page, engine_doc **doc)
{
	API_BEGIN;
	if (!page || !doc)
		return ENG_ERR_PARAM;
	*doc = page->doc;
	return ENG_OK;
}

/* Width and height in points, after the page's /Rotate. */
ENGINE_API int FSPDF_Page_GetSize(engine_page *page, float *width, float *height)
{
	fz_rect b;
	fz_context *ctx;
	if (!page || !width || !height)
		return ENG_ERR_PARAM;
	API_BEGIN;
	ctx = engine_ctx();
	fz_try(ctx)
		b = fz_bound_page(ctx, page->page);
	fz_catch(ctx)
		API_RETURN(ENG_ERR_FORMAT);
	*width = b.x1 - b.x0;
	*height = b.y1 - b.y0;
	API_RETURN(ENG_OK);
}

ENGINE_API int FSPDF_Page_GetRotation(engine_page *page, int *rotation)
{
	fz_context *ctx;
	pdf_page *pp;
	if (!page || !rotation)
		return ENG_ERR_PARAM;
	API_BEGIN;
	ctx = engine_ctx();
	pp = pdf_page_from_fz_page(ctx, page->page);
	*rotation = 0;
	fz_try(ctx)
		if (pp)
			*rotation = ((pdf_to_int(ctx, pdf_dict_get_inheritable(ctx, pp->obj, PDF_NAME(Rotate))) % 360 + 360) % 360) / 90;
	fz_catch(ctx)
		*rotation = 0;
	API_RETURN(ENG_OK);
}

/* The matrix from page space to the device rectangle (x, y, w, h), y down, turned by rotate quarter turns
 * clockwise. */
ENGINE_API int FSPDF_Page_GetMatrix(engine_page *page, int x, int y, int w, int h, int rotate, _FSCRT_MATRIX *out)
{
	fz_context *ctx;
	fz_matrix m;
	fz_rect b, r;
	if (!page || !out || rotate < 0 || rotate > 3)
		return ENG_ERR_PARAM;
	API_BEGIN;
	ctx = engine_ctx();
	fz_try(ctx)
		b = fz_bound_page(ctx, page->page);
	fz_catch(ctx)
		API_RETURN(ENG_ERR_FORMAT);
	m = fz_concat(fs_pdf_to_page(page), fz_translate(-b.x0, -b.y0));
	m = fz_concat(m, fz_rotate(90.0f * rotate));
	r = fz_transform_rect(fz_make_rect(0, 0, b.x1 - b.x0, b.y1 - b.y0), fz_rotate(90.0f * rotate));
	m = fz_concat(m, fz_translate(-r.x0, -r.y0));
	if (r.x1 > r.x0 && r.y1 > r.y0)
		m = fz_concat(m, fz_scale(w / (r.x1 - r.x0), h / (r.y1 - r.y0)));
	m = fz_concat(m, fz_translate((float)x, (float)y));
	out->a = m.a; out->b = m.b; out->c = m.c; out->d = m.d; out->e = m.e; out->f = m.f;
	API_RETURN(ENG_OK);
}

/* ---- rendering ---- */
ENGINE_API int FSPDF_RenderContext_Create(struct fs_rendercontext **out)
{
	API_BEGIN;
	if (!out)
		return ENG_ERR_PARAM;
	*out = calloc(1, sizeof **out);
	if (!*out)
		return ENG_ERR_OOM;
	(*out)->m = fz_identity;
	return ENG_OK;
}

ENGINE_API int FSPDF_RenderContext_Release(struct fs_rendercontext *rc)
{
	API_BEGIN;
	free(rc);
	return ENG_OK;
}

ENGINE_API int FSPDF_RenderContext_SetMatrix(struct fs_rendercontext *rc, const _FSCRT_MATRIX *m)
{
	API_BEGIN;
	if (!rc || !m)
		return ENG_ERR_PARAM;
	rc->m = fz_make_matrix(m->a, m->b, m->c, m->d, m->e, m->f);
	return ENG_OK;
}

ENGINE_API int FSPDF_RenderContext_SetFlags(struct fs_rendercontext *rc, uint32_t flags)
{
	API_BEGIN;
	if (!rc)
		return ENG_ERR_PARAM;
	rc->flags = flags;
	return ENG_OK;
}

/* Draws the page through the context's matrix onto the renderer's bitmap (over what it holds, in the
 * bitmap's own format); annotation appearances too when the context's or these flags hold 64. */
ENGINE_API int FSPDF_RenderContext_StartPage(struct fs_rendercontext *rc, _FSCRT_RENDERER *renderer, engine_page *page,
	int flags, _FSCRT_PROGRESS **progress)
{
	fz_context *ctx;
	fz_pixmap *pix = NULL;
	fz_device *dev = NULL;
	unsigned char *buf;
	int w, h, r = ENG_OK;
	if (!rc || !renderer || !page || !progress)
		return ENG_ERR_PARAM;
	*progress = NULL;
	API_BEGIN;
	if (!engine_ready())
		API_RETURN(ENG_ERR_MODULE);
	ctx = engine_ctx();
	buf = fs_renderer_pixels(renderer, &w, &h);
	if (!buf)
		API_RETURN(ENG_ERR_OOM);
	fz_var(pix);
	fz_var(dev);
	fz_try(ctx) {
		fz_matrix ctm = fz_concat(fs_page_to_pdf(page), rc->m);
		pix = fz_new_pixmap_with_data(ctx, fz_device_bgr(ctx), w, h, NULL, 1, w * 4, buf);
		dev = fz_new_draw_device(ctx, fz_identity, pix);
		if ((rc->flags | (uint32_t)flags) & RENDER_ANNOTS)
			fz_run_page(ctx, page->page, dev, ctm, NULL);
		else
			fz_run_page_contents(ctx, page->page, dev, ctm, NULL);
		fz_close_device(ctx, dev);
	}
	fz_always(ctx) {
		fz_drop_device(ctx, dev);
		fz_drop_pixmap(ctx, pix);
	}
	fz_catch(ctx)
		r = ENG_ERR_FORMAT;
	fs_renderer_store(renderer, buf);
	if (r == ENG_OK)
		*progress = fs_progress_new();
	API_RETURN(r);
}

/* ---- bookmarks: a tree of handles over MuPDF's outline, built once per document; each handle keeps the
 * outline item's dictionary too (MuPDF's outline follows /First and /Next in the same order) ---- */
struct fs_bookmark {
	engine_doc *doc;
	fz_outline *node; /* NULL for the root */
	pdf_obj *item;    /* the outline item */
	struct fs_bookmark *child, *next;
};

static int outline_count(fz_outline *o)
{
	int n = 0;
	for (; o; o = o->next)
		n += 1 + outline_count(o->down);
	return n;
}

static struct fs_bookmark *outline_build(engine_doc *doc, fz_outline *o, pdf_obj *item, struct fs_bookmark *pool, int *used)
{
	fz_context *ctx = engine_ctx();
	struct fs_bookmark *first = NULL, *prev = NULL;
	for (; o; o = o->next, item = pdf_dict_get(ctx, item, PDF_NAME(Next))) {
		struct fs_bookmark *b = &pool[(*used)++];
		b->doc = doc;
		b->node = o;
		b->item = item;
		b->child = outline_build(doc, o->down, pdf_dict_get(ctx, item, PDF_NAME(First)), pool, used);
		if (prev)
			prev->next = b;
		else
			first = b;
		prev = b;
	}
	return first;
}

void engine_doc_free_bookmarks(engine_doc *doc)
{
	free(doc->bookmarks);
	doc->bookmarks = NULL;
}

ENGINE_API int FSPDF_BookmarkEX_GetRoot(engine_doc *doc, struct fs_bookmark **root)
{
	fz_context *ctx;
	if (!doc || !root)
		return ENG_ERR_PARAM;
	*root = NULL;
	API_BEGIN;
	if (!engine_ready())
		API_RETURN(ENG_ERR_MODULE);
	ctx = engine_ctx();
	if (!doc->bookmarks) {
		struct fs_bookmark *pool;
		int used = 1;
		if (!doc->outline) {
			fz_try(ctx)
				doc->outline = fz_load_outline(ctx, doc->doc);
			fz_catch(ctx)
				doc->outline = NULL;
		}
		pool = calloc(outline_count(doc->outline) + 1, sizeof *pool);
		if (!pool)
			API_RETURN(ENG_ERR_OOM);
		pool[0].doc = doc;
		fz_try(ctx)
			pool[0].child = outline_build(doc, doc->outline,
				doc->pdf ? pdf_dict_getp(ctx, pdf_trailer(ctx, doc->pdf), "Root/Outlines/First") : NULL, pool, &used);
		fz_catch(ctx) {
			free(pool);
			API_RETURN(ENG_ERR_FORMAT);
		}
		doc->bookmarks = pool;
	}
	*root = doc->bookmarks;
	API_RETURN(ENG_OK);
}

/* child/sibling are NULL (with 0) where there is none. */
ENGINE_API int FSPDF_BookmarkEX_GetFirstChild(struct fs_bookmark *bm, struct fs_bookmark **child)
{
	API_BEGIN;
	if (!bm || !child)
		return ENG_ERR_PARAM;
	*child = bm->child;
	return ENG_OK;
}

ENGINE_API int FSPDF_BookmarkEX_GetNextSibling(struct fs_bookmark *bm, struct fs_bookmark **next)
{
	API_BEGIN;
	if (!bm || !next)
		return ENG_ERR_PARAM;
	*next = bm->next;
	return ENG_OK;
}

ENGINE_API int FSPDF_BookmarkEX_GetData(struct fs_bookmark *bm, _FSPDF_BOOKMARKDATA_ *data)
{
	int r;
	if (!bm || !data)
		return ENG_ERR_PARAM;
	API_BEGIN;
	r = fs_bstr_set(&data->title, bm->node && bm->node->title ? bm->node->title : "", -1);
	data->color = 0;
	data->style = 0;
	API_RETURN(r);
}

ENGINE_API int FSPDF_BookmarkData_Clear(_FSPDF_BOOKMARKDATA_ *data)
{
	API_BEGIN;
	if (!data)
		return ENG_OK;
	free(data->title.str);
	data->title.str = NULL;
	data->title.len = 0;
	return ENG_OK;
}

/* The destination of an outline item or link annotation: its /Dest, else the /D of its GoTo action. */
static pdf_obj *item_dest(pdf_obj *item)
{
	fz_context *ctx = engine_ctx();
	pdf_obj *a = pdf_dict_get(ctx, item, PDF_NAME(A)), *d = pdf_dict_get(ctx, item, PDF_NAME(Dest));
	if (!d && pdf_name_eq(ctx, pdf_dict_get(ctx, a, PDF_NAME(S)), PDF_NAME(GoTo)))
		d = pdf_dict_get(ctx, a, PDF_NAME(D));
	return d;
}

/* A destination (an explicit one, or the name of one) as its page index, its view as zoomMode 1..8 (XYZ,
 * Fit, FitH, FitV, FitR, FitB, FitBH, FitBV) and the view's own numbers (PDF user space; null reads 0). */
static int dest_data(engine_doc *doc, pdf_obj *dest, _FSPDF_DESTDATA *out)
{
	static const char *views[] = { "XYZ", "Fit", "FitH", "FitV", "FitR", "FitB", "FitBH", "FitBV" };
	fz_context *ctx = engine_ctx();
	const char *view;
	pdf_obj *page;
	int i;
	if (pdf_is_name(ctx, dest) || pdf_is_string(ctx, dest))
		dest = pdf_lookup_dest(ctx, doc->pdf, dest);
	if (pdf_is_dict(ctx, dest))
		dest = pdf_dict_get(ctx, dest, PDF_NAME(D));
	if (!pdf_is_array(ctx, dest))
		return ENG_ERR_NOTFOUND;
	page = pdf_array_get(ctx, dest, 0);
	memset(out, 0, sizeof *out);
	out->pageIndex = pdf_is_int(ctx, page) ? pdf_to_int(ctx, page) : pdf_lookup_page_number(ctx, doc->pdf, page);
	if (out->pageIndex < 0 || out->pageIndex >= doc->page_count)
		return ENG_ERR_NOTFOUND;
	view = pdf_to_name(ctx, pdf_array_get(ctx, dest, 1));
	for (i = 0; i < 8 && !out->zoomMode; i++)
		if (!strcmp(view, views[i]))
			out->zoomMode = i + 1;
	out->zoomMode = out->zoomMode ? out->zoomMode : 1;
	for (i = 0; i < 4 && i + 2 < pdf_array_len(ctx, dest); i++)
		out->zoomParams[i] = pdf_array_get_real(ctx, dest, i + 2);
	return ENG_OK;
}

/* The action of an outline item or link annotation: a destination as Goto (1), /URI as URI (5), /Named as
 * Named (7); another action is Unsupported (0, no data). */
int fs_item_action(engine_doc *doc, pdf_obj *item, _FSPDF_ACTIONDATA *ad)
{
	fz_context *ctx = engine_ctx();
	pdf_obj *a = pdf_dict_get(ctx, item, PDF_NAME(A)), *s = pdf_dict_get(ctx, a, PDF_NAME(S)), *dest = item_dest(item);
	int r = ENG_OK;
	memset(ad, 0, sizeof *ad);
	ad->actionType = dest ? 1 : pdf_name_eq(ctx, s, PDF_NAME(URI)) ? 5 : pdf_name_eq(ctx, s, PDF_NAME(Named)) ? 7 : 0;
	if (!ad->actionType)
		return ENG_OK;
	ad->actionData = calloc(1, dest ? sizeof(_FSPDF_ACTIONDATA_GOTO) : sizeof(_FSPDF_ACTIONDATA_URI));
	if (!ad->actionData)
		r = ENG_ERR_OOM;
	else if (dest)
		r = dest_data(doc, dest, ad->actionData);
	else
		r = fs_bstr_set(ad->actionData, ad->actionType == 5 ? pdf_dict_get_text_string(ctx, a, PDF_NAME(URI))
			: pdf_to_name(ctx, pdf_dict_get(ctx, a, PDF_NAME(N))), -1);
	if (r != ENG_OK) {
		free(ad->actionData);
		memset(ad, 0, sizeof *ad);
	}
	return r;
}

ENGINE_API int FSPDF_BookmarkEX_GetDest(struct fs_bookmark *bm, _FSPDF_DESTDATA *dest)
{
	fz_context *ctx;
	int r = ENG_ERR_NOTFOUND;
	if (!bm || !dest)
		return ENG_ERR_PARAM;
	API_BEGIN;
	ctx = engine_ctx();
	fz_try(ctx)
		r = bm->item ? dest_data(bm->doc, item_dest(bm->item), dest) : ENG_ERR_NOTFOUND;
	fz_catch(ctx)
		r = ENG_ERR_FORMAT;
	API_RETURN(r);
}

ENGINE_API int FSPDF_BookmarkEX_CountActions(struct fs_bookmark *bm, int *count)
{
	API_BEGIN;
	if (!bm || !count)
		return ENG_ERR_PARAM;
	*count = pdf_dict_get(engine_ctx(), bm->item, PDF_NAME(A)) || pdf_dict_get(engine_ctx(), bm->item, PDF_NAME(Dest)) ? 1 : 0;
	return ENG_OK;
}

ENGINE_API int FSPDF_BookmarkEX_GetAction(struct fs_bookmark *bm, int index, _FSPDF_ACTIONDATA *ad)
{
	fz_context *ctx;
	int r = ENG_OK;
	if (!bm || !ad || index != 0 || !bm->item)
		return ENG_ERR_PARAM;
	API_BEGIN;
	ctx = engine_ctx();
	fz_try(ctx)
		r = fs_item_action(bm->doc, bm->item, ad);
	fz_catch(ctx)
		r = ENG_ERR_FORMAT;
	API_RETURN(r);
}

ENGINE_API int FSPDF_ActionData_Init(_FSPDF_ACTIONDATA *ad)
{
	API_BEGIN;
	if (!ad)
		return ENG_ERR_PARAM;
	memset(ad, 0, sizeof *ad);
	return ENG_OK;
}

ENGINE_API int FSPDF_ActionData_Clear(_FSPDF_ACTIONDATA *ad)
{
	API_BEGIN;
	if (!ad)
		return ENG_OK;
	if ((ad->actionType == 5 || ad->actionType == 7) && ad->actionData) /* URI and Named data begin with the string */
		free(((_FSCRT_BSTR *)ad->actionData)->str);
	free(ad->actionData);
	memset(ad, 0, sizeof *ad);
	return ENG_OK;
}

ENGINE_API int FSPDF_ActionData_ClearWithOption(_FSPDF_ACTIONDATA *ad, uint32_t option)
{
	API_BEGIN;
	(void)option;
	return FSPDF_ActionData_Clear(ad);
}

/* ---- attachments and signatures: only as far as the callers go ---- */
ENGINE_API int FSPDF_Attachments_Release(struct fs_attachments *a)
{
	API_BEGIN;
	(void)a;
	return ENG_OK;
}

/* Signatures are a licensed feature: the null-handle probes answer "not licensed"; no signature handle
 * can be made, so any other handle is invalid. */
#define SIGNATURE_FN(name, ...) \
	ENGINE_API int name(struct fs_signature *sig, __VA_ARGS__) \
	{ \
		API_BEGIN; \
		return sig ? ENG_ERR_HANDLE : ENG_ERR_LICENSE; \
	}
#define SIGNATURE_FN0(name) \
	ENGINE_API int name(struct fs_signature *sig) \
	{ \
		API_BEGIN; \
		return sig ? ENG_ERR_HANDLE : ENG_ERR_LICENSE; \
	}
SIGNATURE_FN(FSPDF_Signature_StartSign, engine_file *file, _FSCRT_PROGRESS **progress)
SIGNATURE_FN0(FSPDF_Signature_ClearData)
SIGNATURE_FN0(FSPDF_Signature_InitValue)
SIGNATURE_FN(FSPDF_Signature_SetFlags, uint32_t flags)
SIGNATURE_FN(FSPDF_Signature_SetFilter, const _FSCRT_BSTR *s)
SIGNATURE_FN(FSPDF_Signature_SetSubFilter, const _FSCRT_BSTR *s)
SIGNATURE_FN(FSPDF_Signature_SetSigner, const _FSCRT_BSTR *s)
SIGNATURE_FN(FSPDF_Signature_SetLocation, const _FSCRT_BSTR *s)
SIGNATURE_FN(FSPDF_Signature_SetReason, const _FSCRT_BSTR *s)
SIGNATURE_FN(FSPDF_Signature_SetContactInfo, const _FSCRT_BSTR *s)
SIGNATURE_FN(FSPDF_Signature_SetDistinguishedName, const _FSCRT_BSTR *s)
SIGNATURE_FN(FSPDF_Signature_SetText, const _FSCRT_BSTR *s)
SIGNATURE_FN(FSPDF_Signature_GetFilter, _FSCRT_BSTR *s)
SIGNATURE_FN(FSPDF_Signature_GetSubFilter, _FSCRT_BSTR *s)
SIGNATURE_FN(FSPDF_Signature_GetSigner, _FSCRT_BSTR *s)
SIGNATURE_FN(FSPDF_Signature_GetLocation, _FSCRT_BSTR *s)
SIGNATURE_FN(FSPDF_Signature_GetReason, _FSCRT_BSTR *s)
SIGNATURE_FN(FSPDF_Signature_GetContactInfo, _FSCRT_BSTR *s)
SIGNATURE_FN(FSPDF_Signature_GetDistinguishedName, _FSCRT_BSTR *s)
SIGNATURE_FN(FSPDF_Signature_GetText, _FSCRT_BSTR *s)
SIGNATURE_FN(FSPDF_Signature_StartVerify, _FSCRT_PROGRESS **progress)
