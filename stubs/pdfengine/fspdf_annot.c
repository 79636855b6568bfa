/* Stand-in for the native PDF engine (FSDKDLL): FSPDF_ annotation functions over MuPDF. Annotations are
 * the entries of the page's /Annots array (links included); a handle stays the same for the same
 * annotation. Coordinates are PDF user space; colours 0xAARRGGBB. */
#include "fsdk.h"
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <time.h>

ENGINE_API int FSPDF_Attachment_Release(engine_doc *doc, struct fs_attachment *a);

/* att: the attachment handle FSPDF_Annot_GetAttachment gave out (freed with the annotation handle). */
struct fs_annot { engine_page *page; pdf_obj *obj; int removed; struct fs_attachment *att; };
struct fs_font { char name[64]; };

void engine_page_free_annots(engine_page *p)
{
	int i;
	for (i = 0; i < p->annot_count; i++) {
		pdf_drop_obj(engine_ctx(), p->annots[i]->obj);
		FSPDF_Attachment_Release(NULL, p->annots[i]->att);
		free(p->annots[i]);
	}
	free(p->annots);
	p->annots = NULL;
	p->annot_count = 0;
}

static pdf_page *ppage(engine_page *p)
{
	return p ? pdf_page_from_fz_page(engine_ctx(), p->page) : NULL;
}

/* The handle for an annotation dictionary of page p (made on first use). */
static struct fs_annot *annot_handle(engine_page *p, pdf_obj *obj)
{
	fz_context *ctx = engine_ctx();
	struct fs_annot *a, **n;
	int i;
	obj = pdf_resolve_indirect(ctx, obj);
	for (i = 0; i < p->annot_count; i++)
		if (p->annots[i]->obj == obj && !p->annots[i]->removed)
			return p->annots[i];
	n = realloc(p->annots, (p->annot_count + 1) * sizeof *n);
	a = calloc(1, sizeof *a);
	if (!n || !a) {
		free(a);
		if (n)
			p->annots = n;
		return NULL;
	}
	p->annots = n;
	a->page = p;
	a->obj = pdf_keep_obj(ctx, obj);
	p->annots[p->annot_count++] = a;
	return a;
}

/* MuPDF's annotation object for a handle (NULL for links, which MuPDF keeps apart). */
static pdf_annot *mu_annot(struct fs_annot *a)
{
	fz_context *ctx = engine_ctx();
	pdf_page *pp = ppage(a->page);
	pdf_annot *x;
	if (!pp)
		return NULL;
	for (x = pdf_first_annot(ctx, pp); x; x = pdf_next_annot(ctx, x))
		if (pdf_resolve_indirect(ctx, pdf_annot_obj(ctx, x)) == a->obj)
			return x;
	for (x = pdf_first_widget(ctx, pp); x; x = pdf_next_widget(ctx, x))
		if (pdf_resolve_indirect(ctx, pdf_annot_obj(ctx, x)) == a->obj)
			return x;
	return NULL;
}

/* filter: comma-separated /Subtype names; empty or NULL = every type. */
static int filter_match(const _FSCRT_BSTR *filter, const char *type)
{
	const char *s, *e;
	size_t tl = strlen(type);
	if (!filter || !filter->str || !filter->len)
		return 1;
	s = filter->str;
	e = s + filter->len;
	while (s < e) {
		const char *t = s;
		while (t < e && *t != ',')
			t++;
		while (s < t && *s == ' ')
			s++;
		if ((size_t)(t - s) >= tl && strncmp(s, type, tl) == 0) {
			const char *r = s + tl;
			while (r < t && *r == ' ')
				r++;
			if (r == t)
				return 1;
		}
		s = t + 1;
	}
	return 0;
}

static const char *subtype(pdf_obj *obj)
{
	const char *s = pdf_to_name(engine_ctx(), pdf_dict_get(engine_ctx(), obj, PDF_NAME(Subtype)));
	return s ? s : "";
}

static pdf_obj *annots_array(engine_page *p)
{
	pdf_page *pp = ppage(p);
	return pp ? pdf_dict_get(engine_ctx(), pp->obj, PDF_NAME(Annots)) : NULL;
}

/* index-th annotation (of the filter) of the page, or its count when index < 0. */
static int annot_scan(engine_page *p, const _FSCRT_BSTR *filter, int index, pdf_obj **found)
{
	fz_context *ctx = engine_ctx();
	pdf_obj *arr = annots_array(p);
	int i, n = pdf_array_len(ctx, arr), k = 0;
	for (i = 0; i < n; i++) {
		pdf_obj *o = pdf_array_get(ctx, arr, i);
		if (!pdf_is_dict(ctx, o) || !filter_match(filter, subtype(o)))
			continue;
		if (k == index) {
			*found = o;
			return k;
		}
		k++;
	}
	return k;
}

static fz_rect annot_rect(pdf_obj *obj)
{
	return pdf_dict_get_rect(engine_ctx(), obj, PDF_NAME(Rect));
}

static _FSCRT_RECTF to_rectf(fz_rect r)
{
	_FSCRT_RECTF o;
	o.left = r.x0;
	o.bottom = r.y0;
	o.right = r.x1;
	o.top = r.y1;
	return o;
}

#define ANNOT_BEGIN(a) API_BEGIN; if (!(a) || (a)->removed) return (a) ? ENG_ERR_HANDLE : ENG_ERR_PARAM

/* Every engine call below runs inside fz_try; errors from MuPDF map to the format error. */
#define MU_TRY(...) do { fz_context *c_ = engine_ctx(); int e_ = 0; fz_try(c_) { __VA_ARGS__; } fz_catch(c_) e_ = 1; if (e_) API_RETURN(ENG_ERR_FORMAT); } while (0)

