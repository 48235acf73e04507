/* Stand-in for the List & Label 17 print engine (CMLL17): the entry points 017 calls; "printing" writes each record's defined fields to a text file. */
/*
 * Reached through the Mono dll map 017_psbibliolibrary/ps_biblio_library.dll.config (dll "CMLL17" -> libcmll17.so).
 * Strings come as UTF-16 (the declarations say CharSet.Unicode); the file is written in UTF-8.
 *
 * A print job (LlPrintStart / LlPrintWithBoxStart ... LlPrintEnd) writes <dir>/<project file name>.txt, where <dir> is
 * the setting LL_OUTPUT_DIR (environment), else the job's preview path (LlPreviewSetTempPath), else TMPDIR or /tmp:
 *   [job]        project=<project file as passed>, type=label|list|card
 *   [variables]  name=value of the defined variables (list projects: written when they changed, before a row)
 *   [record N]   label/card projects: the variables at each LlPrint; list projects: the fields at each LlPrintFields
 *   [end]        records=N
 * Line breaks inside values are written as \n. Designer, dialogs and preview calls succeed without a window; the designer
 * creates a project file that is not there yet ([Description] Text=? (default)), as saving a new project does.
 * Errors as the engine reports them: -1 bad job handle, -4 print call without a started print job, -22 project file not found
 * (a backslash in its path is a separator, as on Windows), -46 file not writable.
 */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <stdint.h>
#include <unistd.h>
#include <sys/stat.h>

#define EXPORT __attribute__((visibility("default")))
#define MAXJOBS 16

typedef struct { char *name, *value; } entry;
typedef struct { entry *e; int n, cap; } list;

typedef struct {
	int used;
	list vars, fields, chart;
	int varsDirty;
	char *tempPath;
	FILE *out;
	char *outPath;
	int objType, records;
} job;

static job jobs[MAXJOBS];

/* UTF-16 (Mono's marshalling of CharSet.Unicode) to a new UTF-8 string; NULL gives "". */
static char *u8(const uint16_t *s)
{
	size_t n = 0, i = 0, o = 0;
	if (s) while (s[n]) n++;
	char *r = malloc(n * 3 + 1);
	while (i < n) {
		uint32_t c = s[i++];
		if (c >= 0xD800 && c < 0xDC00 && i < n && s[i] >= 0xDC00 && s[i] < 0xE000)
			c = 0x10000 + ((c - 0xD800) << 10) + (s[i++] - 0xDC00);
		if (c < 0x80) r[o++] = (char)c;
		else if (c < 0x800) { r[o++] = 0xC0 | (c >> 6); r[o++] = 0x80 | (c & 0x3F); }
		else if (c < 0x10000) { r[o++] = 0xE0 | (c >> 12); r[o++] = 0x80 | ((c >> 6) & 0x3F); r[o++] = 0x80 | (c & 0x3F); }
		else { r[o++] = 0xF0 | (c >> 18); r[o++] = 0x80 | ((c >> 12) & 0x3F); r[o++] = 0x80 | ((c >> 6) & 0x3F); r[o++] = 0x80 | (c & 0x3F); }
	}
	r[o] = 0;
	return r;
}

static job *get(int32_t h)
{
	return (h >= 1 && h <= MAXJOBS && jobs[h - 1].used) ? &jobs[h - 1] : NULL;
}

static void clear(list *l)
{
	for (int i = 0; i < l->n; i++) { free(l->e[i].name); free(l->e[i].value); }
	free(l->e);
	l->e = NULL; l->n = l->cap = 0;
}

/* Defines name=value; a name defined again (any case) keeps its place and takes the new value. */
static void define(list *l, const uint16_t *name, const uint16_t *value)
{
	char *n = u8(name), *v = u8(value);
	for (int i = 0; i < l->n; i++)
		if (strcasecmp(l->e[i].name, n) == 0) { free(n); free(l->e[i].value); l->e[i].value = v; return; }
	if (l->n == l->cap) { l->cap = l->cap ? l->cap * 2 : 32; l->e = realloc(l->e, l->cap * sizeof(entry)); }
	l->e[l->n].name = n; l->e[l->n].value = v; l->n++;
}

static void writeList(FILE *f, const list *l)
{
	for (int i = 0; i < l->n; i++) {
		fprintf(f, "%s=", l->e[i].name);
		for (const char *p = l->e[i].value; *p; p++) {
			if (*p == '\r') { fputs("\\n", f); if (p[1] == '\n') p++; }
			else if (*p == '\n') fputs("\\n", f);
			else fputc(*p, f);
		}
		fputc('\n', f);
	}
}

