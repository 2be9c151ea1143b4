/*
 * Stand-in for the DNS-SD part of Windows' dnsapi.dll (windns.h) on Linux, built as libdnsapi.so
 * by dnsapi.targets. It exports the functions the engine calls, with the same structures, but
 * instead of mDNS on the network it keeps the registered instances as files in a folder that the
 * processes of this user on this machine share: $DNSAPI_STUB_DIR when set (tests set their own),
 * else $XDG_RUNTIME_DIR/dnsapi, else dnsapi-<uid> in the temp folder.
 *
 * - DnsServiceRegister stores the instance (name, host, port, TXT) and completes through its
 *   callback on another thread; a name that is already taken fails there with
 *   DNS_ERROR_RECORD_ALREADY_EXISTS. DnsServiceDeRegister removes it, also through the callback.
 * - DnsServiceBrowse polls the folder on a thread and reports a PTR record for each instance of the
 *   browsed type as it appears, and again with TTL 0 when it goes (or its process has ended).
 * - DnsServiceResolve answers with the stored instance at 127.0.0.1.
 * - The cancels stop a browse or resolve, whose callback then comes once more with ERROR_CANCELLED.
 *
 * Strings are UTF-16 as on Windows, so they are uint16_t here, not wchar_t.
 */
#include <dirent.h>
#include <errno.h>
#include <fcntl.h>
#include <pthread.h>
#include <signal.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/stat.h>
#include <unistd.h>

typedef uint16_t WCHAR;

#define ERROR_SUCCESS 0u
#define ERROR_INVALID_PARAMETER 87u
#define ERROR_CANCELLED 1223u
#define DNS_ERROR_RCODE_NAME_ERROR 9003u
#define DNS_REQUEST_PENDING 9506u
#define DNS_ERROR_RECORD_ALREADY_EXISTS 9711u
#define DNS_TYPE_PTR 12
#define PTR_TTL 120u
#define POLL_MICROSECONDS 100000

typedef struct DNS_SERVICE_INSTANCE {
    WCHAR *pszInstanceName;
    WCHAR *pszHostName;
    uint32_t *ip4Address;
    uint8_t *ip6Address;
    uint16_t wPort;
    uint16_t wPriority;
    uint16_t wWeight;
    uint32_t dwPropertyCount;
    WCHAR **keys;
    WCHAR **values;
    uint32_t dwInterfaceIndex;
} DNS_SERVICE_INSTANCE;

typedef void (*INSTANCE_CALLBACK)(uint32_t status, void *context, DNS_SERVICE_INSTANCE *instance);

typedef struct DNS_RECORDW {
    struct DNS_RECORDW *pNext;
    WCHAR *pName;
    uint16_t wType;
    uint16_t wDataLength;
    uint32_t Flags;
    uint32_t dwTtl;
    uint32_t dwReserved;
    union { WCHAR *pNameHost; } Data; /* DNS_PTR_DATAW; the only record type reported here */
} DNS_RECORDW;

typedef void (*BROWSE_CALLBACK)(uint32_t status, void *context, DNS_RECORDW *records);

typedef struct {
    uint32_t Version;
    uint32_t InterfaceIndex;
    DNS_SERVICE_INSTANCE *pServiceInstance;
    INSTANCE_CALLBACK pRegisterCompletionCallback;
    void *pQueryContext;
    void *hCredentials;
    int32_t unicastEnabled;
} DNS_SERVICE_REGISTER_REQUEST;

typedef struct {
    uint32_t Version;
    uint32_t InterfaceIndex;
    const WCHAR *QueryName;
    BROWSE_CALLBACK pBrowseCallback;
    void *pQueryContext;
} DNS_SERVICE_BROWSE_REQUEST;

typedef struct {
    uint32_t Version;
    uint32_t InterfaceIndex;
    WCHAR *QueryName;
    INSTANCE_CALLBACK pResolveCompletionCallback;
    void *pQueryContext;
} DNS_SERVICE_RESOLVE_REQUEST;

typedef struct {
    void *reserved;
} DNS_SERVICE_CANCEL;

