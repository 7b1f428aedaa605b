/* Stand-in for ImageProcessAlgWrapLib: sums density maps, averages the other three. */
#include <stdlib.h>

typedef struct { int size, packets, set; double *sums; } State;

State *PIA_CreateURMAnalysisDataProcess(void) { return calloc(1, sizeof(State)); }

void PIA_InitURMVectors(State *s, int width, int height, int packets)
{
    s->size = width * height;
    s->packets = packets;
    s->sums = calloc(4 * s->size, sizeof(double));
}

void PIA_SetURMSrc(State *s, float *density, float *direction, float *velocity, float *angle)
{
    float *maps[] = { density, direction, velocity, angle };
    for (int i = 0; i < 4 * s->size; i++) s->sums[i] += maps[i / s->size][i % s->size];
    s->set++;
}

int PIA_URMGetLastResult(State *s, double *density, double *direction, double *velocity, double *angle)
{
    double *results[] = { density, direction, velocity, angle };
    if (s->set < s->packets) return 0;
    for (int i = 0; i < 4 * s->size; i++) results[i / s->size][i % s->size] = s->sums[i] / (i < s->size ? 1 : s->set);
    return 1;
}

void PIA_URMAnalysisDataProcess_Release(State *s)
{
    free(s->sums);
    free(s);
}
