/* Stand-in for the native PDF engine (FSDKDLL): FSCRT_ library, licence, memory, string, file,
 * progress, bitmap, renderer and matrix functions, and the library's private data (the annotation icon
 * provider is kept there). The licence is never valid: every unlock is refused. */
#include "fsdk.h"
#include <stdlib.h>
#include <string.h>
#include <stdio.h>

struct fs_progress { int done; };
struct fs_bitmap { int width, height, format, stride; unsigned char *buf; int owned; };
struct fs_renderer { struct fs_bitmap *bitmap; uint32_t flags; };

/* ---- strings ---- */
int fs_bstr_set(_FSCRT_BSTR *b, const char *s, long len)
{
	char *n;
	if (!b)
		return ENG_ERR_PARAM;
	if (len < 0)
		len = s ? (long)strlen(s) : 0;
	n = malloc(len + 1);
	if (!n)
		return ENG_ERR_OOM;
	if (len)
		memcpy(n, s, len);
	n[len] = 0;
	free(b->str);
	b->str = n;
	b->len = (uint32_t)len;
	return ENG_OK;
}

char *fs_bstr_dup(const _FSCRT_BSTR *b)
{
	char *s;
	if (!b)
		return NULL;
	s = malloc(b->len + 1);
	if (!s)
		return NULL;
	if (b->len && b->str)
		memcpy(s, b->str, b->len);
	s[b->str ? b->len : 0] = 0;
	return s;
}

ENGINE_API int FSCRT_BStr_Init(_FSCRT_BSTR *b)
{
	API_BEGIN;
	if (!b)
		return ENG_ERR_PARAM;
	b->str = NULL;
	b->len = 0;
	return ENG_OK;
}

ENGINE_API int FSCRT_BStr_Set(_FSCRT_BSTR *b, const char *s, uint32_t len)
{
	int r;
	if (!b || (!s && len))
		return ENG_ERR_PARAM;
	API_BEGIN;
	r = fs_bstr_set(b, s, len);
	API_RETURN(r);
}

ENGINE_API int FSCRT_BStr_Clear(_FSCRT_BSTR *b)
{
	API_BEGIN;
	if (!b)
		return ENG_OK;
	free(b->str);
	b->str = NULL;
	b->len = 0;
	return ENG_OK;
}

ENGINE_API int FSCRT_UTF8_FromUTF16LE(_FSCRT_BSTR *b, const uint16_t *w, uint32_t count)
{
	char *out, *o;
	uint32_t i;
	int r;
	if (!b || (!w && count))
		return ENG_ERR_PARAM;
	out = malloc((size_t)count * 4 + 1);
	if (!out)
		return ENG_ERR_OOM;
	API_BEGIN;
	for (i = 0, o = out; i < count; i++) {
		int c = w[i];
		if (c >= 0xD800 && c < 0xDC00 && i + 1 < count && w[i + 1] >= 0xDC00 && w[i + 1] < 0xE000) {
			c = 0x10000 + ((c - 0xD800) << 10) + (w[i + 1] - 0xDC00);
			i++;
		}
		o += fz_runetochar(o, c);
	}
	r = fs_bstr_set(b, out, o - out);
	free(out);
	API_RETURN(r);
}

/* count: in = capacity of w (in 16-bit units), out = units needed/written; w may be NULL to ask the size. */
ENGINE_API int FSCRT_UTF8_ToUTF16LE(const _FSCRT_BSTR *b, uint16_t *w, uint32_t *count)
{
	API_BEGIN;
	uint32_t n = 0, cap;
	const char *s, *e;
	if (!b || !count)
		return ENG_ERR_PARAM;
	cap = *count;
	s = b->str ? b->str : "";
	e = s + (b->str ? b->len : 0);
	while (s < e) {
		int c;
		s += fz_chartorune(&c, s);
		if (c >= 0x10000) {
			if (w && n + 1 < cap) {
				w[n] = 0xD800 + ((c - 0x10000) >> 10);
				w[n + 1] = 0xDC00 + ((c - 0x10000) & 0x3FF);
			}
			n += 2;
		} else {
			if (w && n < cap)
				w[n] = (uint16_t)c;
			n++;
		}
	}
	*count = n;
	return (w && n > cap) ? ENG_ERR_PARAM : ENG_OK;
}