/* -- strings ---------------------------------------------------------------------------------- */

static size_t wlen(const WCHAR *s)
{
    size_t n = 0;
    while (s[n]) n++;
    return n;
}

static WCHAR *wdup(const WCHAR *s)
{
    if (!s) return NULL;
    size_t bytes = (wlen(s) + 1) * sizeof(WCHAR);
    WCHAR *copy = malloc(bytes);
    if (copy) memcpy(copy, s, bytes);
    return copy;
}

/* The file name an instance is stored under: its UTF-8 with ASCII letters in lower case (DNS names
 * compare without case), and '/' and '%' written as %2F and %25. */
static char *file_name(const WCHAR *name)
{
    char *out = malloc(wlen(name) * 3 + 1), *p = out;
    if (!out) return NULL;
    for (size_t i = 0; name[i]; i++) {
        uint32_t c = name[i];
        if (c >= 0xD800 && c < 0xDC00 && name[i + 1] >= 0xDC00 && name[i + 1] < 0xE000)
            c = 0x10000 + ((c - 0xD800) << 10) + (name[++i] - 0xDC00);
        if (c >= 'A' && c <= 'Z') c += 'a' - 'A';
        if (c == '/' || c == '%') p += sprintf(p, "%%%02X", c);
        else if (c < 0x80) *p++ = (char)c;
        else if (c < 0x800) { *p++ = (char)(0xC0 | c >> 6); *p++ = (char)(0x80 | (c & 0x3F)); }
        else if (c < 0x10000) {
            *p++ = (char)(0xE0 | c >> 12); *p++ = (char)(0x80 | (c >> 6 & 0x3F));
            *p++ = (char)(0x80 | (c & 0x3F));
        } else {
            *p++ = (char)(0xF0 | c >> 18); *p++ = (char)(0x80 | (c >> 12 & 0x3F));
            *p++ = (char)(0x80 | (c >> 6 & 0x3F)); *p++ = (char)(0x80 | (c & 0x3F));
        }
    }
    *p = 0;
    return out;
}

/* -- the shared folder ------------------------------------------------------------------------ */

static void folder(char *out, size_t size)
{
    const char *dir = getenv("DNSAPI_STUB_DIR"), *runtime = getenv("XDG_RUNTIME_DIR");
    const char *tmp = getenv("TMPDIR");
    if (dir && *dir) snprintf(out, size, "%s", dir);
    else if (runtime && *runtime) snprintf(out, size, "%s/dnsapi", runtime);
    else snprintf(out, size, "%s/dnsapi-%u", tmp && *tmp ? tmp : P_tmpdir, (unsigned)getuid());
}

static void path_of(char *out, size_t size, const char *file)
{
    char dir[4096];
    folder(dir, sizeof dir);
    snprintf(out, size, "%s/%s", dir, file);
}

/* -- instances -------------------------------------------------------------------------------- */

static DNS_SERVICE_INSTANCE *make_instance(const WCHAR *name, const WCHAR *host, const uint32_t *ip4,
    uint16_t port, uint32_t count, WCHAR *const *keys, WCHAR *const *values)
{
    DNS_SERVICE_INSTANCE *instance = calloc(1, sizeof *instance);
    if (!instance) return NULL;
    instance->pszInstanceName = wdup(name);
    instance->pszHostName = wdup(host);
    if (ip4 && (instance->ip4Address = malloc(sizeof *ip4))) *instance->ip4Address = *ip4;
    instance->wPort = port;
    instance->dwPropertyCount = count;
    instance->keys = calloc(count + 1, sizeof(WCHAR *));
    instance->values = calloc(count + 1, sizeof(WCHAR *));
    for (uint32_t i = 0; i < count && instance->keys && instance->values; i++) {
        instance->keys[i] = wdup(keys[i]);
        instance->values[i] = wdup(values[i]);
    }
    return instance;
}

void DnsServiceFreeInstance(DNS_SERVICE_INSTANCE *instance)
{
    if (!instance) return;
    for (uint32_t i = 0; i < instance->dwPropertyCount; i++) {
        if (instance->keys) free(instance->keys[i]);
        if (instance->values) free(instance->values[i]);
    }
    free(instance->keys);
    free(instance->values);
    free(instance->pszInstanceName);
    free(instance->pszHostName);
    free(instance->ip4Address);
    free(instance->ip6Address);
    free(instance);
}

