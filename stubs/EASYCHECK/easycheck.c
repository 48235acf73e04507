/* Stand-in for the easyCheck RFID reader library (EASYCHECK): the tags "on the reader" are the lines of a text file. */
/*
 * Reached through the Mono dll map 017_psbibliolibrary/ps_biblio_library.dll.config, which maps the C++-decorated
 * entry points (e.g. ?OpenReader@@YAHXZ) to the ec_* functions below.
 *
 * The file is the setting EASYCHECK_INPUT (environment); without it, or while it is missing, the reader is empty.
 * One transponder per line, fields separated by ';' (missing trailing fields are empty / 0):
 *   itemID;isUserCard;checkedOut;checkoutAllowed;countryID;libraryID;uID
 * A line with an empty itemID is a blank transponder: counted by _getNumberOfTransponder, not as an item.
 * Items (GetNumberOfItems, GetItem, Checkout/CheckinItem) are numbered from 0 over the lines with an itemID.
 * A line "offline" makes OpenReader fail (reader not connected). Lines starting with '#' are comments.
 * WriteMediaPackage/WriteItem write to the first transponder, CheckoutItem/CheckinItem set/clear its checkedOut flag;
 * both rewrite the file. Results: >= 0 success, < 0 an error code GetErrorMessage turns into text.
 */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <stdint.h>
#include <stddef.h>

#define EXPORT __attribute__((visibility("default")))
#define MAXLINES 256
#define LINELEN 2048

/* The caller's layout (017 trpInfo.cs, LayoutKind.Sequential, pointers of the platform's size). */
typedef struct {
	uint8_t isUserCard, checkoutAllowed, checkedOut, deleted;
	int32_t number, numberOfParts, partNumber, mediaFormat, afi, dsfid, errorCode;
	char *uID, *itemID, *countryID, *libraryID, *branchID, *departmentID, *signature, *location, *title, *isbn;
} trpInfo;

enum { F_ITEM, F_USER, F_OUT, F_ALLOWED, F_COUNTRY, F_LIBRARY, F_UID, NF };

static char lines[MAXLINES][LINELEN];
static int nLines;
static char spare[10][256]; /* strings GetItem hands out where the caller passed no buffer */

static int isTag(const char *l)
{
	return l[0] && l[0] != '#' && strcasecmp(l, "offline") != 0;
}

static void load(void)
{
	nLines = 0;
	const char *path = getenv("EASYCHECK_INPUT");
	FILE *f = (path && *path) ? fopen(path, "r") : NULL;
	if (!f) return;
	while (nLines < MAXLINES && fgets(lines[nLines], LINELEN, f)) {
		lines[nLines][strcspn(lines[nLines], "\r\n")] = 0;
		nLines++;
	}
	fclose(f);
}

static int save(void)
{
	const char *path = getenv("EASYCHECK_INPUT");
	FILE *f = (path && *path) ? fopen(path, "w") : NULL;
	if (!f) return -4;
	for (int i = 0; i < nLines; i++) fprintf(f, "%s\n", lines[i]);
	fclose(f);
	return 0;
}

static void split(const char *line, char fields[NF][256])
{
	int k = 0;
	memset(fields, 0, NF * 256);
	for (const char *p = line; *p && k < NF; p++) {
		if (*p == ';') { k++; continue; }
		size_t n = strlen(fields[k]);
		if (n < 255) fields[k][n] = *p;
	}
}

static void join(char *line, char fields[NF][256])
{
	snprintf(line, LINELEN, "%s;%s;%s;%s;%s;%s;%s", fields[0], fields[1], fields[2], fields[3], fields[4], fields[5], fields[6]);
}

/* Line index of transponder nr n (items only: lines with an itemID), or -1. */
static int find(int n, int itemsOnly)
{
	char f[NF][256];
	for (int i = 0; i < nLines; i++) {
		if (!isTag(lines[i])) continue;
		if (itemsOnly) { split(lines[i], f); if (!f[F_ITEM][0]) continue; }
		if (n-- == 0) return i;
	}
	return -1;
}

static int count(int itemsOnly)
{
	int n = 0;
	load();
	while (find(n, itemsOnly) >= 0) n++;
	return n;
}

