/*
 * Stand-in for Windows' kernel32 and setupapi and for the Intel HECI driver of the ISH device,
 * so that ISHDiagnosticTool's NativeWin32 imports run unchanged under Mono on Linux (reached
 * through the dllmap in ISHDiagnosticTool.dll.config). It is not Windows and not the driver.
 *
 * The machine it stands for is the folder named by ISH_STUB_MACHINE, read at each call:
 *   devices.txt   one device a line: interface GUID|device path|location|hardware id|driver description|driver version
 *   <client GUID>/ one folder per HECI client that accepts a connection; ReadFile returns its replies
 *                 1.hex, 2.hex, ... in order (hex bytes separated by white space, '#' starts a comment);
 *                 WriteFile appends each request as one hex line to written.hex.
 * Errors are set in errno, which Mono hands to Marshal.GetLastWin32Error.
 */
#include <ctype.h>
#include <errno.h>
#include <stddef.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <sys/stat.h>

#define ERROR_FILE_NOT_FOUND 2
#define ERROR_INVALID_HANDLE 6
#define ERROR_INVALID_DATA 13
#define ERROR_NOT_READY 21
#define ERROR_GEN_FAILURE 31
#define ERROR_INVALID_PARAMETER 87
#define ERROR_INSUFFICIENT_BUFFER 122
#define ERROR_NO_MORE_ITEMS 259
#define ERROR_OPERATION_ABORTED 995
#define ERROR_IO_INCOMPLETE 996
#define ERROR_IO_PENDING 997
#define ERROR_NOT_FOUND 1168
#define STATUS_PENDING 0x103
#define STATUS_UNSUCCESSFUL 0xC0000001
#define STATUS_CANCELLED 0xC0000120
#define WAIT_OBJECT_0 0
#define WAIT_TIMEOUT 0x102
#define DIGCF_ALLCLASSES 0x04
#define DIGCF_DEVICEINTERFACE 0x10
#define SPDRP_HARDWAREID 1
#define SPDRP_LOCATION_INFORMATION 13
#define REG_SZ 1
#define REG_MULTI_SZ 7
#define IOCTL_HECI_GET_VERSION 0x8000E000u
#define IOCTL_HECI_CONNECT_CLIENT 0x8000E004u
#define INVALID_HANDLE_VALUE ((void *)(intptr_t)-1)
#define MAX_DEVICES 64
#define MAX_EVENTS 64
#define FIELD 256

/* Layouts of NativeWin32's declarations as Mono marshals them on 64-bit Linux (ANSI strings). */
typedef struct { uint32_t Data1; uint16_t Data2, Data3; uint8_t Data4[8]; } GUID;
typedef struct { intptr_t Internal, InternalHigh; int32_t OffsetLow, OffsetHigh; void *EventHandle; } OVERLAPPED;
typedef struct { uint8_t Major, Minor, Hotfix; uint16_t Build; } HECI_VERSION;
typedef struct { uint32_t MaxMessageLength; uint8_t ProtocolVersion; } HECI_CLIENT;
typedef struct { int32_t cbSize; GUID InterfaceClassGuid; int32_t Flags; uintptr_t Reserved; } SP_DEVICE_INTERFACE_DATA;
typedef struct { int32_t cbSize; char DevicePath[256]; } SP_DEVICE_INTERFACE_DETAIL_DATA;
typedef struct { int32_t cbSize; GUID ClassGuid; intptr_t DevInst; uintptr_t Reserved; } SP_DEVINFO_DATA;
typedef struct {
    int32_t cbSize; uint32_t Flags, FlagsEx; intptr_t hwndParent, InstallMsgHandler, InstallMsgHandlerContext, FileQueue;
    uintptr_t ClassInstallReserved; uint32_t Reserved; char DriverPath[260];
} SP_DEVINSTALL_PARAMS;
typedef struct {
    int32_t cbSize; uint32_t DriverType; uintptr_t Reserved; char Description[256], MfgName[256], ProviderName[256];
    uint32_t DriverDateLow, DriverDateHigh; uint64_t DriverVersion;
} SP_DRVINFO_DATA;

enum { DEVICE_SET = 0x53564544, HECI_FILE = 0x49434548, CLOSED = 0x44534F4C };

