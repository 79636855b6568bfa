/* Stand-in for the native PDF engine (FSDKDLL): the shared core (lock, MuPDF context, paths, documents).
 * Handles are opened and rendered by MuPDF; see engine.h. */
#include "engine.h"
#include <stdlib.h>
#include <string.h>

static pthread_mutex_t g_lock;
static pthread_once_t g_once = PTHREAD_ONCE_INIT;
static fz_context *g_ctx;
int engine_mgr;
int engine_pdf_module;

int engine_ready(void)
{
	return engine_mgr && engine_pdf_module;
}

static void lock_init(void)
{
	pthread_mutexattr_t a;
	pthread_mutexattr_init(&a);
	pthread_mutexattr_settype(&a, PTHREAD_MUTEX_RECURSIVE);
	pthread_mutex_init(&g_lock, &a);
	pthread_mutexattr_destroy(&a);
}

void engine_lock(void)
{
	pthread_once(&g_once, lock_init);
	pthread_mutex_lock(&g_lock);
}

void engine_unlock(void)
{
	pthread_mutex_unlock(&g_lock);
}

static void quiet(void *user, const char *message)
{
	(void)user;
	(void)message;
}

fz_context *engine_ctx(void)
{
	if (!g_ctx) {
		g_ctx = fz_new_context(NULL, NULL, FZ_STORE_DEFAULT);
		if (g_ctx) {
			fz_register_document_handlers(g_ctx);
			/* errors reach the caller as return codes; keep MuPDF's messages off stderr */
			fz_set_warning_callback(g_ctx, quiet, NULL);
			fz_set_error_callback(g_ctx, quiet, NULL);
		}
	}
	return g_ctx;
}

char *engine_path(const char *path)
{
	char *p, *s;
	if (!path)
		return NULL;
	s = strdup(path);
	for (p = s; p && *p; p++)
		if (*p == '\\')
			*p = '/';
	return s;
}

int engine_doc_open(engine_file *f, const char *password, engine_doc **out)
{
	fz_context *ctx = engine_ctx();
	engine_doc *d;
	int rc = ENG_OK;
	if (!f || !out || !ctx)
		return ENG_ERR_PARAM;
	*out = NULL;
	d = calloc(1, sizeof *d);
	if (!d)
		return ENG_ERR_OOM;
	fz_try(ctx) {
		if (f->data)
			d->buf = fz_new_buffer_from_copied_data(ctx, f->data, f->len);
		else if (f->path)
			d->buf = fz_read_file(ctx, f->path);
		else
			fz_throw(ctx, FZ_ERROR_GENERIC, "empty file");
		d->stm = fz_open_buffer(ctx, d->buf);
		d->doc = fz_open_document_with_stream(ctx, "application/pdf", d->stm);
		if (fz_needs_password(ctx, d->doc) && !fz_authenticate_password(ctx, d->doc, password ? password : ""))
			rc = ENG_ERR_PASSWORD;
		else {
			d->pdf = pdf_document_from_fz_document(ctx, d->doc);
			d->page_count = fz_count_pages(ctx, d->doc);
			d->pages = calloc(d->page_count > 0 ? d->page_count : 1, sizeof *d->pages);
			d->labels = calloc(d->page_count > 0 ? d->page_count : 1, sizeof *d->labels);
		}
	}
	fz_catch(ctx)
		rc = f->data || f->len ? ENG_ERR_FORMAT : ENG_ERR_FILE;
	if (rc != ENG_OK) {
		engine_doc_close(d);
		return rc;
	}
	*out = d;
	return ENG_OK;
}

static void page_free(fz_context *ctx, engine_page *p)
{
	if (!p)
		return;
	engine_page_free_annots(p);
	fz_drop_page(ctx, p->page);
	free(p);
}

void engine_doc_close(engine_doc *d)
{
	fz_context *ctx = engine_ctx();
	int i;
	if (!d)
		return;
	for (i = 0; i < d->page_count; i++) {
		if (d->pages)
			page_free(ctx, d->pages[i]);
		if (d->labels)
			free(d->labels[i]);
	}
	free(d->pages);
	free(d->labels);
	engine_doc_free_bookmarks(d);
	fz_drop_outline(ctx, d->outline);
	fz_drop_document(ctx, d->doc);
	fz_drop_stream(ctx, d->stm);
	fz_drop_buffer(ctx, d->buf);
	free(d);
}

engine_page *engine_doc_page(engine_doc *d, int index)
{
	fz_context *ctx = engine_ctx();
	engine_page *p;
	if (!d || index < 0 || index >= d->page_count)
		return NULL;
	if (d->pages[index])
		return d->pages[index];
	p = calloc(1, sizeof *p);
	if (!p)
		return NULL;
	p->doc = d;
	p->index = index;
	fz_try(ctx)
		p->page = fz_load_page(ctx, d->doc, index);
	fz_catch(ctx) {
		free(p);
		return NULL;
	}
	d->pages[index] = p;
	return p;
}

int engine_doc_save(engine_doc *d, const char *path)
{
	fz_context *ctx = engine_ctx();
	pdf_write_options opts = pdf_default_write_options;
	char *p;
	int rc = ENG_OK;
	if (!d || !d->pdf || !path)
		return ENG_ERR_PARAM;
	p = engine_path(path);
	opts.do_garbage = 1;
	fz_try(ctx)
		pdf_save_document(ctx, d->pdf, p, &opts);
	fz_catch(ctx)
		rc = ENG_ERR_FILE;
	free(p);
	return rc;
}
