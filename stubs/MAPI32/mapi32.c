/* Stand-in for Simple MAPI (MAPI32.DLL, the mail client's interface): MAPILogon, MAPISendMail and MAPILogoff as 009 calls them; a sent message is recorded in a file. */
/*
 * Reached through the Mono dll map 009_App/App.config (dll "MAPI32" -> libmapi32.so).
 * The structures have the caller's layout (009 App/Mail/FUNMAPI.cs: LayoutKind.Sequential, Pack 4, pointers of the
 * platform's size); the handles are the caller's 32-bit values.
 *
 * MAPISendMail writes each message to <dir>/message-N.txt (the first free N), where <dir> is the setting MAPI_OUTBOX
 * (environment), else TMPDIR or /tmp followed by /mapi-outbox:
 *   To: / Cc: / Bcc: <address, else name>   one line per recipient, in the order given
 *   Subject: <subject>
 *   Attachment: <path> (<file name, else the path's last part>)   one line per file
 *   an empty line, then the note text
 * Strings are written as they come (ANSI, as the caller passes them).
 * Results as Simple MAPI reports them: 0 success, 2 MAPI_E_FAILURE (record not writable), 11 MAPI_E_ATTACHMENT_NOT_FOUND,
 * 15 MAPI_E_BAD_RECIPTYPE, 17 MAPI_E_INVALID_MESSAGE (no message). MAPILogon hands out a new session number.
 */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <stdint.h>
#include <errno.h>
#include <unistd.h>
#include <sys/stat.h>

#define EXPORT __attribute__((visibility("default")))

enum { SUCCESS_SUCCESS = 0, MAPI_E_FAILURE = 2, MAPI_E_ATTACHMENT_NOT_FOUND = 11, MAPI_E_BAD_RECIPTYPE = 15, MAPI_E_INVALID_MESSAGE = 17 };

#pragma pack(push, 4)
typedef struct {
	uint32_t ulReserved, ulRecipClass;
	const char *lpszName, *lpszAddress;
	uint32_t ulEIDSize;
	void *lpEntryID;
} MapiRecipDesc;

typedef struct {
	uint32_t ulReserved, flFlags, nPosition;
	const char *lpszPathName, *lpszFileName;
	void *lpFileType;
} MapiFileDesc;

typedef struct {
	uint32_t ulReserved;
	const char *lpszSubject, *lpszNoteText, *lpszMessageType, *lpszDateReceived, *lpszConversationID;
	uint32_t flFlags;
	void *lpOriginator;
	uint32_t nRecipCount;
	MapiRecipDesc *lpRecips;
	uint32_t nFileCount;
	MapiFileDesc *lpFiles;
} MapiMessage;
#pragma pack(pop)

static uint32_t lastSession;

static const char *text(const char *s) { return s ? s : ""; }

EXPORT uint32_t MAPILogon(uint32_t ulUIParam, const char *lpszProfileName, const char *lpszPassword, uint32_t flFlags, uint32_t ulReserved, uint32_t *lplhSession)
{
	(void)ulUIParam; (void)lpszProfileName; (void)lpszPassword; (void)flFlags; (void)ulReserved;
	if (lplhSession) *lplhSession = ++lastSession;
	return SUCCESS_SUCCESS;
}

EXPORT uint32_t MAPILogoff(uint32_t lhSession, uint32_t ulUIParam, uint32_t flFlags, uint32_t ulReserved)
{
	(void)lhSession; (void)ulUIParam; (void)flFlags; (void)ulReserved;
	return SUCCESS_SUCCESS;
}

EXPORT uint32_t MAPISendMail(uint32_t lhSession, uint32_t ulUIParam, const MapiMessage *lpMessage, uint32_t flFlags, uint32_t ulReserved)
{
	static const char *classes[] = { "From", "To", "Cc", "Bcc" };
	char dir[4096], path[4200];
	(void)lhSession; (void)ulUIParam; (void)flFlags; (void)ulReserved;
	if (!lpMessage) return MAPI_E_INVALID_MESSAGE;
	for (uint32_t i = 0; i < lpMessage->nRecipCount; i++)
		if (lpMessage->lpRecips[i].ulRecipClass > 3) return MAPI_E_BAD_RECIPTYPE;
	for (uint32_t i = 0; i < lpMessage->nFileCount; i++)
		if (access(text(lpMessage->lpFiles[i].lpszPathName), R_OK) != 0) return MAPI_E_ATTACHMENT_NOT_FOUND;

	const char *outbox = getenv("MAPI_OUTBOX"), *tmp = getenv("TMPDIR");
	if (outbox && *outbox) snprintf(dir, sizeof dir, "%s", outbox);
	else snprintf(dir, sizeof dir, "%s/mapi-outbox", tmp && *tmp ? tmp : "/tmp");
	if (mkdir(dir, 0777) != 0 && errno != EEXIST) return MAPI_E_FAILURE;
	FILE *f = NULL;
	for (int n = 1; !f && n < 100000; n++) {
		snprintf(path, sizeof path, "%s/message-%d.txt", dir, n);
		f = fopen(path, "wx");
		if (!f && errno != EEXIST) return MAPI_E_FAILURE;
	}
	if (!f) return MAPI_E_FAILURE;

	for (uint32_t i = 0; i < lpMessage->nRecipCount; i++) {
		const MapiRecipDesc *r = &lpMessage->lpRecips[i];
		fprintf(f, "%s: %s\n", classes[r->ulRecipClass], r->lpszAddress && *r->lpszAddress ? r->lpszAddress : text(r->lpszName));
	}
	fprintf(f, "Subject: %s\n", text(lpMessage->lpszSubject));
	for (uint32_t i = 0; i < lpMessage->nFileCount; i++) {
		const MapiFileDesc *a = &lpMessage->lpFiles[i];
		const char *name = a->lpszFileName && *a->lpszFileName ? a->lpszFileName : text(a->lpszPathName);
		if (!(a->lpszFileName && *a->lpszFileName)) {
			const char *slash = strrchr(name, '/'), *backslash = strrchr(name, '\\');
			if (backslash > slash) slash = backslash;
			if (slash) name = slash + 1;
		}
		fprintf(f, "Attachment: %s (%s)\n", text(a->lpszPathName), name);
	}
	fprintf(f, "\n%s", text(lpMessage->lpszNoteText));
	return fclose(f) == 0 ? SUCCESS_SUCCESS : MAPI_E_FAILURE;
}