typedef struct {
    char guid[FIELD], path[FIELD], location[FIELD], hardwareId[FIELD], description[FIELD], version[FIELD];
    uint32_t flagsEx;
} device;
typedef struct { uint32_t magic; int count; device devices[MAX_DEVICES]; } device_set;
typedef struct { uint32_t magic; char version[FIELD]; char client[40]; int nextReply; } heci_file;
/* Events are kernel objects: their handles are small numbers, 4, 8, ..., as on Windows, and no memory. */
typedef struct { int used, signaled; } event;
static event events[MAX_EVENTS];

static event *find_event(void *handle)
{
    intptr_t n = (intptr_t)handle / 4 - 1;
    return (intptr_t)handle % 4 == 0 && n >= 0 && n < MAX_EVENTS && events[n].used ? &events[n] : NULL;
}

static int fail(int error)
{
    errno = error;
    return 0;
}

static void guid_text(const GUID *g, char *out)
{
    sprintf(out, "%08X-%04X-%04X-%02X%02X-%02X%02X%02X%02X%02X%02X", g->Data1, g->Data2, g->Data3, g->Data4[0],
            g->Data4[1], g->Data4[2], g->Data4[3], g->Data4[4], g->Data4[5], g->Data4[6], g->Data4[7]);
}

static void guid_parse(const char *text, GUID *g)
{
    unsigned int d[8];
    memset(g, 0, sizeof *g);
    if (sscanf(text, "%8x-%4hx-%4hx-%2x%2x-%2x%2x%2x%2x%2x%2x", &g->Data1, &g->Data2, &g->Data3,
               &d[0], &d[1], &d[2], &d[3], &d[4], &d[5], &d[6], &d[7]) == 11)
        for (int i = 0; i < 8; i++) g->Data4[i] = (uint8_t)d[i];
}

static void machine_path(char *out, size_t size, const char *a, const char *b)
{
    const char *machine = getenv("ISH_STUB_MACHINE");
    snprintf(out, size, "%s/%s%s%s", machine ? machine : ".", a, b ? "/" : "", b ? b : "");
}

/* Reads devices.txt; keeps the devices of the interface GUID, or every device where guid is NULL. */
static device_set *read_devices(const char *guid)
{
    char path[4096], line[6 * FIELD];
    device_set *set = calloc(1, sizeof *set);
    set->magic = DEVICE_SET;
    machine_path(path, sizeof path, "devices.txt", NULL);
    FILE *file = fopen(path, "r");
    while (file && set->count < MAX_DEVICES && fgets(line, sizeof line, file)) {
        line[strcspn(line, "\r\n")] = 0;
        device *d = &set->devices[set->count];
        char *fields[] = { d->guid, d->path, d->location, d->hardwareId, d->description, d->version };
        char *rest = line;
        for (int i = 0; i < 6; i++) {
            char *field = strsep(&rest, "|");
            snprintf(fields[i], FIELD, "%s", field ? field : "");
        }
        if (d->guid[0] && (!guid || strcasecmp(guid, d->guid) == 0))
            set->count++;
    }
    if (file) fclose(file);
    return set;
}

static device *set_device(void *handle, intptr_t number)
{
    device_set *set = handle;
    if (handle == NULL || handle == INVALID_HANDLE_VALUE || set->magic != DEVICE_SET || number < 1 || number > set->count)
        return NULL;
    return &set->devices[number - 1];
}

static void version_numbers(const char *text, unsigned int n[4])
{
    n[0] = n[1] = n[2] = n[3] = 0;
    sscanf(text, "%u.%u.%u.%u", &n[0], &n[1], &n[2], &n[3]);
}

void *SetupDiGetClassDevsEx(const GUID *classGuid, const char *enumerator, void *hwndParent, int32_t flags,
                            void *deviceInfoSet, const char *machineName, void *reserved)
{
    char guid[40];
    if (!(flags & DIGCF_DEVICEINTERFACE) || classGuid == NULL) {
        errno = ERROR_INVALID_PARAMETER;
        return INVALID_HANDLE_VALUE;
    }
    guid_text(classGuid, guid);
    return read_devices(guid);
}

