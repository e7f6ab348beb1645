/* Stand-in for Windows' COM runtime (ole32.dll) and the update component, for Mono.
 * jvautoup(mode, url, size, servicekey) reads the file that url (a path or a file:// URL) names:
 * 0 when its length is size, -1 for an empty servicekey, -2 for a file that can't be read,
 * -3 for another length. mode is not interpreted. BSTRs are UTF-16 after their byte length. */
#include <iconv.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

typedef struct { unsigned int data1; unsigned short data2, data3; unsigned char data4[8]; } GUID;
typedef struct { void **vtable; unsigned int refs; } Component;

static const GUID IID_IUnknown = { 0, 0, 0, { 0xC0, 0, 0, 0, 0, 0, 0, 0x46 } };
static const GUID IID__DJvautoup = { 0x34605AB1, 0x05B8, 0x4FD1, { 0xBF, 0xD3, 0x9B, 0x66, 0x88, 0x54, 0x9C, 0x9A } };

static unsigned int AddRef(Component *self) {
    return ++self->refs;
}

static unsigned int Release(Component *self) {
    unsigned int refs = --self->refs;
    if (refs == 0)
        free(self);
    return refs;
}

static int QueryInterface(Component *self, const GUID *iid, void **object) {
    if (memcmp(iid, &IID_IUnknown, sizeof (GUID)) != 0 && memcmp(iid, &IID__DJvautoup, sizeof (GUID)) != 0) {
        *object = NULL;
        return (int) 0x80004002; /* E_NOINTERFACE */
    }
    *object = self;
    AddRef(self);
    return 0;
}

static short jvautoup(Component *self, int mode, char *url, int size, char *servicekey) {
    char path[4096], *out = path, *name = path;
    size_t inleft = url ? ((unsigned int *) url)[-1] : 0, outleft = sizeof path - 1;
    iconv_t utf8;
    long length = 0;
    FILE *file;

    if (servicekey == NULL || ((unsigned int *) servicekey)[-1] == 0)
        return -1;
    utf8 = iconv_open("UTF-8", "UTF-16LE");
    iconv(utf8, &url, &inleft, &out, &outleft);
    iconv_close(utf8);
    *out = 0;
    if (strncmp(path, "file://", 7) == 0)
        name += 7;
    file = fopen(name, "rb");
    if (file == NULL)
        return -2;
    while (fgetc(file) != EOF)
        length++;
    fclose(file);
    return length == size ? 0 : -3;
}

static void *vtable[] = { QueryInterface, AddRef, Release, NULL, NULL, NULL, NULL, jvautoup };

int CoCreateInstance(const GUID *clsid, void *outer, unsigned int context, const GUID *iid, void **object) {
    Component *component = malloc(sizeof (Component));
    int result;

    component->vtable = vtable;
    component->refs = 1;
    result = QueryInterface(component, iid, object);
    Release(component);
    return result;
}