ENGINE_API int FSPDF_Annot_GetCount(engine_page *page, const _FSCRT_BSTR *filter, int *count)
{
	pdf_obj *o = NULL;
	if (!page || !count)
		return ENG_ERR_PARAM;
	API_BEGIN;
	if (!engine_ready())
		API_RETURN(ENG_ERR_MODULE);
	MU_TRY(*count = annot_scan(page, filter, -1, &o));
	API_RETURN(ENG_OK);
}

ENGINE_API int FSPDF_Annot_Get(engine_page *page, const _FSCRT_BSTR *filter, int index, struct fs_annot **annot)
{
	pdf_obj *o = NULL;
	if (!page || !annot || index < 0)
		return ENG_ERR_PARAM;
	*annot = NULL;
	API_BEGIN;
	if (!engine_ready())
		API_RETURN(ENG_ERR_MODULE);
	MU_TRY(annot_scan(page, filter, index, &o));
	if (!o)
		API_RETURN(ENG_ERR_PARAM);
	*annot = annot_handle(page, o);
	API_RETURN(*annot ? ENG_OK : ENG_ERR_OOM);
}

/* The topmost annotation (of the filter) whose rectangle, grown by tolerance, holds (x, y). */
ENGINE_API int FSPDF_Annot_GetAtPos(engine_page *page, const _FSCRT_BSTR *filter, float x, float y, float tolerance,
	struct fs_annot **annot)
{
	fz_context *ctx;
	pdf_obj *arr, *hit = NULL;
	int i, n;
	if (!page || !annot || tolerance < 0)
		return ENG_ERR_PARAM;
	*annot = NULL;
	API_BEGIN;
	if (!engine_ready())
		API_RETURN(ENG_ERR_MODULE);
	ctx = engine_ctx();
	fz_try(ctx) {
		arr = annots_array(page);
		n = pdf_array_len(ctx, arr);
		for (i = n - 1; i >= 0 && !hit; i--) {
			pdf_obj *o = pdf_array_get(ctx, arr, i);
			fz_rect r;
			if (!pdf_is_dict(ctx, o) || !filter_match(filter, subtype(o)))
				continue;
			r = annot_rect(o);
			if (x >= r.x0 - tolerance && x <= r.x1 + tolerance && y >= r.y0 - tolerance && y <= r.y1 + tolerance)
				hit = o;
		}
	}
	fz_catch(ctx)
		API_RETURN(ENG_ERR_FORMAT);
	if (!hit)
		API_RETURN(ENG_ERR_NOTFOUND);
	*annot = annot_handle(page, hit);
	API_RETURN(*annot ? ENG_OK : ENG_ERR_OOM);
}

ENGINE_API int FSPDF_Annot_GetIndex(struct fs_annot *a, const _FSCRT_BSTR *filter, int *index)
{
	fz_context *ctx;
	pdf_obj *arr;
	int i, n, k = 0;
	if (!index)
		return ENG_ERR_PARAM;
	ANNOT_BEGIN(a);
	ctx = engine_ctx();
	*index = -1;
	MU_TRY({
		arr = annots_array(a->page);
		n = pdf_array_len(ctx, arr);
		for (i = 0; i < n; i++) {
			pdf_obj *o = pdf_array_get(ctx, arr, i);
			if (!pdf_is_dict(ctx, o) || !filter_match(filter, subtype(o)))
				continue;
			if (pdf_resolve_indirect(ctx, o) == a->obj) {
				*index = k;
				break;
			}
			k++;
		}
	});
	API_RETURN(*index < 0 ? ENG_ERR_NOTFOUND : ENG_OK);
}

ENGINE_API int FSCRT_Annot_GetPage(struct fs_annot *a, engine_page **page)
{
	if (!page)
		return ENG_ERR_PARAM;
	ANNOT_BEGIN(a);
	*page = a->page;
	API_RETURN(ENG_OK);
}

ENGINE_API int FSPDF_Annot_GetType(struct fs_annot *a, _FSCRT_BSTR *type)
{
	int r;
	if (!type)
		return ENG_ERR_PARAM;
	ANNOT_BEGIN(a);
	MU_TRY(r = fs_bstr_set(type, subtype(a->obj), -1));
	API_RETURN(r);
}

/* Adds an annotation of the given /Subtype (appended to the page's list). */
ENGINE_API int FSPDF_Annot_Add(engine_page *page, const _FSCRT_RECTF *rect, const _FSCRT_BSTR *type,
	const _FSCRT_BSTR *filter, int index, struct fs_annot **annot)
{
	fz_context *ctx;
	pdf_page *pp;
	pdf_annot *na = NULL;
	char *t;
	fz_var(na);
	enum pdf_annot_type at;
	(void)filter;
	(void)index;
	if (!page || !rect || !type || !type->str || !annot)
		return ENG_ERR_PARAM;
	*annot = NULL;
	API_BEGIN;
	if (!engine_ready())
		API_RETURN(ENG_ERR_MODULE);
	ctx = engine_ctx();
	pp = ppage(page);
	if (!pp)
		API_RETURN(ENG_ERR_UNSUPPORTED);
	t = fs_bstr_dup(type);
	at = pdf_annot_type_from_string(ctx, t);
	free(t);
	if (at == PDF_ANNOT_UNKNOWN || at == PDF_ANNOT_LINK || at == PDF_ANNOT_WIDGET)
		API_RETURN(ENG_ERR_UNSUPPORTED);
	fz_try(ctx) {
		na = pdf_create_annot(ctx, pp, at);
		pdf_dict_put_rect(ctx, pdf_annot_obj(ctx, na), PDF_NAME(Rect),
			fz_make_rect(fz_min(rect->left, rect->right), fz_min(rect->bottom, rect->top),
				fz_max(rect->left, rect->right), fz_max(rect->bottom, rect->top)));
		*annot = annot_handle(page, pdf_annot_obj(ctx, na));
	}
	fz_always(ctx)
		pdf_drop_annot(ctx, na);
	fz_catch(ctx)
		API_RETURN(ENG_ERR_FORMAT);
	API_RETURN(*annot ? ENG_OK : ENG_ERR_OOM);
}

