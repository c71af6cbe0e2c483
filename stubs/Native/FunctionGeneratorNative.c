/*
 * Stand-in for libIxmeto.G5.FunctionGeneratorNative.so, the maker's native function-generator engine that 014
 * (Ixmeto.G5.FunctionGeneratorWrapper) calls to compute offline previews. Written from the wrapper's calls: one
 * block per physical quantity (0 voltage, 1 current, 2 power) and one sequence, stepped at 48 kHz by FNG_Run.
 * Output = offset + A(t) * shape(phase); enum numbers are those of Ixmeto.G5.Common (Waveform, sweep mode,
 * sweep end behaviour, dwell mode, sequence finish behaviour). Built with gcc by stubs/Native/Native.targets.
 */
#include <math.h>
#include <stdint.h>
#include <stdlib.h>
#include <string.h>

#define EXECUTION_FREQUENCY 48000u
#define QUANTITIES 3
#define MAX_POINTS 4096

enum { SINE, RECTANGLE, TRIANGLE, USER_DEFINED, AAP, SAS_AAP };
enum { LINEAR, LINEAR_STEP, EXPONENTIAL, EXPONENTIAL_STEP };
enum { STAY, RETURN_AND_STAY, REPEAT, REVERSE, ZERO_AMPLITUDE };
enum { TIME_PER_POINT, PERIODS_PER_POINT };
enum { VOLTAGE_OFF, HOLD_LEVEL, STANDARD_INPUT };
enum { IDLE, TRIGGERED, RUNNING, DELAY, FINISHED };

typedef struct {
    int32_t enable, growth, endBehaviour, dwellMode;
    float start, stop, time, dwellTime;
    uint16_t points, dwellPeriods;
    /* running state */
    uint32_t k;
    int32_t reverse, done;
    double tInPoint, value;
} Sweep;

typedef struct {
    int32_t type, rectify, expEnable, enabled, aapInputType, aapFilter;
    float amplitude, offset, frequency, symmetry, tau, scale, rampTime, inputScale, filterFrequency, blockTime;
    uint32_t periods, nPoints;
    float x[MAX_POINTS], y[MAX_POINTS];
    Sweep fsweep, psweep;
    /* running state */
    double phase, tBlock, frequencyNow, output;
} Block;

typedef struct {
    Block block[QUANTITIES];
    float *aapInput[QUANTITIES];
    uint32_t repeatTimes, blocksDone;
    float delay;
    int32_t endAction, generalEnable, triggerMode, state, paused;
    double tSequence, tDelay;
    void (*endCallback)(void);
} Fng;

static void Defaults(Fng *f)
{
    memset(f, 0, sizeof(*f));
    for (int q = 0; q < QUANTITIES; q++) {
        f->block[q].scale = 1.0f;
        f->block[q].inputScale = 1.0f;
        f->block[q].symmetry = 0.5f;
        f->block[q].periods = 1;
    }
}

static Block *B(void *h, int32_t q) { return &((Fng *)h)->block[q < 0 || q >= QUANTITIES ? 0 : q]; }

void *FNG_GetNewInstance(void) { Fng *f = malloc(sizeof(Fng)); if (f) Defaults(f); return f; }
void FNG_FreeInstance(void *h) { free(h); }
uint32_t FNG_GetExecutionFrequency(void) { return EXECUTION_FREQUENCY; }
void FNG_Init(void *h) { Defaults(h); }

#define BLOCK_SETTER(name, type, field) void FNG_##name(void *h, int32_t q, type v) { B(h, q)->field = v; }
BLOCK_SETTER(SetType, int32_t, type)
BLOCK_SETTER(SetAmplitude, float, amplitude)
BLOCK_SETTER(SetOffset, float, offset)
BLOCK_SETTER(SetFrequency, float, frequency)
BLOCK_SETTER(SetSymmetry, float, symmetry)
BLOCK_SETTER(SetExponentialTimeConstant, float, tau)
BLOCK_SETTER(SetRectifyAmplitudeEnable, int32_t, rectify)
BLOCK_SETTER(SetExpEnvelopeEnable, int32_t, expEnable)
BLOCK_SETTER(SetScale, float, scale)
BLOCK_SETTER(SetRampTime, float, rampTime)
BLOCK_SETTER(SetNumberOfPeriods, uint32_t, periods)
BLOCK_SETTER(SetInputFilterFrequency, float, filterFrequency)
BLOCK_SETTER(SetInputScalingFactor, float, inputScale)
BLOCK_SETTER(SetAAPInputType, int32_t, aapInputType)
BLOCK_SETTER(SetAAPFilterEnable, int32_t, aapFilter)
BLOCK_SETTER(EnableFunction, int32_t, enabled)

