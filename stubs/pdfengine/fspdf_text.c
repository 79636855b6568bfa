/* Stand-in for the native PDF engine (FSDKDLL): FSPDF_ text page, search and selection functions over
 * MuPDF's structured text. One index space for all calls: the page's characters in reading order, with a
 * generated "\r\n" (two characters, state 1, empty box) between lines. Boxes are in PDF user space. */
#include "fsdk.h"
#include <stdlib.h>
#include <string.h>

typedef struct { int c; fz_rect box; int line; } fs_char; /* line -1: generated */

struct fs_textpage { int refs; int n; fs_char *chars; };
struct fs_textsearch { struct fs_textpage *tp; int *pat; int plen; uint32_t flags; int pos, start, len; };
typedef struct { int start, count; fz_rect box; } fs_piece;
struct fs_textselection { int start, count, npieces; fs_piece *pieces; char *text; };
struct fs_textlink { int unused; };

#define SEARCH_MATCHCASE 1u
#define SEARCH_WHOLEWORD 2u

static void tp_drop(struct fs_textpage *tp)
{
	if (tp && --tp->refs <= 0) {
		free(tp->chars);
		free(tp);
	}
}

static int tp_push(struct fs_textpage *tp, int *cap, int c, fz_rect box, int line)
{
	if (tp->n == *cap) {
		int ncap = *cap ? *cap * 2 : 256;
		fs_char *n = realloc(tp->chars, ncap * sizeof *n);
		if (!n)
			return 0;
		tp->chars = n;
		*cap = ncap;
	}
	tp->chars[tp->n].c = c;
	tp->chars[tp->n].box = box;
	tp->chars[tp->n].line = line;
	tp->n++;
	return 1;
}

ENGINE_API int FSPDF_TextPage_LoadWithOption(engine_page *page, int option, struct fs_textpage **out)
{
	fz_context *ctx;
	fz_stext_page *st = NULL;
	struct fs_textpage *tp;
	int cap = 0, line = 0, r = ENG_OK;
	(void)option;
	if (!page || !out)
		return ENG_ERR_PARAM;
	*out = NULL;
	API_BEGIN;
	if (!engine_ready())
		API_RETURN(ENG_ERR_MODULE);
	ctx = engine_ctx();
	tp = calloc(1, sizeof *tp);
	if (!tp)
		API_RETURN(ENG_ERR_OOM);
	tp->refs = 1;
	fz_var(st);
	fz_try(ctx) {
		fz_stext_options opts = { 0 };
		fz_matrix to_pdf = fs_page_to_pdf(page);
		fz_stext_block *b;
		fz_stext_line *l;
		fz_stext_char *ch;
		st = fz_new_stext_page_from_page(ctx, page->page, &opts);
		for (b = st->first_block; b; b = b->next) {
			if (b->type != FZ_STEXT_BLOCK_TEXT)
				continue;
			for (l = b->u.t.first_line; l; l = l->next) {
				fz_rect last = fz_empty_rect;
				if (!l->first_char)
					continue;
				if (line > 0) {
					fz_rect prev = tp->chars[tp->n - 1].box;
					fz_rect gen = fz_make_rect(prev.x1, prev.y0, prev.x1, prev.y0);
					if (!tp_push(tp, &cap, '\r', gen, -1) || !tp_push(tp, &cap, '\n', gen, -1))
						fz_throw(ctx, FZ_ERROR_GENERIC, "out of memory");
				}
				for (ch = l->first_char; ch; ch = ch->next) {
					last = fz_transform_rect(fz_rect_from_quad(ch->quad), to_pdf);
					if (!tp_push(tp, &cap, ch->c, last, line))
						fz_throw(ctx, FZ_ERROR_GENERIC, "out of memory");
				}
				line++;
			}
		}
	}
	fz_always(ctx)
		fz_drop_stext_page(ctx, st);
	fz_catch(ctx)
		r = ENG_ERR_FORMAT;
	if (r != ENG_OK) {
		tp_drop(tp);
		API_RETURN(r);
	}
	*out = tp;
	API_RETURN(ENG_OK);
}