static void writeVarsIfChanged(job *j)
{
	if (!j->varsDirty) return;
	fputs("[variables]\n", j->out);
	writeList(j->out, &j->vars);
	j->varsDirty = 0;
}

static void closeOut(job *j)
{
	if (j->out) { fprintf(j->out, "[end]\nrecords=%d\n", j->records); fclose(j->out); j->out = NULL; }
}

/* Opens the job's output file named after the project file, which must exist. */
static int32_t startPrint(int32_t h, uint32_t objType, const uint16_t *objName)
{
	job *j = get(h);
	if (!j) return -1;
	closeOut(j);
	char *project = u8(objName), *file = strdup(project);
	for (char *p = file; *p; p++) if (*p == '\\') *p = '/';
	struct stat st;
	int found = stat(file, &st) == 0 && S_ISREG(st.st_mode);
	free(file);
	if (!found) { free(project); return -22; }
	const char *base = project;
	for (const char *p = project; *p; p++) if (*p == '/' || *p == '\\') base = p + 1;
	const char *dir = getenv("LL_OUTPUT_DIR");
	if (!dir || !*dir) dir = (j->tempPath && *j->tempPath) ? j->tempPath : getenv("TMPDIR");
	if (!dir || !*dir) dir = "/tmp";
	size_t len = strlen(dir) + strlen(base) + 32;
	free(j->outPath);
	j->outPath = malloc(len);
	snprintf(j->outPath, len, "%s/%s.txt", dir, base);
	for (char *p = j->outPath; *p; p++) if (*p == '\\') *p = '/';
	j->out = fopen(j->outPath, "w");
	if (!j->out) { free(project); return -46; }
	j->objType = (int)objType;
	j->records = 0;
	fprintf(j->out, "[job]\nproject=%s\ntype=%s\n", project, objType == 1 ? "label" : objType == 3 ? "card" : "list");
	free(project);
	j->varsDirty = 1;
	return 0;
}

EXPORT int32_t LlJobOpen(int32_t nLanguage)
{
	(void)nLanguage;
	for (int i = 0; i < MAXJOBS; i++)
		if (!jobs[i].used) { memset(&jobs[i], 0, sizeof(job)); jobs[i].used = 1; return i + 1; }
	return -13;
}

EXPORT void LlJobClose(int32_t h)
{
	job *j = get(h);
	if (!j) return;
	closeOut(j);
	clear(&j->vars); clear(&j->fields); clear(&j->chart);
	free(j->tempPath); free(j->outPath);
	memset(j, 0, sizeof(job));
}

EXPORT int32_t LlSetOption(int32_t h, int32_t nMode, int32_t nValue) { (void)nMode; (void)nValue; return get(h) ? 0 : -1; }
EXPORT int32_t LlSetOptionStringW(int32_t h, int32_t nIndex, const uint16_t *s) { (void)nIndex; (void)s; return get(h) ? 0 : -1; }
EXPORT void LlSetDlgboxMode(uint32_t nMode) { (void)nMode; }
EXPORT void LlDebugOutputW(int32_t nIndent, const uint16_t *s) { (void)nIndent; (void)s; }

EXPORT int32_t LlPrintSetOption(int32_t h, int32_t nIndex, int32_t nValue)
{
	(void)nIndex; (void)nValue;
	job *j = get(h);
	return !j ? -1 : j->out ? 0 : -7;
}

EXPORT int32_t LlPreviewSetTempPathW(int32_t h, const uint16_t *path)
{
	job *j = get(h);
	if (!j) return -1;
	free(j->tempPath);
	j->tempPath = u8(path);
	return 0;
}

EXPORT void LlDefineVariableStart(int32_t h) { job *j = get(h); if (j) { clear(&j->vars); j->varsDirty = 1; } }
EXPORT void LlDefineFieldStart(int32_t h) { job *j = get(h); if (j) clear(&j->fields); }
EXPORT void LlDefineChartFieldStartW(int32_t h) { job *j = get(h); if (j) clear(&j->chart); }

EXPORT int32_t LlDefineVariableExtW(int32_t h, const uint16_t *name, const uint16_t *value, int32_t type, void *p)
{
	(void)type; (void)p;
	job *j = get(h);
	if (!j) return -1;
	define(&j->vars, name, value);
	j->varsDirty = 1;
	return 0;
}

EXPORT int32_t LlDefineFieldW(int32_t h, const uint16_t *name, const uint16_t *value)
{
	job *j = get(h);
	if (!j) return -1;
	define(&j->fields, name, value);
	return 0;
}