void FNG_SetNumberOfPoints(void *h, int32_t q, uint32_t n) { B(h, q)->nPoints = n > MAX_POINTS ? MAX_POINTS : n; }
void FNG_SetPoint(void *h, int32_t q, uint32_t idx, float x, float y)
{
    if (idx < MAX_POINTS) { B(h, q)->x[idx] = x; B(h, q)->y[idx] = y; }
}
float FNG_GetFrequency(void *h, int32_t q)
{
    Block *b = B(h, q);
    return ((Fng *)h)->state >= RUNNING && b->frequencyNow > 0.0 ? (float)b->frequencyNow : b->frequency;
}

/* The three input pointers are copied; they must stay valid while the instance runs. */
void FNG_SetAAPInput(void *h, float **in) { for (int q = 0; q < QUANTITIES; q++) ((Fng *)h)->aapInput[q] = in[q]; }

void FNG_SetSweepFunctionRepeatTimes(void *h, uint32_t n) { ((Fng *)h)->repeatTimes = n; }
void FNG_SetDelay(void *h, float s) { ((Fng *)h)->delay = s; }
void FNG_SetEndAction(void *h, int32_t a) { ((Fng *)h)->endAction = a; }
void FNG_SetEndActionCallback(void *h, int32_t a, void (*cb)(void)) { ((Fng *)h)->endAction = a; ((Fng *)h)->endCallback = cb; }
void FNG_SetGeneralEnable(void *h, int32_t e) { ((Fng *)h)->generalEnable = e; }
void FNG_SetTriggerMode(void *h, int32_t m) { ((Fng *)h)->triggerMode = m; }
void FNG_Stop(void *h) { Fng *f = h; f->state = IDLE; for (int q = 0; q < QUANTITIES; q++) f->block[q].output = 0.0; }
void FNG_PauseExecution(void *h) { ((Fng *)h)->paused = !((Fng *)h)->paused; }

#define SWEEP_SETTER(prefix, name, type, field) \
    float FNG_Set##prefix##Sweep##name(void *h, int32_t q, type v) { B(h, q)->prefix##_sweep.field = v; return (float)v; }
#define Frequency_sweep fsweep
#define Amplitude_sweep psweep
SWEEP_SETTER(Frequency, Enable, int32_t, enable)
SWEEP_SETTER(Frequency, Start, float, start)
SWEEP_SETTER(Frequency, Stop, float, stop)
SWEEP_SETTER(Frequency, Time, float, time)
SWEEP_SETTER(Frequency, DwellTimePerPoint, float, dwellTime)
SWEEP_SETTER(Frequency, RepeatBehaviour, int32_t, endBehaviour)
SWEEP_SETTER(Frequency, Growth, int32_t, growth)
SWEEP_SETTER(Frequency, PointsPerSweep, uint16_t, points)
SWEEP_SETTER(Amplitude, Enable, int32_t, enable)
SWEEP_SETTER(Amplitude, Start, float, start)
SWEEP_SETTER(Amplitude, Stop, float, stop)
SWEEP_SETTER(Amplitude, Time, float, time)
SWEEP_SETTER(Amplitude, DwellTimePerPoint, float, dwellTime)
SWEEP_SETTER(Amplitude, RepeatBehaviour, int32_t, endBehaviour)
SWEEP_SETTER(Amplitude, Growth, int32_t, growth)
SWEEP_SETTER(Amplitude, PointsPerSweep, uint16_t, points)
void FNG_SetFrequencySweepDwellPeriodsPerPoint(void *h, int32_t q, uint16_t n) { B(h, q)->fsweep.dwellPeriods = n; }
void FNG_SetFrequencySweepDwellMode(void *h, int32_t q, int32_t m) { B(h, q)->fsweep.dwellMode = m; }
float FNG_SetSweepBlockTime(void *h, int32_t q, float t) { B(h, q)->blockTime = t; return t; }

