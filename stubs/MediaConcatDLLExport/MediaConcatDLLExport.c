/* Stand-in for MediaConcatDLLExport.dll (joins video and audio clips into one encoded file):
   the entry points MediaConcatDllWrapper calls. The sources and settings are kept in one
   session (id 0, open without CreateSession, reset by CloseSession); Concatenate hands the
   join and the encode on to ffmpeg and reports progress through the callback. An empty source
   path stands for black video / silence of the clip's length. Times are in ms, the keyframe
   interval in 100 ns units, the frame rate in fps*1000, as the wrapper passes them. */
#define _GNU_SOURCE
#include <stdarg.h>
#include "../NativeRun/run.h"

#pragma pack(push, 1)
typedef struct { uint16_t filePath[4059]; int64_t startTime; int64_t duration; uint16_t frameColor[255]; } VideoSource;
typedef struct { uint16_t filePath[4059]; int64_t startTime; int64_t duration; } AudioSource;
#pragma pack(pop)

typedef int (*Callback)(int msec, float progress, int done, int abort, void *user);

enum { FRAME_RATE = 12, VIDEO_BIT_RATE = 14, KEYFRAME_INTERVAL = 15, AUDIO_BIT_RATE = 22, AUDIO_SAMPLE_RATE = 23, AUDIO_CHANNEL = 25, MAX_PROP = 26 };

#define MAX_SOURCES 64
typedef struct { char path[4096]; int64_t start, duration; } Clip;

static Clip videos[MAX_SOURCES], audios[MAX_SOURCES];
static int videoCount, audioCount;
static char output[4096], videoCodec[64], audioCodec[64], frameSize[32];
static int64_t params[MAX_PROP];
static Callback callback;

int ShowError(void) { return 0; }

int CreateSession(int id) { (void)id; return 0; }

int CloseSession(int id)
{
    (void)id;
    videoCount = audioCount = 0;
    output[0] = videoCodec[0] = audioCodec[0] = frameSize[0] = 0;
    memset(params, 0, sizeof params);
    callback = NULL;
    return 0;
}

int AppendVideoSource(VideoSource *s, int id)
{
    (void)id;
    if (videoCount == MAX_SOURCES) return -1;
    Clip *c = &videos[videoCount++];
    utf16_to_path(s->filePath, 4059, c->path, sizeof c->path);
    c->start = s->startTime;
    c->duration = s->duration;
    return 0;
}

int AppendAudioSource(AudioSource *s, int id)
{
    (void)id;
    if (audioCount == MAX_SOURCES) return -1;
    Clip *c = &audios[audioCount++];
    utf16_to_path(s->filePath, 4059, c->path, sizeof c->path);
    c->start = s->startTime;
    c->duration = s->duration;
    return 0;
}

int SetOutputFile(const uint16_t *file, int id) { (void)id; utf16_to_path(file, 4096, output, sizeof output); return 0; }

int SetVideoCodecFromExternal(const uint16_t *s, int id) { (void)id; utf16_to_path(s, 64, videoCodec, sizeof videoCodec); return 0; }

int SetAudioCodecFromExternal(const uint16_t *s, int id) { (void)id; utf16_to_path(s, 64, audioCodec, sizeof audioCodec); return 0; }

int SetFrameSizeFromExternal(const uint16_t *s, int id) { (void)id; utf16_to_path(s, 32, frameSize, sizeof frameSize); return 0; }

int SetPARFromExternal(const uint16_t *s, int id) { (void)s; (void)id; return 0; }

int SetParamFromExternal(int property, int64_t value, int id)
{
    (void)id;
    if (property <= 0 || property >= MAX_PROP) return -1;
    params[property] = value;
    return 0;
}

int SetCallback(Callback cb, unsigned int msec, int id) { (void)msec; (void)id; callback = cb; return 0; }

static int has_audio(const char *path)
{
    char *out = NULL;
    char *argv[] = { "ffprobe", "-v", "error", "-select_streams", "a", "-show_entries", "stream=index", "-of", "csv=p=0", (char *)path, NULL };
    int found = run_capture(argv, &out) == 0 && out[0] != 0;
    free(out);
    return found;
}

static char *arg(const char *fmt, ...) __attribute__((format(printf, 1, 2)));
static char *arg(const char *fmt, ...)
{
    char *s;
    va_list ap;
    va_start(ap, fmt);
    if (vasprintf(&s, fmt, ap) < 0) s = NULL;
    va_end(ap);
    return s;
}

/* Adds "-ss -t -i path" for a clip, or a generated black/silent input when the path is empty. */
static int add_input(char **argv, int n, const Clip *c, const char *lavfi)
{
    if (c->path[0] == 0) {
        argv[n++] = "-f"; argv[n++] = "lavfi";
        argv[n++] = "-t"; argv[n++] = arg("%.3f", c->duration / 1000.0);
        argv[n++] = "-i"; argv[n++] = (char *)lavfi;
    } else {
        argv[n++] = "-ss"; argv[n++] = arg("%.3f", c->start / 1000.0);
        argv[n++] = "-t"; argv[n++] = arg("%.3f", c->duration / 1000.0);
        argv[n++] = "-i"; argv[n++] = (char *)c->path;
    }
    return n;
}