/* ---- memory ---- */
ENGINE_API int FSCRT_Memory_Alloc(uint32_t size, void **p)
{
	API_BEGIN;
	if (!p)
		return ENG_ERR_PARAM;
	*p = calloc(1, size ? size : 1);
	return *p ? ENG_OK : ENG_ERR_OOM;
}

ENGINE_API void FSCRT_Memory_Free(void *p)
{
	API_BEGIN;
	free(p);
}

/* ---- library and licence ---- */
ENGINE_API int FSCRT_Library_CreateDefaultMgr(void)
{
	API_BEGIN;
	if (!engine_ctx())
		API_RETURN(ENG_ERR_OOM);
	engine_mgr = 1;
	API_RETURN(ENG_OK);
}

/* Private data: one entry a key; its free callback runs when the entry is replaced and when the manager ends. */
static struct { void *key, *data; void (*release)(void *data); } g_private[8];

ENGINE_API int FSCRT_Library_SetPrivateData(void *key, void *data, void (*release)(void *data))
{
	int i, slot = -1;
	API_BEGIN;
	if (!engine_mgr)
		return ENG_ERR_MODULE;
	for (i = 7; i >= 0; i--)
		if (g_private[i].key == key || (slot < 0 && !g_private[i].key))
			slot = i;
	if (slot < 0)
		return ENG_ERR_OOM;
	if (g_private[slot].key == key && g_private[slot].data != data && g_private[slot].release)
		g_private[slot].release(g_private[slot].data);
	g_private[slot].key = data ? key : NULL;
	g_private[slot].data = data;
	g_private[slot].release = release;
	return ENG_OK;
}

ENGINE_API void FSCRT_Library_DestroyMgr(void)
{
	int i;
	API_BEGIN;
	for (i = 0; i < 8; i++)
		if (g_private[i].key && g_private[i].release)
			g_private[i].release(g_private[i].data);
	memset(g_private, 0, sizeof g_private);
	engine_pdf_module = 0;
	engine_mgr = 0;
}

/* The licence check stays in force: no key is valid. */
ENGINE_API int FSCRT_License_UnlockLibrary(const _FSCRT_BSTR *licenseId, const _FSCRT_BSTR *unlockCode)
{
	API_BEGIN;
	(void)licenseId;
	(void)unlockCode;
	return ENG_ERR_LICENSE;
}

/* No licence type: the library was never unlocked. */
ENGINE_API int FSCRT_License_GetType(int *type)
{
	API_BEGIN;
	if (!type)
		return ENG_ERR_PARAM;
	*type = -1;
	return ENG_ERR_LICENSE;
}

/* Annotation editing is a licensed feature: not licensed. */
ENGINE_API int FSCRT_CheckAnnotFeature(const _FSCRT_BSTR *feature, int flag)
{
	API_BEGIN;
	(void)feature;
	(void)flag;
	return ENG_ERR_LICENSE;
}

ENGINE_API int FSCRT_PDFModule_Initialize(void)
{
	API_BEGIN;
	if (!engine_mgr)
		API_RETURN(ENG_ERR_MODULE);
	engine_pdf_module = 1;
	API_RETURN(ENG_OK);
}

ENGINE_API int FSCRT_PDFModule_Finalize(void)
{
	API_BEGIN;
	engine_pdf_module = 0;
	API_RETURN(ENG_OK);
}

/* MuPDF finds its built-in and system fonts by itself. */
ENGINE_API int FSCRT_Library_LoadSystemFonts(void)
{
	API_BEGIN;
	API_RETURN(engine_mgr ? ENG_OK : ENG_ERR_MODULE);
}

/* Fonts are named by a default appearance (FSPDF_Annot_GetDefaultAppearance); MuPDF loads them itself. */
ENGINE_API int FSCRT_Font_Release(struct fs_font *font)
{
	API_BEGIN;
	free(font);
	return ENG_OK;
}

/* ---- files ---- */
/* Reads the whole content through the handler (GetSize + ReadBlock); the handler's Release is called
 * once, from FSCRT_File_Release. */