float FNG_GetFrequencySweepCalculatedFrequency(void *h, int32_t q) { return (float)B(h, q)->fsweep.value; }
float FNG_GetAmplitudeSweepCalculatedAmplitude(void *h, int32_t q) { return (float)B(h, q)->psweep.value; }

/* Value of sweep point k of n between start and stop, linear or geometric. */
static double SweepPoint(double start, double stop, uint32_t k, uint32_t n, int32_t growth)
{
    double r = n > 1 ? (double)k / (n - 1) : 0.0;
    int geometric = (growth == EXPONENTIAL || growth == EXPONENTIAL_STEP) && start * stop > 0.0;
    return geometric ? start * pow(stop / start, r) : start + (stop - start) * r;
}

float FNG_CalculateFrequencySweepTimeFromPeriods(float f0, float f1, uint16_t n, uint16_t periods, int32_t growth)
{
    double t = 0.0;
    for (uint32_t k = 0; k < n; k++) {
        double f = SweepPoint(f0, f1, k, n, growth);
        if (f > 0.0) t += periods / f;
    }
    return (float)t;
}

static uint32_t SweepPoints(const Sweep *s) { return s->points < 2 ? 2 : s->points; }

static double PointDuration(const Sweep *s, double pointValue, int frequencySweep)
{
    if (frequencySweep && s->dwellMode == PERIODS_PER_POINT && s->dwellPeriods > 0 && pointValue > 0.0)
        return s->dwellPeriods / pointValue;
    if (s->dwellTime > 0.0f) return s->dwellTime;
    if (s->time > 0.0f) return s->time / SweepPoints(s);
    return 1.0 / EXECUTION_FREQUENCY;
}

static void SweepReset(Sweep *s) { s->k = 0; s->reverse = 0; s->done = 0; s->tInPoint = 0.0; s->value = s->start; }

/* Current value of the sweep, then advance it by dt. */
static double SweepStep(Sweep *s, double dt, int frequencySweep)
{
    uint32_t n = SweepPoints(s);
    double a = s->reverse ? s->stop : s->start, e = s->reverse ? s->start : s->stop;
    if (s->done) return s->value;
    double x = SweepPoint(a, e, s->k, n, s->growth), d = PointDuration(s, x, frequencySweep);
    if ((s->growth == LINEAR || s->growth == EXPONENTIAL) && s->k + 1 < n) {
        double next = SweepPoint(a, e, s->k + 1, n, s->growth), r = s->tInPoint / d;
        x = s->growth == EXPONENTIAL && x * next > 0.0 ? x * pow(next / x, r) : x + (next - x) * r;
    }
    s->value = x;
    s->tInPoint += dt;
    if (s->tInPoint >= d) {
        s->tInPoint -= d;
        if (++s->k >= n) {
            switch (s->endBehaviour) {
            case RETURN_AND_STAY: s->value = s->start; s->done = 1; break;
            case REPEAT: s->k = 0; break;
            case REVERSE: s->k = 1; s->reverse = !s->reverse; break;
            case ZERO_AMPLITUDE: s->value = 0.0; s->done = 1; break;
            default: s->value = e; s->done = 1; break;
            }
        }
    }
    return x;
}

static double Interpolate(const Block *b, double x)
{
    uint32_t n = b->nPoints;
    if (n == 0) return 0.0;
    if (x <= b->x[0]) return b->y[0];
    for (uint32_t k = 1; k < n; k++)
        if (x <= b->x[k]) {
            double dx = b->x[k] - b->x[k - 1];
            return dx > 0.0 ? b->y[k - 1] + (b->y[k] - b->y[k - 1]) * (x - b->x[k - 1]) / dx : b->y[k];
        }
    return b->y[n - 1];
}