ENGINE_API int FSPDF_Annot_Remove(struct fs_annot *a)
{
	fz_context *ctx;
	pdf_annot *m;
	ANNOT_BEGIN(a);
	ctx = engine_ctx();
	fz_try(ctx) {
		m = mu_annot(a);
		if (m)
			pdf_delete_annot(ctx, ppage(a->page), m);
		else {
			pdf_obj *arr = annots_array(a->page);
			int i;
			for (i = pdf_array_len(ctx, arr) - 1; i >= 0; i--)
				if (pdf_resolve_indirect(ctx, pdf_array_get(ctx, arr, i)) == a->obj)
					pdf_array_delete(ctx, arr, i);
		}
	}
	fz_catch(ctx)
		API_RETURN(ENG_ERR_FORMAT);
	a->removed = 1;
	API_RETURN(ENG_OK);
}

/* ---- text entries: Contents, NM, T, Subj, IT, Name (names read as their text) ---- */
static int get_text(struct fs_annot *a, const char *key, _FSCRT_BSTR *out)
{
	int r;
	if (!out)
		return ENG_ERR_PARAM;
	ANNOT_BEGIN(a);
	MU_TRY({
		pdf_obj *o = pdf_dict_gets(c_, a->obj, key);
		r = fs_bstr_set(out, pdf_is_name(c_, o) ? pdf_to_name(c_, o) : pdf_to_text_string(c_, o), -1);
	});
	API_RETURN(r);
}

static int set_text(struct fs_annot *a, const char *key, const _FSCRT_BSTR *in)
{
	char *s;
	pdf_annot *m;
	if (!in)
		return ENG_ERR_PARAM;
	ANNOT_BEGIN(a);
	s = fs_bstr_dup(in);
	MU_TRY({
		pdf_dict_puts_drop(c_, a->obj, key, pdf_new_text_string(c_, s ? s : ""));
		if ((m = mu_annot(a)))
			pdf_dirty_annot(c_, m);
	});
	free(s);
	API_RETURN(ENG_OK);
}

ENGINE_API int FSPDF_Annot_GetContents(struct fs_annot *a, _FSCRT_BSTR *s) { return get_text(a, "Contents", s); }
ENGINE_API int FSPDF_Annot_SetContents(struct fs_annot *a, const _FSCRT_BSTR *s) { return set_text(a, "Contents", s); }
ENGINE_API int FSPDF_Annot_GetName(struct fs_annot *a, _FSCRT_BSTR *s) { return get_text(a, "NM", s); }
ENGINE_API int FSPDF_Annot_SetName(struct fs_annot *a, const _FSCRT_BSTR *s) { return set_text(a, "NM", s); }
ENGINE_API int FSPDF_Annot_GetTitle(struct fs_annot *a, _FSCRT_BSTR *s) { return get_text(a, "T", s); }
ENGINE_API int FSPDF_Annot_SetTitle(struct fs_annot *a, const _FSCRT_BSTR *s) { return set_text(a, "T", s); }
ENGINE_API int FSPDF_Annot_GetSubject(struct fs_annot *a, _FSCRT_BSTR *s) { return get_text(a, "Subj", s); }
ENGINE_API int FSPDF_Annot_SetSubject(struct fs_annot *a, const _FSCRT_BSTR *s) { return set_text(a, "Subj", s); }
ENGINE_API int FSPDF_Annot_GetIntent(struct fs_annot *a, _FSCRT_BSTR *s) { return get_text(a, "IT", s); }
ENGINE_API int FSPDF_Annot_GetIconName(struct fs_annot *a, _FSCRT_BSTR *s) { return get_text(a, "Name", s); }

/* ---- flags, rectangle, opacity, colour, border ---- */
ENGINE_API int FSPDF_Annot_GetFlags(struct fs_annot *a, uint32_t *flags)
{
	if (!flags)
		return ENG_ERR_PARAM;
	ANNOT_BEGIN(a);
	MU_TRY(*flags = (uint32_t)pdf_dict_get_int(c_, a->obj, PDF_NAME(F)));
	API_RETURN(ENG_OK);
}

ENGINE_API int FSPDF_Annot_SetFlags(struct fs_annot *a, uint32_t flags)
{
	ANNOT_BEGIN(a);
	MU_TRY(pdf_dict_put_int(c_, a->obj, PDF_NAME(F), flags));
	API_RETURN(ENG_OK);
}

ENGINE_API int FSPDF_Annot_GetRect(struct fs_annot *a, _FSCRT_RECTF *rect)
{
	if (!rect)
		return ENG_ERR_PARAM;
	ANNOT_BEGIN(a);
	MU_TRY(*rect = to_rectf(annot_rect(a->obj)));
	API_RETURN(ENG_OK);
}

