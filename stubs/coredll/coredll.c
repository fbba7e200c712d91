/*
 * Stand-in for the Windows CE system library coredll.dll (not the project's code), found by Mono as libcoredll.so.
 * Only the calls the project makes are here.
 * PlaySound: the device's speaker. This machine plays nothing; the call succeeds as on a device with sound.
 * EnumSystemLocales: the locales of this machine's C library (the list in /usr/share/i18n/SUPPORTED), each
 * locale identifier once, as four hex digits ("0407"). The CE system knows Serbian in Latin script only as Serbia and
 * Montenegro's (sr-Latn-CS, "081a"), so this machine's sr_RS@latin is given under that identifier.
 * The identifiers come from ICU (libicuuc), opened at run time so that the build needs no extra library.
 */
#include <dlfcn.h>
#include <stdio.h>
#include <string.h>
#include <unicode/uloc.h>

/* ICU's functions carry its version in their names (uloc_getLCID is uloc_getLCID_72): its own macros give them. */
#define ICU_NAME(function) ICU_STRING(function)
#define ICU_STRING(function) #function

int PlaySound(const unsigned short *sound, void *module, unsigned int flags)
{
	return 1;
}

typedef int (*LOCALE_ENUMPROC)(const char *localeString);

int EnumSystemLocales(LOCALE_ENUMPROC callback, unsigned int flags)
{
	static char seen[0x10000];
	char line[256], name[256], canonical[256], id[8];
	void *icu;
	int32_t (*canonicalize)(const char *, char *, int32_t, UErrorCode *);
	uint32_t (*getLCID)(const char *);
	FILE *supported;
	UErrorCode error;
	unsigned int lcid;

	icu = dlopen("libicuuc.so." U_ICU_VERSION_SHORT, RTLD_LAZY);
	supported = fopen("/usr/share/i18n/SUPPORTED", "r");
	if (!icu || !supported)
		return 0;
	canonicalize = dlsym(icu, ICU_NAME(uloc_canonicalize));
	getLCID = dlsym(icu, ICU_NAME(uloc_getLCID));
	memset(seen, 0, sizeof seen);
	while (fgets(line, sizeof line, supported))
	{
		if (sscanf(line, "%255s", name) != 1 || name[0] == '#')
			continue;
		if (strcmp(name, "sr_RS@latin") == 0)
			strcpy(name, "sr_Latn_CS");
		error = U_ZERO_ERROR;
		canonicalize(name, canonical, sizeof canonical, &error);
		lcid = U_FAILURE(error) ? 0 : getLCID(canonical) & 0xffff;
		if (lcid == 0 || seen[lcid])
			continue;
		seen[lcid] = 1;
		sprintf(id, "%04x", lcid);
		if (!callback(id))
			break;
	}
	fclose(supported);
	return 1;
}
