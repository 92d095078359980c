/* Stand-in for the scanner controller's native library (a device: not rebuilt). It keeps the
 * controller's state and computes contact points on a simulated object from what it is given.
 *
 * Build: cc -shared -fPIC -O2 -Wall -o libScannerController.so scannercontroller.c -lpthread -lm
 * Structs match the plug-in's [StructLayout(Sequential)] declarations (x86_64, natural alignment).
 * Strings from C# arrive as NUL-terminated UTF-16. One static controller; state is guarded by a
 * mutex that is never held while sleeping. The move to standby is evaluated lazily by tick(). */
#define _DEFAULT_SOURCE
#include <math.h>
#include <pthread.h>
#include <stdint.h>
#include <stdlib.h>
#include <string.h>
#include <sys/stat.h>
#include <time.h>
#include <unistd.h>

#define API __attribute__((visibility("default")))

enum { NoError, NotConnected, ConnectionFailed, ConfigurationFailed, CalibrationDataInvalid,
       ScannerMovementException, RepositionError, PinTypeMismatch, OperationStopped,
       InvalidScanDefinition, InitialisationTimeout, InternalPluginError };
enum { Spiral, Sections, Curve, ReferenceObject };
enum { Centre, Boundary, CurvePoint };
enum { Disconnected, Connected, MovingToStandby, Standby, Measuring, Scanning, Error };

typedef struct { int connected; } IScannerController;
typedef struct { int state; int error; } IScannerControllerStateObserver;
typedef struct { int type; unsigned index; unsigned count; int measured; double x, y, z; } CPickPoint;
typedef struct { int type; unsigned count; double first, second, third, fourth;
                 unsigned pickPointCount; double pickPoints[3 * 64]; uint16_t pinType[32]; } CScanDefinition;

#define STANDBY_MS 300.0
#define MAX_POINTS 2000000.0 /* larger scans are refused as InvalidScanDefinition */
#define PI 3.14159265358979323846

static struct {
    IScannerController pub;            /* the pointer handed to C# */
    int created, configured, state, error;
    double pos[3], move_from[3], move_t0; /* stylus tip; start of the move to standby */
    int failures_left;                 /* PRIDENEX_SIMULATED_FAILURES */
    IScannerControllerStateObserver *obs;
    double *scan; unsigned scan_count;
} C;
static unsigned C_gen;                 /* bumped by ShutdownNative: running operations give up */
static volatile int stop_flag;
static pthread_mutex_t mu = PTHREAD_MUTEX_INITIALIZER;

static double now_ms(void) {
    struct timespec t; clock_gettime(CLOCK_MONOTONIC, &t);
    return t.tv_sec * 1e3 + t.tv_nsec / 1e6;
}
static void sleep_ms(double ms) {
    if (ms <= 0) return;
    struct timespec t = { (time_t)(ms / 1e3), (long)(fmod(ms, 1e3) * 1e6) };
    nanosleep(&t, NULL);
}
static double h(double x, double y) { return 20.0 + 8.0 * sqrt(fmax(0.0, 1.0 - (x * x + y * y) / 36.0)); }

/* mutex held: change state/error and tell the registered observer */
static void set_state(int s, int e) {
    C.state = s; C.error = e;
    if (C.obs) { C.obs->state = s; C.obs->error = e; }
}
static void set_pos(double x, double y, double z) { C.pos[0] = x; C.pos[1] = y; C.pos[2] = z; }
static void put3(double *x, double *y, double *z, const double *v) {
    if (x) *x = v[0];
    if (y) *y = v[1];
    if (z) *z = v[2];
}

/* mutex held: advance the lazy move to standby */
static void tick(void) {
    if (!C.created || C.state != MovingToStandby) return;
    double f = (now_ms() - C.move_t0) / STANDBY_MS;
    if (f >= 1.0) { set_pos(0, 0, 50); set_state(Standby, NoError); return; }
    static const double stby[3] = { 0, 0, 50 };
    for (int i = 0; i < 3; i++) C.pos[i] = C.move_from[i] + (stby[i] - C.move_from[i]) * f;
}