ENGINE_API int FSPDF_Annot_Move(struct fs_annot *a, const _FSCRT_RECTF *rect)
{
	pdf_annot *m;
	if (!rect)
		return ENG_ERR_PARAM;
	ANNOT_BEGIN(a);
	MU_TRY({
		pdf_dict_put_rect(c_, a->obj, PDF_NAME(Rect), fz_make_rect(fz_min(rect->left, rect->right),
			fz_min(rect->bottom, rect->top), fz_max(rect->left, rect->right), fz_max(rect->bottom, rect->top)));
		if ((m = mu_annot(a)))
			pdf_dirty_annot(c_, m);
	});
	API_RETURN(ENG_OK);
}

ENGINE_API int FSPDF_Annot_GetOpacity(struct fs_annot *a, float *opacity)
{
	pdf_obj *ca;
	if (!opacity)
		return ENG_ERR_PARAM;
	ANNOT_BEGIN(a);
	MU_TRY({
		ca = pdf_dict_get(c_, a->obj, PDF_NAME(CA));
		*opacity = pdf_is_number(c_, ca) ? pdf_to_real(c_, ca) : 1.0f;
	});
	API_RETURN(ENG_OK);
}

ENGINE_API int FSPDF_Annot_SetOpacity(struct fs_annot *a, float opacity)
{
	pdf_annot *m;
	if (opacity < 0 || opacity > 1)
		return ENG_ERR_PARAM;
	ANNOT_BEGIN(a);
	MU_TRY({
		pdf_dict_put_real(c_, a->obj, PDF_NAME(CA), opacity);
		if ((m = mu_annot(a)))
			pdf_dirty_annot(c_, m);
	});
	API_RETURN(ENG_OK);
}

/* n colour components (gray, RGB or CMYK) as 0xRRGGBB. */
static uint32_t rgb_from(float *v, int n)
{
	if (n == 1)
		v[1] = v[2] = v[0];
	else if (n == 4) { /* CMYK */
		float k = v[3];
		v[0] = (1 - fz_min(1, v[0] + k));
		v[1] = (1 - fz_min(1, v[1] + k));
		v[2] = (1 - fz_min(1, v[2] + k));
	}
	return ((uint32_t)(v[0] * 255 + 0.5f) << 16) | ((uint32_t)(v[1] * 255 + 0.5f) << 8) | (uint32_t)(v[2] * 255 + 0.5f);
}

static uint32_t rgb_of(pdf_obj *arr)
{
	fz_context *ctx = engine_ctx();
	int n = pdf_array_len(ctx, arr), i;
	float v[4] = { 0, 0, 0, 0 };
	for (i = 0; i < n && i < 4; i++)
		v[i] = pdf_array_get_real(ctx, arr, i);
	return rgb_from(v, n);
}

static void put_rgb(pdf_obj *obj, pdf_obj *key, uint32_t color)
{
	fz_context *ctx = engine_ctx();
	pdf_obj *arr = pdf_dict_put_array(ctx, obj, key, 3);
	pdf_array_push_real(ctx, arr, ((color >> 16) & 0xFF) / 255.0f);
	pdf_array_push_real(ctx, arr, ((color >> 8) & 0xFF) / 255.0f);
	pdf_array_push_real(ctx, arr, (color & 0xFF) / 255.0f);
}

/* bFill: the interior colour (/IC), else the colour (/C); alpha is 0xFF. */
ENGINE_API int FSPDF_Annot_GetColor(struct fs_annot *a, int bFill, uint32_t *color)
{
	if (!color)
		return ENG_ERR_PARAM;
	ANNOT_BEGIN(a);
	MU_TRY(*color = 0xFF000000u | rgb_of(pdf_dict_get(c_, a->obj, bFill ? PDF_NAME(IC) : PDF_NAME(C))));
	API_RETURN(ENG_OK);
}

ENGINE_API int FSPDF_Annot_SetColor(struct fs_annot *a, int bFill, uint32_t color)
{
	pdf_annot *m;
	ANNOT_BEGIN(a);
	MU_TRY({
		put_rgb(a->obj, bFill ? PDF_NAME(IC) : PDF_NAME(C), color);
		if ((m = mu_annot(a)))
			pdf_dirty_annot(c_, m);
	});
	API_RETURN(ENG_OK);
}

static const char *border_styles = "SDUBI";

/* color: /C with the opacity /CA as alpha; width and style from /BS (or /Border); cloud from /BE. */
ENGINE_API int FSPDF_Annot_GetBorder(struct fs_annot *a, _FSPDF_ANNOTBORDER *b)
{
	fz_context *ctx;
	pdf_obj *bs, *ca, *be, *d;
	int i;
	if (!b)
		return ENG_ERR_PARAM;
	ANNOT_BEGIN(a);
	ctx = engine_ctx();
	memset(b, 0, sizeof *b);
	MU_TRY({
		ca = pdf_dict_get(ctx, a->obj, PDF_NAME(CA));
		b->color = ((uint32_t)((pdf_is_number(ctx, ca) ? pdf_to_real(ctx, ca) : 1.0f) * 255 + 0.5f) << 24)
			| rgb_of(pdf_dict_get(ctx, a->obj, PDF_NAME(C)));
		bs = pdf_dict_get(ctx, a->obj, PDF_NAME(BS));
		if (bs) {
			const char *s = pdf_to_name(ctx, pdf_dict_get(ctx, bs, PDF_NAME(S)));
			const char *p = s && *s ? strchr(border_styles, s[0]) : NULL;
			b->width = pdf_dict_get(ctx, bs, PDF_NAME(W)) ? pdf_dict_get_real(ctx, bs, PDF_NAME(W)) : 1.0f;
			b->style = p ? (int)(p - border_styles) : 0;
			d = pdf_dict_get(ctx, bs, PDF_NAME(D));
		} else {
			pdf_obj *border = pdf_dict_get(ctx, a->obj, PDF_NAME(Border));
			b->width = border ? pdf_array_get_real(ctx, border, 2) : 1.0f;
			d = pdf_array_get(ctx, border, 3);
			if (d)
				b->style = 1;
		}
		for (i = 0; i < pdf_array_len(ctx, d) && i < 16; i++)
			b->dashes[b->dashCount++] = pdf_array_get_real(ctx, d, i);
		be = pdf_dict_get(ctx, a->obj, PDF_NAME(BE));
		if (pdf_name_eq(ctx, pdf_dict_get(ctx, be, PDF_NAME(S)), PDF_NAME(C))) {
			b->style = 5;
			b->cloudIntensity = pdf_dict_get_real(ctx, be, PDF_NAME(I));
		}
	});
	API_RETURN(ENG_OK);
}