ENGINE_API int FSPDF_TextPage_Release(struct fs_textpage *tp)
{
	if (!tp)
		return ENG_OK;
	API_BEGIN;
	tp_drop(tp);
	API_RETURN(ENG_OK);
}

ENGINE_API int FSPDF_TextPage_CountChars(struct fs_textpage *tp, int *count)
{
	API_BEGIN;
	if (!tp || !count)
		return ENG_ERR_PARAM;
	*count = tp->n;
	return ENG_OK;
}

/* UTF-8 of chars [start, start+count) of a, into b. */
static int chars_to_bstr(const fs_char *a, int count, _FSCRT_BSTR *b)
{
	char *s = malloc((size_t)count * 4 + 1), *o = s;
	int i, r;
	if (!s)
		return ENG_ERR_OOM;
	for (i = 0; i < count; i++)
		o += fz_runetochar(o, a[i].c);
	r = fs_bstr_set(b, s, o - s);
	free(s);
	return r;
}

/* Clamps (start, count) to the page; count < 0 means up to the end. */
static int clamp_range(struct fs_textpage *tp, int start, int *count)
{
	if (start < 0 || start > tp->n || (start == tp->n && tp->n > 0 && *count > 0))
		return 0;
	if (*count < 0 || *count > tp->n - start)
		*count = tp->n - start;
	return 1;
}

ENGINE_API int FSPDF_TextPage_GetChars(struct fs_textpage *tp, int start, int count, _FSCRT_BSTR *chars)
{
	int r;
	if (!tp || !chars || !clamp_range(tp, start, &count))
		return ENG_ERR_PARAM;
	API_BEGIN;
	r = chars_to_bstr(tp->chars + start, count, chars);
	API_RETURN(r);
}