/* UTF-16 (at most max units, stops at NUL) -> malloc'ed UTF-8 */
static char *utf8(const uint16_t *s, size_t max) {
    size_t n = 0, o = 0;
    while (s && n < max && s[n]) n++;
    char *r = malloc(3 * n + 1);
    if (!r) return NULL;
    for (size_t i = 0; i < n; i++) {
        uint32_t c = s[i];
        if (c >= 0xD800 && c < 0xDC00 && i + 1 < n && s[i + 1] >= 0xDC00 && s[i + 1] < 0xE000)
            c = 0x10000 + ((c - 0xD800) << 10) + (s[++i] - 0xDC00);
        else if (c >= 0xD800 && c < 0xE000) c = 0xFFFD;
        if (c < 0x80) r[o++] = (char)c;
        else if (c < 0x800) { r[o++] = (char)(0xC0 | c >> 6); r[o++] = (char)(0x80 | (c & 63)); }
        else if (c < 0x10000) { r[o++] = (char)(0xE0 | c >> 12); r[o++] = (char)(0x80 | (c >> 6 & 63));
                                r[o++] = (char)(0x80 | (c & 63)); }
        else { r[o++] = (char)(0xF0 | c >> 18); r[o++] = (char)(0x80 | (c >> 12 & 63));
               r[o++] = (char)(0x80 | (c >> 6 & 63)); r[o++] = (char)(0x80 | (c & 63)); }
    }
    r[o] = 0;
    return r;
}

API IScannerController *CreateScannerController(void) {
    pthread_mutex_lock(&mu);
    if (!C.created) {
        C.created = 1; C.pub.connected = 0; C.configured = 0; set_pos(0, 0, 50);
        const char *f = getenv("PRIDENEX_SIMULATED_FAILURES");
        C.failures_left = f ? atoi(f) : 0;
        set_state(Disconnected, NoError);
    }
    pthread_mutex_unlock(&mu);
    return &C.pub;
}

API void ShutdownNative(void) {
    stop_flag = 1;
    pthread_mutex_lock(&mu);
    free(C.scan);
    memset(&C, 0, sizeof C);
    C_gen++;
    pthread_mutex_unlock(&mu);
}

API int ConnectScanner(const uint16_t *name) {
    int r = NoError;
    pthread_mutex_lock(&mu);
    tick();
    if (!C.created) r = NotConnected;
    else if (C.state == Measuring || C.state == Scanning) r = InternalPluginError;
    else if (!name || !name[0]) { C.pub.connected = 0; C.configured = 0; set_state(Error, r = ConnectionFailed); }
    else { C.pub.connected = 1; C.configured = 0; set_state(Connected, NoError); }
    pthread_mutex_unlock(&mu);
    return r;
}

API int ConfigureScanner(const uint16_t *path) {
    char *p = path ? utf8(path, (size_t)-1) : NULL; /* convert and stat outside the lock */
    struct stat st;
    int ok = 0;
    if (p) {
        for (char *c = p; *c; c++) if (*c == '\\') *c = '/';
        ok = p[0] && stat(p, &st) == 0 && S_ISDIR(st.st_mode);
        free(p);
    }
    int r = NoError;
    pthread_mutex_lock(&mu);
    tick();
    if (!C.created || !C.pub.connected) r = NotConnected;
    else if (C.state == Measuring || C.state == Scanning) r = InternalPluginError;
    else if (!ok) { C.configured = 0; set_state(Error, r = ConfigurationFailed); }
    else {
        C.configured = 1;
        memcpy(C.move_from, C.pos, sizeof C.pos);
        C.move_t0 = now_ms();
        set_state(MovingToStandby, NoError);
    }
    pthread_mutex_unlock(&mu);
    return r;
}

API IScannerControllerStateObserver *ConstructStateObserver(IScannerControllerStateObserver *o) {
    if (o) memset(o, 0, sizeof *o);
    return o;
}
API void DestroyStateObserver(IScannerControllerStateObserver *o) {
    pthread_mutex_lock(&mu);
    if (o && C.obs == o) C.obs = NULL;
    pthread_mutex_unlock(&mu);
}
API int SetStateObserver(IScannerControllerStateObserver *o) {
    pthread_mutex_lock(&mu);
    tick();
    C.obs = o;
    if (o) { o->state = C.state; o->error = C.error; }
    pthread_mutex_unlock(&mu);
    return NoError;
}