int Concatenate(int id)
{
    (void)id;
    char *argv[40 + MAX_SOURCES * 16];
    char filter[65536] = "";
    int n = 0, in = 0, width = 0, height = 0;
    double fps = params[FRAME_RATE] > 0 ? params[FRAME_RATE] / 1000.0 : 30.0;
    int64_t total = 0;
    sscanf(frameSize, "%dx%d", &width, &height);
    if (width <= 0 || height <= 0) { width = 540; height = 360; }
    int rate = params[AUDIO_SAMPLE_RATE] > 0 ? (int)params[AUDIO_SAMPLE_RATE] : 44100;
    int channels = params[AUDIO_CHANNEL] > 0 ? (int)params[AUDIO_CHANNEL] : 2;
    char *black = arg("color=c=black:s=%dx%d:r=%.3f", width, height, fps);
    char *silence = arg("anullsrc=r=%d:cl=%s", rate, channels == 1 ? "mono" : "stereo");

    argv[n++] = "ffmpeg"; argv[n++] = "-y"; argv[n++] = "-v"; argv[n++] = "error"; argv[n++] = "-nostdin";
    for (int i = 0; i < videoCount; i++, in++) {
        n = add_input(argv, n, &videos[i], black);
        snprintf(filter + strlen(filter), sizeof filter - strlen(filter),
            "[%d:v]scale=%d:%d,setsar=1,fps=%.3f,format=yuv420p[v%d];", in, width, height, fps, i);
        total += videos[i].duration;
    }
    int64_t audioTotal = 0;
    for (int i = 0; i < audioCount; i++, in++) {
        Clip *c = &audios[i];
        if (c->path[0] != 0 && !has_audio(c->path)) c->path[0] = 0;
        n = add_input(argv, n, c, silence);
        snprintf(filter + strlen(filter), sizeof filter - strlen(filter),
            "[%d:a]aresample=%d,aformat=channel_layouts=%s[a%d];", in, rate, channels == 1 ? "mono" : "stereo", i);
        audioTotal += audios[i].duration;
    }
    if (total == 0) total = audioTotal;
    for (int i = 0; i < videoCount; i++) snprintf(filter + strlen(filter), sizeof filter - strlen(filter), "[v%d]", i);
    if (videoCount > 0) snprintf(filter + strlen(filter), sizeof filter - strlen(filter), "concat=n=%d:v=1:a=0[vout]%s", videoCount, audioCount > 0 ? ";" : "");
    for (int i = 0; i < audioCount; i++) snprintf(filter + strlen(filter), sizeof filter - strlen(filter), "[a%d]", i);
    if (audioCount > 0) snprintf(filter + strlen(filter), sizeof filter - strlen(filter), "concat=n=%d:v=0:a=1[aout]", audioCount);
    if (videoCount + audioCount == 0 || output[0] == 0) return -1;
    argv[n++] = "-filter_complex"; argv[n++] = filter;
    if (videoCount > 0) {
        argv[n++] = "-map"; argv[n++] = "[vout]";
        argv[n++] = "-c:v"; argv[n++] = strcmp(videoCodec, "h264") == 0 || videoCodec[0] == 0 ? "libx264" : videoCodec;
        argv[n++] = "-pix_fmt"; argv[n++] = "yuv420p";
        if (params[VIDEO_BIT_RATE] > 0) { argv[n++] = "-b:v"; argv[n++] = arg("%lld", (long long)params[VIDEO_BIT_RATE]); }
        if (params[KEYFRAME_INTERVAL] > 0) { argv[n++] = "-g"; argv[n++] = arg("%d", (int)(params[KEYFRAME_INTERVAL] / 10000000.0 * fps + 0.5)); }
    }
    if (audioCount > 0) {
        argv[n++] = "-map"; argv[n++] = "[aout]";
        argv[n++] = "-c:a"; argv[n++] = audioCodec[0] == 0 ? "aac" : audioCodec;
        if (params[AUDIO_BIT_RATE] > 0) { argv[n++] = "-b:a"; argv[n++] = arg("%lld", (long long)params[AUDIO_BIT_RATE]); }
    }
    argv[n++] = "-progress"; argv[n++] = "pipe:1";
    argv[n++] = output;
    argv[n] = NULL;

    int fd;
    pid_t pid = run_start(argv, &fd);
    if (pid < 0) return -2;
    FILE *progress = fdopen(fd, "r");
    char line[512];
    while (fgets(line, sizeof line, progress)) {
        long long us;
        if (callback && total > 0 && sscanf(line, "out_time_us=%lld", &us) == 1 && us >= 0) {
            float f = (float)(us / 1000.0 / total);
            callback((int)(us / 1000), f > 1 ? 1 : f, 0, 0, NULL);
        }
    }
    fclose(progress);
    int rc = run_wait(pid);
    if (rc != 0) return -3;
    if (callback) callback((int)total, 1.0f, 1, 0, NULL);
    return 0;
}
