/* Stand-in für die Windows-API kernel32 außerhalb von Windows: nur GetPrivateProfileString und
   WritePrivateProfileString, die das Programm aufruft. Liest und schreibt INI-Dateien
   ([Abschnitt] / Schlüssel=Wert); der Pfad kommt im Windows-Format, '\' gilt als '/'.
   Gebaut als libkernel32.so neben der exe (src/GarriZa.csproj). */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>

/* Pfad mit '/' statt '\' */
static char *unix_path(const char *path)
{
	char *p = strdup(path), *c;
	for (c = p; *c; c++)
		if (*c == '\\') *c = '/';
	return p;
}

/* ganze Datei als Text, "" wenn es sie nicht gibt */
static char *read_all(const char *path)
{
	char *buf = NULL;
	long len = 0;
	FILE *f = fopen(path, "rb");
	if (f) {
		fseek(f, 0, SEEK_END);
		len = ftell(f);
		fseek(f, 0, SEEK_SET);
	}
	buf = calloc(len + 1, 1);
	if (f) {
		len = (long)fread(buf, 1, len, f);
		buf[len] = 0;
		fclose(f);
	}
	return buf;
}

/* Teil [s, e) ohne Leerzeichen am Anfang und Ende */
static void trim(const char **s, const char **e)
{
	while (*s < *e && (**s == ' ' || **s == '\t')) (*s)++;
	while (*e > *s && ((*e)[-1] == ' ' || (*e)[-1] == '\t' || (*e)[-1] == '\r')) (*e)--;
}

static int equals(const char *s, const char *e, const char *name)
{
	return (size_t)(e - s) == strlen(name) && strncasecmp(s, name, e - s) == 0;
}

/* Sucht den Schlüssel im Abschnitt. Gibt die Zeile des Schlüssels ([*line, *next)) und den Wert
   zurück; sonst 0, mit *insert hinter der letzten Zeile des Abschnitts (NULL ohne Abschnitt). */
static int find_key(const char *text, const char *section, const char *key,
                    const char **line, const char **next, const char **val, const char **val_end,
                    const char **insert)
{
	const char *p = text;
	int in_section = 0;
	*insert = NULL;
	while (*p) {
		const char *eol = strchr(p, '\n');
		const char *n = eol ? eol + 1 : p + strlen(p);
		const char *s = p, *e = eol ? eol : n;
		trim(&s, &e);
		if (s < e && *s == '[') {
			const char *close = memchr(s, ']', e - s);
			in_section = close && equals(s + 1, close, section);
			if (in_section) *insert = n;
		} else if (in_section && s < e) {
			const char *eq = memchr(s, '=', e - s);
			*insert = n;
			if (eq) {
				const char *ks = s, *ke = eq;
				trim(&ks, &ke);
				if (equals(ks, ke, key)) {
					*line = p;
					*next = n;
					*val = eq + 1;
					*val_end = e;
					trim(val, val_end);
					return 1;
				}
			}
		}
		p = n;
	}
	return 0;
}

int GetPrivateProfileString(const char *section, const char *key, const char *def,
                            char *retVal, int size, const char *filePath)
{
	char *path = unix_path(filePath), *text = read_all(path);
	const char *line, *next, *val, *val_end, *insert;
	size_t len;
	if (!find_key(text, section, key, &line, &next, &val, &val_end, &insert)) {
		val = def ? def : "";
		val_end = val + strlen(val);
	}
	len = val_end - val;
	if (size <= 0)
		len = 0;
	else {
		if (len > (size_t)size - 1) len = size - 1;
		memcpy(retVal, val, len);
		retVal[len] = 0;
	}
	free(text);
	free(path);
	return (int)len;
}

long WritePrivateProfileString(const char *section, const char *key, const char *val, const char *filePath)
{
	char *path = unix_path(filePath), *text = read_all(path);
	const char *line, *next, *v, *v_end, *insert;
	size_t before, after_pos;
	FILE *f;
	if (find_key(text, section, key, &line, &next, &v, &v_end, &insert)) {
		before = line - text;
		after_pos = next - text;
	} else {
		before = after_pos = insert ? (size_t)(insert - text) : strlen(text);
	}
	f = fopen(path, "wb");
	if (f) {
		fwrite(text, 1, before, f);
		if (before > 0 && text[before - 1] != '\n') fputc('\n', f);
		if (!insert) fprintf(f, "[%s]\n", section);
		fprintf(f, "%s=%s\n", key, val);
		fputs(text + after_pos, f);
		fclose(f);
	}
	free(text);
	free(path);
	return f != NULL;
}
