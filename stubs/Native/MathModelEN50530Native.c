/*
 * Stand-in for libIxmeto.G5.MathModelEN50530Native.so, the maker's native EN 50530 solar-array model that
 * 016 (Ixmeto.G5.MathModelEN50530Wrapper) calls. Written from the wrapper's calls and the EN 50530 PV model:
 *   I(U)      = Isc - I0 * (exp(U / (Uoc * Caq)) - 1),  I0 = Isc * (1 - FFi)^(1 / (1 - FFu)),  Caq = (FFu - 1) / ln(1 - FFi)
 *   Isc(G,T)  = Isc * G / Gnom * (1 + alpha * (T - Tnom))
 *   Uoc(G,T)  = Uoc * (1 + beta * (T - Tnom)) * (CV * ln(G / CG + 1) - CR * G)
 * Built with gcc by stubs/Native/Native.targets.
 */
#include <math.h>
#include <stdint.h>
#include <stdlib.h>

typedef struct {
    double g, t, uoc, isc, ffu, ffi, cg, cv, cr, alpha, beta;
    double mppU, mppI;
    int32_t debug;
} Model;

void *CreateInstance(void)
{
    Model *m = calloc(1, sizeof(Model));
    if (m) { m->g = 1000.0; m->t = 25.0; }
    return m;
}

void *DisposeInstance(void *h) { free(h); return NULL; }

#define SETGET(name, field) \
    void Set##name(void *h, double v) { ((Model *)h)->field = v; } \
    double Get##name(void *h) { return ((Model *)h)->field; }
SETGET(NominalIrradiance, g)
SETGET(NominalTemperature, t)
SETGET(OpenCircuitVoltage, uoc)
SETGET(ShortCircuitCurrent, isc)
SETGET(FFu, ffu)
SETGET(FFi, ffi)
SETGET(CG, cg)
SETGET(CV, cv)
SETGET(CR, cr)
SETGET(Alpha, alpha)
SETGET(Beta, beta)

void EnableDebugOutput(void *h, int32_t enable) { ((Model *)h)->debug = enable; }

static double Current(const Model *m, double u)
{
    double caq = (m->ffu - 1.0) / log(1.0 - m->ffi);
    double i0 = m->isc * pow(1.0 - m->ffi, 1.0 / (1.0 - m->ffu));
    double i = m->isc - i0 * (exp(u / (m->uoc * caq)) - 1.0);
    return i < 0.0 ? 0.0 : i;
}

static double UocFactor(const Model *m, double g, double t)
{
    return (1.0 + m->beta * (t - m->t)) * (m->cv * log(g / m->cg + 1.0) - m->cr * g);
}

double GetShortCircuitCurrentAt(void *h, double g, double t)
{
    Model *m = h;
    return m->isc * g / m->g * (1.0 + m->alpha * (t - m->t));
}

double GetOpenCircuitVoltageRealAt(void *h, double g, double t)
{
    Model *m = h;
    return m->uoc * UocFactor(m, g, t);
}

/* Normalised so that the set Uoc is met at the nominal irradiance and temperature. */
double GetOpenCircuitVoltageAt(void *h, double g, double t)
{
    Model *m = h;
    double nominal = UocFactor(m, m->g, m->t);
    return nominal == 0.0 ? 0.0 : m->uoc * UocFactor(m, g, t) / nominal;
}

double Round(void *h, double value, double resolution, int32_t *nominalValue)
{
    (void)h;
    double n = resolution > 0.0 ? floor(value / resolution + 0.5) : value;
    if (nominalValue) *nominalValue = (int32_t)n;
    return resolution > 0.0 ? n * resolution : value;
}

/* Douglas-Peucker: marks the points of u/i[a..b] that keep the polyline within maxError of the fine curve. */
static void Reduce(const double *u, const double *i, uint8_t *keep, uint32_t a, uint32_t b, double maxError)
{
    if (b <= a + 1) return;
    double du = u[b] - u[a], di = i[b] - i[a], worst = -1.0;
    uint32_t at = a;
    for (uint32_t k = a + 1; k < b; k++) {
        double e = fabs(i[a] + di * (u[k] - u[a]) / du - i[k]);
        if (e > worst) { worst = e; at = k; }
    }
    if (worst <= maxError) return;
    keep[at] = 1;
    Reduce(u, i, keep, a, at, maxError);
    Reduce(u, i, keep, at, b, maxError);
}

static int32_t Curve(Model *m, double vRes, double maxError, uint32_t maxPoints, uint32_t *nPts, double *v, double *c)
{
    *nPts = 0;
    if (m->uoc <= 0.0 || m->isc <= 0.0 || vRes <= 0.0 || maxPoints < 2 || m->ffu <= 0.0 || m->ffu >= 1.0
        || m->ffi <= 0.0 || m->ffi >= 1.0)
        return 0;
    uint32_t n = (uint32_t)ceil(m->uoc / vRes) + 1;
    double *u = malloc(n * sizeof(double)), *i = malloc(n * sizeof(double));
    uint8_t *keep = calloc(n, 1);
    if (!u || !i || !keep) { free(u); free(i); free(keep); return 0; }
    for (uint32_t k = 0; k < n; k++) {
        u[k] = k == n - 1 ? m->uoc : k * vRes;
        i[k] = Current(m, u[k]);
    }
    i[n - 1] = 0.0;
    uint32_t count;
    double tolerance = maxError > 0.0 ? maxError : 1e-9;
    for (;;) {
        for (uint32_t k = 0; k < n; k++) keep[k] = k == 0 || k == n - 1;
        Reduce(u, i, keep, 0, n - 1, tolerance);
        count = 0;
        for (uint32_t k = 0; k < n; k++) count += keep[k];
        if (count <= maxPoints) break;
        tolerance *= 2.0;
    }
    for (uint32_t k = 0; k < n; k++)
        if (keep[k]) { v[*nPts] = u[k]; c[*nPts] = i[k]; (*nPts)++; }
    free(u); free(i); free(keep);
    return 1;
}

int32_t CreateCurve(void *h, double vRes, double iRes, uint32_t maxPoints, double maxError, uint32_t *nPts, double *v, double *i)
{
    (void)iRes;
    return Curve(h, vRes, maxError, maxPoints, nPts, v, i);
}

int32_t CreateCurveAndCalculateMpp(void *h, double vRes, double iRes, uint32_t maxPoints, double maxError,
    double vResMpp, double iResMpp, int32_t doRounding, uint32_t *nPts, double *v, double *i)
{
    Model *m = h;
    (void)iRes;
    if (!Curve(m, vRes, maxError, maxPoints, nPts, v, i)) return 0;
    /* P(U) = U * I(U) is unimodal on [0, Uoc]: golden-section search down to the MPP resolution. */
    double lo = 0.0, hi = m->uoc, r = (sqrt(5.0) - 1.0) / 2.0, eps = vResMpp > 0.0 ? vResMpp / 10.0 : 1e-9;
    while (hi - lo > eps) {
        double a = hi - r * (hi - lo), b = lo + r * (hi - lo);
        if (a * Current(m, a) < b * Current(m, b)) lo = a; else hi = b;
    }
    m->mppU = (lo + hi) / 2.0;
    m->mppI = Current(m, m->mppU);
    if (doRounding) {
        int32_t nominal;
        m->mppU = Round(m, m->mppU, vResMpp, &nominal);
        m->mppI = Round(m, m->mppI, iResMpp, &nominal);
    }
    return 1;
}

double GetCalculatedMPPVoltage(void *h) { return ((Model *)h)->mppU; }
double GetCalculatedMPPCurrent(void *h) { return ((Model *)h)->mppI; }