ENGINE_API int FSPDF_TextPage_GetUnicode(struct fs_textpage *tp, int index, uint32_t *unicode)
{
	API_BEGIN;
	if (!tp || !unicode || index < 0 || index >= tp->n)
		return ENG_ERR_PARAM;
	*unicode = (uint32_t)tp->chars[index].c;
	return ENG_OK;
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

/* state: 0 a character of the page, 1 generated (the line break). */
ENGINE_API int FSPDF_TextPage_GetCharInfo(struct fs_textpage *tp, int index, _TEXTPAGE_CHARINFO_ *info)
{
	API_BEGIN;
	if (!tp || !info || index < 0 || index >= tp->n)
		return ENG_ERR_PARAM;
	info->unicode = (uint32_t)tp->chars[index].c;
	info->state = tp->chars[index].line < 0 ? 1 : 0;
	info->bbox = to_rectf(tp->chars[index].box);
	return ENG_OK;
}

/* The character whose box holds (x, y), else the nearest within tolerance; -1 when there is none. */
ENGINE_API int FSPDF_TextPage_GetCharIndexAtPos(struct fs_textpage *tp, float x, float y, float tolerance, int *index)
{
	API_BEGIN;
	int i, best = -1;
	float bestd = 0;
	if (!tp || !index || tolerance < 0)
		return ENG_ERR_PARAM;
	for (i = 0; i < tp->n; i++) {
		fz_rect b = tp->chars[i].box;
		float dx, dy, d;
		if (tp->chars[i].line < 0)
			continue;
		dx = x < b.x0 ? b.x0 - x : (x > b.x1 ? x - b.x1 : 0);
		dy = y < b.y0 ? b.y0 - y : (y > b.y1 ? y - b.y1 : 0);
		d = dx > dy ? dx : dy;
		if (d <= tolerance && (best < 0 || d < bestd)) {
			best = i;
			bestd = d;
			if (d == 0)
				break;
		}
	}
	*index = best;
	return ENG_OK;
}

/* ---- selections: self-contained copies (pieces = runs of one line) ---- */
static struct fs_textselection *select_range(struct fs_textpage *tp, int start, int count)
{
	struct fs_textselection *s = calloc(1, sizeof *s);
	_FSCRT_BSTR text = { NULL, 0 };
	int i;
	if (!s)
		return NULL;
	s->start = start;
	s->count = count;
	s->pieces = calloc(count > 0 ? count : 1, sizeof *s->pieces);
	for (i = start; s->pieces && i < start + count; i++) {
		fs_char *c = &tp->chars[i];
		fs_piece *p;
		if (c->line < 0)
			continue;
		if (s->npieces > 0 && i > start && tp->chars[i - 1].line == c->line)
			p = &s->pieces[s->npieces - 1];
		else {
			p = &s->pieces[s->npieces++];
			p->start = i;
			p->box = fz_empty_rect;
		}
		p->count = i - p->start + 1;
		p->box = fz_union_rect(p->box, c->box);
	}
	if (!s->pieces || chars_to_bstr(tp->chars + start, count, &text) != ENG_OK) {
		free(s->pieces);
		free(s);
		return NULL;
	}
	s->text = text.str;
	return s;
}

ENGINE_API int FSPDF_TextPage_SelectByRange(struct fs_textpage *tp, int start, int count, struct fs_textselection **sel)
{
	if (!tp || !sel || !clamp_range(tp, start, &count))
		return ENG_ERR_PARAM;
	API_BEGIN;
	*sel = select_range(tp, start, count);
	API_RETURN(*sel ? ENG_OK : ENG_ERR_OOM);
}

ENGINE_API int FSPDF_TextSelection_Release(struct fs_textselection *s)
{
	API_BEGIN;
	if (!s)
		return ENG_OK;
	free(s->pieces);
	free(s->text);
	free(s);
	return ENG_OK;
}

ENGINE_API int FSPDF_TextSelection_CountPieces(struct fs_textselection *s, int *count)
{
	API_BEGIN;
	if (!s || !count)
		return ENG_ERR_PARAM;
	*count = s->npieces;
	return ENG_OK;
}

ENGINE_API int FSPDF_TextSelection_GetPieceRect(struct fs_textselection *s, int index, _FSCRT_RECTF *rect)
{
	API_BEGIN;
	if (!s || !rect || index < 0 || index >= s->npieces)
		return ENG_ERR_PARAM;
	*rect = to_rectf(s->pieces[index].box);
	return ENG_OK;
}

ENGINE_API int FSPDF_TextSelection_GetPieceCharRange(struct fs_textselection *s, int index, int *start, int *count)
{
	API_BEGIN;
	if (!s || !start || !count || index < 0 || index >= s->npieces)
		return ENG_ERR_PARAM;
	*start = s->pieces[index].start;
	*count = s->pieces[index].count;
	return ENG_OK;
}

ENGINE_API int FSPDF_TextSelection_GetPieceRotation(struct fs_textselection *s, int index, int *rotation)
{
	API_BEGIN;
	if (!s || !rotation || index < 0 || index >= s->npieces)
		return ENG_ERR_PARAM;
	*rotation = 0;
	return ENG_OK;
}

ENGINE_API int FSPDF_TextSelection_GetBBox(struct fs_textselection *s, _FSCRT_RECTF *rect)
{
	API_BEGIN;
	fz_rect b = fz_empty_rect;
	int i;
	if (!s || !rect)
		return ENG_ERR_PARAM;
	for (i = 0; i < s->npieces; i++)
		b = fz_union_rect(b, s->pieces[i].box);
	*rect = to_rectf(fz_is_empty_rect(b) ? fz_make_rect(0, 0, 0, 0) : b);
	return ENG_OK;
}

ENGINE_API int FSPDF_TextSelection_GetChars(struct fs_textselection *s, _FSCRT_BSTR *chars)
{
	int r;
	if (!s || !chars)
		return ENG_ERR_PARAM;
	API_BEGIN;
	r = fs_bstr_set(chars, s->text ? s->text : "", -1);
	API_RETURN(r);
}

/* ---- search: flags 1 match case, 2 whole word; a space in the pattern matches any run of white space ---- */
static int is_space(int c)
{
	return c == ' ' || c == '\t' || c == '\r' || c == '\n' || c == 0xA0;
}

static int is_word(int c)
{
	return c > 0 && !is_space(c) && !(c < 128 && (c < '0' || (c > '9' && c < 'A') || (c > 'Z' && c < 'a' && c != '_') || c > 'z'))
		&& !(c >= 0x2000 && c <= 0x206F) && !(c >= 0x3000 && c <= 0x303F);
}

/* Length of the match of the pattern at i, or 0. */
static int match_at(struct fs_textsearch *s, int i)
{
	struct fs_textpage *tp = s->tp;
	int k = 0, j = i;
	while (k < s->plen) {
		int pc = s->pat[k];
		if (is_space(pc)) {
			if (j >= tp->n || !is_space(tp->chars[j].c))
				return 0;
			while (j < tp->n && is_space(tp->chars[j].c))
				j++;
			while (k < s->plen && is_space(s->pat[k]))
				k++;
			continue;
		}
		if (j >= tp->n)
			return 0;
		if (s->flags & SEARCH_MATCHCASE ? tp->chars[j].c != pc : fz_tolower(tp->chars[j].c) != fz_tolower(pc))
			return 0;
		j++;
		k++;
	}
	if (s->flags & SEARCH_WHOLEWORD) {
		if (i > 0 && is_word(tp->chars[i - 1].c) && is_word(tp->chars[i].c))
			return 0;
		if (j < tp->n && is_word(tp->chars[j].c) && is_word(tp->chars[j - 1].c))
			return 0;
	}
	return j - i;
}

ENGINE_API int FSPDF_TextPage_StartSearch(struct fs_textpage *tp, const _FSCRT_BSTR *pattern, uint32_t flags, int startIndex,
	struct fs_textsearch **out)
{
	struct fs_textsearch *s;
	const char *p, *e;
	if (!tp || !pattern || !pattern->str || !pattern->len || !out || startIndex < 0)
		return ENG_ERR_PARAM;
	API_BEGIN;
	s = calloc(1, sizeof *s);
	if (s)
		s->pat = malloc(pattern->len * sizeof *s->pat);
	if (!s || !s->pat) {
		free(s);
		API_RETURN(ENG_ERR_OOM);
	}
	for (p = pattern->str, e = p + pattern->len; p < e;)
		p += fz_chartorune(&s->pat[s->plen++], p);
	s->tp = tp;
	tp->refs++;
	s->flags = flags;
	s->pos = startIndex;
	s->start = -1;
	*out = s;
	API_RETURN(ENG_OK);
}

/* found: 1 with the next match (after the current one), 0 when there is no more. */
ENGINE_API int FSPDF_TextSearch_FindNext(struct fs_textsearch *s, int *found)
{
	int i, len = 0;
	if (!s || !found)
		return ENG_ERR_PARAM;
	API_BEGIN;
	for (i = s->start >= 0 ? s->start + 1 : s->pos; i < s->tp->n; i++)
		if ((len = match_at(s, i)) > 0)
			break;
	*found = i < s->tp->n;
	if (*found) {
		s->start = i;
		s->len = len;
	}
	API_RETURN(ENG_OK);
}

ENGINE_API int FSPDF_TextSearch_FindPrev(struct fs_textsearch *s, int *found)
{
	int i, len = 0;
	if (!s || !found)
		return ENG_ERR_PARAM;
	API_BEGIN;
	for (i = (s->start >= 0 ? s->start : s->pos) - 1; i >= 0; i--)
		if ((len = match_at(s, i)) > 0)
			break;
	*found = i >= 0;
	if (*found) {
		s->start = i;
		s->len = len;
	}
	API_RETURN(ENG_OK);
}

/* The current match as a new selection (released by the caller). */
ENGINE_API int FSPDF_TextSearch_GetSelection(struct fs_textsearch *s, struct fs_textselection **sel)
{
	if (!s || !sel)
		return ENG_ERR_PARAM;
	*sel = NULL;
	if (s->start < 0)
		return ENG_ERR_NOTFOUND;
	API_BEGIN;
	*sel = select_range(s->tp, s->start, s->len);
	API_RETURN(*sel ? ENG_OK : ENG_ERR_OOM);
}

ENGINE_API int FSPDF_TextSearch_Release(struct fs_textsearch *s)
{
	if (!s)
		return ENG_OK;
	API_BEGIN;
	tp_drop(s->tp);
	free(s->pat);
	free(s);
	API_RETURN(ENG_OK);
}

ENGINE_API int FSPDF_TextLink_Release(struct fs_textlink *l)
{
	API_BEGIN;
	free(l);
	return ENG_OK;
}