ENGINE_API int FSCRT_File_Create(const _FSCRT_FILEHANDLER *h, engine_file **out)
{
	engine_file *f;
	long long size;
	if (!h || !out || !h->GetSize || !h->ReadBlock)
		return ENG_ERR_PARAM;
	*out = NULL;
	API_BEGIN;
	if (!engine_ready())
		API_RETURN(ENG_ERR_MODULE);
	f = calloc(1, sizeof *f);
	if (!f)
		API_RETURN(ENG_ERR_OOM);
	f->mode = 1;
	memcpy(&f->handler, h, sizeof f->handler);
	size = h->GetSize(h->clientData);
	if (size < 0) {
		free(f);
		API_RETURN(ENG_ERR_FILE);
	}
	f->data = malloc(size ? size : 1);
	if (!f->data) {
		free(f);
		API_RETURN(ENG_ERR_OOM);
	}
	if (size && h->ReadBlock(h->clientData, 0, f->data, size) != 0) {
		free(f->data);
		free(f);
		API_RETURN(ENG_ERR_FILE);
	}
	f->len = (size_t)size;
	f->has_handler = 1;
	*out = f;
	API_RETURN(ENG_OK);
}

/* mode 1 (or 0): read an existing file; mode 2: create or truncate a file to write to. */
ENGINE_API int FSCRT_File_CreateFromFileName(const _FSCRT_BSTR *name, uint32_t mode, engine_file **out)
{
	engine_file *f;
	char *raw;
	FILE *fp;
	if (!name || !name->str || !out || mode > 2)
		return ENG_ERR_PARAM;
	*out = NULL;
	API_BEGIN;
	if (!engine_ready())
		API_RETURN(ENG_ERR_MODULE);
	f = calloc(1, sizeof *f);
	raw = fs_bstr_dup(name);
	f->path = engine_path(raw);
	free(raw);
	f->mode = mode == 2 ? 2 : 1;
	fp = fopen(f->path, f->mode == 2 ? "wb" : "rb");
	if (!fp) {
		free(f->path);
		free(f);
		API_RETURN(ENG_ERR_FILE);
	}
	if (f->mode == 1) {
		long n;
		fseek(fp, 0, SEEK_END);
		n = ftell(fp);
		fseek(fp, 0, SEEK_SET);
		f->data = malloc(n > 0 ? n : 1);
		f->len = n > 0 && fread(f->data, 1, n, fp) == (size_t)n ? (size_t)n : 0;
	}
	fclose(fp);
	*out = f;
	API_RETURN(ENG_OK);
}

ENGINE_API int FSCRT_File_Release(engine_file *f)
{
	if (!f)
		return ENG_OK;
	API_BEGIN;
	if (f->has_handler && f->handler.Release)
		f->handler.Release(f->handler.clientData);
	free(f->data);
	free(f->path);
	free(f);
	API_RETURN(ENG_OK);
}

ENGINE_API int FSCRT_File_GetSize(engine_file *f, _FSCRT_FILESIZE *size)
{
	API_BEGIN;
	if (!f || !size)
		return ENG_ERR_PARAM;
	size->loSize = (uint32_t)(f->len & 0xFFFFFFFFu);
	size->hiSize = (uint32_t)((unsigned long long)f->len >> 32);
	return ENG_OK;
}

/* ---- progress: every job finishes in its first step ---- */
_FSCRT_PROGRESS *fs_progress_new(void)
{
	return calloc(1, sizeof(struct fs_progress));
}

ENGINE_API int FSCRT_Progress_Continue(_FSCRT_PROGRESS *p, const _FSCRT_PAUSEHANDLER *pause)
{
	API_BEGIN;
	(void)pause;
	if (!p)
		return ENG_ERR_PARAM;
	p->done = 1;
	return ENG_FINISHED;
}

ENGINE_API int FSCRT_Progress_Release(_FSCRT_PROGRESS *p)
{
	API_BEGIN;
	free(p);
	return ENG_OK;
}

/* ---- bitmaps and renderers ---- */
static int bits_per_pixel(int format)
{
	return format == 5 ? 24 : format == 8 ? 16 : format == 10 ? 1 : 32;
}

/* One pixel as B,G,R,A (straight alpha) from or into the bitmap's format: 5 B,G,R; 6 B,G,R,X; 7 B,G,R,A;
 * 8 16 bits R5,G6,B5 (little-endian); 10 one bit, most significant first, 1 white (palette black, white). */
static void px_get(struct fs_bitmap *b, int x, int y, unsigned char *px)
{
	unsigned char *p = b->buf + (size_t)y * b->stride;
	unsigned v;
	px[3] = 0xFF;
	if (b->format == 5)
		memcpy(px, p + 3 * x, 3);
	else if (b->format == 8) {
		v = p[2 * x] | p[2 * x + 1] << 8;
		px[0] = (v & 31) * 255 / 31;
		px[1] = (v >> 5 & 63) * 255 / 63;
		px[2] = (v >> 11) * 255 / 31;
	} else if (b->format == 10)
		px[0] = px[1] = px[2] = (p[x >> 3] >> (7 - (x & 7)) & 1) ? 0xFF : 0;
	else
		memcpy(px, p + 4 * x, b->format == 7 ? 4 : 3);
}

