/* Stand-in for the native PDF engine (FSDKDLL): FSPDF_ attachment functions, handed on to MuPDF.
 * A document's attachments are its embedded-files name tree (/Root/Names/EmbeddedFiles), kept as one
 * flat /Names array of (key, file specification) pairs in attachment order. The collection belongs to
 * the document: its handle is the document's own handle, so FSPDF_Attachments_Release frees nothing. */
#include "fsdk.h"
#include <stdlib.h>
#include <string.h>
#include <stdio.h>

struct fs_attachment {
	engine_doc *doc;
	char *name;      /* normalised path, as given */
	int embedded;    /* the file's bytes go into the document */
	fz_buffer *data; /* those bytes (FSPDF_Attachment_SetFile) */
};

/* Appends the (key, value) pairs of a name tree node and its kids, in order. */
static void tree_flatten(fz_context *ctx, pdf_obj *node, pdf_obj *out)
{
	pdf_obj *names = pdf_dict_get(ctx, node, PDF_NAME(Names));
	pdf_obj *kids = pdf_dict_get(ctx, node, PDF_NAME(Kids));
	int i;
	for (i = 0; i < pdf_array_len(ctx, names); i++)
		pdf_array_push(ctx, out, pdf_array_get(ctx, names, i));
	for (i = 0; i < pdf_array_len(ctx, kids); i++)
		tree_flatten(ctx, pdf_array_get(ctx, kids, i), out);
}

/* The /Names array of the EmbeddedFiles tree (made where missing; a tree with /Kids is flattened). */
static pdf_obj *embedded_files(fz_context *ctx, pdf_document *pdf)
{
	pdf_obj *root = pdf_dict_get(ctx, pdf_trailer(ctx, pdf), PDF_NAME(Root));
	pdf_obj *names = pdf_dict_get(ctx, root, PDF_NAME(Names));
	pdf_obj *tree, *flat;
	if (!pdf_is_dict(ctx, names))
		names = pdf_dict_put_dict(ctx, root, PDF_NAME(Names), 1);
	tree = pdf_dict_get(ctx, names, PDF_NAME(EmbeddedFiles));
	if (!pdf_is_dict(ctx, tree))
		tree = pdf_dict_put_dict(ctx, names, PDF_NAME(EmbeddedFiles), 1);
	flat = pdf_dict_get(ctx, tree, PDF_NAME(Names));
	if (pdf_is_array(ctx, flat) && !pdf_dict_get(ctx, tree, PDF_NAME(Kids)))
		return flat;
	flat = pdf_new_array(ctx, pdf, 8);
	fz_try(ctx) {
		tree_flatten(ctx, tree, flat);
		pdf_dict_del(ctx, tree, PDF_NAME(Kids));
		pdf_dict_del(ctx, tree, PDF_NAME(Limits));
		pdf_dict_put(ctx, tree, PDF_NAME(Names), flat);
	}
	fz_always(ctx)
		pdf_drop_obj(ctx, flat);
	fz_catch(ctx)
		fz_rethrow(ctx);
	return pdf_dict_get(ctx, tree, PDF_NAME(Names));
}

static int has_key(fz_context *ctx, pdf_obj *pairs, const char *key)
{
	int i;
	for (i = 0; i < pdf_array_len(ctx, pairs); i += 2)
		if (!strcmp(pdf_to_text_string(ctx, pdf_array_get(ctx, pairs, i)), key))
			return 1;
	return 0;
}

ENGINE_API int FSPDF_Doc_LoadAttachments(engine_doc *doc, _FSPDF_ATTACHMENTS **attachments)
{
	if (!doc || !attachments)
		return ENG_ERR_PARAM;
	*attachments = NULL;
	API_BEGIN;
	if (!engine_ready())
		API_RETURN(ENG_ERR_MODULE);
	if (!doc->pdf)
		API_RETURN(ENG_ERR_UNSUPPORTED);
	*attachments = (_FSPDF_ATTACHMENTS *)doc;
	API_RETURN(ENG_OK);
}

ENGINE_API int FSPDF_Attachment_Create(engine_doc *doc, struct fs_attachment **attachment)
{
	if (!doc || !attachment)
		return ENG_ERR_PARAM;
	*attachment = NULL;
	API_BEGIN;
	if (!engine_ready())
		API_RETURN(ENG_ERR_MODULE);
	if (!doc->pdf)
		API_RETURN(ENG_ERR_UNSUPPORTED);
	*attachment = calloc(1, sizeof **attachment);
	if (!*attachment)
		API_RETURN(ENG_ERR_OOM);
	(*attachment)->doc = doc;
	API_RETURN(ENG_OK);
}

/* isEmbedded: the file's bytes (FSPDF_Attachment_SetFile) go into the document under the file's name;
 * otherwise the attachment refers to the file at this path. */