/* Every device of the machine (DIGCF_ALLCLASSES); device setup classes are not kept here. */
void *SetupDiGetClassDevs(const GUID *classGuid, const char *enumerator, void *hwndParent, uint32_t flags)
{
    if (!(flags & DIGCF_ALLCLASSES)) {
        errno = ERROR_INVALID_PARAMETER;
        return INVALID_HANDLE_VALUE;
    }
    return read_devices(NULL);
}

int SetupDiDestroyDeviceInfoList(void *deviceInfoSet)
{
    device_set *set = deviceInfoSet;
    if (deviceInfoSet == NULL || deviceInfoSet == INVALID_HANDLE_VALUE || set->magic != DEVICE_SET)
        return fail(ERROR_INVALID_HANDLE);
    set->magic = CLOSED;
    free(set);
    return 1;
}

int SetupDiEnumDeviceInfo(void *deviceInfoSet, int32_t memberIndex, SP_DEVINFO_DATA *data)
{
    device *d = set_device(deviceInfoSet, memberIndex + 1);
    if (d == NULL)
        return fail(ERROR_NO_MORE_ITEMS);
    guid_parse(d->guid, &data->ClassGuid);
    data->DevInst = memberIndex + 1;
    return 1;
}

int SetupDiEnumDeviceInterfaces(void *deviceInfoSet, int32_t deviceInfoData, const GUID *interfaceClassGuid,
                                int32_t memberIndex, SP_DEVICE_INTERFACE_DATA *data)
{
    device *d = set_device(deviceInfoSet, memberIndex + 1);
    if (d == NULL)
        return fail(ERROR_NO_MORE_ITEMS);
    data->InterfaceClassGuid = *interfaceClassGuid;
    data->Flags = 1; /* SPINT_ACTIVE */
    data->Reserved = memberIndex + 1;
    return 1;
}

int SetupDiGetDeviceInterfaceDetail(void *deviceInfoSet, SP_DEVICE_INTERFACE_DATA *data,
                                    SP_DEVICE_INTERFACE_DETAIL_DATA *detail, uint32_t detailSize,
                                    uint32_t *requiredSize, void *deviceInfoData)
{
    device *d = set_device(deviceInfoSet, data->Reserved);
    if (d == NULL)
        return fail(ERROR_INVALID_PARAMETER);
    uint32_t size = (uint32_t)(offsetof(SP_DEVICE_INTERFACE_DETAIL_DATA, DevicePath) + strlen(d->path) + 1);
    if (requiredSize) *requiredSize = size;
    if (detail == NULL || detailSize < size)
        return fail(ERROR_INSUFFICIENT_BUFFER);
    strcpy(detail->DevicePath, d->path);
    return 1;
}

int SetupDiGetDeviceInstallParams(void *deviceInfoSet, SP_DEVINFO_DATA *data, SP_DEVINSTALL_PARAMS *params)
{
    device *d = set_device(deviceInfoSet, data->DevInst);
    if (d == NULL)
        return fail(ERROR_INVALID_PARAMETER);
    params->FlagsEx = d->flagsEx;
    return 1;
}

int SetupDiSetDeviceInstallParams(void *deviceInfoSet, SP_DEVINFO_DATA *data, SP_DEVINSTALL_PARAMS *params)
{
    device *d = set_device(deviceInfoSet, data->DevInst);
    if (d == NULL)
        return fail(ERROR_INVALID_PARAMETER);
    d->flagsEx = params->FlagsEx;
    return 1;
}

int SetupDiBuildDriverInfoList(void *deviceInfoSet, SP_DEVINFO_DATA *data, uint32_t driverType)
{
    return set_device(deviceInfoSet, data->DevInst) ? 1 : fail(ERROR_INVALID_PARAMETER);
}

/* A device has one driver: the one of its devices.txt line. */
int SetupDiEnumDriverInfo(void *deviceInfoSet, SP_DEVINFO_DATA *data, uint32_t driverType, uint32_t memberIndex,
                          SP_DRVINFO_DATA *info)
{
    unsigned int n[4];
    device *d = set_device(deviceInfoSet, data->DevInst);
    if (d == NULL)
        return fail(ERROR_INVALID_PARAMETER);
    if (memberIndex > 0 || d->description[0] == 0)
        return fail(ERROR_NO_MORE_ITEMS);
    version_numbers(d->version, n);
    info->DriverType = driverType;
    snprintf(info->Description, sizeof info->Description, "%s", d->description);
    info->DriverVersion = (uint64_t)n[0] << 48 | (uint64_t)n[1] << 32 | (uint64_t)n[2] << 16 | n[3];
    return 1;
}