EXPORT int32_t LlDefineFieldExtW(int32_t h, const uint16_t *name, const uint16_t *value, int32_t type, void *p)
{
	(void)type; (void)p;
	return LlDefineFieldW(h, name, value);
}

EXPORT int32_t LlDefineChartFieldExtW(int32_t h, const uint16_t *name, const uint16_t *value, int32_t type, void *p)
{
	(void)type; (void)p;
	job *j = get(h);
	if (!j) return -1;
	define(&j->chart, name, value);
	return 0;
}

/* The designer: nothing to edit here, the call succeeds. A project file that is not there is created, as the designer
 * saves a new project: in the plain form of the shipped ones, with the designer's default description. */
EXPORT int32_t LlDefineLayoutW(int32_t h, void *hWnd, const uint16_t *title, uint32_t objType, const uint16_t *objName)
{
	(void)hWnd; (void)title; (void)objType;
	if (!get(h)) return -1;
	char *file = u8(objName);
	for (char *p = file; *p; p++) if (*p == '\\') *p = '/';
	struct stat st;
	int32_t r = 0;
	if (*file && stat(file, &st) != 0) {
		FILE *f = fopen(file, "wb");
		if (f) { fputs("[Description]\r\nText=? (default)\r\n", f); fclose(f); }
		else r = -46;
	}
	free(file);
	return r;
}

EXPORT int32_t LlPrintStartW(int32_t h, uint32_t objType, const uint16_t *objName, int32_t options, int32_t reserved)
{
	(void)options; (void)reserved;
	return startPrint(h, objType, objName);
}

EXPORT int32_t LlPrintWithBoxStartW(int32_t h, uint32_t objType, const uint16_t *objName, int32_t options, int32_t boxType, void *hWnd, const uint16_t *title)
{
	(void)options; (void)boxType; (void)hWnd; (void)title;
	return startPrint(h, objType, objName);
}

/* The destination dialog: confirmed at once. */
EXPORT int32_t LlPrintOptionsDialogW(int32_t h, void *hWnd, const uint16_t *text)
{
	(void)hWnd; (void)text;
	job *j = get(h);
	return !j ? -1 : j->out ? 0 : -4;
}

EXPORT int32_t LlPrintSetBoxTextW(int32_t h, const uint16_t *text, int32_t percent)
{
	(void)text; (void)percent;
	job *j = get(h);
	return !j ? -1 : j->out ? 0 : -4;
}

/* Label/card: one record from the variables. List: the page header, i.e. the variables when they changed. */
EXPORT int32_t LlPrint(int32_t h)
{
	job *j = get(h);
	if (!j) return -1;
	if (!j->out) return -4;
	if (j->objType == 2) { writeVarsIfChanged(j); return 0; }
	fprintf(j->out, "[record %d]\n", ++j->records);
	writeList(j->out, &j->vars);
	j->varsDirty = 0;
	return 0;
}

/* List: one table row from the fields. */
EXPORT int32_t LlPrintFields(int32_t h)
{
	job *j = get(h);
	if (!j) return -1;
	if (!j->out) return -4;
	writeVarsIfChanged(j);
	fprintf(j->out, "[record %d]\n", ++j->records);
	writeList(j->out, &j->fields);
	return 0;
}

EXPORT int32_t LlPrintFieldsEnd(int32_t h)
{
	job *j = get(h);
	return !j ? -1 : j->out ? 0 : -4;
}

EXPORT int32_t LlPrintEnd(int32_t h, int32_t nPages)
{
	(void)nPages;
	job *j = get(h);
	if (!j) return -1;
	if (!j->out) return -4;
	closeOut(j);
	return 0;
}

/* The preview window: names the file the print job wrote. */
EXPORT int32_t LlPreviewDisplayW(int32_t h, const uint16_t *objName, const uint16_t *path, void *hWnd)
{
	(void)objName; (void)path; (void)hWnd;
	job *j = get(h);
	if (!j) return -1;
	if (!j->outPath) return -17;
	char line[4200];
	int n = snprintf(line, sizeof line, "Vorschau: %s\n", j->outPath);
	if (n > 0 && write(1, line, (size_t)n < sizeof line ? (size_t)n : sizeof line - 1) < 0) return 0;
	return 0;
}

/* The printed text file stays: it is what the job leaves to be read. */
EXPORT int32_t LlPreviewDeleteFilesW(int32_t h, const uint16_t *objName, const uint16_t *path)
{
	(void)objName; (void)path;
	return get(h) ? 0 : -1;
}