static int PointTable(const Block *b) { return b->type == USER_DEFINED || b->type == AAP || b->type == SAS_AAP; }

/* Output of one block at its current state; advances the block by dt. Returns 1 when the block has ended. */
static int BlockStep(Fng *f, Block *b, int q, double dt)
{
    double frequency = b->fsweep.enable ? SweepStep(&b->fsweep, dt, 1) : b->frequency;
    double amplitude = b->psweep.enable ? SweepStep(&b->psweep, dt, 0) : b->amplitude;
    double lastX = b->nPoints ? b->x[b->nPoints - 1] : 0.0;
    if (b->type == TRIANGLE && lastX > 0.0 && !b->fsweep.enable) frequency = 1.0 / lastX;
    b->frequencyNow = frequency;
    if (b->rampTime > 0.0f && f->tSequence < b->rampTime) amplitude *= f->tSequence / b->rampTime;
    if (b->expEnable && b->tau > 0.0f) amplitude *= exp(-b->tBlock / b->tau);

    double p = b->phase - floor(b->phase), shape;
    switch (b->type) {
    case SINE: shape = sin(2.0 * M_PI * p); if (b->rectify) shape = fabs(shape); break;
    case RECTANGLE: shape = p < b->symmetry ? 1.0 : -1.0; break;
    case TRIANGLE: shape = Interpolate(b, p * lastX); break;
    default: {
        float *in = f->aapInput[b->aapInputType < 0 || b->aapInputType >= QUANTITIES ? q : b->aapInputType];
        double x = in ? *in : 0.0;
        shape = Interpolate(b, b->inputScale != 0.0f ? x / b->inputScale : x);
        break;
    }
    }
    b->output = (b->offset + amplitude * shape) * b->scale;

    b->phase += frequency * dt;
    b->tBlock += dt;
    if (b->fsweep.enable || b->psweep.enable) return b->blockTime > 0.0f && b->tBlock >= b->blockTime;
    return !PointTable(b) && b->periods > 0 && b->phase >= b->periods;
}

static void BlockStart(Block *b)
{
    b->phase = 0.0;
    b->tBlock = 0.0;
    SweepReset(&b->fsweep);
    SweepReset(&b->psweep);
}

void FNG_TriggerStart(void *h)
{
    Fng *f = h;
    f->state = TRIGGERED;
    f->blocksDone = 0;
    f->tSequence = 0.0;
    for (int q = 0; q < QUANTITIES; q++) BlockStart(&f->block[q]);
}

void FNG_Run(void *h)
{
    Fng *f = h;
    const double dt = 1.0 / EXECUTION_FREQUENCY;
    if (!f->generalEnable || f->paused) return;
    switch (f->state) {
    case TRIGGERED: f->state = RUNNING; return;   /* the first cycle after the trigger starts the sequence */
    case DELAY:
        f->tDelay += dt;
        if (f->tDelay >= f->delay) {
            f->state = RUNNING;
            for (int q = 0; q < QUANTITIES; q++) BlockStart(&f->block[q]);
        }
        return;                                    /* the last level is held during the delay */
    case RUNNING: break;
    default: return;
    }
    int ended = 0;
    for (int q = 0; q < QUANTITIES; q++)
        if (f->block[q].enabled) ended |= BlockStep(f, &f->block[q], q, dt);
    f->tSequence += dt;
    if (!ended) return;
    if (f->repeatTimes != 0 && ++f->blocksDone >= f->repeatTimes) {
        f->state = FINISHED;
        for (int q = 0; q < QUANTITIES; q++)
            if (f->endAction != STANDARD_INPUT) f->block[q].output = 0.0;
        if (f->endCallback) f->endCallback();
    } else if (f->delay > 0.0f) {
        f->state = DELAY;
        f->tDelay = 0.0;
    } else {
        for (int q = 0; q < QUANTITIES; q++) BlockStart(&f->block[q]);
    }
}

float FNG_GetActualOutput(void *h, int32_t q) { return (float)B(h, q)->output; }