API int GetStylusPosition(double *x, double *y, double *z) {
    pthread_mutex_lock(&mu);
    tick();
    int r = C.created ? NoError : NotConnected;
    if (C.created) put3(x, y, z, C.pos);
    pthread_mutex_unlock(&mu);
    return r;
}

/* ---- scan definition and pick points: plain data, owned by the caller ---- */
API CScanDefinition *ConstructScanDefinition(CScanDefinition *d) { if (d) memset(d, 0, sizeof *d); return d; }
API void DestroyScanDefinition(CScanDefinition *d) { if (d) memset(d, 0, sizeof *d); }
API int SetScanType(CScanDefinition *d, int t) { if (!d) return InvalidScanDefinition; d->type = t; return NoError; }
API int SetCount(CScanDefinition *d, unsigned n) {
    if (!d || n == 0) return InvalidScanDefinition;
    d->count = n; return NoError;
}
API int SetFirstValue(CScanDefinition *d, double v) { if (!d) return InvalidScanDefinition; d->first = v; return NoError; }
API int SetSecondValue(CScanDefinition *d, double v) { if (!d) return InvalidScanDefinition; d->second = v; return NoError; }
API int SetThirdValue(CScanDefinition *d, double v) { if (!d) return InvalidScanDefinition; d->third = v; return NoError; }
API int SetFourthValue(CScanDefinition *d, double v) { if (!d) return InvalidScanDefinition; d->fourth = v; return NoError; }
API int SetPinType(CScanDefinition *d, const uint16_t *pin) {
    if (!d) return InvalidScanDefinition;
    int i = 0;
    for (; pin && i < 31 && pin[i]; i++) d->pinType[i] = pin[i];
    memset(d->pinType + i, 0, (32 - i) * sizeof(uint16_t));
    return NoError;
}

API CPickPoint *ConstructPickPoint(CPickPoint *p, int type, unsigned index, unsigned count) {
    if (!p) return p;
    p->type = type; p->index = index; p->count = count; p->measured = 0; p->x = p->y = p->z = 0;
    return p;
}
API void DestroyPickPoint(CPickPoint *p) { if (p) memset(p, 0, sizeof *p); }
API void SetPickPointPosition(CPickPoint *p, double x, double y, double z) {
    if (p) { p->x = x; p->y = y; p->z = z; p->measured = 1; }
}
API int GetPickPointPosition(CPickPoint *p, double *x, double *y, double *z) {
    if (!p || !p->measured) return InvalidScanDefinition;
    double v[3] = { p->x, p->y, p->z };
    put3(x, y, z, v);
    return NoError;
}
API int AddPickPoint(CScanDefinition *d, CPickPoint *p) {
    if (!d || !p || !p->measured || d->pickPointCount >= 64) return InvalidScanDefinition;
    double *q = d->pickPoints + 3 * d->pickPointCount++;
    q[0] = p->x; q[1] = p->y; q[2] = p->z;
    return NoError;
}

/* ---- measurement and scanning ---- */

/* Locks; waits for Standby; recovers from a simulated-failure Error. On NoError returns with the
 * mutex held, the stop flag cleared and *gen set; otherwise returns unlocked. */
static int begin_op(unsigned *gen) {
    pthread_mutex_lock(&mu);
    for (;;) {
        tick();
        if (!C.created || !C.pub.connected || !C.configured) { pthread_mutex_unlock(&mu); return NotConnected; }
        if (C.state == Measuring || C.state == Scanning) { pthread_mutex_unlock(&mu); return InternalPluginError; }
        if (C.state == Error) set_state(Standby, NoError);
        if (C.state != MovingToStandby) break;
        double wait = C.move_t0 + STANDBY_MS - now_ms() + 1;
        pthread_mutex_unlock(&mu);
        sleep_ms(wait);
        pthread_mutex_lock(&mu);
    }
    stop_flag = 0;
    *gen = C_gen;
    return NoError;
}
/* mutex held: did ShutdownNative run (so this operation must not touch the state)? */
static int gone(unsigned gen) { return !C.created || gen != C_gen; }