static void copyOut(char **dst, int slot, const char *src, size_t size)
{
	if (!*dst) { *dst = spare[slot]; size = sizeof spare[slot]; }
	snprintf(*dst, size, "%s", src);
}

static void copyIn(char *dst, const char *src)
{
	size_t n = 0;
	if (src) for (; src[n] && n < 255; n++) dst[n] = (src[n] == ';' || src[n] == '\n') ? ' ' : src[n];
	dst[n] = 0;
}

EXPORT int ec_OpenReader(void)
{
	load();
	for (int i = 0; i < nLines; i++) if (strcasecmp(lines[i], "offline") == 0) return -1;
	return 0;
}

EXPORT int ec_OpenReaderWithPort(const char *port) { (void)port; return ec_OpenReader(); }
EXPORT int ec_CloseReader(void) { return 0; }
EXPORT int ec_CloseReaderWithPort(const char *port) { (void)port; return 0; }
EXPORT int ec_GetNumberOfItems(void) { return count(1); }
EXPORT int ec_GetNumberOfTransponders(void) { return count(0); }

/* Fills the caller's structure; the string buffers are the caller's (sizes as 017 allocates them). */
EXPORT int ec_GetItem(int nr, trpInfo *t)
{
	char f[NF][256];
	load();
	int i = find(nr, 1);
	if (i < 0) return -3;
	if (!t) return -5;
	split(lines[i], f);
	memset(t, 0, offsetof(trpInfo, uID));
	t->isUserCard = atoi(f[F_USER]) != 0;
	t->checkedOut = atoi(f[F_OUT]) != 0;
	t->checkoutAllowed = atoi(f[F_ALLOWED]) != 0;
	t->number = nr;
	copyOut(&t->uID, 0, f[F_UID], 17);
	copyOut(&t->itemID, 1, f[F_ITEM], 255);
	copyOut(&t->countryID, 2, f[F_COUNTRY], 16);
	copyOut(&t->libraryID, 3, f[F_LIBRARY], 32);
	copyOut(&t->branchID, 4, "", 32);
	copyOut(&t->departmentID, 5, "", 32);
	copyOut(&t->signature, 6, "", 255);
	copyOut(&t->location, 7, "", 255);
	copyOut(&t->title, 8, "", 255);
	copyOut(&t->isbn, 9, "", 14);
	return 0;
}

static int setOut(int nr, int out)
{
	char f[NF][256];
	load();
	int i = find(nr, 1);
	if (i < 0) return -3;
	split(lines[i], f);
	snprintf(f[F_OUT], 256, "%d", out);
	join(lines[i], f);
	return save();
}

EXPORT int ec_CheckoutItem(int nr) { return setOut(nr, 1); }
EXPORT int ec_CheckinItem(int nr) { return setOut(nr, 0); }

/* Writes the structure to the first transponder on the reader. */
EXPORT int ec_WriteMediaPackage(const trpInfo *t)
{
	char f[NF][256];
	if (!t) return -5;
	load();
	int i = find(0, 0);
	if (i < 0) return -2;
	split(lines[i], f);
	copyIn(f[F_ITEM], t->itemID);
	snprintf(f[F_USER], 256, "%d", t->isUserCard ? 1 : 0);
	snprintf(f[F_OUT], 256, "%d", t->checkedOut ? 1 : 0);
	snprintf(f[F_ALLOWED], 256, "%d", t->checkoutAllowed ? 1 : 0);
	copyIn(f[F_COUNTRY], t->countryID);
	copyIn(f[F_LIBRARY], t->libraryID);
	join(lines[i], f);
	return save();
}

EXPORT int ec_WriteItem(const trpInfo *t) { return ec_WriteMediaPackage(t); }

EXPORT void ec_GetErrorMessage(int code, char *buf, int len)
{
	const char *m = code >= 0 ? "OK"
		: code == -1 ? "Leser nicht verbunden"
		: code == -2 ? "Kein Transponder auf dem Leser"
		: code == -3 ? "Transpondernummer nicht vorhanden"
		: code == -4 ? "Transponderdaten nicht schreibbar (EASYCHECK_INPUT)"
		: code == -5 ? "Ungueltiger Parameter"
		: "Unbekannter Fehler";
	if (buf && len > 0) snprintf(buf, (size_t)len, "%s", m);
}