DNS_SERVICE_INSTANCE *DnsServiceConstructInstance(const WCHAR *pServiceName, const WCHAR *pHostName,
    const uint32_t *pIp4, const uint8_t *pIp6, uint16_t wPort, uint16_t wPriority, uint16_t wWeight,
    uint32_t dwPropertiesCount, WCHAR *const *keys, WCHAR *const *values)
{
    DNS_SERVICE_INSTANCE *instance = make_instance(pServiceName, pHostName, pIp4, wPort,
        dwPropertiesCount, keys, values);
    if (!instance) return NULL;
    if (pIp6 && (instance->ip6Address = malloc(16))) memcpy(instance->ip6Address, pIp6, 16);
    instance->wPriority = wPriority;
    instance->wWeight = wWeight;
    return instance;
}

/* A stored instance is the owner's pid, the port, the TXT count, then the name, the host and the
 * TXT keys and values, each as a length in UTF-16 units followed by the units. */

static void put(FILE *file, const WCHAR *s)
{
    uint32_t n = s ? (uint32_t)wlen(s) : 0;
    fwrite(&n, sizeof n, 1, file);
    if (n) fwrite(s, sizeof(WCHAR), n, file);
}

static WCHAR *get(FILE *file)
{
    uint32_t n;
    if (fread(&n, sizeof n, 1, file) != 1 || n > 65535) return NULL;
    WCHAR *s = calloc(n + 1, sizeof(WCHAR));
    if (s && fread(s, sizeof(WCHAR), n, file) != n) { free(s); return NULL; }
    return s;
}

/* Reads a stored instance; NULL when it is not there, unreadable, or its process has ended (the
 * registrations of a process end with it, as on Windows). */
static DNS_SERVICE_INSTANCE *load(const char *file, int32_t *owner)
{
    char path[4400];
    path_of(path, sizeof path, file);
    FILE *f = fopen(path, "rb");
    if (!f) return NULL;
    int32_t pid;
    uint16_t port;
    uint32_t count;
    DNS_SERVICE_INSTANCE *instance = NULL;
    if (fread(&pid, sizeof pid, 1, f) == 1 && fread(&port, sizeof port, 1, f) == 1
        && fread(&count, sizeof count, 1, f) == 1 && count < 1024
        && !(kill(pid, 0) != 0 && errno == ESRCH)
        && (instance = calloc(1, sizeof *instance))) {
        instance->wPort = port;
        instance->keys = calloc(count + 1, sizeof(WCHAR *));
        instance->values = calloc(count + 1, sizeof(WCHAR *));
        instance->pszInstanceName = get(f);
        instance->pszHostName = get(f);
        int ok = instance->keys && instance->values && instance->pszInstanceName && instance->pszHostName;
        for (; ok && instance->dwPropertyCount < count; instance->dwPropertyCount++) {
            instance->keys[instance->dwPropertyCount] = get(f);
            instance->values[instance->dwPropertyCount] = get(f);
            ok = instance->keys[instance->dwPropertyCount] && instance->values[instance->dwPropertyCount];
        }
        if (!ok) { DnsServiceFreeInstance(instance); instance = NULL; }
    }
    fclose(f);
    if (instance && owner) *owner = pid;
    return instance;
}

/* Stores an instance under its name unless the name is taken: written to a temporary file first
 * and linked into place, so that taking a name is atomic and a reader never sees half a file. */