ENGINE_API int FSPDF_Annot_SetBorder(struct fs_annot *a, const _FSPDF_ANNOTBORDER *b)
{
	pdf_annot *m;
	if (!b || b->style < 0 || b->style > 5 || b->width < 0 || b->dashCount < 0 || b->dashCount > 16)
		return ENG_ERR_PARAM;
	ANNOT_BEGIN(a);
	MU_TRY({
		pdf_obj *bs;
		put_rgb(a->obj, PDF_NAME(C), b->color);
		if (b->color >> 24)
			pdf_dict_put_real(c_, a->obj, PDF_NAME(CA), (b->color >> 24) / 255.0f);
		bs = pdf_dict_put_dict(c_, a->obj, PDF_NAME(BS), 3);
		pdf_dict_put_real(c_, bs, PDF_NAME(W), b->width);
		pdf_dict_put(c_, bs, PDF_NAME(S), pdf_new_name(c_, (char[]){ border_styles[b->style == 5 ? 0 : b->style], 0 }));
		if (b->style == 1 && b->dashCount > 0) {
			pdf_obj *d = pdf_dict_put_array(c_, bs, PDF_NAME(D), b->dashCount);
			int i;
			for (i = 0; i < b->dashCount; i++)
				pdf_array_push_real(c_, d, b->dashes[i]);
		}
		if (b->style == 5) {
			pdf_obj *be = pdf_dict_put_dict(c_, a->obj, PDF_NAME(BE), 2);
			pdf_dict_put(c_, be, PDF_NAME(S), PDF_NAME(C));
			pdf_dict_put_real(c_, be, PDF_NAME(I), b->cloudIntensity);
		} else
			pdf_dict_del(c_, a->obj, PDF_NAME(BE));
		pdf_dict_del(c_, a->obj, PDF_NAME(Border));
		if ((m = mu_annot(a)))
			pdf_dirty_annot(c_, m);
	});
	API_RETURN(ENG_OK);
}

/* ---- quad points: (x1,y1) upper left, (x2,y2) upper right, (x3,y3) lower left, (x4,y4) lower right ---- */
/* quads NULL: *count receives the number; else up to *count are written and *count is set to that. */
ENGINE_API int FSPDF_Annot_GetQuadPoints(struct fs_annot *a, _FSCRT_QUADPOINTSF *quads, int *count)
{
	fz_context *ctx;
	pdf_obj *qp;
	int n, i;
	if (!count)
		return ENG_ERR_PARAM;
	ANNOT_BEGIN(a);
	ctx = engine_ctx();
	MU_TRY({
		qp = pdf_dict_get(ctx, a->obj, PDF_NAME(QuadPoints));
		n = pdf_array_len(ctx, qp) / 8;
		if (quads) {
			n = fz_mini(n, *count);
			for (i = 0; i < n * 8; i++)
				((float *)quads)[i] = pdf_array_get_real(ctx, qp, i);
		}
	});
	*count = n;
	API_RETURN(ENG_OK);
}

/* Sets /QuadPoints and makes /Rect their union. */
ENGINE_API int FSPDF_Annot_SetQuadPoints(struct fs_annot *a, const _FSCRT_QUADPOINTSF *quads, int count)
{
	pdf_annot *m;
	if (!quads || count <= 0)
		return ENG_ERR_PARAM;
	ANNOT_BEGIN(a);
	MU_TRY({
		pdf_obj *arr = pdf_dict_put_array(c_, a->obj, PDF_NAME(QuadPoints), count * 8);
		fz_rect r = fz_empty_rect;
		int i;
		for (i = 0; i < count * 8; i += 2) {
			float x = ((const float *)quads)[i], y = ((const float *)quads)[i + 1];
			pdf_array_push_real(c_, arr, x);
			pdf_array_push_real(c_, arr, y);
			r = fz_include_point_in_rect(r, fz_make_point(x, y));
		}
		pdf_dict_put_rect(c_, a->obj, PDF_NAME(Rect), r);
		if ((m = mu_annot(a)))
			pdf_dirty_annot(c_, m);
	});
	API_RETURN(ENG_OK);
}

/* Rebuilds the appearance stream from the annotation's entries. */
ENGINE_API int FSPDF_Annot_ResetAppearance(struct fs_annot *a)
{
	pdf_annot *m;
	ANNOT_BEGIN(a);
	MU_TRY({
		if ((m = mu_annot(a))) {
			pdf_dirty_annot(c_, m);
			pdf_update_annot(c_, m);
		}
	});
	API_RETURN(ENG_OK);
}