API int MeasurePickPoint(CPickPoint *p) {
    unsigned gen;
    if (!p) return InvalidScanDefinition;
    int r = begin_op(&gen);
    if (r) return r;
    double t[3] = { 0, 0, 0 }, from[3];
    unsigned n = p->count ? p->count : 1;
    if (p->type == Boundary) { double a = PI / 4 + 2 * PI * p->index / n; t[0] = 5 * cos(a); t[1] = 5 * sin(a); }
    else if (p->type == CurvePoint) t[0] = n <= 1 ? 0 : -8 + 16.0 * p->index / (n - 1);
    t[2] = h(t[0], t[1]);
    memcpy(from, C.pos, sizeof from);
    set_state(Measuring, NoError);
    pthread_mutex_unlock(&mu);
    for (int s = 1; s <= 20; s++) {
        pthread_mutex_lock(&mu);
        if (gone(gen)) { pthread_mutex_unlock(&mu); return OperationStopped; }
        if (stop_flag) { set_state(Standby, NoError); pthread_mutex_unlock(&mu); return OperationStopped; }
        for (int i = 0; i < 3; i++) C.pos[i] = from[i] + (t[i] - from[i]) * s / 20.0;
        pthread_mutex_unlock(&mu);
        sleep_ms(5);
    }
    pthread_mutex_lock(&mu);
    if (!gone(gen)) set_state(Standby, NoError);
    pthread_mutex_unlock(&mu);
    p->x = t[0]; p->y = t[1]; p->z = t[2]; p->measured = 1;
    return NoError;
}

/* The contact points of a scan definition on the simulated object (malloc'ed xyz triples). */
static double *make_points(const CScanDefinition *d, size_t *np, int *err) {
    const double *pp = d->pickPoints;
    unsigned npk = d->pickPointCount > 64 ? 64 : d->pickPointCount, n = d->count;
    double s = d->first, total = 0, cx = npk ? pp[0] : 0, cy = npk ? pp[1] : 0;
    double x0 = -8, x1 = 8, y0 = -8, y1 = 8, L = 0, revs = 0, stations = 0;
    *err = InvalidScanDefinition;
    if (n < 1 || d->type < Spiral || d->type > ReferenceObject) return NULL;
    if (d->type != ReferenceObject && !(s > 0)) return NULL;
    if (d->type == Curve && npk < 2) return NULL;
    switch (d->type) {
    case Spiral: revs = ceil(7.0 / s - 1e-9); total = revs * n; break;
    case Sections: {
        if (npk >= 2) {
            x0 = x1 = pp[0]; y0 = y1 = pp[1];
            for (unsigned i = 1; i < npk; i++) {
                x0 = fmin(x0, pp[3 * i]); x1 = fmax(x1, pp[3 * i]);
                y0 = fmin(y0, pp[3 * i + 1]); y1 = fmax(y1, pp[3 * i + 1]);
            }
        }
        double k = d->second > 0 ? d->second : 1, mx = (x0 + x1) / 2, my = (y0 + y1) / 2;
        x0 = mx + (x0 - mx) * k; x1 = mx + (x1 - mx) * k; y0 = my + (y0 - my) * k; y1 = my + (y1 - my) * k;
        stations = floor((x1 - x0) / s + 1e-9) + 1; total = stations * n; break;
    }
    case Curve:
        for (unsigned i = 1; i < npk; i++) L += hypot(pp[3 * i] - pp[3 * i - 3], pp[3 * i + 1] - pp[3 * i - 2]);
        stations = floor(L / s + 1e-9) + 1; total = stations * n; break;
    default: total = n;
    }
    if (total > MAX_POINTS) return NULL;
    double *r = malloc((size_t)total * 3 * sizeof(double) + 1), *q = r;
    if (!r) { *err = InternalPluginError; return NULL; }
    if (d->type == Spiral) {
        for (size_t k = 0; k < (size_t)total; k++, q += 3) {
            double rad = s * k / n, a = 2 * PI * k / n;
            q[0] = cx + rad * cos(a); q[1] = cy + rad * sin(a);
        }
    } else if (d->type == Sections) {
        for (size_t j = 0; j < (size_t)stations; j++)
            for (unsigned i = 0; i < n; i++, q += 3) {
                q[0] = x0 + j * s;
                q[1] = n == 1 ? (y0 + y1) / 2 : y0 + (y1 - y0) * i / (n - 1);
            }
    } else if (d->type == Curve) {
        for (size_t j = 0; j < (size_t)stations; j++) {
            double dist = fmin(j * s, L), px = pp[0], py = pp[1], tx = 1, ty = 0;
            for (unsigned i = 1; i < npk; i++) { /* find the segment holding dist */
                double ax = pp[3 * i - 3], ay = pp[3 * i - 2], dx = pp[3 * i] - ax, dy = pp[3 * i + 1] - ay;
                double len = hypot(dx, dy);
                if (len <= 0) continue;
                tx = dx / len; ty = dy / len;
                double u = fmin(dist, len);
                px = ax + tx * u; py = ay + ty * u;
                dist -= u;
                if (dist <= 0) break;
            }
            for (unsigned i = 0; i < n; i++, q += 3) {
                double o = n == 1 ? 0 : -2 + 4.0 * i / (n - 1);
                q[0] = px - ty * o; q[1] = py + tx * o;
            }
        }
    } else {
        int id = (int)lround(d->fourth);
        double rad = id == 2 ? 2 : id == 3 ? 2.5 : 1.5, z = h(cx, cy) + (id == 3 ? 2 : 0);
        for (unsigned i = 0; i < n; i++, q += 3) {
            double a = 2 * PI * i / n;
            q[0] = cx + rad * cos(a); q[1] = cy + rad * sin(a); q[2] = z;
        }
    }
    if (d->type != ReferenceObject)
        for (q = r; q < r + 3 * (size_t)total; q += 3) q[2] = h(q[0], q[1]);
    *np = (size_t)total;
    *err = NoError;
    return r;
}