static uint32_t store(const DNS_SERVICE_INSTANCE *instance)
{
    static int serial;
    char dir[4096], temp[4400], path[4400], *file = file_name(instance->pszInstanceName);
    if (!file) return ERROR_INVALID_PARAMETER;
    folder(dir, sizeof dir);
    mkdir(dir, 0700);
    snprintf(temp, sizeof temp, "%s/.%d-%d.tmp", dir, (int)getpid(), __atomic_add_fetch(&serial, 1, __ATOMIC_RELAXED));
    snprintf(path, sizeof path, "%s/%s", dir, file);
    uint32_t status = ERROR_INVALID_PARAMETER;
    FILE *f = fopen(temp, "wb");
    if (f) {
        int32_t pid = getpid();
        fwrite(&pid, sizeof pid, 1, f);
        fwrite(&instance->wPort, sizeof instance->wPort, 1, f);
        fwrite(&instance->dwPropertyCount, sizeof instance->dwPropertyCount, 1, f);
        put(f, instance->pszInstanceName);
        put(f, instance->pszHostName);
        for (uint32_t i = 0; i < instance->dwPropertyCount; i++) {
            put(f, instance->keys[i]);
            put(f, instance->values[i]);
        }
        if (fclose(f) == 0) {
            status = ERROR_SUCCESS;
            if (link(temp, path) != 0) {
                /* A name left behind by a process that has ended is free again. */
                int taken = errno == EEXIST;
                DNS_SERVICE_INSTANCE *held = taken ? load(file, NULL) : NULL;
                if (!taken) status = ERROR_INVALID_PARAMETER;
                else if (held || unlink(path) != 0 || link(temp, path) != 0)
                    status = DNS_ERROR_RECORD_ALREADY_EXISTS;
                DnsServiceFreeInstance(held);
            }
        }
        unlink(temp);
    }
    free(file);
    return status;
}

/* -- running a call on another thread --------------------------------------------------------- */

static void start_thread(void *(*run)(void *), void *arg)
{
    pthread_t thread;
    if (pthread_create(&thread, NULL, run, arg) == 0) pthread_detach(thread);
}

/* -- register --------------------------------------------------------------------------------- */

typedef struct {
    INSTANCE_CALLBACK callback;
    void *context;
    DNS_SERVICE_INSTANCE *instance;
} registration;

static void *register_run(void *arg)
{
    registration *r = arg;
    uint32_t status = store(r->instance);
    if (status != ERROR_SUCCESS) { DnsServiceFreeInstance(r->instance); r->instance = NULL; }
    /* The callback owns the instance it is handed and frees it with DnsServiceFreeInstance. */
    r->callback(status, r->context, r->instance);
    free(r);
    return NULL;
}

static void *deregister_run(void *arg)
{
    registration *r = arg;
    char path[4400], *file = file_name(r->instance->pszInstanceName);
    int32_t owner = 0;
    DNS_SERVICE_INSTANCE *held = file ? load(file, &owner) : NULL;
    uint32_t status = DNS_ERROR_RCODE_NAME_ERROR;
    /* Only this process's own registration is taken down. */
    if (held && owner == (int32_t)getpid()) {
        path_of(path, sizeof path, file);
        if (unlink(path) == 0) status = ERROR_SUCCESS;
    }
    DnsServiceFreeInstance(held);
    DnsServiceFreeInstance(r->instance);
    free(file);
    r->callback(status, r->context, NULL);
    free(r);
    return NULL;
}

/* The request may be freed once the call returns, so the thread gets copies of what it needs. */
static uint32_t send_registration(const DNS_SERVICE_REGISTER_REQUEST *request, void *(*run)(void *))
{
    if (!request || !request->pServiceInstance || !request->pServiceInstance->pszInstanceName
        || !request->pRegisterCompletionCallback)
        return ERROR_INVALID_PARAMETER;
    const DNS_SERVICE_INSTANCE *i = request->pServiceInstance;
    registration *r = malloc(sizeof *r);
    if (!r) return ERROR_INVALID_PARAMETER;
    r->callback = request->pRegisterCompletionCallback;
    r->context = request->pQueryContext;
    r->instance = make_instance(i->pszInstanceName, i->pszHostName, NULL, i->wPort, i->dwPropertyCount,
        i->keys, i->values);
    start_thread(run, r);
    return DNS_REQUEST_PENDING;
}

uint32_t DnsServiceRegister(const DNS_SERVICE_REGISTER_REQUEST *pRequest, DNS_SERVICE_CANCEL *pCancel)
{
    (void)pCancel;
    return send_registration(pRequest, register_run);
}