int SetupDiGetDeviceRegistryPropertyA(void *deviceInfoSet, SP_DEVINFO_DATA *data, uint32_t property,
                                      uint32_t *regDataType, uint8_t *buffer, uint32_t bufferSize, uint32_t *requiredSize)
{
    device *d = set_device(deviceInfoSet, data->DevInst);
    if (d == NULL)
        return fail(ERROR_INVALID_PARAMETER);
    const char *value = property == SPDRP_LOCATION_INFORMATION ? d->location
                      : property == SPDRP_HARDWAREID ? d->hardwareId : "";
    if (value[0] == 0) {
        if (requiredSize) *requiredSize = 0;
        return fail(ERROR_INVALID_DATA);
    }
    /* Text with its NUL counted; the hardware id is a multi-string, closed by a second NUL. */
    uint32_t size = (uint32_t)strlen(value) + (property == SPDRP_HARDWAREID ? 2 : 1);
    if (requiredSize) *requiredSize = size;
    if (regDataType) *regDataType = property == SPDRP_HARDWAREID ? REG_MULTI_SZ : REG_SZ;
    if (buffer == NULL || bufferSize < size)
        return fail(ERROR_INSUFFICIENT_BUFFER);
    memset(buffer, 0, size);
    memcpy(buffer, value, strlen(value));
    return 1;
}

void *CreateFile(const char *fileName, uint32_t access, uint32_t share, void *securityAttributes,
                 uint32_t creationDisposition, uint32_t flags, void *templateFile)
{
    device_set *set = read_devices(NULL);
    heci_file *file = NULL;
    for (int i = 0; i < set->count && file == NULL; i++) {
        if (strcasecmp(set->devices[i].path, fileName) == 0) {
            file = calloc(1, sizeof *file);
            file->magic = HECI_FILE;
            file->nextReply = 1;
            snprintf(file->version, sizeof file->version, "%s", set->devices[i].version);
        }
    }
    free(set);
    if (file == NULL) {
        errno = ERROR_FILE_NOT_FOUND;
        return INVALID_HANDLE_VALUE;
    }
    return file;
}

static heci_file *open_file(void *handle)
{
    heci_file *file = handle;
    return (uintptr_t)handle > 4 * MAX_EVENTS && handle != INVALID_HANDLE_VALUE && file->magic == HECI_FILE ? file : NULL;
}

/* A closed file stays marked closed, so that a later call on it fails as on Windows; a closed
   event's handle is free for the next CreateEvent. */
int CloseHandle(void *handle)
{
    heci_file *file = open_file(handle);
    event *e = find_event(handle);
    if (file) {
        file->magic = CLOSED;
        return 1;
    }
    if (e) {
        e->used = 0;
        return 1;
    }
    return fail(ERROR_INVALID_HANDLE);
}

int DeviceIoControl(void *handle, uint32_t code, void *in, uint32_t inSize, void *out, uint32_t outSize,
                    uint32_t *returned, void *overlapped)
{
    char path[4096];
    struct stat st;
    unsigned int n[4];
    heci_file *file = open_file(handle);
    if (file == NULL)
        return fail(ERROR_INVALID_HANDLE);
    if (code == IOCTL_HECI_GET_VERSION && outSize >= sizeof(HECI_VERSION)) {
        version_numbers(file->version, n);
        HECI_VERSION version = { (uint8_t)n[0], (uint8_t)n[1], (uint8_t)n[2], (uint16_t)n[3] };
        memcpy(out, &version, sizeof version);
        *returned = sizeof version;
        return 1;
    }
    if (code == IOCTL_HECI_CONNECT_CLIENT && inSize >= sizeof(GUID) && outSize >= sizeof(HECI_CLIENT)) {
        char client[40];
        guid_text(in, client);
        machine_path(path, sizeof path, client, NULL);
        if (stat(path, &st) != 0 || !S_ISDIR(st.st_mode))
            return fail(ERROR_NOT_FOUND);
        HECI_CLIENT properties = { 4096, 1 };
        memcpy(out, &properties, sizeof properties);
        strcpy(file->client, client);
        *returned = sizeof properties;
        return 1;
    }
    return fail(ERROR_INVALID_PARAMETER);
}