static void px_put(struct fs_bitmap *b, int x, int y, const unsigned char *px)
{
	unsigned char *p = b->buf + (size_t)y * b->stride;
	unsigned v;
	if (b->format == 5)
		memcpy(p + 3 * x, px, 3);
	else if (b->format == 8) {
		v = (px[2] >> 3) << 11 | (px[1] >> 2) << 5 | px[0] >> 3;
		p[2 * x] = v & 0xFF;
		p[2 * x + 1] = v >> 8;
	} else if (b->format == 10) {
		if (px[0] * 29 + px[1] * 150 + px[2] * 77 >= 128 * 256)
			p[x >> 3] |= 0x80 >> (x & 7);
		else
			p[x >> 3] &= ~(0x80 >> (x & 7));
	} else {
		memcpy(p + 4 * x, px, 4);
		if (b->format == 6)
			p[4 * x + 3] = 0xFF;
	}
}

/* Wraps the caller's buffer (or allocates one when buffer is NULL); formats as px_get, stride 0 = the
 * width's bytes rounded up to 4. */
ENGINE_API int FSCRT_Bitmap_Create(int width, int height, int format, void *buffer, int stride, _FSCRT_BITMAP **out)
{
	struct fs_bitmap *b;
	int bpp = bits_per_pixel(format);
	if (!out || width <= 0 || height <= 0)
		return ENG_ERR_PARAM;
	*out = NULL;
	if (format < 5 || format > 10 || format == 9)
		return ENG_ERR_UNSUPPORTED;
	if (stride <= 0)
		stride = (width * bpp + 31) / 32 * 4;
	if (stride < (width * bpp + 7) / 8)
		return ENG_ERR_PARAM;
	API_BEGIN;
	if (!engine_ready())
		API_RETURN(ENG_ERR_MODULE);
	b = calloc(1, sizeof *b);
	b->width = width;
	b->height = height;
	b->format = format;
	b->stride = stride;
	b->buf = buffer;
	if (!b->buf) {
		b->buf = calloc((size_t)stride, height);
		b->owned = 1;
		if (!b->buf) {
			free(b);
			API_RETURN(ENG_ERR_OOM);
		}
	}
	*out = b;
	API_RETURN(ENG_OK);
}

ENGINE_API int FSCRT_Bitmap_Release(_FSCRT_BITMAP *b)
{
	API_BEGIN;
	if (!b)
		return ENG_OK;
	if (b->owned)
		free(b->buf);
	free(b);
	return ENG_OK;
}

/* color is 0xAARRGGBB; rect NULL = the whole bitmap. */
ENGINE_API int FSCRT_Bitmap_FillRect(_FSCRT_BITMAP *b, uint32_t color, const _FSCRT_RECT *rect)
{
	API_BEGIN;
	int x0 = 0, y0 = 0, x1, y1, x, y;
	unsigned char px[4];
	if (!b)
		return ENG_ERR_PARAM;
	x1 = b->width;
	y1 = b->height;
	if (rect) {
		x0 = fz_maxi(rect->left, 0);
		y0 = fz_maxi(rect->top, 0);
		x1 = fz_mini(rect->right, x1);
		y1 = fz_mini(rect->bottom, y1);
	}
	px[0] = color & 0xFF;
	px[1] = (color >> 8) & 0xFF;
	px[2] = (color >> 16) & 0xFF;
	px[3] = (color >> 24) & 0xFF;
	for (y = y0; y < y1; y++)
		for (x = x0; x < x1; x++)
			px_put(b, x, y, px);
	return ENG_OK;
}

ENGINE_API int FSCRT_Bitmap_GetSize(_FSCRT_BITMAP *b, int *w, int *h)
{
	API_BEGIN;
	if (!b || !w || !h)
		return ENG_ERR_PARAM;
	*w = b->width;
	*h = b->height;
	return ENG_OK;
}

ENGINE_API int FSCRT_Bitmap_GetLineStride(_FSCRT_BITMAP *b, int *stride)
{
	API_BEGIN;
	if (!b || !stride)
		return ENG_ERR_PARAM;
	*stride = b->stride;
	return ENG_OK;
}