/* ---- actions (trigger 0 = MouseUp: /A, or /Dest) ---- */
ENGINE_API int FSPDF_Annot_CountActions(struct fs_annot *a, int trigger, int *count)
{
	fz_context *ctx;
	if (!count)
		return ENG_ERR_PARAM;
	ANNOT_BEGIN(a);
	ctx = engine_ctx();
	MU_TRY(*count = trigger == 0 && (pdf_dict_get(ctx, a->obj, PDF_NAME(A)) || pdf_dict_get(ctx, a->obj, PDF_NAME(Dest))) ? 1 : 0);
	API_RETURN(ENG_OK);
}

/* As fs_item_action; a destination not in the document gives Unsupported (0). */
ENGINE_API int FSPDF_Annot_GetAction(struct fs_annot *a, int trigger, int index, _FSPDF_ACTIONDATA *ad)
{
	int r = ENG_OK;
	if (!ad || trigger != 0 || index != 0)
		return ENG_ERR_PARAM;
	ANNOT_BEGIN(a);
	MU_TRY(r = fs_item_action(a->page->doc, a->obj, ad));
	API_RETURN(r == ENG_ERR_NOTFOUND ? ENG_OK : r);
}

/* ---- dates (/M, /CreationDate: "D:YYYYMMDDHHmmSSOHH'mm'", later parts optional) ---- */
static int get_date(struct fs_annot *a, const char *key, _FSCRT_DATETIMEZONE *dt)
{
	unsigned v[6] = { 0, 1, 1, 0, 0, 0 };
	int th = 0, tm = 0;
	char sign = 'Z';
	const char *s = "";
	if (!dt)
		return ENG_ERR_PARAM;
	ANNOT_BEGIN(a);
	MU_TRY(s = pdf_to_text_string(c_, pdf_dict_gets(c_, a->obj, key)));
	s += strncmp(s, "D:", 2) ? 0 : 2;
	if (sscanf(s, "%4u%2u%2u%2u%2u%2u%c%2d'%2d", &v[0], &v[1], &v[2], &v[3], &v[4], &v[5], &sign, &th, &tm) < 1)
		API_RETURN(ENG_ERR_NOTFOUND);
	memset(dt, 0, sizeof *dt);
	dt->year = v[0];
	dt->month = v[1];
	dt->day = v[2];
	dt->hour = v[3];
	dt->minute = v[4];
	dt->second = v[5];
	dt->tzHour = (int16_t)(sign == '-' ? -th : th);
	dt->tzMinute = (uint16_t)tm;
	API_RETURN(ENG_OK);
}

ENGINE_API int FSPDF_Annot_GetModifiedDateTime(struct fs_annot *a, _FSCRT_DATETIMEZONE *dt) { return get_date(a, "M", dt); }
ENGINE_API int FSPDF_Annot_GetCreationDateTime(struct fs_annot *a, _FSCRT_DATETIMEZONE *dt) { return get_date(a, "CreationDate", dt); }

/* For VALLARO_SetAnnotProperties: printable, created and modified now. */
int fs_annot_stamp(struct fs_annot *a)
{
	int64_t now = (int64_t)time(NULL);
	ANNOT_BEGIN(a);
	MU_TRY({
		pdf_dict_put_int(c_, a->obj, PDF_NAME(F), PDF_ANNOT_IS_PRINT);
		pdf_dict_put_date(c_, a->obj, PDF_NAME(CreationDate), now);
		pdf_dict_put_date(c_, a->obj, PDF_NAME(M), now);
	});
	API_RETURN(ENG_OK);
}

/* ---- related annotations: popup, replies and states (/IRT), groups (/IRT with /RT /Group) ---- */
/* The index-th annotation of the page that is in reply to target, of kind 'R' reply, 'M' state of the
 * Marked model, 'V' state of the Review model, 'G' group member; the count when index < 0. */
static int irt_scan(engine_page *p, pdf_obj *target, int kind, int index, pdf_obj **found)
{
	fz_context *ctx = engine_ctx();
	pdf_obj *arr = annots_array(p);
	int i, k = 0, n = pdf_array_len(ctx, arr);
	for (i = 0; i < n; i++) {
		pdf_obj *o = pdf_array_get(ctx, arr, i), *model = pdf_dict_gets(ctx, o, "StateModel");
		int kd = pdf_name_eq(ctx, pdf_dict_gets(ctx, o, "RT"), PDF_NAME(Group)) ? 'G'
			: !model ? 'R' : strcmp(pdf_to_text_string(ctx, model), "Marked") ? 'V' : 'M';
		if (pdf_resolve_indirect(ctx, pdf_dict_get(ctx, o, PDF_NAME(IRT))) != target || kd != kind)
			continue;
		if (k++ == index) {
			*found = o;
			return index;
		}
	}
	return k;
}

/* The head of a's group (a itself when others are grouped with it), or NULL. */
static pdf_obj *group_head(struct fs_annot *a)
{
	fz_context *ctx = engine_ctx();
	pdf_obj *o = NULL;
	if (pdf_name_eq(ctx, pdf_dict_gets(ctx, a->obj, "RT"), PDF_NAME(Group)))
		return pdf_resolve_indirect(ctx, pdf_dict_get(ctx, a->obj, PDF_NAME(IRT)));
	return irt_scan(a->page, a->obj, 'G', -1, &o) > 0 ? a->obj : NULL;
}