uint32_t DnsServiceDeRegister(const DNS_SERVICE_REGISTER_REQUEST *pRequest, DNS_SERVICE_CANCEL *pCancel)
{
    (void)pCancel;
    return send_registration(pRequest, deregister_run);
}

/* -- browse and resolve: operations the cancels can find ------------------------------------- */

/* A running browse or resolve. The cancel handle carries its id, not its address, so that a
 * cancel that comes after the operation has ended finds nothing. */
typedef struct operation {
    struct operation *next;
    uintptr_t id;
    int cancelled;
    WCHAR *query;
    void *callback;
    void *context;
} operation;

static pthread_mutex_t operations_lock = PTHREAD_MUTEX_INITIALIZER;
static operation *operations;
static uintptr_t next_id;

static uint32_t begin(const WCHAR *query, void *callback, void *context, DNS_SERVICE_CANCEL *cancel,
    void *(*run)(void *))
{
    if (!query || !callback || !cancel) return ERROR_INVALID_PARAMETER;
    operation *op = calloc(1, sizeof *op);
    if (!op || !(op->query = wdup(query))) { free(op); return ERROR_INVALID_PARAMETER; }
    op->callback = callback;
    op->context = context;
    pthread_mutex_lock(&operations_lock);
    op->id = ++next_id;
    op->next = operations;
    operations = op;
    cancel->reserved = (void *)op->id;
    pthread_mutex_unlock(&operations_lock);
    start_thread(run, op);
    return DNS_REQUEST_PENDING;
}

static int cancelled(operation *op)
{
    pthread_mutex_lock(&operations_lock);
    int result = op->cancelled;
    pthread_mutex_unlock(&operations_lock);
    return result;
}

/* Takes the operation out of the list, so that no cancel finds it any more; true when it had
 * been cancelled. */
static int take_out(operation *op)
{
    pthread_mutex_lock(&operations_lock);
    for (operation **p = &operations; *p; p = &(*p)->next)
        if (*p == op) { *p = op->next; break; }
    int result = op->cancelled;
    pthread_mutex_unlock(&operations_lock);
    return result;
}

static uint32_t cancel(DNS_SERVICE_CANCEL *handle)
{
    uint32_t status = ERROR_INVALID_PARAMETER;
    pthread_mutex_lock(&operations_lock);
    for (operation *op = operations; handle && op; op = op->next)
        if (op->id == (uintptr_t)handle->reserved) { op->cancelled = 1; status = ERROR_SUCCESS; break; }
    pthread_mutex_unlock(&operations_lock);
    return status;
}

static void free_operation(operation *op)
{
    free(op->query);
    free(op);
}

/* -- browse ----------------------------------------------------------------------------------- */

typedef struct {
    char *file;
    WCHAR *name;
    int seen;
} listed;

static DNS_RECORDW *ptr_record(const WCHAR *query, const WCHAR *name, uint32_t ttl, DNS_RECORDW *next)
{
    DNS_RECORDW *record = calloc(1, sizeof *record);
    if (!record) return next;
    record->pNext = next;
    record->pName = wdup(query);
    record->wType = DNS_TYPE_PTR;
    record->wDataLength = sizeof record->Data;
    record->dwTtl = ttl;
    record->Data.pNameHost = wdup(name);
    return record;
}

void DnsRecordListFree(DNS_RECORDW *records, int freeType)
{
    (void)freeType;
    while (records) {
        DNS_RECORDW *next = records->pNext;
        free(records->pName);
        free(records->Data.pNameHost);
        free(records);
        records = next;
    }
}

