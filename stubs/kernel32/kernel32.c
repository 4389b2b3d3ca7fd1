/*
 * Stand-in for kernel32's GetPrivateProfileString where the OS is not Windows, built into
 * libkernel32.so beside INILoadModule.exe. The INI parsing is handed on to inih.
 */
#include <string.h>
#include <strings.h>
#include <ini.h>

struct lookup
{
    const char *section;
    const char *key;
    char *buffer;
    int size;
    int found;
    int copied;
};

static int copy_value(struct lookup *lookup, const char *value)
{
    int length = (int)strlen(value);
    if (lookup->size <= 0)
    {
        return 0;
    }
    if (length > lookup->size - 1)
    {
        length = lookup->size - 1;
    }
    memcpy(lookup->buffer, value, length);
    lookup->buffer[length] = '\0';
    return length;
}

static int on_entry(void *user, const char *section, const char *name, const char *value)
{
    struct lookup *lookup = (struct lookup *)user;
    if (!lookup->found && strcasecmp(section, lookup->section) == 0 && strcasecmp(name, lookup->key) == 0)
    {
        lookup->found = 1;
        lookup->copied = copy_value(lookup, value);
    }
    return 1;
}

int GetPrivateProfileString(const char *section, const char *key, const char *def, char *retVal, int size, const char *filePath)
{
    struct lookup lookup = { section, key, retVal, size, 0, 0 };
    ini_parse(filePath, on_entry, &lookup);
    if (!lookup.found)
    {
        lookup.copied = copy_value(&lookup, def != NULL ? def : "");
    }
    return lookup.copied;
}