/* count or (index >= 0) the handle of the related annotation of a kind; stateModel 0 Marked, 1 Review. */
static int related(struct fs_annot *a, int kind, int index, int *count, struct fs_annot **out)
{
	pdf_obj *o = NULL;
	int n = 0;
	if (out)
		*out = NULL;
	if (!kind || (out ? index < 0 : !count))
		return ENG_ERR_PARAM;
	ANNOT_BEGIN(a);
	MU_TRY(n = irt_scan(a->page, a->obj, kind, index, &o));
	if (count)
		*count = n;
	if (out && !o)
		API_RETURN(ENG_ERR_NOTFOUND);
	if (out && !(*out = annot_handle(a->page, o)))
		API_RETURN(ENG_ERR_OOM);
	API_RETURN(ENG_OK);
}

#define STATE_KIND(model) ((model) == 0 ? 'M' : (model) == 1 ? 'V' : 0)
ENGINE_API int FSPDF_Annot_CountReplies(struct fs_annot *a, int *count) { return related(a, 'R', -1, count, NULL); }
ENGINE_API int FSPDF_Annot_GetReply(struct fs_annot *a, int index, struct fs_annot **r) { return related(a, 'R', index, NULL, r); }
ENGINE_API int FSPDF_Annot_CountStateAnnots(struct fs_annot *a, int model, int *count) { return related(a, STATE_KIND(model), -1, count, NULL); }
ENGINE_API int FSPDF_Annot_GetStateAnnot(struct fs_annot *a, int model, int index, struct fs_annot **r) { return related(a, STATE_KIND(model), index, NULL, r); }

/* The popup (/Popup) or the head of the group (group_head) as a handle; -14 when there is none. */
static int get_linked(struct fs_annot *a, int head, struct fs_annot **out)
{
	pdf_obj *o = NULL;
	if (!out)
		return ENG_ERR_PARAM;
	*out = NULL;
	ANNOT_BEGIN(a);
	MU_TRY(o = head ? group_head(a) : pdf_dict_get(c_, a->obj, PDF_NAME(Popup)));
	if (!o)
		API_RETURN(ENG_ERR_NOTFOUND);
	*out = annot_handle(a->page, o);
	API_RETURN(*out ? ENG_OK : ENG_ERR_OOM);
}

ENGINE_API int FSPDF_Annot_GetPopup(struct fs_annot *a, struct fs_annot **popup) { return get_linked(a, 0, popup); }
ENGINE_API int FSPDF_Annot_GetGroupHeader(struct fs_annot *a, struct fs_annot **header) { return get_linked(a, 1, header); }

ENGINE_API int FSPDF_Annot_IsGrouped(struct fs_annot *a, int *grouped)
{
	if (!grouped)
		return ENG_ERR_PARAM;
	ANNOT_BEGIN(a);
	MU_TRY(*grouped = group_head(a) != NULL);
	API_RETURN(ENG_OK);
}

/* The head, then its members; elements NULL: *count receives the number, else up to *count are given. */
ENGINE_API int FSPDF_Annot_GetGroupElements(struct fs_annot *a, struct fs_annot **elements, int *count)
{
	pdf_obj *head = NULL, *o;
	int n = 0, i;
	if (!count)
		return ENG_ERR_PARAM;
	ANNOT_BEGIN(a);
	MU_TRY({
		head = group_head(a);
		n = head ? 1 + irt_scan(a->page, head, 'G', -1, &o) : 0;
		for (i = 0; elements && i < n && i < *count; i++) {
			o = head;
			if (i > 0)
				irt_scan(a->page, head, 'G', i - 1, &o);
			if (!(elements[i] = annot_handle(a->page, o)))
				fz_throw(c_, FZ_ERROR_GENERIC, "out of memory");
		}
	});
	*count = elements ? fz_mini(n, *count) : n;
	API_RETURN(ENG_OK);
}

/* ---- entries of some kinds: /Open, /State, /H, /Q, /DA, /LE, /CL, /Vertices, /FS ---- */
/* A number or boolean entry (1 for true). */
static int get_int(struct fs_annot *a, pdf_obj *key, int *out)
{
	if (!out)
		return ENG_ERR_PARAM;
	ANNOT_BEGIN(a);
	MU_TRY(*out = pdf_dict_get_int(c_, a->obj, key) | pdf_dict_get_bool(c_, a->obj, key));
	API_RETURN(ENG_OK);
}

ENGINE_API int FSPDF_Annot_GetOpenStatus(struct fs_annot *a, int *open) { return get_int(a, PDF_NAME(Open), open); }
ENGINE_API int FSPDF_Annot_GetAlignment(struct fs_annot *a, int *alignment) { return get_int(a, PDF_NAME(Q), alignment); }

/* model 0 Marked (Marked 0, Unmarked 1), 1 Review (Accepted 0, Rejected 1, Cancelled 2, Completed 3, None 4). */
ENGINE_API int FSPDF_Annot_GetState(struct fs_annot *a, int *model, int *state)
{
	static const char *states[] = { "Marked", "Unmarked", "Accepted", "Rejected", "Cancelled", "Completed", "None" };
	const char *m = "", *st = "";
	int i;
	if (!model || !state)
		return ENG_ERR_PARAM;
	ANNOT_BEGIN(a);
	MU_TRY({
		m = pdf_to_text_string(c_, pdf_dict_gets(c_, a->obj, "StateModel"));
		st = pdf_to_text_string(c_, pdf_dict_gets(c_, a->obj, "State"));
	});
	*model = !strcmp(m, "Marked") ? 0 : !strcmp(m, "Review") ? 1 : -1;
	for (i = *model * 2, *state = -1; *model >= 0 && i < (*model ? 7 : 2); i++)
		if (!strcmp(st, states[i]))
			*state = i - *model * 2;
	API_RETURN(*state < 0 ? ENG_ERR_NOTFOUND : ENG_OK);
}