static void *browse_run(void *arg)
{
    operation *op = arg;
    BROWSE_CALLBACK callback = (BROWSE_CALLBACK)op->callback;
    char *query = file_name(op->query), dir[4096];
    size_t query_length = query ? strlen(query) : 0;
    listed *known = NULL;
    size_t count = 0;

    while (query && !cancelled(op)) {
        DNS_RECORDW *records = NULL;
        folder(dir, sizeof dir);
        DIR *d = opendir(dir);
        struct dirent *e;
        while (d && (e = readdir(d))) {
            /* An instance of the browsed type is named "label." followed by the query name. */
            size_t n = strlen(e->d_name);
            if (n <= query_length + 1 || e->d_name[n - query_length - 1] != '.'
                || strcmp(e->d_name + n - query_length, query) != 0)
                continue;
            size_t i = 0;
            while (i < count && strcmp(known[i].file, e->d_name) != 0) i++;
            if (i < count) { known[i].seen = 1; continue; }
            DNS_SERVICE_INSTANCE *instance = load(e->d_name, NULL);
            listed *grown = instance ? realloc(known, (count + 1) * sizeof *known) : NULL;
            if (grown) {
                known = grown;
                known[count] = (listed){ strdup(e->d_name), wdup(instance->pszInstanceName), 1 };
                records = ptr_record(op->query, known[count++].name, PTR_TTL, records);
            }
            DnsServiceFreeInstance(instance);
        }
        if (d) closedir(d);
        /* Gone, or left behind by a process that has ended: a goodbye with TTL 0. */
        for (size_t i = 0; i < count;) {
            DNS_SERVICE_INSTANCE *still = known[i].seen ? load(known[i].file, NULL) : NULL;
            if (still) { DnsServiceFreeInstance(still); known[i++].seen = 0; continue; }
            records = ptr_record(op->query, known[i].name, 0, records);
            free(known[i].file);
            free(known[i].name);
            known[i] = known[--count];
        }
        if (records) callback(ERROR_SUCCESS, op->context, records);
        usleep(POLL_MICROSECONDS);
    }

    for (size_t i = 0; i < count; i++) { free(known[i].file); free(known[i].name); }
    free(known);
    free(query);
    take_out(op);
    callback(ERROR_CANCELLED, op->context, NULL);
    free_operation(op);
    return NULL;
}

uint32_t DnsServiceBrowse(const DNS_SERVICE_BROWSE_REQUEST *pRequest, DNS_SERVICE_CANCEL *pCancel)
{
    if (!pRequest) return ERROR_INVALID_PARAMETER;
    return begin(pRequest->QueryName, (void *)pRequest->pBrowseCallback, pRequest->pQueryContext,
        pCancel, browse_run);
}

uint32_t DnsServiceBrowseCancel(DNS_SERVICE_CANCEL *pCancelHandle)
{
    return cancel(pCancelHandle);
}

/* -- resolve ---------------------------------------------------------------------------------- */

static void *resolve_run(void *arg)
{
    operation *op = arg;
    INSTANCE_CALLBACK callback = (INSTANCE_CALLBACK)op->callback;
    char *file = file_name(op->query);
    DNS_SERVICE_INSTANCE *stored = file ? load(file, NULL) : NULL, *instance = NULL;
    if (stored) {
        const uint8_t loopback[4] = { 127, 0, 0, 1 };
        uint32_t ip4;
        memcpy(&ip4, loopback, sizeof ip4);
        instance = make_instance(stored->pszInstanceName, stored->pszHostName, &ip4, stored->wPort,
            stored->dwPropertyCount, stored->keys, stored->values);
    }
    DnsServiceFreeInstance(stored);
    free(file);
    if (take_out(op)) {
        DnsServiceFreeInstance(instance);
        callback(ERROR_CANCELLED, op->context, NULL);
    } else {
        callback(instance ? ERROR_SUCCESS : DNS_ERROR_RCODE_NAME_ERROR, op->context, instance);
    }
    free_operation(op);
    return NULL;
}

uint32_t DnsServiceResolve(const DNS_SERVICE_RESOLVE_REQUEST *pRequest, DNS_SERVICE_CANCEL *pCancel)
{
    if (!pRequest) return ERROR_INVALID_PARAMETER;
    return begin(pRequest->QueryName, (void *)pRequest->pResolveCompletionCallback,
        pRequest->pQueryContext, pCancel, resolve_run);
}

uint32_t DnsServiceResolveCancel(DNS_SERVICE_CANCEL *pCancelHandle)
{
    return cancel(pCancelHandle);
}