ENGINE_API int FSCRT_Bitmap_GetLineBuffer(_FSCRT_BITMAP *b, int line, void **buf)
{
	API_BEGIN;
	if (!b || !buf || line < 0 || line >= b->height)
		return ENG_ERR_PARAM;
	*buf = b->buf + (size_t)line * b->stride;
	return ENG_OK;
}

ENGINE_API int FSCRT_Renderer_CreateOnBitmap(_FSCRT_BITMAP *b, _FSCRT_RENDERER **out)
{
	API_BEGIN;
	if (!b || !out)
		return ENG_ERR_PARAM;
	*out = calloc(1, sizeof **out);
	if (!*out)
		return ENG_ERR_OOM;
	(*out)->bitmap = b;
	return ENG_OK;
}

ENGINE_API int FSCRT_Renderer_SetFlags(_FSCRT_RENDERER *r, uint32_t flags)
{
	API_BEGIN;
	if (!r)
		return ENG_ERR_PARAM;
	r->flags = flags;
	return ENG_OK;
}

ENGINE_API int FSCRT_Renderer_Release(_FSCRT_RENDERER *r)
{
	API_BEGIN;
	free(r);
	return ENG_OK;
}

/* For the page renderer: the renderer's bitmap as B,G,R,A with premultiplied alpha, width * 4 bytes a line
 * (a copy to draw on; NULL when out of memory), and that copy back into the bitmap (freeing it). */
unsigned char *fs_renderer_pixels(_FSCRT_RENDERER *r, int *w, int *h)
{
	struct fs_bitmap *b = r->bitmap;
	unsigned char *buf = malloc((size_t)b->width * b->height * 4), *p;
	int x, y;
	*w = b->width;
	*h = b->height;
	for (y = 0, p = buf; buf && y < b->height; y++)
		for (x = 0; x < b->width; x++, p += 4) {
			px_get(b, x, y, p);
			p[0] = fz_mul255(p[0], p[3]);
			p[1] = fz_mul255(p[1], p[3]);
			p[2] = fz_mul255(p[2], p[3]);
		}
	return buf;
}

void fs_renderer_store(_FSCRT_RENDERER *r, unsigned char *buf)
{
	struct fs_bitmap *b = r->bitmap;
	unsigned char *p = buf;
	int x, y, i;
	for (y = 0; y < b->height; y++)
		for (x = 0; x < b->width; x++, p += 4) {
			for (i = 0; i < 3 && p[3] && p[3] != 0xFF; i++)
				p[i] = (unsigned char)fz_mini(0xFF, p[i] * 0xFF / p[3]);
			px_put(b, x, y, p);
		}
	free(buf);
}

/* ---- matrices ---- */
static fz_matrix to_fz(const _FSCRT_MATRIX *m)
{
	return fz_make_matrix(m->a, m->b, m->c, m->d, m->e, m->f);
}

ENGINE_API int FSCRT_Matrix_GetReverse(const _FSCRT_MATRIX *m, _FSCRT_MATRIX *out)
{
	API_BEGIN;
	fz_matrix r;
	if (!m || !out)
		return ENG_ERR_PARAM;
	r = fz_invert_matrix(to_fz(m));
	out->a = r.a; out->b = r.b; out->c = r.c; out->d = r.d; out->e = r.e; out->f = r.f;
	return ENG_OK;
}

ENGINE_API int FSCRT_Matrix_TransformPointF(const _FSCRT_MATRIX *m, float *x, float *y)
{
	API_BEGIN;
	fz_point p;
	if (!m || !x || !y)
		return ENG_ERR_PARAM;
	p = fz_transform_point_xy(*x, *y, to_fz(m));
	*x = p.x;
	*y = p.y;
	return ENG_OK;
}

/* The bounding box of the transformed rectangle, as left <= right, bottom <= top. */
ENGINE_API int FSCRT_Matrix_TransformRectF(const _FSCRT_MATRIX *m, _FSCRT_RECTF *rc)
{
	API_BEGIN;
	fz_rect r;
	if (!m || !rc)
		return ENG_ERR_PARAM;
	r = fz_make_rect(fz_min(rc->left, rc->right), fz_min(rc->bottom, rc->top),
		fz_max(rc->left, rc->right), fz_max(rc->bottom, rc->top));
	r = fz_transform_rect(r, to_fz(m));
	rc->left = r.x0;
	rc->bottom = r.y0;
	rc->right = r.x1;
	rc->top = r.y1;
	return ENG_OK;
}
