/* Stand-in for the native PDF engine (FSDKDLL): shared internals of the stand-in.
 * Every entry point takes the one global lock; the real work is handed on to MuPDF. */
#ifndef PDFENGINE_ENGINE_H
#define PDFENGINE_ENGINE_H

#include <mupdf/fitz.h>
#include <mupdf/pdf.h>
#include <pthread.h>

#ifdef __cplusplus
extern "C" {
#endif

#define ENGINE_API __attribute__((visibility("default")))

/* One recursive lock around every entry point (the program calls from background threads). */
void engine_lock(void);
void engine_unlock(void);
#define ENGINE_LOCK() engine_lock()
#define ENGINE_UNLOCK() engine_unlock()

/* The shared MuPDF context (created on first use; only used under the lock). */
fz_context *engine_ctx(void);

/* Manager (FSCRT_Library_CreateDefaultMgr) and PDF module (FSCRT_PDFModule_Initialize) state.
 * engine_ready(): both exist, so the engine functions do their work. */
extern int engine_mgr;
extern int engine_pdf_module;
int engine_ready(void);

/* Copy of path with every '\' turned into '/'; free() it. NULL for NULL. */
char *engine_path(const char *path);

/* Engine return codes. */
enum {
	ENG_OK = 0, ENG_ERR_UNKNOWN = -1, ENG_ERR_HANDLE = -2, ENG_ERR_OOM = -5, ENG_ERR_PASSWORD = -6,
	ENG_ERR_FORMAT = -7, ENG_ERR_FILE = -8, ENG_ERR_PARAM = -9, ENG_ERR_LICENSE = -10,
	ENG_ERR_NOTFOUND = -14, ENG_ERR_UNSUPPORTED = -16, ENG_TOBECONTINUED = 1, ENG_FINISHED = 2
};

/* File handle: bytes read in memory, or a path to write to. */
typedef struct engine_file {
	unsigned char *data; /* read side (owned) */
	struct {             /* the caller's file handler (FSCRT_File_Create); Release called on release */
		void *clientData;
		void (*Release)(void *clientData);
		long long (*GetSize)(void *clientData);
		int (*ReadBlock)(void *clientData, long long offset, void *buffer, long long size);
		int (*WriteBlock)(void *clientData, long long offset, const void *buffer, long long size);
		int (*Flush)(void *clientData);
		int (*Truncate)(void *clientData, long long size);
	} handler;
	int has_handler;
	size_t len;
	char *path;          /* normalised path (read or write mode) */
	int mode;            /* 1 read, 2 write */
} engine_file;

struct engine_page;

/* Document handle. */
typedef struct engine_doc {
	fz_document *doc;
	pdf_document *pdf;   /* NULL if not a PDF */
	fz_stream *stm;      /* memory stream the document reads from */
	fz_buffer *buf;
	int page_count;
	struct engine_page **pages; /* one handle per page index, created on demand */
	char **labels;       /* page label strings kept alive for callers (per index) */
	fz_outline *outline; /* MuPDF's outline (loaded on demand) */
	struct fs_bookmark *bookmarks; /* bookmark handles over it (root first) */
} engine_doc;

/* Page handle. */
typedef struct engine_page {
	engine_doc *doc;
	int index;
	fz_page *page;       /* loaded on demand */
	int annots_loaded;
	struct fs_annot **annots; /* annotation handles given out for this page (freed with the page) */
	int annot_count;
} engine_page;

/* Open a document from a file handle (bytes copied into MuPDF's buffer). */
int engine_doc_open(engine_file *f, const char *password, engine_doc **out);
void engine_doc_close(engine_doc *d);
/* Frees a page's annotation handles / a document's bookmark handles (defined with those functions). */
void engine_page_free_annots(engine_page *p);
void engine_doc_free_bookmarks(engine_doc *d);
/* Page handle for index (loads the fz_page); NULL if out of range or on error. */
engine_page *engine_doc_page(engine_doc *d, int index);
/* Save the document to path (garbage-collected full rewrite). */
int engine_doc_save(engine_doc *d, const char *path);

#ifdef __cplusplus
}
#endif
#endif