ENGINE_API int FSPDF_Attachment_SetFileName(struct fs_attachment *a, const _FSCRT_BSTR *name, int isEmbedded)
{
	char *raw;
	if (!a || !name || !name->str || !name->len)
		return ENG_ERR_PARAM;
	API_BEGIN;
	if (!engine_ready())
		API_RETURN(ENG_ERR_MODULE);
	raw = fs_bstr_dup(name);
	if (!raw)
		API_RETURN(ENG_ERR_OOM);
	free(a->name);
	a->name = engine_path(raw);
	free(raw);
	a->embedded = isEmbedded != 0;
	API_RETURN(a->name ? ENG_OK : ENG_ERR_OOM);
}

/* Copies the bytes of a file opened for reading; the caller keeps (and releases) the file. */
ENGINE_API int FSPDF_Attachment_SetFile(struct fs_attachment *a, engine_file *file)
{
	fz_context *ctx;
	fz_buffer *buf = NULL;
	if (!a || !file || file->mode != 1)
		return ENG_ERR_PARAM;
	API_BEGIN;
	if (!engine_ready())
		API_RETURN(ENG_ERR_MODULE);
	ctx = engine_ctx();
	fz_try(ctx)
		buf = fz_new_buffer_from_copied_data(ctx, file->data, file->len);
	fz_catch(ctx)
		API_RETURN(ENG_ERR_OOM);
	fz_drop_buffer(ctx, a->data);
	a->data = buf;
	API_RETURN(ENG_OK);
}

/* Adds the attachment's file specification to the document's embedded files at index (an index past the
 * end appends). Its key is the file's name, made unique with " (2)", " (3)"... */
ENGINE_API int FSPDF_Attachments_InsertAttachment(_FSPDF_ATTACHMENTS *attachments, int index, struct fs_attachment *a)
{
	engine_doc *doc = (engine_doc *)attachments;
	fz_context *ctx;
	pdf_obj *fs = NULL, *pairs;
	const char *base;
	char *key;
	int r = ENG_OK, n;
	if (!doc || !a || index < 0 || a->doc != doc || !a->name || (a->embedded && !a->data))
		return ENG_ERR_PARAM;
	API_BEGIN;
	if (!engine_ready())
		API_RETURN(ENG_ERR_MODULE);
	ctx = engine_ctx();
	base = strrchr(a->name, '/') ? strrchr(a->name, '/') + 1 : a->name;
	key = malloc(strlen(base) + 16);
	if (!key)
		API_RETURN(ENG_ERR_OOM);
	fz_var(fs);
	fz_try(ctx) {
		pairs = embedded_files(ctx, doc->pdf);
		strcpy(key, base);
		for (n = 2; has_key(ctx, pairs, key); n++)
			sprintf(key, "%s (%d)", base, n);
		if (a->embedded)
			fs = pdf_add_embedded_file(ctx, doc->pdf, base, NULL, a->data, -1, -1, 0);
		else {
			fs = pdf_add_new_dict(ctx, doc->pdf, 3);
			pdf_dict_put(ctx, fs, PDF_NAME(Type), PDF_NAME(Filespec));
			pdf_dict_put_text_string(ctx, fs, PDF_NAME(F), a->name);
			pdf_dict_put_text_string(ctx, fs, PDF_NAME(UF), a->name);
		}
		n = fz_mini(index, pdf_array_len(ctx, pairs) / 2) * 2;
		pdf_array_insert_drop(ctx, pairs, pdf_new_text_string(ctx, key), n);
		pdf_array_insert(ctx, pairs, fs, n + 1);
	}
	fz_always(ctx) {
		pdf_drop_obj(ctx, fs);
		free(key);
	}
	fz_catch(ctx)
		r = ENG_ERR_FORMAT;
	API_RETURN(r);
}

/* An attachment over a file specification (a file attachment annotation's /FS): its file name, and its
 * bytes when they are embedded. */
struct fs_attachment *fs_attachment_from_spec(engine_doc *doc, pdf_obj *fs)
{
	fz_context *ctx = engine_ctx();
	struct fs_attachment *a = calloc(1, sizeof *a);
	if (!a)
		return NULL;
	a->doc = doc;
	a->name = strdup(pdf_to_text_string(ctx, pdf_is_dict(ctx, fs) ? pdf_dict_geta(ctx, fs, PDF_NAME(UF), PDF_NAME(F)) : fs));
	a->embedded = pdf_is_embedded_file(ctx, fs);
	fz_try(ctx)
		a->data = a->embedded ? pdf_load_embedded_file_contents(ctx, fs) : NULL;
	fz_catch(ctx)
		a->embedded = 0;
	return a;
}

ENGINE_API int FSPDF_Attachment_Release(engine_doc *doc, struct fs_attachment *a)
{
	(void)doc;
	if (!a)
		return ENG_OK;
	API_BEGIN;
	fz_drop_buffer(engine_ctx(), a->data);
	free(a->name);
	free(a);
	API_RETURN(ENG_OK);
}