/* /H: N 0, I 1 (the default), O 2, P 3, T 4. */
ENGINE_API int FSPDF_Annot_GetHighlightingMode(struct fs_annot *a, int *mode)
{
	const char *h = NULL;
	if (!mode)
		return ENG_ERR_PARAM;
	ANNOT_BEGIN(a);
	MU_TRY(h = pdf_to_name(c_, pdf_dict_get(c_, a->obj, PDF_NAME(H))));
	*mode = *h && strchr("NIOPT", *h) ? (int)(strchr("NIOPT", *h) - "NIOPT") : 1;
	API_RETURN(ENG_OK);
}

/* /DA: flags 1 font and size, 2 text colour; the font handle names the font (FSCRT_Font_Release frees it). */
ENGINE_API int FSPDF_Annot_GetDefaultAppearance(struct fs_annot *a, _FSPDF_DEFAULTAPPEARANCE *da)
{
	const char *font = "";
	float color[4] = { 0, 0, 0, 0 }, size = 0;
	int n = 0;
	if (!da)
		return ENG_ERR_PARAM;
	ANNOT_BEGIN(a);
	MU_TRY(pdf_parse_default_appearance(c_, pdf_dict_get_text_string(c_, a->obj, PDF_NAME(DA)), &font, &size, &n, color));
	memset(da, 0, sizeof *da);
	da->font = calloc(1, sizeof *da->font);
	if (!da->font)
		API_RETURN(ENG_ERR_OOM);
	snprintf(da->font->name, sizeof da->font->name, "%s", font);
	da->flags = 1 | 2;
	da->fontSize = size;
	da->textColor = 0xFF000000u | rgb_from(color, n);
	da->textMatrix.a = da->textMatrix.d = 1;
	API_RETURN(ENG_OK);
}

/* /LE: two names (lines), or one for the start (free text callouts); "None" where there is none. */
ENGINE_API int FSPDF_Annot_GetLineEndingStyles(struct fs_annot *a, _FSCRT_BSTR *start, _FSCRT_BSTR *end)
{
	const char *s = "", *e = "";
	if (!start || !end)
		return ENG_ERR_PARAM;
	ANNOT_BEGIN(a);
	MU_TRY({
		pdf_obj *le = pdf_dict_get(c_, a->obj, PDF_NAME(LE));
		s = pdf_to_name(c_, pdf_is_array(c_, le) ? pdf_array_get(c_, le, 0) : le);
		e = pdf_to_name(c_, pdf_array_get(c_, le, 1));
	});
	fs_bstr_set(start, *s ? s : "None", -1);
	API_RETURN(fs_bstr_set(end, *e ? e : "None", -1));
}

/* /CL: start, knee and end point (four numbers: no knee, it is the end point). */
ENGINE_API int FSPDF_Annot_GetCalloutLinePoints(struct fs_annot *a, float *x1, float *y1, float *x2, float *y2, float *x3, float *y3)
{
	float v[6];
	int i, n = 0;
	if (!x1 || !y1 || !x2 || !y2 || !x3 || !y3)
		return ENG_ERR_PARAM;
	ANNOT_BEGIN(a);
	MU_TRY({
		pdf_obj *cl = pdf_dict_gets(c_, a->obj, "CL");
		n = pdf_array_len(c_, cl);
		for (i = 0; i < 6; i++)
			v[i] = pdf_array_get_real(c_, cl, n == 4 && i >= 4 ? i - 2 : i);
	});
	if (n != 4 && n != 6)
		API_RETURN(ENG_ERR_NOTFOUND);
	*x1 = v[0], *y1 = v[1], *x2 = v[2], *y2 = v[3], *x3 = v[4], *y3 = v[5];
	API_RETURN(ENG_OK);
}

/* coords NULL: *count receives the number of points; else up to *count points (x, y) are written. */
ENGINE_API int FSPDF_Annot_GetVertices(struct fs_annot *a, float *coords, int *count)
{
	int n = 0, i;
	if (!count)
		return ENG_ERR_PARAM;
	ANNOT_BEGIN(a);
	MU_TRY({
		pdf_obj *v = pdf_dict_get(c_, a->obj, PDF_NAME(Vertices));
		n = pdf_array_len(c_, v) / 2;
		n = coords ? fz_mini(n, *count) : n;
		for (i = 0; coords && i < n * 2; i++)
			coords[i] = pdf_array_get_real(c_, v, i);
	});
	*count = n;
	API_RETURN(ENG_OK);
}

/* The file attachment's file (/FS), a handle kept with the annotation's. */
ENGINE_API int FSPDF_Annot_GetAttachment(struct fs_annot *a, struct fs_attachment **attachment)
{
	pdf_obj *fs = NULL;
	if (!attachment)
		return ENG_ERR_PARAM;
	*attachment = NULL;
	ANNOT_BEGIN(a);
	MU_TRY(if ((fs = pdf_dict_get(c_, a->obj, PDF_NAME(FS))) && !a->att) a->att = fs_attachment_from_spec(a->page->doc, fs));
	if (!fs)
		API_RETURN(ENG_ERR_NOTFOUND);
	*attachment = a->att;
	API_RETURN(a->att ? ENG_OK : ENG_ERR_OOM);
}

/* ---- the icon provider: kept for the library (MuPDF draws the standard icons itself) ---- */
static const _FSPDF_ICONPROVIDER *g_icon_provider;

ENGINE_API int FSPDF_Annot_SetIconProvider(const _FSPDF_ICONPROVIDER *provider)
{
	API_BEGIN;
	if (!engine_ready())
		return ENG_ERR_MODULE;
	g_icon_provider = provider;
	return ENG_OK;
}