API int ExecuteScan(CScanDefinition *d) {
    unsigned gen;
    if (!d) return InvalidScanDefinition;
    int r = begin_op(&gen);
    if (r) return r;
    const char *want = getenv("PRIDENEX_SIMULATED_PIN_TYPE");
    if (want && want[0]) {
        char *have = utf8(d->pinType, 32);
        int differ = !have || strcmp(have, want) != 0;
        free(have);
        if (differ) { pthread_mutex_unlock(&mu); return PinTypeMismatch; }
    }
    if (C.failures_left > 0) {
        C.failures_left--;
        set_state(Error, ScannerMovementException);
        pthread_mutex_unlock(&mu);
        return ScannerMovementException;
    }
    size_t n = 0;
    double *pts = make_points(d, &n, &r);
    if (r) { free(pts); pthread_mutex_unlock(&mu); return r; }
    double *buf = realloc(C.scan, n * 3 * sizeof(double) + 1);
    if (!buf) { free(pts); pthread_mutex_unlock(&mu); return InternalPluginError; }
    C.scan = buf; C.scan_count = 0;
    set_state(Scanning, NoError);
    pthread_mutex_unlock(&mu);
    for (size_t k = 0; k < n; k++) {
        pthread_mutex_lock(&mu);
        if (gone(gen)) { pthread_mutex_unlock(&mu); free(pts); return OperationStopped; }
        if (stop_flag) { set_state(Standby, NoError); pthread_mutex_unlock(&mu); free(pts); return OperationStopped; }
        memcpy(C.scan + 3 * k, pts + 3 * k, 3 * sizeof(double));
        C.scan_count = (unsigned)(k + 1);
        set_pos(pts[3 * k], pts[3 * k + 1], pts[3 * k + 2]);
        pthread_mutex_unlock(&mu);
        if ((k + 1) % 8 == 0) usleep(1000);
    }
    free(pts);
    pthread_mutex_lock(&mu);
    if (!gone(gen)) set_state(Standby, NoError);
    pthread_mutex_unlock(&mu);
    return NoError;
}

API unsigned GetScanPoints(double *xyz, unsigned max) {
    pthread_mutex_lock(&mu);
    tick();
    unsigned n = C.scan_count;
    if (xyz && C.scan) memcpy(xyz, C.scan, (size_t)(n < max ? n : max) * 3 * sizeof(double));
    pthread_mutex_unlock(&mu);
    return n;
}

API void StopScanner(void) {
    pthread_mutex_lock(&mu);
    tick();
    pthread_mutex_unlock(&mu);
    stop_flag = 1;
}