void *CreateEvent(void *securityAttributes, int manualReset, int initialState, const char *name)
{
    for (intptr_t n = 0; n < MAX_EVENTS; n++) {
        if (!events[n].used) {
            events[n].used = 1;
            events[n].signaled = initialState;
            return (void *)((n + 1) * 4);
        }
    }
    errno = ERROR_NOT_READY;
    return NULL;
}

static void complete(OVERLAPPED *overlapped, uint32_t status, uint32_t count)
{
    event *e = find_event(overlapped->EventHandle);
    overlapped->Internal = status;
    overlapped->InternalHigh = count;
    if (e)
        e->signaled = 1;
}

/* Nothing here completes I/O later, so an event that is not set times out at once. */
uint32_t WaitForSingleObject(void *handle, uint32_t milliseconds)
{
    event *e = find_event(handle);
    if (e == NULL || !e->signaled)
        return WAIT_TIMEOUT;
    e->signaled = 0;
    return WAIT_OBJECT_0;
}

int GetOverlappedResult(void *handle, OVERLAPPED *overlapped, uint32_t *transferred, int wait)
{
    if (overlapped->Internal == STATUS_PENDING)
        return fail(ERROR_IO_INCOMPLETE);
    *transferred = (uint32_t)overlapped->InternalHigh;
    if (overlapped->Internal != 0)
        return fail(overlapped->Internal == STATUS_CANCELLED ? ERROR_OPERATION_ABORTED : ERROR_GEN_FAILURE);
    return 1;
}

/* Cancels the pending read of that OVERLAPPED: it completes as cancelled. */
int CancelIoEx(void *handle, OVERLAPPED *overlapped)
{
    if (open_file(handle) == NULL)
        return fail(ERROR_INVALID_HANDLE);
    if (overlapped == NULL || overlapped->Internal != STATUS_PENDING)
        return fail(ERROR_NOT_FOUND);
    complete(overlapped, STATUS_CANCELLED, 0);
    return 1;
}

int ReadFile(void *handle, uint8_t *buffer, uint32_t size, uint32_t *read, OVERLAPPED *overlapped)
{
    char path[4096], name[32], token[64];
    heci_file *file = open_file(handle);
    if (file == NULL || file->client[0] == 0)
        return fail(ERROR_INVALID_HANDLE);
    snprintf(name, sizeof name, "%d.hex", file->nextReply);
    machine_path(path, sizeof path, file->client, name);
    FILE *reply = fopen(path, "r");
    if (reply == NULL) {
        overlapped->Internal = STATUS_PENDING;
        return fail(ERROR_IO_PENDING);
    }
    uint32_t count = 0;
    while (fscanf(reply, "%63s", token) == 1) {
        if (token[0] == '#') {
            fscanf(reply, "%*[^\n]");
        } else if (count < size) {
            buffer[count++] = (uint8_t)strtoul(token, NULL, 16);
        }
    }
    fclose(reply);
    file->nextReply++;
    complete(overlapped, 0, count);
    if (read) *read = count;
    return 1;
}

int WriteFile(void *handle, const uint8_t *buffer, int32_t size, uint32_t *written, OVERLAPPED *overlapped)
{
    char path[4096];
    heci_file *file = open_file(handle);
    if (file == NULL || file->client[0] == 0)
        return fail(ERROR_INVALID_HANDLE);
    machine_path(path, sizeof path, file->client, "written.hex");
    /* The write goes pending and completes at once; one that written.hex cannot keep (a folder of
       that name, say) completes with an error, as a request the device refuses. */
    FILE *log = fopen(path, "a");
    if (log == NULL) {
        complete(overlapped, STATUS_UNSUCCESSFUL, 0);
        return fail(ERROR_IO_PENDING);
    }
    for (int32_t i = 0; i < size; i++)
        fprintf(log, i ? " %02X" : "%02X", buffer[i]);
    fputc('\n', log);
    fclose(log);
    complete(overlapped, 0, (uint32_t)size);
    return fail(ERROR_IO_PENDING);
}
